// The start: builds the menu scene, runs frames and feeds it the commands read from standard input.
using System;
using System.Linq;
using UnityEngine;

Scenes.Menu();
// The menu takes touches after half a second.
Scenes.Frames(30);
Console.WriteLine("Commands: tap NAME, drag X1 Y1 X2 Y2, key NAME, type TEXT, moga on|pro|off, wait N, show, quit");
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Trim().Split(' ', 2);
    string arg = words.Length > 1 ? words[1] : "";
    switch (words[0])
    {
        case "quit": return;
        case "tap":
            if (!Scenes.Tap(arg)) Console.WriteLine("No active element " + arg);
            break;
        case "drag":
            float[] p = arg.Split(' ').Select(float.Parse).ToArray();
            Scenes.Drag(p[0], p[1], p[2], p[3]);
            break;
        case "key": Input.keysDown.Add(arg); break;
        case "type": Input.inputString = arg; break;
        case "moga":
            Input2.connected = arg != "off";
            Input2.pro = arg == "pro";
            break;
        case "wait": Scenes.Frames(int.Parse(arg)); break;
        case "show": Scenes.Show(); break;
        case "": break;
        default: Console.WriteLine("Unknown command " + words[0]); break;
    }
    Scenes.Frames(5);
}
