/*
 * Runs scene 0 as a text console. Main builds and loads the scene through Host, then reads
 * commands from standard input until it ends. Each command goes to Do, and the program prints
 * either Screen's report or an error. Do sets the shared Input fields or steps frames. Screen
 * finds objects by name and empties the sound and ad logs after reporting them, so each print
 * shows only what happened since the last one.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Monetization;

// The host's part: plays scene 0, takes one typed command a line and prints the screen after each.
public static class Program
{
    public static void Main()
    {
        // Host.Load calls build, so build must be set before it.
        Host.build = Scene.Build;
        Host.Load();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Split with no arguments splits on whitespace, so "down 600 300" gives three words.
            Console.WriteLine(Do(line.Split()) ? Screen() : "unknown command: " + line);
        }
    }

    static bool Do(string[] words)
    {
        switch (words.FirstOrDefault())
        {
            case "papa" or "mama" or "gmom" or "gdad":
                // A family pick works only while the menu's container is live; otherwise the word
                // is accepted and ignored. The method name is built from the word, so "gmom" calls
                // gmomClick.
                if (GameObject.Find("container"))
                {
                    typeof(Menu).GetMethod(words[0] + "Click").Invoke(GameObject.Find("Canvas").GetComponent<Menu>(), null);
                }
                return true;
            case "up": Input.held = false; return true;
            // If a coordinate is missing or unparsable, the guard fails and the switch falls
            // through to return false, which prints unknown command and leaves Input.held as it
            // was.
            case "down" when words.Length == 3 && float.TryParse(words[1], out float x) && float.TryParse(words[2], out float y):
                Input.held = true;
                Input.mousePosition = new Vector3(x, y);
                return true;
            // A count of zero or less steps no frame but still prints the screen.
            case "run" when words.Length == 2 && int.TryParse(words[1], out int frames):
                for (; frames > 0; frames--)
                {
                    Scene.Frame();
                }
                return true;
        }
        return false;
    }

    static string Screen()
    {
        Gamemanager gm = GameObject.Find("Main Camera").GetComponent<Gamemanager>();
        string screen = gm.ScoreT.text + "\n" + (gm.Gover.enabled ? gm.Gover.text + "\n" : "");
        foreach (string name in "family son daug shark bubble jelly0 jelly1 jelly2".Split())
        {
            GameObject o = GameObject.Find(name);
            // Find skips destroyed and inactive objects, so those print as gone.
            screen += name + ": " + (o ? $"({o.transform.position.x:0.00}, {o.transform.position.y:0.00})" : "gone") + "\n";
        }
        // While the menu is up, this reports menu; otherwise it lists those family members whose
        // objects are still live.
        screen += "shows: " + (GameObject.Find("container") ? "menu" : string.Join(", ", "papa mama grandmama grandpapa".Split().Where(m => GameObject.Find(m))));
        screen += "\nsounds: " + string.Join(", ", AudioSource.played) + "\nads: " + string.Join(", ", Monetization.shown) + "\n";
        // Clearing the logs after reading them makes the next screen list only later sounds and
        // ads.
        AudioSource.played.Clear();
        Monetization.shown.Clear();
        return screen;
    }
}
