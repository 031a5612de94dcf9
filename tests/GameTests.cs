/*
 * Drives the game's scenes frame by frame through Host and Engine, feeding text actions such as
 * press, release, key and send as a user would, then checking UI text, Spine track animations,
 * sounds and component fields. Each test starts from cleared PlayerPrefs and a fresh "Play" scene.
 * Helpers either step a fixed number of frames or step until a condition holds. Parallel runs are
 * turned off because the tests share static state such as PlayerPrefs, Time.timeScale,
 * Application.HasQuit and the objects that GameObject.Find sees.
 */
using System;
using System.IO;
using System.Linq;
using Spine.Unity;
using Spine.Unity.Examples;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job of the game played from the example's scenes, with input as a user gives it.</summary>
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so this reset runs before each one.
    /// </summary>
    public GameTests()
    {
        // Clearing prefs puts the saved high score, max combo and the "AniChange" tutorial stage
        // back to their defaults.
        PlayerPrefs.DeleteAll();
        // Tests that need another scene call Host.Start again, after this one has run.
        Host.Start("Play", 1);
    }

    /// <summary>
    /// Looks the object up by name with no null check, so callers check first with Exists when the
    /// object may be absent.
    /// </summary>
    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    static string Text(string name) => Get<Text>(name).text;
    /// <summary>
    /// Joins every queued entry on track 0 with " then ", so "LeftAttack then LeftWall" means the
    /// attack is playing and the wall animation is queued after it.
    /// </summary>
    static string Animation(string name) => string.Join(" then ", Get<SkeletonAnimation>(name).state.Tracks[0].Select(entry => entry.Animation));
    static PlayerMove Player => Get<PlayerMove>("test_player");
    static bool Exists(string name) => GameObject.Find(name) != null;

    static void Step(int frames = 1)
    {
        for (int frame = 0; frame < frames; frame++) Engine.Step();
    }

    static void Until(Func<bool> done)
    {
        // The condition is checked before each step, so Until returns without stepping when it
        // already holds.
        for (int frame = 0; !done(); frame++)
        {
            // Fails the test after 3000 frames instead of looping forever.
            Assert.True(frame < 3000, "timed out");
            Engine.Step();
        }
    }

    static void Act(string action)
    {
        // Splits on spaces, so "send Button MultipleButton" becomes three tokens and a name with a
        // space in it can't be sent.
        Host.Act(action.Split(' '));
        // The step after each action lets the game handle it before anything is checked.
        Step();
    }

    /// <summary>
    /// Presses at (100, 100) and releases at the offset point, so Swipe(0, -200) releases at (100,
    /// -100), a downward swipe. It takes three frames in all.
    /// </summary>
    static void Swipe(int x, int y)
    {
        Act("press 100 100");
        Act($"release {100 + x} {100 + y}");
        Step();
    }

    /// <summary>Runs until the player meets the next monster and is ready for a swipe.</summary>
    static void Meet() => Until(() => Player.SwipeStart);

    [Fact]
    public void PlayerRunsAndBouncesAtTheWallsAfterTheFade()
    {
        Step(2);
        Assert.Equal("LeftRising", Animation("PlayerAnimation"));
        // In this test PlayerPosition clears when the player reaches the left wall, which the next
        // line checks as x of -2.2 or less.
        Until(() => !Player.PlayerPosition);
        Assert.True(Player.transform.position.x <= -2.2f);
        Assert.Equal(1, Get<AudioSource>("LandSound").Played);
        Step();
        Assert.Equal("LeftWall", Animation("PlayerAnimation"));
        // Setting AnimationAttack queues the attack in front of the wall animation on the next
        // frame.
        Get<SpineScript>("PlayerAnimation").AnimationAttack = 1;
        Step();
        Assert.Equal("LeftAttack then LeftWall", Animation("PlayerAnimation"));
        Step(15);
        Assert.Equal("RightRising", Animation("PlayerAnimation"));
        Assert.False(Exists("Fade"));
    }

    [Fact]
    public void MonstersComeInTutorialOrderAndWaitWhileThePlayerIsSlowed()
    {
        Until(() => Exists("DownMonster(Clone)"));
        var down = GameObject.Find("DownMonster(Clone)").transform;
        float y = down.position.y;
        Step();
        Assert.True(down.position.y < y);
        Until(() => Exists("LeftMonster(Clone)"));
        Meet();
        y = down.position.y;
        Step(60);
        // Compared to two decimal places: after 60 frames the monster hasn't moved while the
        // player waits at the swipe point.
        Assert.Equal(y, down.position.y, 2);

        // Restarts the scene inside the test. With TutorialMonCreate at 4, the first clone may be
        // any of the five monster kinds.
        Host.Start("Play", 1);
        Get<MonsterCreate>("MonsterCreate").TutorialMonCreate = 4;
        Until(() => Engine.Objects.Any(o => o.name.EndsWith("(Clone)")));
        Assert.Contains(Engine.Objects.Last().name, new[] { "UpMonster(Clone)", "DownMonster(Clone)", "LeftMonster(Clone)", "RightMonster(Clone)", "MultipleMonster(Clone)" });
    }

    [Fact]
    public void SwipeInTheMonstersDirectionScoresAndKillsIt()
    {
        var output = new StringWriter();
        // The press and release in this script form a downward swipe of 200. "print" writes each
        // object's name, position and text to output.
        Host.Run(new[] { "240 press 0 100", "241 release 0 -100", "243 print" }, output);
        Assert.Contains("TextScore (0, 4.5) \"SCORE: 100\"", output.ToString());
        Assert.Equal("COMBO: 1", Text("TextCombo"));
        Assert.Equal("RightAttack then RightRising", Animation("PlayerAnimation"));
        Assert.Equal(1, Get<AudioSource>("SlashSound").Played);
        Assert.Equal("Death", Animation("DownMonster(Clone)"));
        // A hit puts MoveSpeed back to ChangeSpeed; the diagonal test checks that a swipe with no
        // direction leaves it unchanged.
        Assert.Equal(Player.ChangeSpeed, Player.MoveSpeed);
        Step(30);
        Assert.False(Exists("DownMonster(Clone)"));
    }

    [Fact]
    public void DiagonalSwipeLeavesTheLastDirection()
    {
        Meet();
        Swipe(200, -200);
        // With equal x and y offsets (200, -200) SwipeVector reads "null", the monster's collider
        // stays on, and a straight swipe afterwards still scores 100.
        Assert.Equal("null", Get<SwipeControl>("SwipeControl").SwipeVector);
        Assert.True(Get<BoxCollider2D>("DownMonster(Clone)").enabled);
        Assert.NotEqual(Player.ChangeSpeed, Player.MoveSpeed);
        Swipe(0, -200);
        Assert.Equal("SCORE: 100", Text("TextScore"));
    }

    [Fact]
    public void LeavingAMonsterUnbeatenIsAMiss()
    {
        Meet();
        // Downward kills the first tutorial monster; the upward swipe at the next one leaves it
        // standing.
        Swipe(0, -200);
        Meet();
        Swipe(0, 200);
        // Speed comes back even though nothing was killed, then the unbeaten monster counts as a
        // miss: HP drops from 3 to 2 and the combo resets.
        Assert.Equal(Player.ChangeSpeed, Player.MoveSpeed);
        Until(() => Exists("Miss(Clone)"));
        Assert.Equal("HP: 2", Text("TextHP"));
        Assert.Equal("COMBO: 0", Text("TextCombo"));
        Step();
        // The player's render queue is 2500 while Miss shows and back to 3000 once it is gone, 90
        // frames later.
        Assert.Equal(2500, Get<MeshRenderer>("PlayerAnimation").material.renderQueue);
        Step(90);
        Assert.False(Exists("Miss(Clone)"));
        Assert.Equal(3000, Get<MeshRenderer>("PlayerAnimation").material.renderQueue);
    }

    /// <summary>Starts with the tutorial's single monsters behind, swipes the tutorial row (up, down) and clicks.</summary>
    static void PlayRow(int first, int second)
    {
        // Setting TutorialMonCreate to 2 before Meet makes the next monster the row
        // (MultipleMonster).
        Get<MonsterCreate>("MonsterCreate").TutorialMonCreate = 2;
        Meet();
        // The button is enabled only while the player stands at a monster. Pressing it disables it
        // again and restores speed.
        Assert.True(Get<Button>("Button").enabled);
        Swipe(0, first);
        Swipe(0, second);
        // Sends the MultipleButton message to the Button object, as a click would.
        Act("send Button MultipleButton");
        Assert.False(Get<Button>("Button").enabled);
        Assert.Equal(Player.ChangeSpeed, Player.MoveSpeed);
        Step();
    }

    [Fact]
    public void RowSwipedInOrderDiesOnTheButton()
    {
        PlayRow(200, -200);
        Assert.Equal("Death", Animation("MultipleMonster(Clone)"));
        Assert.False(Get<BoxCollider2D>("MultipleMonster(Clone)").enabled);
        Assert.True(Exists("Effect(Clone)"));
        Assert.Equal("SCORE: 200", Text("TextScore"));
        // Two Combo popups appear, one for each monster in the row. A frame later the newest one
        // reads "2" and sits under UICanvas.
        Assert.Equal(2, Engine.Objects.Count(o => o.name == "Combo(Clone)"));
        Step();
        Assert.Equal("2", Text("Combo(Clone)"));
        Assert.Same(GameObject.Find("UICanvas").transform, GameObject.Find("Combo(Clone)").transform.parent);
        // Destroy removes the monster at once, without waiting for the death animation to end.
        Act("send MultipleMonster(Clone) Destroy");
        Assert.False(Exists("MultipleMonster(Clone)"));
    }

    [Fact]
    public void RowSwipedInTheWrongOrderKillsNothing()
    {
        // Down then up is the wrong order, so the row survives, no Effect spawns, and the player
        // takes a miss with the score still 0.
        PlayRow(-200, 200);
        Assert.True(Get<BoxCollider2D>("MultipleMonster(Clone)").enabled);
        Assert.False(Exists("Effect(Clone)"));
        Until(() => Exists("Miss(Clone)"));
        Assert.Equal("SCORE: 0", Text("TextScore"));
        Assert.Equal("HP: 2", Text("TextHP"));
    }

    [Fact]
    public void FifteenHitsStartAFeverThatSmashesMonstersAndEndsAfterTwoSeconds()
    {
        // Stage 4 of AniChange still shows the Fever_Tuto hint when fever starts.
        PlayerPrefs.SetInt("AniChange", 4);
        // At 14, the next hit is the fifteenth and starts the fever.
        Player.FeverComboCount = 14;
        Meet();
        Swipe(0, -200);
        Step(2);
        Assert.Equal("Fever_Move then Fever_Stay", Animation("FeverTimeSpine(Clone)"));
        Assert.True(Exists("FeverBG(Clone)"));
        Assert.Equal("Fever_Tuto", Animation("TutorialAni(Clone)"));
        Assert.Equal(1, Get<AudioSource>("FeverSound").Played);
        // During fever the player sprite is at half alpha and the PlayerAnimation collider is
        // enabled.
        Assert.Equal(0.5f, Get<SpriteRenderer>("test_player").color.a);
        Assert.True(Get<BoxCollider2D>("PlayerAnimation").enabled);
        Get<SpineScript>("PlayerAnimation").AnimationAttack = 1;
        Step();
        Assert.EndsWith("Rising_Fever", Animation("PlayerAnimation"));

        // The left monster loses its collider with no swipe. The score of 200 is the swipe's 100
        // plus 100 for the smash.
        Until(() => Exists("LeftMonster(Clone)") && !Get<BoxCollider2D>("LeftMonster(Clone)").enabled);
        Assert.Equal("SCORE: 200", Text("TextScore"));
        Assert.Equal(1, Get<AudioSource>("ExplosionSound").Played);

        Until(() => !Player.FeverState);
        // After fever ends the count reads 1, alpha is back to 1, and a step later the fever
        // objects are gone.
        Assert.Equal(1, Player.FeverComboCount);
        Assert.Equal(1f, Get<SpriteRenderer>("test_player").color.a);
        Step();
        Assert.False(Exists("FeverTimeSpine(Clone)") || Exists("FeverBG(Clone)") || Exists("TutorialAni(Clone)"));

        // A miss in fever ends it as its own end does.
        Player.FeverComboCount = 15;
        Step(30);
        // Delivers the trigger exit directly instead of waiting for it: the collider comes from
        // the newest object that has MonsterMove and is not on layer 8.
        Engine.Send(Player.gameObject, "OnTriggerExit2D", Engine.Objects.Last(o => o.layer != 8 && o.GetComponent<MonsterMove>() != null).GetComponent<BoxCollider2D>());
        Step();
        // The tuple checks alpha, StopTime, FeverTime and FeverTouch in one assertion.
        Assert.Equal((1f, 0.2f, 0f, 0.1f), (Get<SpriteRenderer>("test_player").color.a, Player.StopTime, Player.FeverTime, Player.FeverTouch));
    }

    [Fact]
    public void TutorialHintsGoThroughTheirStages()
    {
        Meet();
        Step();
        Assert.Equal("Swipe_Tuto_Down", Animation("TutorialAni(Clone)"));
        Swipe(0, -200);
        Assert.False(Exists("TutorialAni(Clone)"));
        Meet();
        Step();
        Assert.Equal("Swipe_Tuto_Left", Animation("TutorialAni(Clone)"));
        Swipe(-200, 0);
        Meet();
        Step();
        // The row's hint queues the button hint after the double swipe. It stays through both
        // swipes and goes away only on the click.
        Assert.StartsWith("Double_Swipe_Tuto then Double_Button_Tuto", Animation("TutorialAni(Clone)"));
        Swipe(0, 200);
        Swipe(0, -200);
        Assert.True(Exists("TutorialAni(Clone)"));
        Act("send Button MultipleButton");
        Assert.False(Exists("TutorialAni(Clone)"));
        // Finishing the tutorial stores stage 4 in AniChange.
        Assert.Equal(4, PlayerPrefs.GetInt("AniChange"));
    }

    [Fact]
    public void EscapePausesAndResumesAndThePauseButtonsWork()
    {
        Step(10);
        // Pausing sets timeScale to 0, so the player's x stays the same over the next 10 frames.
        Act("key Escape");
        Assert.Equal(0f, Time.timeScale);
        float x = Player.transform.position.x;
        Step(10);
        Assert.Equal(x, Player.transform.position.x);
        Act("key Escape");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Exists("PauseImage"));

        Act("key Escape");
        // Continue and Retry each set timeScale back to 1; Retry also puts the player back at x 0.
        Act("send PauseImage Continue");
        Assert.Equal(1f, Time.timeScale);
        Act("key Escape");
        Act("send PauseImage Retry");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0f, Player.transform.position.x);
        Act("send UICanvas Exit");
        Assert.True(Application.HasQuit);
        Act("send ResultCanvas Home");
        // Home loads "Main2" and leaves no objects behind.
        Assert.Equal("Main2", Engine.LoadedScene);
        Assert.Empty(Engine.Objects);
    }

    [Fact]
    public void EscapeQuitsOnlyAtHpZero()
    {
        Act("key Escape");
        // Above zero HP, Escape only pauses and resumes.
        Act("key Escape");
        Assert.False(Application.HasQuit);
        Get<HPControl>("TextHP").HP = 0;
        Act("key Escape");
        Assert.True(Application.HasQuit);
    }

    /// <summary>Starts where a run of 1,200 points has lost its last HP.</summary>
    static void GameOver()
    {
        Get<ScoreControl>("TextScore").Score = 1200;
        Get<HPControl>("TextHP").HP = 0;
        // Waits for the result panel to slide below y 0, then lets two more frames settle.
        Until(() => GameObject.Find("ResultCanvas").transform.position.y < 0f);
        Step(2);
    }

    [Fact]
    public void GameOverSinksThePlayerSlidesInTheResultAndSavesTheHighScore()
    {
        GameOver();
        Assert.True(Player.transform.position.y < -2f);
        Assert.True(GameObject.Find("ResultCanvas").transform.position.y <= 0f);
        Assert.Equal(1200, PlayerPrefs.GetInt("Score"));
        // Scores are shown with a thousands separator, as in 1,200.
        Assert.Equal("1,200", Text("ResultScore"));
        Assert.Equal("1,200", Text("ResultHighScore"));
        Assert.Equal("Combo: 0", Text("ResultCombo"));
        Act("send ResultCanvas Restart");
        // Restart gives back the full 3 HP.
        Step();
        Assert.Equal("HP: 3", Text("TextHP"));
    }

    [Fact]
    public void HighScoreStaysWhenARunScoresLess()
    {
        PlayerPrefs.SetInt("Score", 5000);
        PlayerPrefs.SetInt("Combo", 7);
        GameOver();
        // The stored 5000 is higher than this run's 1200, so it stays. The result shows the stored
        // max combo of 7.
        Assert.Equal(5000, PlayerPrefs.GetInt("Score"));
        Assert.Equal("1,200", Text("ResultScore"));
        Assert.Equal("5,000", Text("ResultHighScore"));
        Assert.Equal("MaxCombo: 7", Text("ResultMaxCombo"));
    }

    [Fact]
    public void SpineExamplesTakeHitsMoveAndFollow()
    {
        Host.Start("Spineboy", 1);
        // Each Space hit takes 10 of 100 health, so the gauge reads 0.9 to three decimals.
        Act("key Space");
        Assert.Equal("90/100", Text("Spineboy"));
        Assert.Equal("hit then idle", Animation("Spineboy"));
        Assert.Equal(0.9f, Get<SpineGauge>("Spineboy").fillPercent, 3);

        // Holds the horizontal axis left and presses Jump for 60 frames. The model then faces left
        // with one jump, and the camera has followed to x between -3 and -2.5.
        Host.Act("axis", "Horizontal", "-1");
        Host.Act("button", "Jump", "down");
        Step(60);
        var model = Get<SpineboyBeginnerModel>("Spineboy");
        Assert.True(model.facingLeft);
        Assert.Equal(1, model.jumps);
        Assert.InRange(Get<ConstrainedCamera>("Camera").transform.position.x, -3f, -2.5f);

        // Nine more hits make ten in all, taking health to 0 and playing death.
        for (int hit = 0; hit < 9; hit++) Act("key Space");
        Assert.Equal("death", Animation("Spineboy"));
        Assert.Equal(0f, Get<SpineGauge>("Spineboy").fillPercent);
    }
}
