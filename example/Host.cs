// The host's part that Unity plays in the game: it loads scene 0, runs the frames and delivers
// touches and physics contacts from typed commands, one a line on standard input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null) Command(line);
    }

    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
    }

    public static void Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
        switch (words[0])
        {
            case "tap" when words.Length > 1: Tap(words[1], words.Skip(2).Select(int.Parse).Cast<object>().ToArray()); return;
            case "down" when target?.GetComponent<EventTrigger>() != null: target.GetComponent<EventTrigger>().OnPointerDown(new PointerEventData()); return;
            case "up" when target?.GetComponent<EventTrigger>() != null: target.GetComponent<EventTrigger>().OnPointerUp(new PointerEventData()); return;
            case "enter" when target != null:
                target.SendMessage("OnTriggerEnter", GameObject.FindGameObjectWithTag("Car").GetComponent<Collider>());
                return;
            case "hit" when target != null && words.Length > 2:
                var car = GameObject.FindGameObjectWithTag("Car");
                var contacts = new[] { new ContactPoint { point = target.transform.position } };
                var velocity = new Vector3(0, 0, float.Parse(words[2]));
                target.SendMessage("OnCollisionEnter", new Collision { gameObject = car, contacts = contacts, relativeVelocity = velocity });
                car.SendMessage("OnCollisionEnter", new Collision { gameObject = target, contacts = contacts, relativeVelocity = velocity });
                return;
            case "move" when target != null && words.Length > 4:
                target.transform.position = new Vector3(float.Parse(words[2]), float.Parse(words[3]), float.Parse(words[4]));
                return;
            case "frames" when words.Length > 1:
                for (int i = int.Parse(words[1]); i > 0; i--) PlayerLoop.Frame();
                return;
            case "show": Show(); return;
        }
        bool named = new[] { "down", "up", "enter", "hit", "move" }.Contains(words[0]) && words.Length > 1 && target == null;
        Console.WriteLine(named ? "no such object: " + words[1] : "unknown command: " + line);
    }

    /// <summary>A UI button: calls the public handler on the active component of that type.</summary>
    static void Tap(string handler, object[] args)
    {
        var parts = handler.Split('.');
        var type = typeof(Menu).Assembly.GetType(parts[0]);
        var component = type == null ? null : UnityEngine.Object.FindObjectsOfType(type).FirstOrDefault();
        var method = parts.Length == 2 ? type?.GetMethod(parts[1]) : null;
        if (component == null || method == null || method.GetParameters().Length != args.Length)
            Console.WriteLine("no such button: " + handler);
        else
            method.Invoke(component, args);
    }

    static void Show()
    {
        Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
        var panels = PlayerLoop.Objects.Where(g => g.transform.parent?.name == "Canvas" && g.activeInHierarchy);
        Console.WriteLine("panels: " + string.Join(", ", panels.Select(g => g.name)));
        foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>())
            Console.WriteLine(text.name + ": " + text.text);
    }
}
