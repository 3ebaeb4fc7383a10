// The console host: plays Unity's part for the game. It builds the scenes, runs the frames at a
// fixed rate, takes typed commands (one a line) and prints a text screen.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.LoadScene(0);
        Engine.Run(2);
        Console.WriteLine("Game started. Commands: press [OBJECT/]Component.Method [ARG], tap NAME, drag X1 Y1 X2 Y2, wait SECONDS, show, quit");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0) continue;
            if (line == "quit") break;
            Console.WriteLine(Run(line));
        }
    }

    /// <summary>Carries out one command and says what came of it.</summary>
    public static string Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words[0])
            {
                case "press" when words.Length >= 2: return Press(words[1], words.Length > 2 ? string.Join(" ", words.Skip(2)) : null);
                case "tap" when words.Length == 2: return Tap(words[1]);
                case "drag" when words.Length == 5:
                    var n = words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
                    Drag(new Vector3(n[0], n[1]), new Vector3(n[2], n[3]));
                    return "dragged";
                case "wait" when words.Length == 2:
                    Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    return "waited " + words[1] + " s";
                case "show": return Show();
                default: return "unknown command: " + line;
            }
        }
        catch (FormatException)
        {
            return "bad number in: " + line;
        }
    }

    /// <summary>Calls a method the way a Unity button's persistent call does, when a player's tap
    /// could reach a button of the scene that calls it.</summary>
    public static string Press(string target, string arg)
    {
        int slash = target.IndexOf('/');
        string objectName = slash < 0 ? null : target.Substring(0, slash);
        string[] call = target.Substring(slash + 1).Split('.');
        if (call.Length != 2) return "press takes [OBJECT/]Component.Method";
        var objects = objectName == null ? Engine.Objects : Engine.Objects.Where(o => o.name == objectName);
        if (objectName != null && !objects.Any()) return "no object " + objectName;
        var components = objects.OrderBy(o => o.activeInHierarchy ? 0 : 1)
            .SelectMany(o => o.GetComponentsInChildren<MonoBehaviour>(true).Where(c => c.gameObject == o))
            .Where(c => c.GetType().Name == call[0]).ToList();
        var component = components.FirstOrDefault(c => Scenes.Buttons.ContainsKey((c, call[1]))) ?? components.FirstOrDefault();
        if (component == null) return "no component " + call[0] + (objectName == null ? "" : " on " + objectName);
        var method = component.GetType().GetMethods().FirstOrDefault(m => m.Name == call[1] && m.GetParameters().Length == (arg == null ? 0 : 1));
        if (method == null) return "no method " + call[0] + "." + call[1] + (arg == null ? "()" : "(ARG)");
        object[] args = arg == null ? new object[0] : new[] { Convert(arg, method.GetParameters()[0].ParameterType) };
        if (args.Length == 1 && args[0] == null) return "no object " + arg;
        if (!Scenes.Buttons.TryGetValue((component, call[1]), out var buttons)) return "refused: no button calls " + call[0] + "." + call[1];
        string why = null;
        if (!buttons.Any(button => (why = Untappable(button(arg))) == null)) return "refused: " + why;
        try
        {
            var result = method.Invoke(component, args);
            if (result is IEnumerator routine) component.StartCoroutine(routine);
        }
        catch (TargetInvocationException e)
        {
            Engine.Errors.Add(e.InnerException.ToString());
            Console.Error.WriteLine(e.InnerException);
            return "error: " + e.InnerException.Message;
        }
        Engine.Step();
        return "pressed " + target + (arg == null ? "" : " " + arg);
    }

    /// <summary>Why a player's tap misses the button (its panel closed, hidden, greyed out or
    /// covered), or null when it reaches it.</summary>
    private static string Untappable(GameObject button)
    {
        if (button == null) return "no such button";
        if (!button.activeInHierarchy) return button.name + " is not on screen";
        var image = button.GetComponent<Graphic>();
        if (image != null && !image.raycastTarget) return button.name + " is greyed out";
        if (Scenes.Covers.TryGetValue(button, out var cover) && cover.activeInHierarchy) return button.name + " is covered by " + cover.name;
        return null;
    }

    private static object Convert(string arg, Type type)
    {
        if (type == typeof(int)) return int.Parse(arg, CultureInfo.InvariantCulture);
        if (type == typeof(float)) return float.Parse(arg, CultureInfo.InvariantCulture);
        if (type == typeof(bool)) return bool.Parse(arg);
        if (type == typeof(string)) return arg;
        var go = Engine.Find(arg);
        if (type == typeof(GameObject)) return go;
        return go == null ? null : go.GetComponent(type);
    }

    /// <summary>Pointer down and up on a UI object, with the mouse there.</summary>
    public static string Tap(string name)
    {
        var go = Engine.Find(name);
        if (go == null) return "no object " + name;
        string why = Untappable(go);
        if (why != null) return "refused: " + why;
        var position = Camera.main.WorldToScreenPoint(go.transform.position);
        var data = new PointerEventData { position = position, pointerCurrentRaycast = new RaycastResult { gameObject = go } };
        Input.SetMouse(position, true);
        Handler<IPointerDownHandler>(go)?.OnPointerDown(data);
        Engine.Step();
        Input.SetMouse(position, false);
        Handler<IPointerUpHandler>(go)?.OnPointerUp(data);
        Engine.Step();
        return "tapped " + name;
    }

    private static T Handler<T>(GameObject go) where T : class
    {
        for (var t = go.transform; t != null; t = t.parent)
        {
            var handler = t.gameObject.GetComponent<T>();
            if (handler != null) return handler;
        }
        return null;
    }

    /// <summary>Presses at a screen pixel, moves over a few frames and releases.</summary>
    public static void Drag(Vector3 from, Vector3 to)
    {
        Input.SetMouse(from, true);
        Engine.Step();
        for (int i = 1; i <= 5; i++)
        {
            Input.SetMouse(from + (to - from) * (i / 5f), true);
            Engine.Step();
        }
        Input.SetMouse(to, false);
        Engine.Step();
    }

    /// <summary>The text screen: the open panels, every shown text and each figure in battle.</summary>
    public static string Show()
    {
        var lines = new System.Collections.Generic.List<string>();
        var canvas = Engine.Objects.FirstOrDefault(o => o.GetComponent<UIManager>() != null);
        if (canvas != null)
            lines.Add("panels: " + string.Join(", ", canvas.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf && t.name.EndsWith("Panel") && char.IsUpper(t.name[0])).Select(t => t.name)));
        foreach (var text in Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponentsInChildren<Text>().Where(t => t.gameObject == o)))
            if (text.text.Length > 0) lines.Add("  " + text.name + ": " + text.text);
        foreach (var figure in Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<StickMan>()).Where(s => s != null))
            lines.Add(string.Format(CultureInfo.InvariantCulture, "  {0} at ({1:F1}, {2:F1}) hp {3:0.#}/{4:0.#}{5}", figure.name, figure.transform.position.x,
                figure.transform.position.y, figure.curHp, figure.hp, figure.isDie ? " dead" : ""));
        if (Engine.Errors.Count > 0) lines.Add("errors: " + Engine.Errors.Count);
        return string.Join(Environment.NewLine, lines);
    }
}
