// Stand-in for Realistic Car Controller's RCC_MobileButtons (a car controller asset, not to be
// had): it only keeps the control scheme, 0 arrow buttons, 1 tilt, 2 steering wheel, saved as
// "control".
using System;
using UnityEngine;

public class RCC_MobileButtons : MonoBehaviour
{
    static readonly string[] schemes = { "arrow buttons", "tilt", "steering wheel" };
    public int controller;

    void Start()
    {
        ChangeController(PlayerPrefs.GetInt("control", 0));
    }

    public void ChangeController(int index)
    {
        controller = index;
        PlayerPrefs.SetInt("control", index);
        Console.WriteLine("RCC_MobileButtons: " + schemes[index] + " controls");
    }
}
