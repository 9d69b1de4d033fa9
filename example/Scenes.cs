// The scenes that Unity would load from scene files, built in code from the game's scripts with their fields set as a
// scene sets them: build index 0 is the main menu, 1 to 11 the levels, which share one layout.
using System.Reflection;
using CodeMonkey;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Only Ground is put on this layer, and the player's ground mask is 1 &lt;&lt; 8 = 256, so
    /// OverlapCircle with that mask matches only the Ground collider.
    /// </summary>
    private const int GroundLayer = 8;
    /// <summary>
    /// Register sets these once and every LevelScene build reads them, so they stay null until
    /// Register has run.
    /// </summary>
    private static GameObject barrel, nail, box;

    // The scenes, the Barrel, Nail and Box prefabs, and the Resources asset CodeMonkeyAssets.
    public static void Register()
    {
        // Prefabs become assets and leave the scene list, so LoadScene never destroys them and the
        // physics step never moves them; Instantiate copies them with their components.
        barrel = Prefab("Barrel", "Barrel", 1f, 1f, 1f);
        barrel.AddComponent<Barrel>();
        // The nail has a gravity scale of 0, so the physics step adds no downward velocity to its
        // copies.
        nail = Prefab("Nail", "Obstacle", 0.5f, 0.2f, 0f);
        nail.AddComponent<Nail>();
        box = Prefab("Box", "Untagged", 1f, 1f, 1f);
        // The assets object is also kept out of the scene, so it outlives scene loads, and
        // Resources.Load with this path returns its Assets component.
        var assetsObject = new GameObject("CodeMonkeyAssets");
        Assets assets = assetsObject.AddComponent<Assets>();
        assets.s_White = new Sprite();
        assets.s_Circle = new Sprite();
        assets.m_White = new Material();
        Host.MakeAsset(assetsObject);
        Host.AddResource("CodeMonkeyAssets", assetsObject);
        // A builder runs only when the host loads its index, and AddScene keeps one builder per
        // index.
        Host.AddScene(0, MainMenuScene);
        for (int level = 1; level <= 11; level++)
        {
            Host.AddScene(level, LevelScene);
        }
    }

    private static void MainMenuScene()
    {
        // The screens are children of MainMenu, so the Awake pass that LoadScene starts on root
        // objects reaches them too.
        MainMenu menu = new GameObject("MainMenu").AddComponent<MainMenu>();
        menu.MainMenuScreen = Ui("MainMenuScreen", menu.transform);
        menu.SettingsScreen = Ui("SettingsScreen", menu.transform);
        menu.LevelScreen = Ui("LevelScreen", menu.transform);
        menu.MenuButton = Ui("MenuButton", menu.transform);
        menu.BackButton = Ui("BackButton", menu.transform);
    }

    // README.md tells where each part of the level stands.
    private static void LevelScene()
    {
        GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.PauseScreen = Ui("PauseScreen", manager.transform);
        // Set finds only non-public fields. Given a public field name, GetField returns null and
        // SetValue throws, so public fields are assigned directly instead.
        Set(manager, "SettingsScreen", Ui("SettingsScreen", manager.transform));
        manager.BackButton = Ui("BackButton", manager.transform);
        manager.ExitButton = Ui("ExitButton", manager.transform);
        HighScoreTable table = Ui("HighScoreTable", manager.transform).AddComponent<HighScoreTable>();
        // One object serves as both the manager's and the table's high-score screen.
        manager.highScoreScreen = table.Highscorescreen = table.gameObject;
        // The nesting runs from the table to HighScoreEntryContainer to HighScoreEntryTemplate,
        // which holds the three texts and two images below.
        Transform template = Ui("HighScoreEntryTemplate", Ui("HighScoreEntryContainer", table.transform).transform).transform;
        Text("Text_PositionLeaderboard", template);
        Text("Text_Time", template);
        Text("Text_Name", template);
        Ui("Image_Background", template).AddComponent<Image>();
        Ui("Image_Trophy", template).AddComponent<Image>();

        TimerController timer = new GameObject("TimerController").AddComponent<TimerController>();
        timer.timeCounter = Text("TimeCounter", timer.transform);
        timer.Inputfield = Ui("NameInput", timer.transform);
        timer.NamePlayer = Text("NameText", timer.Inputfield.transform);
        timer.SubmitButton = Ui("SubmitButton", timer.transform);
        timer.HighScoreTable = table.gameObject;

        // The player's 1 by 1 box, centred at y 0.5, spans y 0 to 1. That puts it flush on the
        // ground's top edge at 0, so it starts standing rather than overlapping.
        GameObject player = Solid("Player", 0f, 0.5f, 1f, 1f, "Player");
        Rigidbody2D body = player.AddComponent<Rigidbody2D>();
        PlayerMovement movement = player.AddComponent<PlayerMovement>();
        Set(movement, "rb", body);
        // GroundCheck goes at world (0, 0), the player's bottom edge. Because Make sets the parent
        // first, this becomes local (0, -0.5).
        Set(movement, "groundCheck", Make("GroundCheck", 0f, 0f, player.transform).transform);
        Set(movement, "groundlayer", (LayerMask)(1 << GroundLayer));
        Set(movement, "Wheel1", Make("Wheel1", -0.3f, 0.1f, player.transform));
        Set(movement, "Wheel2", Make("Wheel2", 0.3f, 0.1f, player.transform));
        Make("Sprite", 0f, 0.5f, player.transform).AddComponent<SpriteRenderer>();
        movement.MobileButtons = Ui("MobileButtons", player.transform);
        PlayerCollision collision = player.AddComponent<PlayerCollision>();
        collision.player = player;
        collision.GameManagerObject = manager.gameObject;
        collision.TimerObject = timer.timeCounter.gameObject;
        collision.Timer = timer.timeCounter;
        // A null parent makes the death message a root object of the scene.
        collision.DiedMessageText = Text("DiedMessage", null);
        collision.DiedMessage = collision.DiedMessageText.gameObject;
        collision.LevelCompleteScreen = Ui("LevelComplete", null);
        collision.DeadCountMessage = Text("DeadCountMessage", collision.LevelCompleteScreen.transform);
        collision.TimeMessage = Text("TimeMessage", collision.LevelCompleteScreen.transform);

        // Ground is centred at x 8 and is 32 wide, so it spans x -8 to 24 with its top at y 0.
        Solid("Ground", 8f, -0.5f, 32f, 1f, "ground").layer = GroundLayer;
        // The death zone spans x -32 to 48 at y -8, below anything that falls off the ground.
        Solid("DeathZone", 8f, -8f, 80f, 1f, "DeathZone");
        // This 1 by 3 box, centred at y 1.5, stands on the ground from y 0 to 3.
        Solid("Obstacle", 8f, 1.5f, 1f, 3f, "Obstacle");
        BarrelSpawner barrelSpawner = Make("BarrelSpawner", -4f, 10f).AddComponent<BarrelSpawner>();
        Set(barrelSpawner, "Barrel", barrel);
        barrelSpawner.BarrelSpawnerNr = 1;
        // The shooter sits at x 28, past the ground's right end at 24.
        NailShooter nailShooter = Make("NailShooter", 28f, 2.5f).AddComponent<NailShooter>();
        Set(nailShooter, "Nail", nail);
        nailShooter.ShootingLeft = true;
        nailShooter.NailSpawnerNr = 1;
        // The beam has a collider but no Rigidbody2D, so the physics step never moves it. Its
        // contacts only count when the other side has a body.
        MovingBeam beam = Solid("MovingBeam", 20f, 2f, 3f, 0.5f, "Untagged").AddComponent<MovingBeam>();
        Set(beam, "DistanceBetweenStartAndEndPoint", 2f);
        Set(beam, "Speed", 2f);

        TextMeshProUGUI message = Text("BoxMessage", null);
        // Both buttons are triggers 0.5 high resting on the ground. Move skips triggers, so the
        // player drives through them and gets trigger messages instead of being stopped.
        ButtonCollision boxButton = Solid("BoxButton", 3f, 0.25f, 1f, 0.5f, "Untagged", true).AddComponent<ButtonCollision>();
        Set(boxButton, "BoxSpawner", true);
        Set(boxButton, "Box", box);
        boxButton.SpawnerVector = new Vector3(12f, 8f, 0f);
        // This separate box spawner stands on its own at (-2, 6). The button uses its own spawn
        // point at (12, 8).
        Set(Make("BoxSpawner", -2f, 6f).AddComponent<BoxSpawner>(), "Box", box);
        GameObject finish = Solid("FinishButton", 16f, 0.25f, 1f, 0.5f, "Untagged", true);
        ButtonCollision finishButton = finish.AddComponent<ButtonCollision>();
        Set(finishButton, "FinishButton", true);
        // Both buttons share the one message text made above.
        foreach (ButtonCollision button in new[] { boxButton, finishButton })
        {
            Set(button, "MessageObject", message.gameObject);
            Set(button, "MessageText", message);
        }
    }

    // A scene sets private serialized fields too.
    private static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>
    /// The parent is set before the position, so x and y are world coordinates whatever the parent.
    /// The parent setter keeps the origin, and the position setter then converts x and y to local.
    /// </summary>
    private static GameObject Make(string name, float x, float y, Transform parent = null)
    {
        var obj = new GameObject(name);
        obj.transform.parent = parent;
        obj.transform.position = new Vector3(x, y, 0f);
        return obj;
    }

    /// <summary>
    /// The collider's size matches world units only while the scale stays 1. Trigger is off unless
    /// asked for.
    /// </summary>
    private static GameObject Solid(string name, float x, float y, float width, float height, string tag, bool trigger = false)
    {
        GameObject obj = Make(name, x, y);
        obj.tag = tag;
        BoxCollider2D collider = obj.AddComponent<BoxCollider2D>();
        collider.size = new Vector2(width, height);
        collider.isTrigger = trigger;
        return obj;
    }

    /// <summary>
    /// Every prefab is built at the origin; Instantiate places the copies.
    /// </summary>
    private static GameObject Prefab(string name, string tag, float width, float height, float gravityScale)
    {
        GameObject obj = Solid(name, 0f, 0f, width, height, tag);
        obj.AddComponent<Rigidbody2D>().gravityScale = gravityScale;
        Host.MakeAsset(obj);
        return obj;
    }

    private static GameObject Ui(string name, Transform parent)
    {
        var obj = new GameObject(name);
        // Adding a RectTransform replaces the object's Transform, so the cast below holds. Setting
        // anchoredPosition to zero then resets the local position, putting the object on its
        // parent's origin.
        obj.AddComponent<RectTransform>().parent = parent;
        ((RectTransform)obj.transform).anchoredPosition = new Vector2(0f, 0f);
        return obj;
    }

    private static TextMeshProUGUI Text(string name, Transform parent)
    {
        return Ui(name, parent).AddComponent<TextMeshProUGUI>();
    }
}
