// The scenes, built in code where Unity would load them from the editor: the objects the scripts find
// by name, the prefabs they instantiate, and the inspector values that let them meet.
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using Spine.Unity.Examples;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder runs inside Engine.Load after the scene list is cleared; every GameObject made here
/// stays in the scene unless passed to Engine.Prefab, and Load then sends Awake to all that remain.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Order matters: MonsterCreate takes indexes 1 and 2 for its tutorial's down and left
    /// monsters, and PlayerMove.MonsterTarget is filled in this same order.
    /// </summary>
    static readonly string[] MonsterTags = { "UpMonster", "DownMonster", "LeftMonster", "RightMonster" };

    /// <summary>
    /// The parent is set before the position, so x and y are world coordinates: a child made at y
    /// 11 under a parent at y 10 keeps a local y of 1 and moves with its parent.
    /// </summary>
    static GameObject Make(string name, float x = 0f, float y = 0f, Transform parent = null)
    {
        var obj = new GameObject(name);
        obj.transform.SetParent(parent);
        obj.transform.position = new Vector3(x, y, 0f);
        return obj;
    }

    static Text Label(string name, float y, Transform parent = null) => Make(name, 0f, y, parent).AddComponent<Text>();

    static GameObject Sound(string name)
    {
        // Sound objects stay in the scene, so Print reports how many times each AudioSource was
        // played.
        var obj = Make(name);
        obj.AddComponent<AudioSource>();
        return obj;
    }

    /// <summary>A monster prefab: a Spine skeleton with a box, moved down by MonsterMove.</summary>
    static GameObject Monster(string name, string tag, float width, float height, int layer = 0)
    {
        // Engine.Prefab takes the monster out of the scene list, so it gets no Start, Update or
        // trigger and GameObject.Find can't see it; only its clones act.
        var monster = Engine.Prefab(Make(name));
        monster.tag = tag;
        monster.layer = layer;
        monster.AddComponent<SkeletonAnimation>();
        // Against the player's 0.5 box, a 4.4 wide monster overlaps while their centres are less
        // than (4.4 + 0.5) / 2 = 2.45 apart sideways and 0.5 apart vertically.
        monster.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        monster.AddComponent<MonsterMove>();
        return monster;
    }

    public static void Play()
    {
        var miss = Engine.Prefab(Make("Miss", 0f, 1f));
        miss.AddComponent<MissControl>();
        var effect = Engine.Prefab(Make("Effect"));
        effect.AddComponent<SkeletonAnimation>();
        effect.AddComponent<MissControl>();
        var combo = Engine.Prefab(Make("Combo"));
        combo.AddComponent<ComboImage>();
        // TextCombo points at the prefab's own Text, so Instantiate redirects each clone's copy to
        // that clone's own Text.
        combo.AddComponent<ComboText>().TextCombo = combo.AddComponent<Text>();
        combo.AddComponent<MissControl>();
        var tutorial = Engine.Prefab(Make("TutorialAni"));
        tutorial.AddComponent<SkeletonAnimation>();
        tutorial.AddComponent<TutorialAniControl>();
        var feverBG = Engine.Prefab(Make("FeverBG"));
        feverBG.AddComponent<FeverBGControl>();
        var fever = Engine.Prefab(Make("FeverTimeSpine"));
        fever.AddComponent<SkeletonAnimation>();
        // FeverBG is another prefab, not a part of this one, so clones of FeverTimeSpine keep
        // pointing at the FeverBG prefab itself.
        fever.AddComponent<FeverTimeSpineControl>().FeverBG = feverBG;

        // Single monsters reach across the climb; a row's monsters sit on its box, on layer 8 as the
        // player ignores them, and share its tag, which its death looks for.
        var monsters = MonsterTags.Select(tag => Monster(tag, tag, 4.4f, 0.5f)).ToList();
        var row = Monster("MultipleMonster", "MultipleMonster", 4.4f, 2f);
        row.AddComponent<MultipleMonsterDestroy>();
        var rowCreate = row.AddComponent<MultipleMonsterCreate>();
        rowCreate.Effect = effect;
        // Instantiate gives each row clone its own copy of this list, but the entries stay these
        // four prefabs.
        rowCreate.MultipleMonsterSelect = MonsterTags.Select(tag => Monster("Multiple" + tag, "MultipleMonster", 0.5f, 0.5f, 8)).ToList();

        // Scripts look up test_player, TextScore, TextCombo, PlayerAnimation and ResultCanvas by
        // name with GameObject.Find, so renaming any of them breaks those lookups.
        var player = Make("test_player", 0f, -2f);
        player.tag = "Player";
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
        var move = player.AddComponent<PlayerMove>();
        move.FeverSound = Sound("FeverSound");
        move.LandSound = Sound("LandSound");
        move.Miss = miss;
        move.TutorialAni = tutorial;
        move.FeverTimeSpine = fever;
        move.MonsterTarget.AddRange(MonsterTags);
        move.StopTime = 0.2f;
        // Made at the player's position, so its local offset is zero; sharing the player's root,
        // its box is never tested against the player's own box.
        var playerAnimation = Make("PlayerAnimation", 0f, -2f, player.transform);
        playerAnimation.AddComponent<SkeletonAnimation>();
        playerAnimation.AddComponent<MeshRenderer>();
        playerAnimation.AddComponent<PlayerFailed>();
        // Off at start, so monsters touching PlayerAnimation are not smashed until PlayerMove
        // turns it on.
        playerAnimation.AddComponent<BoxCollider2D>().enabled = false;
        var spine = playerAnimation.AddComponent<SpineScript>();
        spine.SlashSound = Sound("SlashSound");
        spine.ExplosionSound = Sound("ExplosionSound");

        Make("SwipeControl").AddComponent<SwipeControl>();
        var button = Make("Button", 0f, -4f);
        // The Button and its Image both start hidden; Print shows this as button off.
        button.AddComponent<Button>().enabled = false;
        button.AddComponent<Image>().enabled = false;
        button.AddComponent<ButtonControl>();
        var score = Label("TextScore", 4.5f);
        score.gameObject.AddComponent<ScoreControl>().ScoreText = score;
        var comboText = Label("TextCombo", 4f);
        comboText.gameObject.AddComponent<ComboControl>().ComboText = comboText;
        var hp = Label("TextHP", 3.5f);
        hp.gameObject.AddComponent<HPControl>().HPText = hp;

        // Monsters are cloned at this object's position, y 5, and move down from there.
        var create = Make("MonsterCreate", 0f, 5f).AddComponent<MonsterCreate>();
        create.Monster = monsters;
        create.MultipleMonster = row;
        Make("Main Camera").AddComponent<ComboCreateTest>().Combo = combo;

        var canvas = Make("UICanvas");
        var pauseImage = Make("PauseImage", 0f, 0f, canvas.transform);
        pauseImage.AddComponent<PlayContinue>().PauseImage = pauseImage;
        // Deactivated only after PlayContinue has its reference, because GameObject.Find skips
        // inactive objects; PauseControl and PlayContinue hold it directly.
        pauseImage.SetActive(false);
        canvas.AddComponent<PauseControl>().PauseImage = pauseImage;
        var fade = Make("Fade");
        // Opaque black, matching the Alpha of 1 that FadeControl starts from.
        fade.AddComponent<Image>().color = new Color(0f, 0f, 0f, 1f);
        fade.AddComponent<FadeControl>();
        Make("DataSave").AddComponent<DataSave>();

        // The result labels are its children, so they keep their offsets from this canvas when it
        // moves.
        var result = Make("ResultCanvas", 0f, 10f);
        result.AddComponent<ResultCanvasMove>();
        result.AddComponent<ResultButtonControl>();
        var texts = result.AddComponent<TextControl>();
        texts.ScoreText = Label("ResultScore", 11f, result.transform);
        texts.ComboText = Label("ResultCombo", 10.5f, result.transform);
        texts.HighScoreText = Label("ResultHighScore", 10f, result.transform);
        texts.MaxComboText = Label("ResultMaxCombo", 9.5f, result.transform);
    }

    /// <summary>The Spine examples: spineboy with its health, gauge and input, and a camera following it.</summary>
    public static void Spineboy()
    {
        var spineboy = Make("Spineboy");
        var attack = spineboy.AddComponent<AttackSpineboy>();
        attack.spineboy = spineboy.AddComponent<SkeletonAnimation>();
        attack.gauge = spineboy.AddComponent<SpineGauge>();
        attack.healthText = spineboy.AddComponent<Text>();
        // The input script is given the model on the same object.
        spineboy.AddComponent<SpineboyBeginnerInput>().model = spineboy.AddComponent<SpineboyBeginnerModel>();

        // The camera starts at (0, 1), spineboy's origin plus the offset.
        var camera = Make("Camera", 0f, 1f).AddComponent<ConstrainedCamera>();
        camera.target = spineboy.transform;
        camera.offset = new Vector3(0f, 1f, 0f);
        camera.min = new Vector3(-3f, 0f, 0f);
        camera.max = new Vector3(3f, 2f, 0f);
    }
}
