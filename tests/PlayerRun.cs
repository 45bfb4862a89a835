using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a new run of the player: the statics as at start-up, fresh prefs, a fixed seed,
/// and the console captured.
/// </summary>
public abstract class PlayerRun
{
    static Dictionary<FieldInfo, object> startUp;
    StringWriter output = new StringWriter();

    protected string started;
    bool running = false;

    protected PlayerRun()
    {
        Console.SetOut(output);
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "playerprefs-tests.txt");
        File.Delete(PlayerPrefs.path);
        started = StartAgain();
    }

    /// <summary>
    /// Ends the run and starts the player again, as a new process would; only the prefs file
    /// stays.
    /// </summary>
    protected string StartAgain()
    {
        if (running)
            PlayerPrefs.Save();
        running = true;
        string prefs = PlayerPrefs.path;
        if (startUp == null)
        {
            startUp = new Dictionary<FieldInfo, object>();
            foreach (Type type in Types())
                RuntimeHelpers.RunClassConstructor(type.TypeHandle);
            foreach (FieldInfo field in Fields())
                startUp[field] = field.GetValue(null);
        }
        foreach (KeyValuePair<FieldInfo, object> pair in startUp)
        {
            pair.Key.SetValue(null, pair.Value);
            if (pair.Value is IList)
                ((IList)pair.Value).Clear();
            if (pair.Value is IDictionary)
                ((IDictionary)pair.Value).Clear();
        }
        PlayerPrefs.path = prefs;
        UnityEngine.Random.InitState(7);
        return Printed(Player.Start);
    }

    static IEnumerable<Type> Types()
    {
        foreach (Assembly assembly in new Assembly[] { typeof(GameController).Assembly, typeof(Engine).Assembly, typeof(Player).Assembly })
        {
            foreach (Type type in assembly.GetTypes())
            {
                if (!type.ContainsGenericParameters)
                    yield return type;
            }
        }
    }

    static IEnumerable<FieldInfo> Fields()
    {
        foreach (Type type in Types())
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!field.IsLiteral && !field.IsInitOnly)
                    yield return field;
            }
        }
    }

    /// <summary>
    /// Runs the commands and returns what they printed.
    /// </summary>
    protected string Run(params string[] commands)
    {
        return Printed(() => Array.ForEach(commands, Player.Command));
    }

    protected string Printed(Action action)
    {
        int from = output.GetStringBuilder().Length;
        action();
        return output.ToString().Substring(from);
    }

    protected static T Find<T>() where T : Component
    {
        foreach (GameObject gameObject in Engine.objects)
        {
            if (gameObject.activeInHierarchy && gameObject.GetComponent<T>() != null)
                return gameObject.GetComponent<T>();
        }
        return null;
    }

    protected static GameObject Named(string name)
    {
        return Engine.objects.Find(o => o.name == name);
    }

    protected static bool Shown(string name)
    {
        GameObject gameObject = Named(name);
        return gameObject != null && gameObject.activeInHierarchy;
    }

    /// <summary>
    /// Insects that the camera shows, with the given tag.
    /// </summary>
    protected static List<GameObject> Insects(string tag = "Beetle")
    {
        return new List<GameObject>(GameObject.FindGameObjectsWithTag(tag)).FindAll(Player.Shows);
    }

    protected string Tap(GameObject insect)
    {
        Vector3 point = Camera.main.WorldToScreenPoint(insect.transform.position);
        return Run("tap " + point.x + " " + point.y);
    }

    protected string Play()
    {
        return Run("press MainMenu.PlayButtonEvent", "wait 1");
    }

    /// <summary>
    /// Runs frames until the condition holds; with smash, taps every beetle that shows and
    /// closes the notices.
    /// </summary>
    protected string Until(Func<bool> condition, bool smash = false)
    {
        return Printed(() =>
        {
            for (float time = Time.time; !condition(); )
            {
                Assert.True(Time.time - time < 120, "waited two minutes");
                if (smash && Insects().Count > 0)
                    Tap(Insects()[0]);
                else if (smash && Shown("In Game Panel"))
                    Run("press GameController.SetPaused false");
                else
                    Engine.Step(Player.step);
            }
        });
    }

    protected static bool GameOver()
    {
        return Shown("Game Over Panel");
    }

    protected static int Score()
    {
        return Number("Score");
    }

    /// <summary>
    /// The number after the word on a HUD label: "Score 12", "LeveL 2".
    /// </summary>
    protected static int Number(string label)
    {
        return int.Parse(Named(label).GetComponent<UnityEngine.UI.Text>().text.Substring(6));
    }
}
