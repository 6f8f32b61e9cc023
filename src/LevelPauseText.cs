/*
 * Sets a pause-screen objective for the current level each time the object is enabled, choosing
 * one of twelve fixed messages by the PlayerPrefs value "unlocklevel", 0 to 11, where a missing
 * key reads as 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelPauseText : MonoBehaviour
{
    public Text pauseText;
    /// <summary>
    /// The key is read again for each test; for any value outside 0 to 11 no branch matches and
    /// pauseText keeps whatever text it held before.
    /// </summary>
    private void OnEnable()
    {
        // Example: unlocklevel 3 fails the tests for 0, 1 and 2 and shows the animal rescue
        // objective.
        if (PlayerPrefs.GetInt("unlocklevel", 0) == 0)
        {
            pauseText.text = "Begin the duty of a Nobel tractor driver and reach the village";
        }
        else if(PlayerPrefs.GetInt("unlocklevel", 0) == 1)
        {
            pauseText.text = "Pick up the oil containers bring it to the city to sale – bring back the money to people";
        }
        else if(PlayerPrefs.GetInt("unlocklevel", 0) == 2)
        {
            pauseText.text = "The villagers need food for survival, bring it to them from the store";
        }
        else if (PlayerPrefs.GetInt("unlocklevel", 0) == 3)
        {
            pauseText.text = "Some animals are trapped on the mountain in rain – Rescue them and bring them back to their owners";
        }
        else if (PlayerPrefs.GetInt("unlocklevel", 0) == 4)
        {
            pauseText.text = "Continue the rescue work. Some good fertilizers are getting wasted dye to rain. Save it and get it down to valley";
        }
        else if (PlayerPrefs.GetInt("unlocklevel", 0) == 5)
        {
            pauseText.text = "Keep driving till you reach the store in limited time";
        }
        else if (PlayerPrefs.GetInt("unlocklevel", 0) == 6)
        {
            pauseText.text = "Bring eatable cartons back to the valley for the villagers to save them from starving";
        }
        else if (PlayerPrefs.GetInt("unlocklevel", 0) == 7)
        {
            pauseText.text = "You need to make a shelter home for animals, but first bring all the animals";
        }
        else if (PlayerPrefs.GetInt("unlocklevel", 0) == 8)
        {
            pauseText.text = "There is wood stored in the warehouse around the mountains. Bring the wood for shelter!";
        }
        else if (PlayerPrefs.GetInt("unlocklevel", 0) == 9)
        {
            pauseText.text = "- Bring all the raw material for the shelter home and come back in worse weather conditions. Keep your vehicle safe";
        }
        else if (PlayerPrefs.GetInt("unlocklevel", 0) == 10)
        {
            pauseText.text = "Go to the city and buy some food for the animals to survive on – Come back soon before the animals starve to death";
        }
        else if (PlayerPrefs.GetInt("unlocklevel", 0) == 11)
        {
            pauseText.text = "Bring the fire materials from the warehouse otherwise the villagers will freeze to death";
        }
    }
}
