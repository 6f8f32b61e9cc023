/*
 * Sets a level-failed encouragement line each time the object is enabled, picked by the same
 * "unlocklevel" value, 0 to 11.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelfailText : MonoBehaviour
{
    public Text failText;
    /// <summary>
    /// Values outside 0 to 11 leave failText unchanged. Levels 10 and 11 reuse the messages of
    /// levels 0 and 2.
    /// </summary>
    private void OnEnable()
    {
        if(PlayerPrefs.GetInt("unlocklevel", 0) == 0)
        {
            failText.text = "Try again, It’s not that tough";
        }
        else if (PlayerPrefs.GetInt("unlocklevel", 0) == 1)
        {
            failText.text = "Do it again with practice";
        }
        else if (PlayerPrefs.GetInt("unlocklevel", 0) == 2)
        {
            failText.text = "Try harder";
        }
        else if (PlayerPrefs.GetInt("unlocklevel", 0) == 3)
        {
            failText.text = "You can do it, just try again";
        }
        else if (PlayerPrefs.GetInt("unlocklevel", 0) == 4)
        {
            failText.text = "Start over! Take another chance";
        }
        else if (PlayerPrefs.GetInt("unlocklevel", 0) == 5)
        {
            failText.text = "This was never meant to be easy";
        }
        else if (PlayerPrefs.GetInt("unlocklevel", 0) == 6)
        {
            failText.text = "Consider being fast and trying again";
        }
        else if (PlayerPrefs.GetInt("unlocklevel", 0) == 7)
        {
            failText.text = "Get your courage increased and win it";
        }
        else if (PlayerPrefs.GetInt("unlocklevel", 0) == 8)
        {
            failText.text = "Try again! One more time";
        }
        else if (PlayerPrefs.GetInt("unlocklevel", 0) == 9)
        {
            failText.text = "You don’t get many chances again!";
        }
        else if (PlayerPrefs.GetInt("unlocklevel", 0) == 10)
        {
            failText.text = "Try again, It’s not that tough";
        }
        else if (PlayerPrefs.GetInt("unlocklevel", 0) == 11)
        {
            failText.text = "Try harder";
        }
    }
}
