using UnityEngine;

public class KunaiRotation : MonoBehaviour
{
    public float xSpeed;
    public float ySpeed;
    public float zSpeed;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Speeds are degrees per second. Scaling by deltaTime keeps the spin frame-rate
        // independent and stops it when timeScale is 0.
        transform.Rotate(xSpeed * Time.deltaTime, ySpeed * Time.deltaTime, zSpeed * Time.deltaTime);
    }
}
