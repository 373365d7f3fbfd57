/*
 * The start: a short console example that does the engine's part for the game on the stand-ins.
 * It creates what the main scene holds (Futile's object and the object with GameStarter), steps
 * the engine at 60 frames a second, and reads commands from standard input:
 *   tap <caption>   taps the topmost visible, enabled button whose label reads so (a button with
 *                   no label by its element name)
 *   tap <caption> #<n>  taps the n-th visible, enabled button that reads so, counted from 1 in
 *                   drawing order
 *   wait <seconds>  lets game time pass
 * After each command it prints the screen. It ends at the end of its input, or when the game quits.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Project01.Assets.Scripts.Controllers;
using UnityEngine;

internal static class Program
{
    private static void Main()
    {
        new GameObject("Futile").AddComponent<Futile>();
        new GameObject("GameStarter").AddComponent<GameStarter>();
        Engine.Step();
        PrintScreen();

        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            var command = line.Trim().Split(' ', 2);
            var argument = command.Length > 1 ? command[1].Trim() : string.Empty;
            Console.WriteLine("> " + line.Trim());
            float seconds;
            var numbered = Regex.Match(argument, @"^(.+) #([1-9][0-9]{0,8})$");
            if (command[0] == "tap")
            {
                if (!(numbered.Success ? Futile.Tap(numbered.Groups[1].Value, int.Parse(numbered.Groups[2].Value)) : Futile.Tap(argument)))
                {
                    Console.WriteLine("No button reads " + argument);
                }

                Engine.Step();
            }
            else if (command[0] == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
            {
                Engine.Run(seconds);
            }
            else
            {
                Console.WriteLine("Commands: tap <caption>, tap <caption> #<n>, wait <seconds>");
                continue;
            }

            PrintScreen();
        }
    }

    /// <summary>The visible nodes of the stage in drawing order, the music and the sounds played since the last print.</summary>
    private static void PrintScreen()
    {
        Console.WriteLine("--- screen");
        foreach (var node in Futile.stage.VisitAll(true))
        {
            var sprite = node as FSprite;
            var label = node as FLabel;
            var button = node as FButton;
            if (sprite != null)
            {
                Console.WriteLine("  image " + sprite.elementName);
            }
            else if (label != null && !(label.container is FButton))
            {
                Console.WriteLine("  text  " + label.text);
            }
            else if (button != null)
            {
                Console.WriteLine("  [" + (button.label != null ? button.label.text : button.upElementName) + "]" + (button.isEnabled ? string.Empty : " (disabled)"));
            }
        }

        if (FSoundManager.currentMusicName != null)
        {
            Console.WriteLine("  music " + FSoundManager.currentMusicName + " at " + FSoundManager.musicVolume.ToString("0.##", CultureInfo.InvariantCulture));
        }

        if (FSoundManager.soundsPlayed.Count > 0)
        {
            Console.WriteLine("  sounds " + string.Join(", ", FSoundManager.soundsPlayed));
            FSoundManager.soundsPlayed.Clear();
        }

        Console.WriteLine("---");
    }
}
