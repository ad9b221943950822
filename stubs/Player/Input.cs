// The user's side of the player: typed commands passed to the screens as NGUI's camera passes a
// touch or a key, and what the screens show, printed. One command a line:
//   frames N            run N frames
//   click PATH          press and let go on the object ("UI Root/ui_login/btn_Login" or a name;
//                       NAME#N is the Nth object of that name)
//   press PATH          press and hold; release PATH lets go
//   drag PATH DX DY     press, move by (DX, DY) and let go
//   select PATH         give the object the keyboard (an input field takes typed text)
//   type TEXT           type the text into the selected input
//   submit PATH         select the object and press Return
//   key KEYCODE         send a key (Escape, Return, ...) to the selected object
//   show                print the open windows and the text of their active labels
//   quit                end the run
// Lines that start with # are comments.
using System;
using System.Globalization;
using System.IO;
using Modules.UI;
using UnityEngine;

namespace Player
{
    public static class Input
    {
        public static void Run(TextReader reader, Action<int> runFrames)
        {
            string line;
            while (!Application.quitRequested && (line = reader.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line[0] == '#') continue;
                Console.WriteLine("> " + line);
                int space = line.IndexOf(' ');
                var command = space < 0 ? line : line.Substring(0, space);
                var arg = space < 0 ? "" : line.Substring(space + 1).Trim();
                bool reached = true;
                switch (command)
                {
                    case "frames": runFrames(int.Parse(arg, CultureInfo.InvariantCulture)); break;
                    case "click": reached = UICamera.Click(arg); break;
                    case "press": reached = UICamera.Press(arg, true); break;
                    case "release": reached = UICamera.Press(arg, false); break;
                    case "drag":
                        var parts = arg.Split(' ');
                        var path = string.Join(" ", parts, 0, parts.Length - 2);
                        reached = UICamera.Drag(path, new Vector2(float.Parse(parts[parts.Length - 2], CultureInfo.InvariantCulture), float.Parse(parts[parts.Length - 1], CultureInfo.InvariantCulture)));
                        break;
                    case "select": reached = UICamera.Select(arg); break;
                    case "type": reached = UICamera.Type(arg); break;
                    case "submit": reached = UICamera.Submit(arg); break;
                    case "key": UICamera.Key((KeyCode)Enum.Parse(typeof(KeyCode), arg, true)); break;
                    case "show": Show(); break;
                    case "quit": return;
                    default: Console.WriteLine("[player] unknown command " + command); break;
                }
                if (!reached) Console.WriteLine("[player] nothing to take it: " + arg);
            }
        }

        /// <summary>Each window that is showing, with the text of its active labels.</summary>
        public static void Show()
        {
            foreach (var wnd in UnityEngine.Object.FindObjectsOfType<UIWndBase>())
            {
                if (!wnd.IsShowing || !wnd.gameObject.activeInHierarchy) continue;
                Console.WriteLine("[screen] " + wnd.gameObject.name + " (" + wnd.GetType().Name + ")");
                foreach (var label in wnd.GetComponentsInChildren<UILabel>())
                    if (!string.IsNullOrEmpty(label.text))
                        Console.WriteLine("[screen]   " + label.gameObject.name + ": " + label.text);
            }
        }
    }
}
