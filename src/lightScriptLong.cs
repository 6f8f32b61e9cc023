using UnityEngine;

public class lightScriptLong : MonoBehaviour
{
    bool Impact;
    public float Sqr;
    // Start is called before the first frame update
    void Start()
    {
        Impact = true;
        gameObject.GetComponent<Light>().intensity = 5;
        // Sign-keeping square of the intensity: 5 gives 25.
        Sqr = gameObject.GetComponent<Light>().intensity * gameObject.GetComponent<Light>().intensity * (gameObject.GetComponent<Light>().intensity < 0 ? -1 : 1);
    }

    // Update is called once per frame
    void Update()
    {
        if (Impact)
        {
            // Subtracts Sqr*0.00005/deltaTime each frame. At 60 fps that is 0.075 per frame, so
            // the light reaches zero in about 67 frames.
            gameObject.GetComponent<Light>().intensity -= 1 / Time.deltaTime * Sqr * 0.00005f;

            if (gameObject.GetComponent<Light>().intensity <= 0)
            {
                Destroy(gameObject);
            }
        }
    }
}
