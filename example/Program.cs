using System;
using System.Linq;
using UnityEngine;

// Does the host's part: loads the scene, runs one frame as Unity runs Start before the player can
// click, then takes the player's commands from standard input.
Scene.Build();
Engine.Step(1);
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }
    if (words[0] == "step")
    {
        Engine.Step(int.Parse(words[1]));
    }
    else if (words[0] == "show")
    {
        foreach (GameObject root in Engine.objects.Where(o => o.transform.parent == null && o != Scene.prefabs).ToList())
        {
            Show(root.transform, "");
        }
    }
    else if (GameObject.Find(words[0]) is GameObject target)
    {
        // What a button's click, or the pointer entering the object, does.
        target.SendMessage(words[1]);
    }
    else
    {
        Console.WriteLine($"No active object named {words[0]}");
    }
}

// Stands in for the renderer: each object under its parent, with its world pose.
static void Show(Transform transform, string indent)
{
    Console.WriteLine($"{indent}{transform.gameObject.name} {transform.position} {transform.rotation.eulerAngles}"
        + (transform.gameObject.activeSelf ? "" : " (inactive)"));
    foreach (Transform child in transform)
    {
        Show(child, indent + "  ");
    }
}
