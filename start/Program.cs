/*
 * Reads commands from standard input line by line, runs each one against the scene that
 * Scene.Build creates once at start, and prints the game's global state after each command. Time
 * moves only through Engine.Frame in steps of 1/60 s, so wait, tap and key are the only commands
 * that run scripts; set and show change state that the next frame will see. A failing command
 * prints a line starting with "!", and the loop goes on until input ends.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: builds the scene, then runs frames of 1/60 s from commands on standard input
/// (wait S, tap, key K, set FIELD VALUE, show NAME, look).
/// </summary>
public static class Program
{
    const float Step = 1 / 60f;

    public static void Main()
    {
        // Makes float.Parse and the 0.## formats use a dot on any machine, so "wait 0.5" reads the
        // same everywhere.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scene.Build();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "") continue;
            try
            {
                Run(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
                Console.WriteLine(State());
            }
            catch (Exception e)
            {
                Console.WriteLine("! " + line.Trim() + ": " + e.Message);
            }
        }
    }

    static void Run(string[] word)
    {
        switch (word[0])
        {
            case "wait":
                // Rounds the seconds to whole frames: wait 0.5 gives 30 frames, and anything under
                // 1/120 s gives none.
                for (int i = (int)Math.Round(float.Parse(word[1]) / Step); i > 0; i--) Engine.Frame(Step);
                break;
            case "tap":
                // The press lasts one frame, because Engine.Frame clears pressed keys at its end,
                // so only that frame's Update sees the tap.
                Engine.Press(KeyCode.Mouse0);
                Engine.Frame(Step);
                break;
            case "key":
                Engine.Press(Enum.Parse<KeyCode>(word[1], true));
                Engine.Frame(Step);
                break;
            case "set":
                FieldInfo field = typeof(GlobalScript).GetField(word[1]) ?? throw new ArgumentException("no GlobalScript field " + word[1]);
                // Enums parse by member name and other types go through Convert.ChangeType, so
                // "set numberOfTimes 2" stores an int and "set playerType hard" an enum value;
                // SetValue with a null target works only for static fields.
                field.SetValue(null, field.FieldType.IsEnum ? Enum.Parse(field.FieldType, word[2]) : Convert.ChangeType(word[2], field.FieldType));
                break;
            case "show":
                (Engine.objects.FirstOrDefault(o => o.name == word[1]) ?? throw new ArgumentException("no object " + word[1])).SetActive(true);
                break;
            case "look":
                foreach (GameObject o in Engine.objects) Console.WriteLine(Look(o));
                break;
            default:
                throw new ArgumentException("unknown command; use wait S, tap, key Q|Space, set FIELD VALUE, show NAME, look");
        }
    }

    static string Look(GameObject o)
    {
        string s = $"{o.name} active={o.activeSelf} pos=({o.transform.position.x:0.##}, {o.transform.position.y:0.##})";
        if (o.GetComponent<SpriteRenderer>() is SpriteRenderer sprite) s += " sprite=" + sprite.enabled;
        if (o.GetComponent<BoxCollider>() is BoxCollider box) s += " collider=" + box.enabled;
        // Appends every bool parameter the Animator holds, in the dictionary's order.
        if (o.GetComponent<Animator>() is Animator animator)
            s += string.Concat(animator.bools.Select(b => $" {b.Key}={b.Value}"));
        if (o.GetComponent<Text>() is Text text) s += " text=" + text.text;
        return s;
    }

    static string State() =>
        $"score={GlobalScript.score} kills={GlobalScript.AI_1_killNumber},{GlobalScript.AI_2_killNumber},{GlobalScript.AI_3_killNumber},{GlobalScript.AI_4_killNumber}"
        + $" _kills={GlobalScript._AI_1_killNumber},{GlobalScript._AI_2_killNumber},{GlobalScript._AI_3_killNumber},{GlobalScript._AI_4_killNumber}"
        + $" numberOfMonsters={GlobalScript.numberOfMonsters} numberOfTimes={GlobalScript.numberOfTimes} AI_type={GlobalScript.AI_type}"
        + $" isGameOver={GlobalScript.isGameOver} isJump={GlobalScript.isJump} player_isClick={GlobalScript.player_isClick} timeScale={Time.timeScale:0.##}";
}
