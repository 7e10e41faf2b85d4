// Starts the game: registers the scenes, loads "Menu" (or the scene named by the first argument) and plays the
// commands read from standard input, one a line, until the input ends.
using System;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        SceneManager.LoadScene(args.Length > 0 ? args[0] : "Menu");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try { Host.Command(line); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
    }
}
