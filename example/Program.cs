// Starts the game: loads SampleScene and plays it from typed commands, one a line (see README),
// printing after each what a player would see. At quit or the end of input the scene is
// destroyed, so the game saves.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        SampleScene.Register();
        SceneManager.LoadScene(SampleScene.Name);
        Engine.Frame(1f / 60);
        Console.WriteLine(Commands.Status());
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.WriteLine(Commands.Run(line) ?? Commands.Status());
        }
        Engine.RegisterScene("Quit", () => { });
        SceneManager.LoadScene("Quit");
    }
}
