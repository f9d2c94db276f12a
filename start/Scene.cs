/*
 * Creates every object of the game in one pass, adds the scripts and engine components each one
 * needs, and fills their public references so the first Engine.Frame can call Start on them. Clip
 * sets how long an Animator's clip plays, which message ends it and which bool gates it. The
 * helpers build players, opponents with their smoke, and hidden panels through the same Make call,
 * which alone decides position, active state, tag and collider.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the scene's part: creates the game's objects with the scripts from src/ and wires their
/// public fields, as the engine would load them.
/// </summary>
public static class Scene
{
    public static void Build()
    {
        // Clears the previous scene's objects, touches and coroutines, so Build can run again, as
        // the tests do between cases.
        Engine.Reset();
        Text model = Make("model", 0, 0).AddComponent<Text>();
        PlayerChange playerChange = Make("players", 0, 0).AddComponent<PlayerChange>();
        GameObject kill = Make("kill", 0, 0, false);
        kill.AddComponent<KillAnimatorController>();
        Clip(kill, 0.5f, "AnimationEndEvent", null);
        // All three players share the one kill object, which starts inactive and hides itself
        // again through its half-second clip.
        playerChange.playerEasy = Player("playerEasy", kill);
        playerChange.playerHard = Player("playerHard", kill);
        playerChange.playerBT = Player("playerBT", kill);
        playerChange.model = model;

        GameObject jump = Make("jump", 0, 0, false);
        AI_1 ai1 = Opponent("AI_1", out GameObject smoke1).AddComponent<AI_1>();
        ai1.smoke = smoke1;
        ai1.jump = jump;
        Opponent("AI_2", out GameObject smoke2).AddComponent<AI_2>().smoke = smoke2;
        GameObject ai3 = Opponent("AI_3", out GameObject smoke3);
        Clip(ai3, 1, "LaughEnd", "isLaugh");
        ai3.AddComponent<AI_3>().smoke = smoke3;
        GameObject ai4 = Opponent("AI_4", out GameObject smoke4);
        Clip(ai4, 1, "LaughEnd", "isLaugh");
        ai4.AddComponent<AI_4>().smoke = smoke4;
        // Three thin trigger boxes, 0.2 wide and 4 tall, at x -6, -2 and 7 on the opponents' row;
        // each object's tag is the same as its name.
        foreach (var (name, x) in new[] { ("GameBiganTrigger", -6f), ("AIEventTrigger", -2f), ("GamerOverTrigger", 7f) })
            Make(name, x, -1.5f, true, name, 0.2f, 4);

        GameObject AIKill = Make("AIKill", 0, 0);
        AIKill.AddComponent<AIKillAnimatorController>();
        Clip(AIKill, 1, "AIKillAnimationEnd", "isAIKill");

        GameObject buttons = Make("buttons", 0, 0, false);
        Make("GameOver_L", -10, 0).AddComponent<GameOver_L>().UI_GameOver = buttons;
        Make("GameOver_R", 10, 0).AddComponent<GameOver_R>();
        GameStrat_U up = Make("GameStrat_U", 0, 1.8f).AddComponent<GameStrat_U>();
        up.startUI_up = Make("startUI_up", 0, 0).AddComponent<Animator>();
        up.startUI_down = Make("startUI_down", 0, 0).AddComponent<Animator>();
        Make("GameStrat_D", 0, -1.8f).AddComponent<GameStrat_D>();

        Panel("help", "helpText", "HelpAnimatorEnd").AddComponent<HelpAnimatorController>();
        Panel("about", "aboutText", "AboutAnimatorEnd").AddComponent<AboutAnimatorController>();

        GameObject audio = Make("audio", 0, 0);
        audio.AddComponent<AudioSource>();
        AudioManager audioManager = audio.AddComponent<AudioManager>();
        audioManager.kill = new AudioClip { name = "kill" };
        audioManager.click = new AudioClip { name = "click" };
        audioManager.laugh = new AudioClip { name = "laugh" };
        Make("save", 0, 0).AddComponent<SaveController>();
    }

    static GameObject Make(string name, float x, float y, bool active = true, string tag = null, float width = 0, float height = 0)
    {
        GameObject o = new GameObject(name);
        o.transform.position = new Vector3(x, y, 0);
        o.SetActive(active);
        if (tag != null) o.tag = tag;
        // Only objects given a width get a collider, so only they take part in trigger entry.
        if (width > 0) o.AddComponent<BoxCollider>().size = new Vector3(width, height, 1);
        return o;
    }

    static void Clip(GameObject o, float length, string end, string onBool)
    {
        // Reuses an Animator that is already there, as on opponents, so an object never gets a
        // second Animator.
        Animator animator = o.GetComponent<Animator>() ?? o.AddComponent<Animator>();
        animator.clipLength = length;
        animator.clipEvent = end;
        animator.clipBool = onBool;
    }

    static GameObject Player(string name, GameObject kill)
    {
        // The 1 by 6 box centred at y 4.6 reaches down to y 1.6.
        GameObject player = Make(name, 4, 4.6f, true, "Player", 1, 6);
        player.AddComponent<Player_Controller>().kill_Ani = kill;
        return player;
    }

    static GameObject Opponent(string name, out GameObject smoke)
    {
        // Every opponent starts at x -8 on the row y -1.5, tagged AI, with a 1 by 1 box, a sprite
        // and an Animator.
        GameObject ai = Make(name, -8, -1.5f, true, "AI", 1, 1);
        ai.AddComponent<SpriteRenderer>();
        ai.AddComponent<Animator>();
        smoke = Make(name + "_smoke", 0, 0, false);
        smoke.AddComponent<Smoke>().AI = ai;
        Clip(smoke, 1, "SmokeEnd", null);
        return ai;
    }

    /// <summary>An inactive panel whose animated child closes it at the end of its clip.</summary>
    static GameObject Panel(string name, string child, string end)
    {
        // The panel is inactive while its child is active, so the child's clip does not run until
        // the panel is shown.
        Transform panel = Make(name, 0, 0, false).transform;
        GameObject text = Make(child, 0, 0);
        text.transform.parent = panel;
        Clip(text, 1, end, null);
        return text;
    }
}
