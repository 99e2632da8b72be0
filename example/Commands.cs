// The player's side of the host: typed commands become frames, taps and finger presses, as the
// engine's event system would deliver them, and Status tells what the player would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Commands
{
    static readonly HashSet<GameObject> pressed = new HashSet<GameObject>();

    /// <summary>Runs one command; returns null, or one line saying why nothing was done.</summary>
    public static string Run(string line)
    {
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "";
        string name = string.Join(" ", words.Skip(1));
        float x = 0, y = 0;
        bool point = words.Length >= 4 && Number(words[^2], out x) && Number(words[^1], out y);
        switch (command)
        {
            case "wait" when words.Length == 2 && Number(words[1], out var seconds):
                Engine.Run(seconds);
                return null;
            case "tap" when words.Length > 1:
                return Tap(name) ? null : "No active object is named " + name;
            case "press" when point:
                name = string.Join(" ", words[1..^2]);
                return Press(name, x, y) ? null : "No active object is named " + name;
            case "release" when words.Length > 1:
                return Release(name) ? null : "No active object is named " + name;
            default:
                return "Unknown command: " + line.Trim() + " (wait SECONDS, tap NAME, press NAME X Y, release NAME, quit)";
        }
    }

    static bool Number(string word, out float value) => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

    /// <summary>A finger taps the object: pointer enter, down, up and click.</summary>
    public static bool Tap(string name)
    {
        var target = Engine.Find(name);
        if (target == null) return false;
        var data = new PointerEventData { position = target.transform.position };
        Send<IPointerEnterHandler>(target, h => h.OnPointerEnter(data));
        Send<IPointerDownHandler>(target, h => h.OnPointerDown(data));
        Send<IPointerUpHandler>(target, h => h.OnPointerUp(data));
        Send<IPointerClickHandler>(target, h => h.OnPointerClick(data));
        return true;
    }

    /// <summary>A finger goes down on the object at a screen point, or drags on there if it is down already.</summary>
    public static bool Press(string name, float x, float y)
    {
        var target = Engine.Find(name);
        if (target == null) return false;
        var data = new PointerEventData { position = new Vector2(x, y) };
        if (pressed.Add(target)) Send<IPointerDownHandler>(target, h => h.OnPointerDown(data));
        Send<IDragHandler>(target, h => h.OnDrag(data));
        return true;
    }

    /// <summary>The finger on the object lifts.</summary>
    public static bool Release(string name)
    {
        var target = Engine.Find(name);
        if (target == null) return false;
        pressed.Remove(target);
        Send<IPointerUpHandler>(target, h => h.OnPointerUp(new PointerEventData { position = target.transform.position }));
        return true;
    }

    static void Send<T>(GameObject target, Action<T> handle)
    {
        foreach (var handler in target.GetComponents<T>())
        {
            try
            {
                handle(handler);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    /// <summary>Game time, the active texts, panels and buttons, the fish and the shark.</summary>
    public static string Status()
    {
        var status = new StringBuilder(string.Format(CultureInfo.InvariantCulture, "time {0:0.00}\n", Time.time));
        var canvas = SampleScene.Canvas.transform;
        foreach (var text in canvas.GetComponentsInChildren<Text>()) status.Append(text.name).Append(": \"").Append(text.text).Append("\"\n");
        var panels = canvas.Cast<Transform>().Where(t => t.gameObject.activeSelf && t.GetComponent<Text>() == null).Select(t => t.name);
        status.Append("panels: ").Append(string.Join(", ", panels)).Append('\n');
        var buttons = canvas.GetComponentsInChildren<IEventSystemHandler>().Select(h => ((Component)h).name).Distinct();
        status.Append("buttons: ").Append(string.Join(", ", buttons)).Append('\n');
        var player = SampleScene.Player;
        status.Append("fish: ").Append(PlayerMorphUtil.Instance.playerType).Append(player.activeSelf ? " at " + (Vector2)player.transform.position : " eaten");
        if (SampleScene.Shark.activeSelf)
        {
            status.AppendFormat(CultureInfo.InvariantCulture, ", shark {0:0.0} away", Vector2.Distance(SampleScene.Shark.transform.position, player.transform.position));
        }
        if (Time.timeScale == 0) status.Append("\npaused");
        return status.ToString();
    }
}
