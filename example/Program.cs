using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: a console host that does the engine's part. Type a number to click that thing, q to quit.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Scenes.Start();
        while (true)
        {
            List<string> screen = Scenes.OnScreen();
            List<(string label, Action click)> clickables = Scenes.Clickables();
            screen.ForEach(Console.WriteLine);
            for (int i = 0; i < clickables.Count; i++)
            {
                Console.WriteLine($"{i + 1}. {clickables[i].label}");
            }
            Console.Write("> ");
            string line = Console.ReadLine();
            if (line == null || line.Trim() == "q")
            {
                break;
            }
            if (!int.TryParse(line, out int choice) || choice < 1 || choice > clickables.Count)
            {
                Console.WriteLine("Scrie un număr din listă sau q.");
                continue;
            }
            Console.WriteLine(clickables[choice - 1].label);
            clickables[choice - 1].click();
            // What the click changed at once (sprites, fireworks, sounds), before the frames run on
            // until nothing is pending.
            Engine.Step();
            Scenes.OnScreen().Except(screen).ToList().ForEach(changed => Console.WriteLine("  » " + changed));
            Engine.RunUntilIdle();
        }
        PlayerPrefs.Save();
    }
}
