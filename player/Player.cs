// The start: does the engine's host part. It registers the two scenes, loads scene 0, then reads
// typed commands from standard input and runs one frame of 1/60 s after each.
using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
    public const float step = 1 / 60F;

    public static void Main()
    {
        Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            Command(line);
        PlayerPrefs.Save();
    }

    public static void Start()
    {
        Scenes.Register();
        Application.LoadLevel(0);
        // The scene loads at the end of the first frame; the ad object that its Start adds starts
        // in the third.
        for (int i = 0; i < 3; i++)
            Engine.Step(step);
    }

    /// <summary>
    /// tap X Y, back, press Type.Method [arg], wait S or look.
    /// </summary>
    public static void Command(string line)
    {
        string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        switch (words[0])
        {
            case "tap":
                if (words.Length < 3 || !Number(words[1], out float x) || !Number(words[2], out float y))
                    goto default;
                Input.touches = new Touch[] { new Touch { position = new Vector2(x, y), phase = TouchPhase.Began } };
                break;
            case "back":
                Input.keys.Add(KeyCode.Escape);
                break;
            case "press":
                if (words.Length < 2 || !Press(words[1], words.Length > 2 ? words[2] : null))
                    goto default;
                break;
            case "wait":
                if (words.Length < 2 || !Number(words[1], out float seconds))
                    goto default;
                for (int i = 1; i < Math.Round(seconds / step); i++)
                    Engine.Step(step);
                break;
            case "look":
                Look();
                break;
            default:
                Console.WriteLine("unknown command: " + line + " (tap X Y, back, press Type.Method [arg], wait S, look)");
                return;
        }
        Engine.Step(step);
    }

    static bool Number(string word, out float number)
    {
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
    }

    /// <summary>
    /// Calls the public method on the active component of that type, as a UI button does. False when
    /// the argument can't be read as the method's parameter type.
    /// </summary>
    static bool Press(string target, string argument)
    {
        string[] names = target.Split('.');
        foreach (GameObject gameObject in Engine.objects.FindAll(o => o.activeInHierarchy))
        {
            foreach (Component component in gameObject.GetComponents<Component>())
            {
                if (component.GetType().Name != names[0])
                    continue;
                foreach (MethodInfo method in component.GetType().GetMethods())
                {
                    ParameterInfo[] parameters = method.GetParameters();
                    if (method.Name != names[names.Length - 1] || parameters.Length != (argument == null ? 0 : 1))
                        continue;
                    object[] arguments;
                    try
                    {
                        arguments = argument == null ? null : new object[] { Convert.ChangeType(argument, parameters[0].ParameterType, CultureInfo.InvariantCulture) };
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                    try
                    {
                        method.Invoke(component, arguments);
                    }
                    catch (TargetInvocationException e)
                    {
                        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                    return true;
                }
            }
        }
        Console.WriteLine("nothing to press: " + target);
        return true;
    }

    /// <summary>
    /// Prints what the screen shows: panels, buttons, texts, images, playing sounds, played
    /// animations and the insects that the camera shows, at their screen positions.
    /// </summary>
    public static void Look()
    {
        foreach (GameObject gameObject in Engine.objects)
        {
            if (!gameObject.activeInHierarchy)
                continue;
            if (gameObject.GetComponent<CanvasGroup>() != null)
                Console.WriteLine("panel " + gameObject.name);
            Button button = gameObject.GetComponent<Button>();
            if (button != null && button.enabled)
                Console.WriteLine("button " + gameObject.name);
            Text text = gameObject.GetComponent<Text>();
            if (text != null)
                Console.WriteLine("text " + gameObject.name + ": " + text.text.Replace("\n", "\\n"));
            Image image = gameObject.GetComponent<Image>();
            if (image != null && image.enabled)
                Console.WriteLine("image " + gameObject.name);
            foreach (AudioSource sound in gameObject.GetComponents<AudioSource>())
            {
                if (sound.isPlaying)
                    Console.WriteLine("sound " + gameObject.name);
            }
            Animation animation = gameObject.GetComponent<Animation>();
            if (animation != null && animation.played != null)
                Console.WriteLine("animation " + gameObject.name + ": " + animation.played);
            if ((gameObject.tag == "Beetle" || gameObject.tag == "Hornet") && Shows(gameObject))
            {
                Vector3 point = Camera.main.WorldToScreenPoint(gameObject.transform.position);
                Console.WriteLine("insect " + gameObject.tag + " " + gameObject.name.Replace("(Clone)", "") + " at " + Math.Round(point.x) + " " + Math.Round(point.y));
            }
        }
    }

    /// <summary>
    /// Whether the camera shows the object: its layer is in the culling mask and it is on screen.
    /// </summary>
    public static bool Shows(GameObject gameObject)
    {
        Vector3 point = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        return (Camera.main.cullingMask & (1 << gameObject.layer)) != 0 && point.x >= 0 && point.x <= Screen.width && point.y >= 0 && point.y <= Screen.height;
    }
}
