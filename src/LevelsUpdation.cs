/*
 * Makes level buttons interactable each time the object is enabled, up to the saved "unlock"
 * index.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelsUpdation : MonoBehaviour
{
    public GameObject[] levelButtons;
	void OnEnable ()
    {
        // Inclusive bound: unlock 2 enables buttons 0, 1 and 2; no button is disabled here.
        for(int i = 0; i <= PlayerPrefs.GetInt("unlock",0);i++)
        {
            levelButtons[i].GetComponent<Button>().interactable = true;
        }
    }
	
	void Start ()
    {
		
	}
	
	void Update ()
    {
		
	}
}
