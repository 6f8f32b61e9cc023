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
            // Subtracts Sqr*0.18 per second, 0.075 per frame at 60 fps, so the light reaches zero
            // in about 1.1 seconds.
            gameObject.GetComponent<Light>().intensity -= Time.deltaTime * Sqr * 0.18f;

            if (gameObject.GetComponent<Light>().intensity <= 0)
            {
                Destroy(gameObject);
            }
        }
    }
}
