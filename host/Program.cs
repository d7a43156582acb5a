// The start: builds the game's scene, runs its frames and takes the user's taps as typed commands,
// one a line, running a frame after each. See README.md for the commands.
using System;
using System.Globalization;
using System.Reflection;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        bool quit = false;
        Application.quitting += () => quit = true;
        SceneBuilder.Build();
        // As the store SDK does when it starts, read the store's assets.
        foreach (VirtualGood good in SceneBuilder.Get<ConsoliStore>("ConsoliStore").GetGoods())
            Console.WriteLine("Store good: " + good.GetType().Name + " " + good.ItemId);
        Engine.Frame();
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                if (words.Length == 0)
                    continue;
                else if (words[0] == "wait")
                    Engine.Run(double.Parse(words[1]));
                else if (words[0] == "key")
                    Input.heldKey = Enum.Parse<KeyCode>(words[1]);
                else if (words[0] == "touch" || words[0] == "untouch")
                {
                    string message = words[0] == "touch" ? "OnCollisionEnter2D" : "OnCollisionExit2D";
                    Find(words[1]).SendMessage(message, new Collision2D { gameObject = Find(words[2]) });
                    Find(words[2]).SendMessage(message, new Collision2D { gameObject = Find(words[1]) });
                }
                else if (words[0] == "show")
                    Show(Find(words[1]));
                else
                    Tap(words);
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException)
                    e = e.InnerException;
                Console.WriteLine("error: " + e.Message);
            }
            Engine.Frame();
            Input.heldKey = KeyCode.None;
        }
    }

    static GameObject Find(string name)
    {
        GameObject go = SceneBuilder.Get(name);
        if (go == null)
            throw new ArgumentException("no object named " + name);
        return go;
    }

    /// <summary>Calls the method on the component of the object that has it, as a button's OnClick does.</summary>
    static void Tap(string[] words)
    {
        if (words.Length < 2)
            throw new ArgumentException("usage: <object> <method> [args...]");
        foreach (Component c in Find(words[0]).GetComponents<Component>())
            foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                ParameterInfo[] parameters = m.GetParameters();
                if (m.Name != words[1] || parameters.Length < words.Length - 2)
                    continue;
                object[] args = new object[parameters.Length];
                for (int i = 0; i < parameters.Length; i++)
                    args[i] = i + 2 < words.Length ? Convert(words[i + 2], parameters[i].ParameterType) : parameters[i].DefaultValue;
                m.Invoke(c, args);
                return;
            }
        throw new ArgumentException(words[0] + " has no method " + words[1]);
    }

    static object Convert(string word, Type type)
    {
        if (type == typeof(GameObject))
            return Find(word);
        if (type == typeof(Transform))
            return Find(word).transform;
        return System.Convert.ChangeType(word, type);
    }

    static void Show(GameObject go)
    {
        Console.WriteLine(go.name + (go.activeSelf ? " (active) at " : " (inactive) at ") + go.transform.position);
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c is Transform)
                continue;
            Console.WriteLine("  " + c.GetType().Name);
            foreach (FieldInfo f in Engine.Fields(c.GetType()))
            {
                string value = Describe(f.GetValue(c));
                if (value != null)
                    Console.WriteLine("    " + f.Name + ": " + value);
            }
        }
    }

    static string Describe(object value)
    {
        switch (value)
        {
            case Text text:
                return "\"" + text.text + "\" " + text.color;
            case Image image:
                return "sprite " + (image.sprite == null ? "none" : image.sprite.name) + ", fill " + image.fillAmount;
            case Button button:
                return button.interactable ? "interactable" : "not interactable";
            case GameObject go:
                return go.activeSelf ? "active" : "inactive";
            case string s:
                return "\"" + s + "\"";
            case int or float or bool or Color or Vector3:
                return value.ToString();
        }
        return null;
    }
}
