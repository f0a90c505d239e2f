/*
 * Turns lines of standard input into game commands: after the scene builders are registered and
 * MainMenu is loaded, each line is split into words, dispatched on its first word, and followed by
 * one zero-second frame. Tap and Set reach scripts by reflection, finding a type by its simple
 * name and an instance as the first component of exactly that type. Any exception from a command
 * is printed, and the loop goes on.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Assets.All_Scripts;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part: runs the frame loop and passes typed commands to the scripts, one a line.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Start();
        SceneManager.LoadScene("MainMenu");
        string line;
        // has_quit is tested before the next read, so a command that ends in Application.Quit
        // stops the loop after its frame.
        while (!Application.has_quit && (line = Console.ReadLine()) != null)
        {
            // A blank or all-space line gives no words and is skipped; a command missing its words
            // throws IndexOutOfRangeException, which is printed below.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            try
            {
                Run(words);
                // The extra zero-second frame runs Start for scripts the command created, and one
                // more Update, without moving time.
                Engine.Frame(0f);
            }
            catch (Exception e)
            {
                // Reflected calls wrap a script's exception in TargetInvocationException, so the
                // inner message is the useful one.
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }
    }

    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "scene": SceneManager.LoadScene(words[1]); break;
            // The key is down only in this frame, because Frame clears it at its end.
            case "key": Engine.Frame(0f, Enum.Parse<KeyCode>(words[1])); break;
            case "tap": Tap(words[1], words.Skip(2).ToArray()); break;
            case "set": Set(words[1], words[2]); break;
            case "wait": Scenes.Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
            case "focus": Engine.Focus(bool.Parse(words[1])); break;
            case "show": Show(); break;
            default: Console.WriteLine("unknown command " + words[0]); break;
        }
    }

    // Calls a public method of the scene's component, or a static one, and prints what it returns.
    static void Tap(string target, string[] args)
    {
        var type = TypeOf(target);
        string name = target.Split('.')[1];
        // The first method with that name and argument count wins, so "tap
        // ScoreController.AddPoint 3" picks a one-parameter AddPoint and converts "3" to its
        // parameter's type.
        var method = type.GetMethods().FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length)
            ?? throw new ArgumentException("unknown method " + target);
        // ChangeType handles numbers, bool and string here; other parameter types throw
        // InvalidCastException.
        var values = method.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        var result = method.Invoke(method.IsStatic ? null : ComponentOf(type), values);
        if (method.ReturnType != typeof(void)) Console.WriteLine(result);
    }

    static void Set(string target, string value)
    {
        var field = TypeOf(target).GetField(target.Split('.')[1]) ?? throw new ArgumentException("unknown field " + target);
        field.SetValue(field.IsStatic ? null : ComponentOf(field.DeclaringType), Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
    }

    static Type TypeOf(string target)
    {
        // Types are matched on their simple name with the namespace ignored, which is how
        // GlobalVariables is found; of two types with the same name, the first one returned wins.
        return typeof(ScoreController).Assembly.GetTypes().FirstOrDefault(t => t.Name == target.Split('.')[0])
            ?? throw new ArgumentException("unknown type " + target);
    }

    static Component ComponentOf(Type type)
    {
        // Only an exact type matches, not a subclass, and inactive objects and disabled scripts
        // still count.
        return Engine.objects.SelectMany(o => o.components).FirstOrDefault(c => c.GetType() == type)
            ?? throw new ArgumentException("no " + type.Name + " in this scene");
    }

    // The screen: the scene, the time scale, the shared values, and each active object.
    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name + ", time scale " + Time.timeScale);
        foreach (var type in new[] { typeof(GlobalVariables), typeof(Player_statistics), typeof(PlayerInventory) })
        {
            Console.WriteLine(type.Name + ":" + Values(type, null));
        }
        foreach (var shown in Engine.objects.Where(o => o.activeSelf))
        {
            Console.WriteLine("  " + shown.name + string.Concat(shown.components.Select(Describe)));
        }
    }

    static string Describe(Component component)
    {
        switch (component)
        {
            case Text text: return " \"" + text.text?.Replace("\n", "\\n") + "\"";
            case Image image: return " [" + image.sprite?.name + "]";
            case AudioSource audio: return audio.isPlaying ? " playing" : " stopped";
            case RectTransform rect: return " pos (" + rect.anchoredPosition.x + ", " + rect.anchoredPosition.y + ") scale " + rect.localScale.x;
            case MonoBehaviour script: return (script.enabled ? "" : " off") + Values(script.GetType(), script);
        }
        return "";
    }

    // The public number and flag fields of the type, its static ones where target is null.
    static string Values(Type type, object target)
    {
        // DeclaredOnly leaves out inherited fields such as enabled, which Describe shows as "
        // off"; IsPrimitive keeps numbers and bools but drops strings and arrays.
        var flags = BindingFlags.Public | BindingFlags.DeclaredOnly | (target == null ? BindingFlags.Static : BindingFlags.Instance);
        return string.Concat(type.GetFields(flags).Where(f => f.FieldType.IsPrimitive).Select(f => " " + f.Name + "=" + f.GetValue(target)));
    }
}
