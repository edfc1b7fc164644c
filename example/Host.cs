/*
 * Drives the game from text commands. The constructor starts the engine on the Menu scene and runs
 * one frame. Run parses each command, sets the stub Input state or acts on the scene, then
 * advances one 1/60 s frame. Engine.Frame clears the input flags after that frame, so a press,
 * release, right click or key lasts one frame while the mouse position stays. Click and Hit reach
 * scripts by reflection and SendMessage, and Hit keeps the last hoop entered so that the next hit
 * can leave it first. Errors are printed and cost no frame.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: it loads the scenes, runs frames of 1/60 s and turns typed commands into a
/// player's input, one frame after each command unless the command says otherwise.
/// </summary>
public class Host
{
    /// <summary>
    /// Length of every frame, and also the divisor for wait: "wait 0.5" runs Math.Round(0.5 /
    /// (1/60)) = 30 frames.
    /// </summary>
    const float frame = 1f / 60;
    /// <summary>
    /// The bowl the ball last entered. The next hit sends it an exit before the new enter.
    /// </summary>
    GameObject lastHoop;

    public Host()
    {
        // The first name is the scene loaded now. The frame after it runs the scripts' Start
        // methods before any command arrives.
        Engine.Start(Scenes.Build, "Menu", "GamePlay", "TimerGamePlay");
        Engine.Frame(frame);
    }

    /// <summary>Plays one command; false once the game has ended.</summary>
    public bool Run(string line)
    {
        // RemoveEmptyEntries makes a blank or all-space line give no words, so FirstOrDefault is
        // null and the line is skipped without a frame.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                return true;
            case "quit":
                return false;
            case "click":
                if (!Click(words[1], words.ElementAtOrDefault(2)))
                {
                    // Errors print and return true: the session goes on and no frame runs.
                    return Say("no script in this scene has a public " + words[1]);
                }
                break;
            case "key":
                if (!Enum.TryParse(words[1], out Input.heldKey))
                {
                    return Say("no key " + words[1]);
                }
                break;
            case "press":
                Input.mousePosition = Point(words);
                Input.buttonDown = 0;
                break;
            case "move":
                Input.mousePosition = Point(words);
                break;
            case "release":
                Input.buttonUp = true;
                break;
            case "rightclick":
                Input.buttonDown = 1;
                break;
            case "hit":
                if (!Hit(words[1]))
                {
                    return Say("no ball, or nothing tagged " + words[1] + " in this scene");
                }
                break;
            case "wait":
                // The count is rounded to whole frames, so a time under half a frame runs none.
                // The loop stops as soon as a script ends the game.
                for (int i = (int)Math.Round(Number(words[1]) / frame); i > 0 && !Engine.quit; i--)
                {
                    Engine.Frame(frame);
                }
                return !Engine.quit;
            case "show":
                Show();
                return true;
            default:
                return Say("unknown command: " + line);
        }
        // Every command that reaches here costs exactly one frame, and the input it set is seen in
        // that frame.
        Engine.Frame(frame);
        return !Engine.quit;
    }

    static bool Say(string message)
    {
        Console.WriteLine(message);
        return true;
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static Vector3 Point(string[] words)
    {
        return new Vector3(Number(words[1]), Number(words[2]), 0);
    }

    /// <summary>A UI button: the public method of the scene's script that has it, with the argument it takes.</summary>
    static bool Click(string method, string argument)
    {
        // Scripts are tried in Engine.Scene order, which holds only active objects. A button on a
        // hidden panel cannot be clicked, and the first script that declares the method wins.
        foreach (MonoBehaviour script in Engine.Scene.SelectMany(o => o.GetComponents<MonoBehaviour>()))
        {
            MethodInfo info = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (info != null)
            {
                // The one word after the name is converted to each parameter's type, so "click
                // ShowInterstitial 1" passes the int 1. A method without parameters ignores the
                // word.
                object[] args = info.GetParameters().Select(p => Convert.ChangeType(argument, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
                // DoNotWrapExceptions lets an exception from the script surface as itself rather
                // than inside a TargetInvocationException.
                info.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
                return true;
            }
        }
        return false;
    }

    /// <summary>The ball's flight ends on the newest object with the tag: it leaves the hoop it touched last and touches that one.</summary>
    bool Hit(string tag)
    {
        // Engine.Scene keeps creation order, so LastOrDefault picks the most recently created
        // active object with the tag.
        GameObject target = Engine.Scene.LastOrDefault(o => o.tag == tag);
        if (Player.instance == null || target == null)
        {
            return false;
        }
        GameObject ball = Player.instance.gameObject;
        if (lastHoop != null)
        {
            // The exit is sent even when the new target is the same hoop. A destroyed hoop
            // compares equal to null and is skipped.
            ball.SendMessage("OnCollisionExit2D", new Collision2D(lastHoop));
        }
        ball.transform.position = target.transform.position;
        ball.SendMessage("OnCollisionEnter2D", new Collision2D(target));
        // Only tags ending in Bowl (Bowl, DiamondBowl, ClockPlusBowl) are remembered, so hitting
        // DieCollider leaves the last hoop unchanged.
        if (tag.EndsWith("Bowl"))
        {
            lastHoop = target;
        }
        return true;
    }

    static void Show()
    {
        Console.WriteLine("scene " + Application.loadedLevelName + ", timeScale " + Time.timeScale.ToString(CultureInfo.InvariantCulture));
        foreach (GameObject go in Engine.Scene)
        {
            // Each line gives the object's name and world position, then the extras Shows finds
            // among its components.
            Console.WriteLine(go.name + " " + go.transform.position + string.Concat(go.GetComponents<Component>().Select(Shows)));
        }
    }

    static string Shows(Component component)
    {
        switch (component)
        {
            case Text text: return " text \"" + text.text + "\"";
            case CanvasGroup group: return " alpha " + group.alpha.ToString(CultureInfo.InvariantCulture);
            case AudioSource source: return " mute " + source.mute;
            case Rigidbody2D body: return " velocity " + body.velocity;
            case Animator animator: return " state " + animator.state;
            case SpriteRenderer sprite: return " colour " + sprite.color;
            default: return "";
        }
    }
}
