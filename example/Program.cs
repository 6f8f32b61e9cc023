using System;
using UnityEngine;

/// <summary>
/// Starts the game in "MainMenu" and reads input lines until they end or the game quits.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Console.Write(Shell.Start());
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Console.Write(Shell.Run(line));
        }
    }
}
