// The start: plays the host's part for the game's scripts. It starts at the LevelList scene, reads one
// command a line from standard input, prints what each command logged and what "show" and "prefs" ask
// for, and at the end of input saves PlayerPrefs.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        foreach (var line in Host.Start()) Console.WriteLine(line);
        string input;
        while ((input = Console.ReadLine()) != null)
            foreach (var line in Host.Execute(input)) Console.WriteLine(line);
        PlayerPrefs.Save();
    }
}
