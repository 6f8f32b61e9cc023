using UnityEngine;

/// <summary>
/// Defines no behaviour. Both callbacks are empty.
/// </summary>
public class Projectile : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
