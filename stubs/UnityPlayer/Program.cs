// Stand-in for the Unity player (the engine is not on these machines): the host's part and no
// more. It does what the engine does with the start scene, which is not written: it creates a
// GameObject with GlobalScripts. Then it runs frames until Application.Quit is asked or the frame
// limit passes (the first argument, 3600 frames by default), and at the end prints the active UI
// as text, each active node with its sprite name or label text: the renderer's plain stand-in.
using System;
using UnityEngine;

public static class UnityPlayer
{
    public static int Main(string[] args)
    {
        int maxFrames = args.Length > 0 ? int.Parse(args[0]) : 3600;
        new GameObject("GlobalScripts").AddComponent<GlobalScripts>();
        int frames = 0;
        while (!Application.quitRequested && frames < maxFrames)
        {
            EngineLoop.RunFrame();
            frames++;
        }
        Console.WriteLine("Stopped after " + frames + " frames" + (Application.quitRequested ? " (Application.Quit)" : ""));
        GameObject ui = GameObject.Find("UIRoot");
        if (ui != null)
        {
            Print(ui.transform, 0);
        }
        return 0;
    }

    private static void Print(Transform t, int depth)
    {
        string line = new string(' ', depth * 2) + t.name;
        UISprite sprite = t.gameObject.GetComponent<UISprite>();
        UILabel label = t.gameObject.GetComponent<UILabel>();
        if (sprite != null)
        {
            line += " [sprite " + sprite.spriteName + "]";
        }
        if (label != null)
        {
            line += " \"" + label.text + "\"";
        }
        Console.WriteLine(line);
        foreach (Transform child in t)
        {
            if (child.gameObject.activeSelf)
            {
                Print(child, depth + 1);
            }
        }
    }
}
