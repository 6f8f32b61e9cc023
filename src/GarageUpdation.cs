/*
 * Drives a garage screen where the player steps through six car objects one at a time, buys locked
 * cars with coins and confirms a choice. The current car is whichever CarsArray entry is active;
 * ownership, balance and the chosen car live in PlayerPrefs under "carpurchasedN", "coins" and
 * "car". leftButton and rightButton find the active car by testing entries in order, swap it with
 * its neighbour and show either the Go button or that car's purchase button. The PurchaseNFunc
 * methods spend coins and unlock a car, and goButton saves the active index and hands over to the
 * mode selection panel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Car index k from 1 to 5 pairs with PurchaseButtons[k - 1] and the PlayerPrefs key
/// "carpurchasedk"; car 0 has no purchase button and is always selectable.
/// </summary>
public class GarageUpdation : MonoBehaviour
{
    public AudioSource Asource;
    public AudioClip Aclip;
    /// <summary>
    /// Holds six cars, indexes 0 to 5, each addressed directly by the branches and loops below.
    /// </summary>
    public GameObject[] CarsArray;
    public GameObject LeftButton;
    public GameObject RightButton;
    /// <summary>
    /// Five buttons, one per paid car, each indexed one below the car it buys.
    /// </summary>
    public GameObject[] PurchaseButtons;
    public GameObject GoButton;
    /// <summary>
    /// Panel shown instead of the garage when a purchase lacks coins.
    /// </summary>
    public GameObject NotEnoughPrice;
    public GameObject Garage;
    public GameObject LevelSelectionPanel;
    public GameObject modeSelectionPanel;
    public Text CoinText;
	/// <summary>
	/// Resets the view to car 0, which is free, so Go is shown and every purchase button hidden;
	/// Left is hidden because no car comes before index 0. Cars 1 to 5 are not touched here, so
	/// they must already be inactive, as goButton and a failed purchase leave them.
	/// </summary>
	void OnEnable ()
    {
        NotEnoughPrice.SetActive(false);
        CarsArray[0].SetActive(true);
        LeftButton.SetActive(false);
        RightButton.SetActive(true);
        GoButton.SetActive(true);
        for (int i = 0; i <= 4; i++)
        {
            PurchaseButtons[i].SetActive(false);
        }
    }
    void Update()
    {
        // Rewritten every frame so the shown balance follows any change made by the purchase
        // methods; a missing key reads as 0.
        CoinText.text = " Amount : " + PlayerPrefs.GetInt("coins", 0);
    }
    /// <summary>
    /// Moves the selection one car back. Branches are tested from car 1 upward and the first active
    /// car wins; with car 0 active no branch matches and only the click sound plays.
    /// </summary>
    public void leftButton()
    {
        Asource.PlayOneShot(Aclip);
        if (CarsArray[1].activeInHierarchy == true)
        {
            // Back at the free car: Go is offered and Left is hidden at the start of the row.
            CarsArray[0].SetActive(true);
            CarsArray[1].SetActive(false);
            LeftButton.SetActive(false);
            RightButton.SetActive(true);
            GoButton.SetActive(true);
            PurchaseButtons[0].SetActive(false);
            PurchaseButtons[1].SetActive(false);
            PurchaseButtons[2].SetActive(false);
            PurchaseButtons[3].SetActive(false);
            PurchaseButtons[4].SetActive(false);
        }
        else if (CarsArray[2].activeInHierarchy == true)
        {
            CarsArray[1].SetActive(true);
            CarsArray[2].SetActive(false);
            LeftButton.SetActive(true);
            RightButton.SetActive(true);
            PurchaseButtons[1].SetActive(false);
            PurchaseButtons[2].SetActive(false);
            PurchaseButtons[3].SetActive(false);
            PurchaseButtons[4].SetActive(false);
            // Any stored value of 1 or more counts as owned, and the purchase methods store 1.
            // Example: with carpurchased1 never set, GetInt returns 0, so Go is hidden and
            // PurchaseButtons[0] is shown for car 1.
            if (PlayerPrefs.GetInt("carpurchased1", 0) >= 1)
            {
                GoButton.SetActive(true);
                PurchaseButtons[0].SetActive(false);
            }
            else
            {
                GoButton.SetActive(false);
                PurchaseButtons[0].SetActive(true);
            }
        }
        else if (CarsArray[3].activeInHierarchy == true)
        {
            CarsArray[2].SetActive(true);
            CarsArray[3].SetActive(false);
            LeftButton.SetActive(true);
            RightButton.SetActive(true);
            PurchaseButtons[0].SetActive(false);
            PurchaseButtons[2].SetActive(false);
            PurchaseButtons[3].SetActive(false);
            PurchaseButtons[4].SetActive(false);
            if (PlayerPrefs.GetInt("carpurchased2", 0) >= 1)
            {
                GoButton.SetActive(true);
                PurchaseButtons[1].SetActive(false);
            }
            else
            {
                GoButton.SetActive(false);
                PurchaseButtons[1].SetActive(true);
            }
        }
        else if (CarsArray[4].activeInHierarchy == true)
        {
            CarsArray[3].SetActive(true);
            CarsArray[4].SetActive(false);
            LeftButton.SetActive(true);
            RightButton.SetActive(true);
            PurchaseButtons[0].SetActive(false);
            PurchaseButtons[1].SetActive(false);
            PurchaseButtons[3].SetActive(false);
            PurchaseButtons[4].SetActive(false);
            if (PlayerPrefs.GetInt("carpurchased3", 0) >= 1)
            {
                GoButton.SetActive(true);
                PurchaseButtons[2].SetActive(false);
            } 
            else
            {
                GoButton.SetActive(false);
                PurchaseButtons[2].SetActive(true);
            }
        }
        else if (CarsArray[5].activeInHierarchy == true)
        {
            CarsArray[4].SetActive(true);
            CarsArray[5].SetActive(false);
            LeftButton.SetActive(true);
            RightButton.SetActive(true);
            PurchaseButtons[0].SetActive(false);
            PurchaseButtons[1].SetActive(false);
            PurchaseButtons[2].SetActive(false);
            PurchaseButtons[4].SetActive(false);
            if (PlayerPrefs.GetInt("carpurchased4", 0) >= 1)
            {
                GoButton.SetActive(true);
                PurchaseButtons[3].SetActive(false);
            }
            else
            {
                GoButton.SetActive(false);
                PurchaseButtons[3].SetActive(true);
            }
        }
    }
    /// <summary>
    /// Moves the selection one car forward, mirroring leftButton; with car 5 active no branch
    /// matches and only the sound plays.
    /// </summary>
    public void rightButton()
    {
        Asource.PlayOneShot(Aclip);
        if (CarsArray[0].activeInHierarchy == true)
        {
            CarsArray[1].SetActive(true);
            CarsArray[0].SetActive(false);
            LeftButton.SetActive(true);
            RightButton.SetActive(true);
            PurchaseButtons[1].SetActive(false);
            PurchaseButtons[2].SetActive(false);
            PurchaseButtons[3].SetActive(false);
            PurchaseButtons[4].SetActive(false);
            // Same ownership test as in leftButton: car 1 shows Go when owned, otherwise its
            // purchase button replaces Go.
            if (PlayerPrefs.GetInt("carpurchased1", 0) >= 1)
            {
                GoButton.SetActive(true);
                PurchaseButtons[0].SetActive(false);
            }
            else
            {
                GoButton.SetActive(false);
                PurchaseButtons[0].SetActive(true);
            }
        }
        else if (CarsArray[1].activeInHierarchy == true)
        {
            CarsArray[2].SetActive(true);
            CarsArray[1].SetActive(false);
            LeftButton.SetActive(true);
            RightButton.SetActive(true);
            PurchaseButtons[0].SetActive(false);
            PurchaseButtons[2].SetActive(false);
            PurchaseButtons[3].SetActive(false);
            PurchaseButtons[4].SetActive(false);
            if (PlayerPrefs.GetInt("carpurchased2", 0) >= 1)
            {
                GoButton.SetActive(true);
                PurchaseButtons[1].SetActive(false);
            }
            else
            {
                GoButton.SetActive(false);
                PurchaseButtons[1].SetActive(true);
            }
        }
        else if (CarsArray[2].activeInHierarchy == true)
        {
            CarsArray[3].SetActive(true);
            CarsArray[2].SetActive(false);
            LeftButton.SetActive(true);
            RightButton.SetActive(true);
            PurchaseButtons[0].SetActive(false);
            PurchaseButtons[1].SetActive(false);
            PurchaseButtons[3].SetActive(false);
            PurchaseButtons[4].SetActive(false);
            if (PlayerPrefs.GetInt("carpurchased3", 0) >= 1)
            {
                GoButton.SetActive(true);
                PurchaseButtons[2].SetActive(false);
            }
            else
            {
                GoButton.SetActive(false);
                PurchaseButtons[2].SetActive(true);
            }
        }
        else if (CarsArray[3].activeInHierarchy == true)
        {
            CarsArray[4].SetActive(true);
            CarsArray[3].SetActive(false);
            LeftButton.SetActive(true);
            RightButton.SetActive(true);
            PurchaseButtons[0].SetActive(false);
            PurchaseButtons[1].SetActive(false);
            PurchaseButtons[2].SetActive(false);
            PurchaseButtons[4].SetActive(false);
            if (PlayerPrefs.GetInt("carpurchased4", 0) >= 1)
            {
                GoButton.SetActive(true);
                PurchaseButtons[3].SetActive(false);
            }
            else
            {
                GoButton.SetActive(false);
                PurchaseButtons[3].SetActive(true);
            }
        }
        else if (CarsArray[4].activeInHierarchy == true)
        {
            // Car 5 is the last, so Right is hidden here and only its purchase state decides
            // between Go and PurchaseButtons[4].
            CarsArray[5].SetActive(true);
            CarsArray[4].SetActive(false);
            LeftButton.SetActive(true);
            RightButton.SetActive(false);
            PurchaseButtons[0].SetActive(false);
            PurchaseButtons[1].SetActive(false);
            PurchaseButtons[2].SetActive(false);
            PurchaseButtons[3].SetActive(false);
            if (PlayerPrefs.GetInt("carpurchased5", 0) >= 1)
            {
                GoButton.SetActive(true);
                PurchaseButtons[4].SetActive(false);
            }
            else
            {
                GoButton.SetActive(false);
                PurchaseButtons[4].SetActive(true);
            }
        }
    }
    /// <summary>
    /// Buys car 1 for 1500 coins; the methods below follow the same flow with prices rising by 1500
    /// per car up to 7500 for car 5. Example: with 2000 coins the balance becomes 500,
    /// carpurchased1 is set to 1 and the purchase button is swapped for Go.
    /// </summary>
    public void Purchase1Func()
    {
        Asource.PlayOneShot(Aclip);
        if (PlayerPrefs.GetInt("coins", 0) >= 1500)
        {
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins", 0) - 1500);
            PlayerPrefs.SetInt("carpurchased1", 1);
            PurchaseButtons[0].SetActive(false);
            GoButton.SetActive(true);
        }
        else
        {
            // With too few coins nothing is spent; the garage and every car are hidden and the
            // notice is shown. If this component's object is enabled again later, OnEnable starts
            // the row over at car 0.
            Garage.SetActive(false);
            NotEnoughPrice.SetActive(true);
            for (int i = 0; i <= 5; i++)
            {
                CarsArray[i].SetActive(false);
            }
        }
    }
    public void Purchase2Func()
    {
        Asource.PlayOneShot(Aclip);
        // Car 2 at 3000 coins, same steps as Purchase1Func.
        if (PlayerPrefs.GetInt("coins", 0) >= 3000)
        {
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins", 0) - 3000);
            PlayerPrefs.SetInt("carpurchased2", 1);
            PurchaseButtons[1].SetActive(false);
            GoButton.SetActive(true);
        }
        else
        {
            Garage.SetActive(false);
            NotEnoughPrice.SetActive(true);
            for (int i = 0; i <= 5; i++)
            {
                CarsArray[i].SetActive(false);
            }
        }
    }
    public void Purchase3Func()
    {
        Asource.PlayOneShot(Aclip);
        // Car 3 at 4500 coins, same steps as Purchase1Func.
        if (PlayerPrefs.GetInt("coins", 0) >= 4500)
        {
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins", 0) - 4500);
            PlayerPrefs.SetInt("carpurchased3", 1);
            PurchaseButtons[2].SetActive(false);
            GoButton.SetActive(true);
        }
        else
        {
            Garage.SetActive(false);
            NotEnoughPrice.SetActive(true);
            for (int i = 0; i <= 5; i++)
            {
                CarsArray[i].SetActive(false);
            }
        }
    }
    public void Purchase4Func()
    {
        Asource.PlayOneShot(Aclip);
        // Car 4 at 6000 coins, same steps as Purchase1Func.
        if (PlayerPrefs.GetInt("coins", 0) >= 6000)
        {
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins", 0) - 6000);
            PlayerPrefs.SetInt("carpurchased4", 1);
            PurchaseButtons[3].SetActive(false);
            GoButton.SetActive(true);
        }
        else
        {
            Garage.SetActive(false);
            NotEnoughPrice.SetActive(true);
            for (int i = 0; i <= 5; i++)
            {
                CarsArray[i].SetActive(false);
            }
        }
    }
    public void Purchase5Func()
    {
        Asource.PlayOneShot(Aclip);
        // Car 5 at 7500 coins, same steps as Purchase1Func.
        if (PlayerPrefs.GetInt("coins", 0) >= 7500)
        {
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins", 0) - 7500);
            PlayerPrefs.SetInt("carpurchased5", 1);
            PurchaseButtons[4].SetActive(false);
            GoButton.SetActive(true);
        }
        else
        {
            Garage.SetActive(false);
            NotEnoughPrice.SetActive(true);
            for (int i = 0; i <= 5; i++)
            {
                CarsArray[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// Saves under "car" the index of the first active car, tested from 0 upward, so with car 3
    /// active it stores 3; if no car is active the stored value stays as it was. Then the garage is
    /// closed and the mode selection panel opened.
    /// </summary>
    public void goButton()
    {
        Asource.PlayOneShot(Aclip);
        if (CarsArray[0].activeInHierarchy == true)
        {
            PlayerPrefs.SetInt("car", 0);
        }
        else if(CarsArray[1].activeInHierarchy == true)
        {
            PlayerPrefs.SetInt("car", 1);
        }
        else if (CarsArray[2].activeInHierarchy == true)
        {
            PlayerPrefs.SetInt("car", 2);
        }
        else if (CarsArray[3].activeInHierarchy == true)
        {
            PlayerPrefs.SetInt("car", 3);
        }
        else if (CarsArray[4].activeInHierarchy == true)
        {
            PlayerPrefs.SetInt("car", 4);
        }
        else if (CarsArray[5].activeInHierarchy == true)
        {
            PlayerPrefs.SetInt("car", 5);
        }
        Garage.SetActive(false);
        modeSelectionPanel.SetActive(true);
        // Leaving every car inactive is what lets OnEnable show only car 0 on the next visit.
        for (int i = 0; i <= 5; i++)
        {
            CarsArray[i].SetActive(false);
        }
    }
}
