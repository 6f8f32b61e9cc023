using UnityEngine;
using UnityEngine.UI;
public class HealthStock : MonoBehaviour
{

    public bool check;
    public Slider StockHealthSlider;
    // Start is called before the first frame update
    void Start()
    {
        check = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Hitting "env", "Gameover" or "hurdles" empties cargo health once, which the manager treats
    /// as failure. The cargo is removed two seconds later.
    /// </summary>
    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "env"||other.gameObject.tag=="Gameover"|| other.gameObject.tag == "hurdles")
        {
            if (check)
            {
                StockHealthSlider.value = 0;
                check = false;
                Destroy(gameObject, 2f);
            }
        }
    }
}
