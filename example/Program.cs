/*
 * Reads one command per line, splits it into words and calls the matching Scene method, printing
 * Show's text for "show"; the loop ends at the end of input or once Engine.quit is set.
 */
using System;
using UnityEngine;

/// <summary>
/// Plays the commands typed on standard input, one a line, until the input ends or the game quits.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scene scene = Scene.Load();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            // Repeated spaces are dropped, so "key  w  5" still gives three words.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                switch (words.Length > 0 ? words[0] : "")
                {
                    // A blank line does nothing and runs no frame.
                    case "": break;
                    case "frames": scene.Frames(int.Parse(words[1])); break;
                    case "key": scene.Key(words[1], int.Parse(words[2])); break;
                    case "over": scene.Over(int.Parse(words[1]), int.Parse(words[2])); break;
                    case "down": scene.Down(int.Parse(words[1])); break;
                    case "up": scene.Up(int.Parse(words[1])); break;
                    case "menu": scene.Menu(int.Parse(words[1])); break;
                    case "worm": scene.Worm(int.Parse(words[1]), int.Parse(words[2])); break;
                    case "show": Console.WriteLine(scene.Show()); break;
                    // An unknown command is reported and reading goes on.
                    default: Console.WriteLine("unknown command: " + line); break;
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                // A missing word gives IndexOutOfRangeException, a non-number gives
                // FormatException, and a bad key, tile or menu index gives ArgumentException. Each
                // is reported here and the next line is read, while any other exception leaves
                // Main.
                Console.WriteLine("can't read \"" + line + "\": " + e.Message);
            }
        }
    }
}
