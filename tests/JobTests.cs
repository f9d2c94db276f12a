/*
 * Tests the game's behaviours by building the real scene, setting GlobalScript fields directly and
 * driving Engine.Frame at 1/60 s, then checking positions, flags, Animator bools and printed
 * sounds. Fresh gives every test the same start; Wait, Tap and Key move time on the way the
 * start's commands do; Hit and Event set up the two situations most tests need, a kill and an
 * opponent reaching the event trigger. Outcomes that depend on Random are checked over many seeds,
 * and Until searches seeds for a wanted outcome. Scene, globals and console output are shared
 * statics, so the tests must run one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of shared/JOBS.md, then the rules they rest on, each through the scene that the
/// start builds and the stand-in's frame loop.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Each test process gets its own save folder, so parallel runs of the suite do not share
    /// WJson.txt.
    /// </summary>
    static readonly string Folder = Path.Combine(Path.GetTempPath(), "stomp-tests-" + Environment.ProcessId);
    StringWriter output;

    /// <summary>Fresh GlobalScript values, no save file, a new scene that has run its first frame, a seeded Random.</summary>
    void Fresh(int seed = 1)
    {
        // The order matters: the save path is set and the old save deleted before Build, the seed
        // comes after Build, and the single frame runs Start on every active script before a test
        // begins.
        ClearGlobals();
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Folder);
        File.Delete(Path.Combine(Application.persistentDataPath, "WJson.txt"));
        Scene.Build();
        UnityEngine.Random.InitState(seed);
        // Output is captured from here on, so Sounds counts only what this test played.
        Console.SetOut(output = new StringWriter());
        Wait(1 / 60f);
    }

    static void ClearGlobals()
    {
        foreach (FieldInfo field in typeof(GlobalScript).GetFields())
            field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
        GlobalScript.ScoreRate = 1;
        GlobalScript.isChangeSpeed = true;
    }

    static void Wait(float seconds)
    {
        // Rounds the same way as the start's wait: 0.3 s is 18 frames.
        for (int i = (int)Math.Round(seconds * 60); i > 0; i--) Engine.Frame(1 / 60f);
    }

    static void Tap() => Key(KeyCode.Mouse0);

    static void Key(KeyCode key)
    {
        Engine.Press(key);
        Engine.Frame(1 / 60f);
    }

    static GameObject Find(string name) => Engine.objects.First(o => o.name == name);

    static Vector3 At(string name) => Find(name).transform.position;

    /// <summary>Puts an opponent into the resting player's box, so the next frames bring one kill.</summary>
    static void Hit()
    {
        // The player's box spans y 1.6 to 7.6 and this opponent's box spans y 1 to 2 at the same
        // x, so the two boxes overlap by 0.4 on the next frame.
        Find("AI_1").transform.position = new Vector3(4, 1.5f, 0);
        Wait(2 / 60f);
    }

    /// <summary>
    /// Runs an opponent into the event trigger in that round and tells what it does there: "run"
    /// with its new speed, "retreat", "smoke", "laugh", or "none" when it passes unchanged.
    /// </summary>
    string Event(string ai, int round, int seed)
    {
        Fresh(seed);
        // Takes the number after "AI_", so "AI_3" sets type 3.
        GlobalScript.AI_type = int.Parse(ai.Substring(3));
        GlobalScript.numberOfTimes = round;
        GlobalScript.isStart = true;
        // This frame starts the opponent moving from x -8, and its first move is taken as the base
        // speed.
        Engine.Frame(1 / 60f);
        float x = At(ai).x, step = x + 8; // its first step from -8, at its base speed
        while (x < 0)
        {
            Engine.Frame(1 / 60f);
            if (Find(ai + "_smoke").activeSelf) return "smoke";
            if (Find(ai).GetComponent<Animator>().GetBool("isLaugh")) return "laugh";
            float dx = At(ai).x - x;
            x = At(ai).x;
            // A frame whose move differs from the first by more than 0.001 names the event: a
            // backward move is a retreat, and a faster one is given in units a second, so a move
            // of 0.1 a frame gives "run 6".
            if (Math.Abs(dx - step) > 0.001f) return dx < 0 ? "retreat" : "run " + Math.Round(dx * 60);
        }
        return "none";
    }

    /// <summary>Tries seeds until the opponent does that at the event trigger, and leaves the scene there.</summary>
    void Until(string ai, int round, string outcome)
    {
        // Fails once 49 seeds have been tried without the outcome.
        for (int seed = 1; Event(ai, round, seed) != outcome; seed++)
            Assert.True(seed < 50, ai + " never does " + outcome);
    }

    int Sounds(string clip) => output.ToString().Split('\n').Count(l => l.Trim() == "sound: " + clip);

    [Fact]
    public void ChoosingACharacterShowsOnlyIt()
    {
        Fresh();
        foreach (var (type, name, text) in new[] { (PlayerType.hard, "playerHard", "HARD"), (PlayerType.BT, "playerBT", "BT"), (PlayerType.easy, "playerEasy", "EASY") })
        {
            GlobalScript.playerType = type;
            GlobalScript.isPlayerChoose = false;
            GlobalScript.ScoreRate = 5;
            Wait(1 / 60f);
            // Exactly one player is active after a choice, the one for the chosen type.
            Assert.Equal(new[] { name }, new[] { "playerEasy", "playerHard", "playerBT" }.Where(p => Find(p).activeSelf));
            Assert.Equal(text, Find("model").GetComponent<UnityEngine.UI.Text>().text);
            // Choosing a character sets ScoreRate back to 1, whatever it was before.
            Assert.Equal(1, GlobalScript.ScoreRate);
        }
        GlobalScript.playerType = PlayerType.BT;
        Wait(1 / 60f);
        // isPlayerChoose is not cleared again here, so the new playerType is not applied and the
        // easy player stays shown.
        Assert.True(Find("playerEasy").activeSelf);
    }

    [Fact]
    public void StartPanelsLeaveAndBounceBackOnce()
    {
        Fresh();
        GlobalScript.isStart = true;
        Wait(1);
        Assert.Equal(5.5f, At("GameStrat_U").y);
        Assert.Equal(-5.5f, At("GameStrat_D").y);
        GlobalScript.isStart = false;
        GlobalScript.isToStart = true;
        Wait(0.2f);
        // 0.2 s into the return the bounce has not started; after a full second the panels are
        // back at y 1.8 and -1.8 and both bounce bools are set.
        Assert.False(Find("startUI_up").GetComponent<Animator>().GetBool("isReturn"));
        Wait(0.8f);
        Assert.Equal(1.8f, At("GameStrat_U").y);
        Assert.Equal(-1.8f, At("GameStrat_D").y);
        Assert.True(Find("startUI_up").GetComponent<Animator>().GetBool("isReturn"));
        Assert.True(Find("startUI_down").GetComponent<Animator>().GetBool("isReturn"));

        Find("startUI_up").GetComponent<Animator>().SetBool("isReturn", false);
        GlobalScript.isToStart = false;
        GlobalScript.isStart = true;
        Wait(1);
        GlobalScript.isStart = false;
        GlobalScript.isToStart = true;
        Wait(1);
        // A second return leaves the cleared bool false, so the bounce plays only once.
        Assert.False(Find("startUI_up").GetComponent<Animator>().GetBool("isReturn"));
    }

    [Fact]
    public void TapDashesDownRisesAndDriftsBack()
    {
        Fresh();
        GlobalScript.isStart = true;
        Wait(1);
        Tap();
        float lowest = 9;
        bool down = false, back = false;
        for (int frame = 0; frame < 120; frame++)
        {
            Engine.Frame(1 / 60f);
            lowest = Math.Min(lowest, At("playerEasy").y);
            down |= GlobalScript.Player_isDown;
            back |= GlobalScript.Player_isBack;
        }
        // The dash goes down 3 units, from 4.6 to 1.6, and taps stay off until the player is back
        // at 4.6.
        Assert.Equal(1.6f, lowest, 3);
        Assert.True(down && back);
        Assert.False(GlobalScript.player_isClick);
        Wait(0.3f);
        Assert.Equal(4.6f, At("playerEasy").y, 3);
        Assert.True(GlobalScript.player_isClick);
    }

    [Fact]
    public void TapsOutsidePlayAreIgnored()
    {
        Fresh();
        // Before isStart is set, a tap moves nothing, even with taps allowed.
        GlobalScript.player_isClick = true;
        Tap();
        Wait(0.1f);
        Assert.Equal(4.6f, At("playerEasy").y);
        GlobalScript.isStart = true;
        Wait(1);
        Tap();
        Wait(1);
        float drifting = At("playerEasy").y;
        Tap();
        Wait(0.3f);
        // A tap while the player drifts back does not start another dash: the player keeps rising.
        Assert.True(At("playerEasy").y > drifting);
        Wait(1.2f);
        GlobalScript.isGameOver = true;
        Tap();
        Wait(0.1f);
        // Once isGameOver is set, taps are ignored again.
        Assert.Equal(4.6f, At("playerEasy").y, 3);
        Assert.True(GlobalScript.player_isClick);
    }

    [Fact]
    public void StompOnAnOpponentKillsAndScores()
    {
        Fresh();
        GlobalScript.isStart = true;
        while (At("AI_1").x < 3.2f) Engine.Frame(1 / 60f);
        // AI_1 has just reached x 3.2, below the player at x 4; with ScoreRate 2 the score shows
        // that a kill adds the rate.
        GlobalScript.ScoreRate = 2;
        Tap();
        Wait(0.2f);
        Assert.Equal(2, GlobalScript.score);
        Assert.Equal(1, GlobalScript.AI_1_killNumber);
        Assert.Equal(1, GlobalScript._AI_1_killNumber);
        Assert.Equal(1, Sounds("kill"));
        Assert.True(Find("kill").activeSelf);
        Assert.Equal(-1.5f, At("kill").y);
        Assert.InRange(At("kill").x, 3.2f, 5);
        Assert.InRange(At("AI_1").x, -8, -7);
        // After one kill the time scale is 1.04, and the opponent is back near its start at x -8.
        Assert.Equal(1.04f, Time.timeScale, 3);
        Assert.Equal(1, GlobalScript.numberOfMonsters);
        Wait(0.5f);
        Assert.False(Find("kill").activeSelf);
    }

    [Fact]
    public void NextOpponentTypeFollowsTheRound()
    {
        // Each round is paired with the set of AI types that 30 kills may bring: round 0 only type
        // 0, round 3 never type 1.
        foreach (var (round, types) in new[] { (0, new[] { 0 }), (1, new[] { 1, 2 }), (2, new[] { 1, 2, 3, 4 }), (3, new[] { 2, 3, 4 }) })
        {
            Fresh();
            GlobalScript.numberOfTimes = round;
            var seen = new SortedSet<int>();
            for (int kill = 0; kill < 30; kill++)
            {
                // Set back to 0 before each kill, so that no kill is the tenth.
                GlobalScript.numberOfMonsters = 0;
                Hit();
                seen.Add(GlobalScript.AI_type);
            }
            Assert.Equal(types, seen);
        }
    }

    [Fact]
    public void TenthKillSavesAndQWrapsTheRound()
    {
        Fresh();
        GlobalScript.numberOfMonsters = 9;
        Hit();
        // The tenth kill sets isJump and writes WJson.txt; Q then sets numberOfMonsters to 5 and
        // moves the round on.
        Assert.True(GlobalScript.isJump);
        Assert.True(File.Exists(Path.Combine(Folder, "WJson.txt")));
        Key(KeyCode.Q);
        Assert.Equal(5, GlobalScript.numberOfMonsters);
        Assert.Equal(1, GlobalScript.numberOfTimes);
        Key(KeyCode.Q);
        Key(KeyCode.Q);
        Assert.Equal(5, GlobalScript.numberOfMonsters);
        Assert.Equal(2, GlobalScript.numberOfTimes);
    }

    [Fact]
    public void SaveIsLoadedAtTheNextSceneStartAndAMissingKeyThrows()
    {
        Fresh();
        GlobalScript.BestScore_HARD = 12;
        GlobalScript.AI_3_killNumber = 4;
        GlobalScript.numberOfMonsters = 10;
        Wait(1 / 60f);
        ClearGlobals();
        Scene.Build();
        Wait(1 / 60f);
        Assert.Equal(12, GlobalScript.BestScore_HARD);
        Assert.Equal(4, GlobalScript.AI_3_killNumber);
        Assert.True(GlobalScript.isJump);

        // A save that holds only one key makes the next scene's first frame throw
        // KeyNotFoundException while loading it.
        File.WriteAllText(Path.Combine(Folder, "WJson.txt"), "{\"BestScore_EASY\":\"3\"}");
        Scene.Build();
        Assert.Throws<KeyNotFoundException>(() => Wait(1 / 60f));
    }

    [Fact]
    public void FirstOpponentRunsInAndTheBeginTriggerEnablesTapsOrShowsTheJump()
    {
        Fresh();
        GlobalScript.isStart = true;
        Wait(0.5f);
        Assert.False(GlobalScript.player_isClick);
        Wait(0.5f);
        // After one second AI_1 has reached the begin trigger at x -6, which turns taps on; with
        // isJump set, the same trigger stops time and shows the jump instead.
        Assert.Equal(-6, At("AI_1").x, 1);
        Assert.True(GlobalScript.player_isClick);

        Fresh();
        GlobalScript.isJump = true;
        GlobalScript.isStart = true;
        Wait(1);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Find("jump").activeSelf);
        Assert.False(GlobalScript.player_isClick);
    }

    [Fact]
    public void FirstOpponentIsKnockedBackWhileThePlayerIsDown()
    {
        Fresh();
        GlobalScript.AI_type = 1;
        GlobalScript.isStart = true;
        Wait(1);
        Tap();
        bool knocked = false;
        for (int frame = 0; frame < 30; frame++)
        {
            float x = At("AI_1").x;
            Engine.Frame(1 / 60f);
            // Counts any frame in which AI_1 moves left while the player is down.
            knocked |= GlobalScript.Player_isDown && At("AI_1").x < x;
        }
        Assert.True(knocked);
    }

    [Fact]
    public void EventTablesFollowTheOpponentAndTheRound()
    {
        foreach (var (ai, round, expected) in new[] {
            ("AI_1", 0, "none"), ("AI_1", 1, "retreat, run 4"), ("AI_1", 2, "retreat, run 6, smoke"), ("AI_1", 3, "none"),
            ("AI_2", 0, "none"), ("AI_2", 1, "retreat, run 6"), ("AI_2", 2, "retreat, run 8, smoke"), ("AI_2", 3, "retreat, run 10, smoke"),
            ("AI_3", 0, "laugh, retreat, run 6, smoke"), ("AI_4", 0, "laugh, retreat, run 8, smoke") })
        {
            // Twenty seeds for each case; the distinct outcomes are sorted ordinally and joined,
            // so each expected string lists every outcome that can happen, in that order.
            var seen = new SortedSet<string>(Enumerable.Range(1, 20).Select(seed => Event(ai, round, seed)), StringComparer.Ordinal);
            Assert.Equal($"{ai} {round}: {expected}", $"{ai} {round}: {string.Join(", ", seen)}");
        }
    }

    [Fact]
    public void LaughingOpponentsStandStillUntilLaughEnd()
    {
        foreach (string ai in new[] { "AI_3", "AI_4" })
        {
            Until(ai, 0, "laugh");
            float x = At(ai).x;
            Wait(0.8f);
            // The laugh clip lasts 1 s: the opponent is still at 0.8 s and moving again by 1.1 s,
            // with isLaugh cleared.
            Assert.Equal(x, At(ai).x);
            Wait(0.3f);
            Assert.False(Find(ai).GetComponent<Animator>().GetBool("isLaugh"));
            Assert.NotEqual(x, At(ai).x);
        }
    }

    [Fact]
    public void SmokeHidesTheOpponentAndBringsItBackAhead()
    {
        Until("AI_2", 2, "smoke");
        // While the smoke plays, the opponent has neither sprite nor collider.
        Assert.False(Find("AI_2").GetComponent<SpriteRenderer>().enabled);
        Assert.False(Find("AI_2").GetComponent<BoxCollider>().enabled);
        Wait(0.9f);
        Assert.True(Find("AI_2_smoke").activeSelf);
        Wait(0.2f);
        Assert.False(Find("AI_2_smoke").activeSelf);
        // When the 1 s smoke ends, the opponent comes back on its row between x 0 and 4.2 and goes
        // on running right.
        Assert.InRange(At("AI_2").x, 0, 4.2f);
        Assert.Equal(-1.5f, At("AI_2").y);
        Assert.True(Find("AI_2").GetComponent<SpriteRenderer>().enabled);
        Assert.True(Find("AI_2").GetComponent<BoxCollider>().enabled);
        float x = At("AI_2").x;
        Wait(0.1f);
        Assert.True(At("AI_2").x > x);

        // Smoke picked just after a knockback: the opponent stays put until the smoke's end is handled.
        Fresh(2);
        GlobalScript.AI_type = 1;
        GlobalScript.numberOfTimes = 2;
        GlobalScript.isStart = true;
        Wait(148 / 60f);
        Tap();
        Wait(0.7f);
        Assert.True(Find("AI_1_smoke").activeSelf);
        x = At("AI_1").x;
        Wait(0.3f);
        Assert.Equal(x, At("AI_1").x);
        Wait(0.7f);
        Assert.False(Find("AI_1_smoke").GetComponent<Smoke>().isSmokeEnd);
    }

    [Fact]
    public void AnOpponentAtTheRightEdgeEndsTheGame()
    {
        Fresh();
        GlobalScript.isStart = true;
        Wait(7);
        Assert.False(GlobalScript.isGameOver);
        Wait(0.3f);
        // The first opponent reaches the game-over trigger at x 7 between 7 and 7.3 s, and the
        // laugh sound plays once.
        Assert.True(GlobalScript.isGameOver);
        Assert.Equal(1, Sounds("laugh"));
        Wait(0.5f);
        Assert.False(Find("buttons").activeSelf);
        Wait(0.5f);
        Assert.Equal(-3.2f, At("GameOver_L").x);
        Assert.Equal(3.2f, At("GameOver_R").x);
        // The panels reach x -3.2 and 3.2, and the buttons show, only about a second after game
        // over; clearing isGameOver hides the buttons at once and slides the panels back to x -10
        // and 10.
        Assert.True(Find("buttons").activeSelf);
        GlobalScript.isGameOver = false;
        Wait(1 / 60f);
        Assert.False(Find("buttons").activeSelf);
        Wait(1);
        Assert.Equal(-10, At("GameOver_L").x);
        Assert.Equal(10, At("GameOver_R").x);
    }

    [Fact]
    public void SoundsPlayOncePerRequest()
    {
        Fresh();
        GlobalScript.isAudiokill = GlobalScript.isAudioClick = GlobalScript.isAudioLaugh = true;
        Wait(0.1f);
        // Each of the three request flags plays its clip once over six frames, not once a frame.
        Assert.Equal(new[] { 1, 1, 1 }, new[] { "kill", "click", "laugh" }.Select(Sounds));
    }

    [Fact]
    public void AnimationEndsHideAndClear()
    {
        Fresh();
        GlobalScript.numberOfMonsters = 9;
        Hit();
        Animator AIKill = Find("AIKill").GetComponent<Animator>();
        // The tenth kill starts the AIKill clip, and the end of its 1 s clip clears both the flag
        // and the bool.
        Assert.True(GlobalScript.isAIKillPaly && AIKill.GetBool("isAIKill"));
        Wait(1);
        Assert.False(GlobalScript.isAIKillPaly || AIKill.GetBool("isAIKill"));

        Find("help").SetActive(true);
        Find("about").SetActive(true);
        // Shown panels close themselves at the end of their 1 s clip.
        Wait(0.9f);
        Assert.True(Find("help").activeSelf && Find("about").activeSelf);
        Wait(0.2f);
        Assert.False(Find("help").activeSelf || Find("about").activeSelf);
    }
}
