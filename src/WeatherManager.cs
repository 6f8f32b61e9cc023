/*
 * Cycles forever through WeatherConditions, activating each object in turn for speed seconds and
 * deactivating it just before the next one is activated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WeatherManager : MonoBehaviour {

    public GameObject[] WeatherConditions;
    [Range (0f,5f)]
    public float speed;

    void Start () {
        StartCoroutine (WeatherChange ());
    }

    IEnumerator WeatherChange () {
        int index = 0;
        while (true) {
            WeatherConditions[index].SetActive (true);
            index++;
            if (index > WeatherConditions.Length - 1) {
                index = 0;
            }
            yield return new WaitForSeconds (speed);
            // index already points past the shown object, so with 3 objects, after showing element
            // 2 index wraps to 0 and element 2 is hidden.
            if (index == 0) {
                WeatherConditions[WeatherConditions.Length - 1].SetActive (false);
            } else {
                WeatherConditions[index - 1].SetActive (false);
            }
        }
    }
}
