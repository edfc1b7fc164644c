/*
 * Builds the objects of each scene as the engine loads it. Build picks the menu layout for Menu
 * and the play layout for both play scenes, and adds the countdown timer only in TimerGamePlay.
 * Objects are made with plain constructors and the helpers below, which parent children, hide
 * panels, mark prefabs and fill script fields by reflection. The stub runs Awake inside
 * AddComponent, so a script's Awake runs before the fields set after it are filled; Start runs on
 * the first frame, after they are filled. Hidden objects and prefabs stay out of Engine.Scene
 * until shown or instantiated.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects as the Unity scenes hold them and fills the scripts' fields as the
/// scenes do. Blank placeholders stand for art.
/// </summary>
static class Scenes
{
    public static void Build(string scene)
    {
        if (scene == "Menu")
        {
            Menu();
        }
        else
        {
            Play(scene == "TimerGamePlay");
        }
    }

    static void Menu()
    {
        new GameObject("GameController").AddComponent<GameController>();
        GameObject sound = new GameObject("SoundController");
        string[] sources = { "menu", "game", "buttonClick", "netJump", "diamond", "ballThrow", "die" };
        // Each sound is its own child object named after its field, so the stub AudioSource prints
        // that name when played, for example "sound buttonClick".
        AudioSource[] audio = sources.Select(source => Child(sound, source).AddComponent<AudioSource>()).ToArray();
        SoundController soundController = sound.AddComponent<SoundController>();
        for (int i = 0; i < sources.Length; i++)
        {
            // sources[i] and audio[i] line up by index, and each SoundController field has the
            // same name as its source.
            Set(soundController, sources[i], audio[i]);
        }

        MenuController menu = new GameObject("MenuController").AddComponent<MenuController>();
        Set(menu, "settingButtonAnimation", new GameObject("SettingButton").AddComponent<Animator>());
        // Both objects of each pair start hidden, as roots outside Engine.Scene.
        Set(menu, "soundButtonMenu", new[] { Hidden("SoundOn", null), Hidden("SoundOff", null) });
        Set(menu, "musicButtonMenu", new[] { Hidden("MusicOn", null), Hidden("MusicOff", null) });
        // Each field name doubles as the name of its object.
        foreach (string panel in new[] { "exitPanel", "backPanel", "MoreGamePanel", "GamePlayMode" })
        {
            Set(menu, panel, Hidden(panel, null));
        }
        Set(new GameObject("InterstitialAdForPlay").AddComponent<InterstitialAdForPlay>(), "adUnitId", "menu-interstitial");
    }

    static void Play(bool countdown)
    {
        // Camera.main finds the camera by the MainCamera tag. WorldToScreenPoint measures from
        // this position, so world (0,0) lands at the screen centre.
        GameObject camera = new GameObject("Main Camera", typeof(Camera));
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        MainCamera mainCamera = camera.AddComponent<MainCamera>();
        GameObject canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas));

        GamePlayController game = new GameObject("GamePlayController").AddComponent<GamePlayController>();
        // Public fields are assigned directly; Set reaches the private ones.
        game.pausePanel = Hidden("PausePanel", canvas);
        game.scorePanel = Hidden("ScorePanel", canvas);
        game.scoreText = Text("Score", canvas, "0");
        // These sit under the hidden score panel, so they leave Engine.Scene with it and come back
        // when it is shown.
        game.highScoreText = Text("HighScore", game.scorePanel, "");
        game.panelScoreText = Text("PanelScore", game.scorePanel, "");
        game.scorePanelParticle = Hidden("Particle0", game.scorePanel);
        game.scorePanelParticle1 = Hidden("Particle1", game.scorePanel);
        game.scorePanelParticle2 = Hidden("Particle2", game.scorePanel);
        game.scorePanelParticle3 = Hidden("Particle3", game.scorePanel);
        // These are made as roots and then marked as prefabs, so they never join the scene; the
        // game only gets copies of them through Instantiate.
        game.onePlusFlotingText = Prefab(Text("+1", null, "+1").gameObject);
        game.tenPlusFlotingText = Prefab(Text("+10", null, "+10").gameObject);
        game.tenPlusFlotingTimer = Prefab(Text("+10s", null, "+10s").gameObject);
        game.playerDieParticle = Prefab(new GameObject("DieParticle"));
        game.clockImage = Child(canvas, "Clock").AddComponent<Image>();
        Set(game, "background", new GameObject("Background").AddComponent<SpriteRenderer>());

        SpwanController spawn = new GameObject("SpwanController").AddComponent<SpwanController>();
        // Three hoop kinds are kept as prefabs for spawning: plain, with a Diamond child, and with
        // a Clock child.
        Set(spawn, "net", Prefab(Hoop("Bowl", null)));
        Set(spawn, "diamondNet", Prefab(Hoop("DiamondBowl", "Diamond")));
        Set(spawn, "clockPlusNet", Prefab(Hoop("ClockPlusBowl", "Clock")));
        // One live plain hoop starts the game at (-1.2, -2), one unit under the ball.
        Hoop("Bowl", null).transform.position = new Vector3(-1.2f, -2, 0);

        // The cast holds because the constructor makes a RectTransform the object's first
        // component when one is asked for.
        RectTransform point = (RectTransform)Prefab(new GameObject("TrajectoryPoint", typeof(RectTransform), typeof(Image))).transform;
        point.sizeDelta = new Vector2(20, 20);
        // The collider, body and renderer come with the object, so they already exist when
        // Player's Awake runs inside AddComponent.
        GameObject ball = new GameObject("Ball", typeof(CircleCollider2D), typeof(Rigidbody2D), typeof(SpriteRenderer));
        ball.transform.position = new Vector3(-1.2f, -1, 0);
        // Four hidden pieces are children of the ball, and each gets its own Rigidbody2D.
        GameObject[] pieces = Enumerable.Range(0, 4).Select(i => Hidden("Piece" + i, ball)).ToArray();
        foreach (GameObject piece in pieces)
        {
            piece.AddComponent<Rigidbody2D>();
        }
        Player player = ball.AddComponent<Player>();
        player.trajectory = new Trajectory { pointTransform = point };
        Set(player, "handSign", Child(canvas, "HandSign"));
        Set(ball.AddComponent<PlayerDestructable>(), "ballChild", pieces);
        mainCamera.bird = ball.transform;

        GameObject die = new GameObject("DieCollider");
        die.tag = "DieCollider";
        die.transform.position = new Vector3(0, -6, 0);
        Set(new GameObject("InterstitialAdForNextLevel").AddComponent<InterstitialAdForNextLevel>(), "adUnitId", "next-level-interstitial");
        if (countdown)
        {
            Set(new GameObject("TimeController").AddComponent<TimeController>(), "timerText", Text("Timer", canvas, ""));
        }
    }

    /// <summary>A hoop: a root whose child, tagged, plays the net animation and may hold a bonus.</summary>
    static GameObject Hoop(string tag, string bonus)
    {
        // The root is named after the tag plus Hoop. Host hits the tagged bowl child, so a hit
        // moves the ball to the bowl's position.
        GameObject hoop = new GameObject(tag + "Hoop");
        GameObject bowl = Child(hoop, tag);
        bowl.tag = tag;
        bowl.AddComponent<Animator>();
        if (bonus != null)
        {
            // The bonus sits under the bowl, so it is destroyed and copied along with it.
            Child(bowl, bonus);
        }
        return hoop;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        // With worldPositionStays false the zero local position is kept, so a new child sits at
        // its parent's position. A null parent leaves it a root.
        child.transform.SetParent(parent?.transform, false);
        return child;
    }

    static GameObject Hidden(string name, GameObject parent)
    {
        GameObject hidden = Child(parent, name);
        // An inactive object and all its children drop out of Engine.Scene and get no Start or
        // Update.
        hidden.SetActive(false);
        return hidden;
    }

    static Text Text(string name, GameObject parent, string text)
    {
        Text component = Child(parent, name).AddComponent<Text>();
        component.text = text;
        return component;
    }

    static GameObject Prefab(GameObject go)
    {
        // The flag sits on the root, and InScene checks the root, so the whole hierarchy under it
        // leaves the scene.
        Engine.Prefab(go);
        return go;
    }

    static void Set(object script, string field, object value)
    {
        // Finds the instance field by name, public or private. A misspelt name makes GetField
        // return null and SetValue throw.
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, value);
    }
}
