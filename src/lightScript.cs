using UnityEngine;

public class lightScript : MonoBehaviour
{

    bool Impact;
    public float Sqr;
    // Start is called before the first frame update
    void Start()
    {
        Impact = true;
        gameObject.GetComponent<Light>().intensity = 7;
        // Sign-keeping square of the intensity: 7 gives 49.
        Sqr = gameObject.GetComponent<Light>().intensity * gameObject.GetComponent<Light>().intensity * (gameObject.GetComponent<Light>().intensity < 0 ? -1 : 1);
    }

    // Update is called once per frame
    void Update()
    {


        if (Impact)
        {
            // Subtracts Sqr*0.36 per second, about 0.29 per frame at 60 fps, so the light reaches
            // zero in about 0.4 seconds.
            gameObject.GetComponent<Light>().intensity -= Time.deltaTime * Sqr * 0.36f;

            if (gameObject.GetComponent<Light>().intensity <= 0)
            {
                Destroy(gameObject);
            }
        }
    }
}
