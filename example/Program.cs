// The start: builds the scene (or, with "sdk-demo", the SDK demo screen), then runs frames at the
// game's frame rate from typed commands, one a line. It ends on Application.Quit or at the end of input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Contains("sdk-demo")) Scene.BuildSdkDemo(); else Scene.Build();
        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Console.Write(Commands.Run(line));
        }
        EngineHost.Quit();
        return 0;
    }
}

public static class Commands
{
    static readonly Vector2 touchStart = new Vector2(Screen.width / 2, Screen.height / 2);

    /// <summary>
    /// frames N | click PATH | type PATH TEXT | key NAME | drag DX DY N | pause | resume |
    /// send OBJECT METHOD [ARG] | screen. Returns what it prints.
    /// </summary>
    public static string Run(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        switch (words[0])
        {
            case "frames":
                EngineHost.Frames(int.Parse(words[1]));
                return "";
            case "click":
                var button = Find<Button>(words[1]);
                if (button == null) return "no active button " + words[1] + "\n";
                EngineHost.Run(() => button.onClick.Invoke());
                return "";
            case "type":
                var field = Find<InputField>(words[1]);
                if (field == null) return "no active field " + words[1] + "\n";
                string text = string.Join(" ", words.Skip(2));
                field.text = text;
                EngineHost.Run(() => field.onEndEdit.Invoke(text));
                return "";
            case "key":
                var key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1], true);
                EngineHost.SetKey(key, true);
                EngineHost.Frame();
                EngineHost.SetKey(key, false);
                EngineHost.Frame();
                return "";
            case "drag":
                EngineHost.SetTouch(touchStart);
                EngineHost.SetKey(KeyCode.Mouse0, true);
                EngineHost.Frame();
                EngineHost.SetTouch(touchStart + new Vector2(float.Parse(words[1]), float.Parse(words[2])));
                EngineHost.Frames(int.Parse(words[3]));
                EngineHost.SetKey(KeyCode.Mouse0, false);
                EngineHost.Frame();
                return "";
            case "pause":
            case "resume":
                EngineHost.Pause(words[0] == "pause");
                return "";
            case "send":
                var target = GameObject.Find(words[1]);
                if (target == null) return "no active object " + words[1] + "\n";
                target.SendMessage(words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null);
                return "";
            case "screen":
                return EngineHost.Render();
        }
        return "unknown command: " + line + "\n";
    }

    static T Find<T>(string path) where T : Component
    {
        var go = GameObject.Find(path);
        return go == null ? null : go.GetComponent<T>();
    }
}
