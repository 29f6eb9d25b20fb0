/*
 * Builds every scene as a tree of GameObjects with their components and cross-references,
 * registering one builder per scene name with the engine so that loading a level runs it. Small
 * helpers create objects, textures, GUI buttons and texts, tagged boxes and cars. Larger ones
 * assemble the HUD and pickups that the levels and the test track share. Each builder wires the
 * scripts' public fields directly, and objects that start out of view are created and then made
 * inactive.
 */
using UnityEngine;

/// <summary>
/// The scenes, built in code the way the editor would have laid them out, from the game's own
/// scripts. GUI positions are in pixels from the bottom left of a 1024×768 screen; the camera
/// maps a world unit to a pixel. Art is blank placeholder textures named as the scripts expect.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Order is front-left, front-right, back-left, back-right; Car derives each wheel's side and
    /// end from its index in this order.
    /// </summary>
    static readonly string[] WheelNames = { "FL", "FR", "BL", "BR" };
    /// <summary>
    /// One array instance is handed to every car script in these scenes.
    /// </summary>
    static readonly float[] Gears = { 4.31f, 2.71f, 1.88f, 1.41f, 1.13f, 0.93f };

    public static void Register()
    {
        Engine.AddScene("MainMenu", MainMenu);
        // Registers Level1 through Level8, each built by Level with its own number.
        for (int n = 1; n <= 8; n++)
        {
            // A C# for loop shares one variable across iterations, so the copy is what gives each
            // lambda its own level number rather than the value the loop ends on.
            int level = n;
            Engine.AddScene("Level" + n, () => Level(level));
        }
        Engine.AddScene("Swipe", Swipe);
        Engine.AddScene("TestTrack", TestTrack);
    }

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        go.transform.parent = parent == null ? null : parent.transform;
        // Set after parenting, so the coordinates are relative to the parent, or world coordinates
        // for a root object.
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static Texture2D Tex(string name, int width = 64, int height = 64)
    {
        // Textures are 64×64 unless a size is given; their name is what Show prints in brackets.
        return new Texture2D(width, height) { name = name };
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    static GUITexture Button(string name, GameObject parent, float x, float y, float width, float height, string texture)
    {
        // The position is stored as a screen fraction, e.g. x 412 on a 1024-wide screen becomes
        // about 0.40, and Host.Tap multiplies it back.
        var go = Obj(name, parent, x / Screen.width, y / Screen.height);
        go.AddComponent<AudioSource>();
        go.AddComponent<Animation>();
        var gui = go.AddComponent<GUITexture>();
        gui.texture = Tex(texture, (int)width, (int)height);
        // The inset has no offset, so the given x and y mark the button's bottom-left corner and
        // width and height its size.
        gui.pixelInset = new Rect(0, 0, width, height);
        return gui;
    }

    static GUIText Text(string name, GameObject parent, float x, float y, string text = "")
    {
        // Texts are placed as screen fractions like buttons, but without an inset.
        var gui = Obj(name, parent, x / Screen.width, y / Screen.height).AddComponent<GUIText>();
        gui.text = text;
        return gui;
    }

    static GameObject Box(string name, string tag, float x, float y, float z, float size = 1)
    {
        var go = Obj(name, null, x, y, z);
        go.tag = tag;
        // A cube collider of side size; the tag is what the scripts compare against.
        go.AddComponent<BoxCollider>().size = new Vector3(size, size, size);
        return go;
    }

    static GameObject Hidden(GameObject go)
    {
        // Returns the same object so a call can be hidden and assigned in one expression.
        go.active = false;
        return go;
    }

    static GameObject Explosion(string name, GameObject parent)
    {
        var go = Obj(name, parent);
        go.AddComponent<ParticleEmitter>();
        // The emitter comes with a 0.5 s StopEmittingAfterDelay, and the object starts inactive.
        go.AddComponent<StopEmittingAfterDelay>().delay = 0.5f;
        return Hidden(go);
    }

    static void Ground()
    {
        // Centred at y −0.5 with height 1, so the top face lies at y 0, the height used for every
        // wheel contact point.
        Obj("Ground", null, 0, -0.5f, 0).AddComponent<BoxCollider>().size = new Vector3(1000, 1, 1000);
    }

    /// <summary>A car root with a body collider above its wheels, and its four wheel colliders.</summary>
    static WheelCollider[] Car(string name, float x, out GameObject car)
    {
        // Car roots start 0.8 units up at the given x, on the z axis.
        car = Obj(name, null, x, 0.8f, 0);
        car.AddComponent<Rigidbody>();
        var body = car.AddComponent<BoxCollider>();
        // The body box is 2 wide, 1 tall and 4 long, centred one unit above the root.
        body.center = new Vector3(0, 1, 0);
        body.size = new Vector3(2, 1, 4);
        var wheels = new WheelCollider[4];
        for (int i = 0; i < 4; i++)
        {
            // Even indices go left at x −1, odd right at x 1; the first two go to the front at z
            // 1.5 and the rest to the back at −1.5; e.g. index 3 (BR) sits at (1, 0, −1.5).
            wheels[i] = Obj(WheelNames[i], car, i % 2 == 0 ? -1 : 1, 0, i < 2 ? 1.5f : -1.5f).AddComponent<WheelCollider>();
            wheels[i].isGrounded = true;
            // Wheels start grounded with the contact point straight below in world space, e.g. for
            // a car at x 20 the FL point is (19, 0, 1.5).
            wheels[i].groundHit.point = new Vector3(wheels[i].transform.position.x, 0, wheels[i].transform.position.z);
        }
        return wheels;
    }

    /// <summary>The fuel bar, low-fuel sign, and the end panel with its title, replay and back buttons.</summary>
    static GameObject Hud()
    {
        // One end panel serves GameOver, the fuel bar's fuel-out panel, and, through the return
        // value, Crash and the barrel.
        var endPanel = Obj("EndPanel");
        var gameOver = Obj("GameOver").AddComponent<GameOver>();
        gameOver.gui = endPanel;
        gameOver.titleText = Text("Title", endPanel, 512, 500);
        var replay = Button("ReplayButton", endPanel, 362, 300, 100, 60, "replay");
        var replayScript = replay.gameObject.AddComponent<Replay>();
        replayScript.replay = replay;
        replayScript.clickSound = Clip("click");
        var back = Button("BackButton", endPanel, 562, 300, 100, 60, "back");
        var backScript = back.gameObject.AddComponent<back>();
        backScript.dd = back;
        backScript.clickSound = Clip("click");

        var lowFuel = Button("LowFuel", null, 20, 600, 64, 64, "lowFuel");
        lowFuel.gameObject.AddComponent<LowFuelBlinking>();
        var health = Obj("GUI Health").AddComponent<Healthbar>();
        health.greenTexture = Tex("green");
        health.yellowTexture = Tex("yellow");
        health.redTexture = Tex("red");
        health.frameTexture = Tex("frame");
        // The low-fuel sign starts hidden; the Healthbar holds it through this field.
        health.lowFuel = Hidden(lowFuel.gameObject);
        health.fuelOut = endPanel;
        return endPanel;
    }

    static void Pickups()
    {
        // Each coin's value is also its tag and sets its x, so Coin5 sits at 105 and Coin500 at
        // 600.
        foreach (var value in new[] { "5", "25", "100", "500" })
        {
            var coin = Box("Coin" + value, value, 100 + int.Parse(value), 50, 0);
            coin.AddComponent<Rigidbody>();
            coin.AddComponent<Rotation>().speed = 90;
        }
        Box("Fuel", "fuel", 100, 60, 0);
        Box("Booster", "booster", 110, 60, 0);
        // The finish box is 10 units on a side, larger than the other pickups.
        Box("Finish", "finish", 120, 60, 0, 10);
    }

    static void MainMenu()
    {
        var camera = Obj("Camera", null, 0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<Animation>();
        // The board, cars and arrows use pixel-like world coordinates, e.g. x 512 is the middle of
        // a 1024-wide screen.
        var board = Obj("Board", null, 512, 500, 20).AddComponent<Renderer>();
        board.material.mainTexture = Tex("board0");
        var cars = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            cars[i] = Obj("Car" + i, null, 512, 400, 20);
            cars[i].AddComponent<Renderer>().material.mainTexture = Tex("car" + i);
            // Only Car0 starts active; the other three are created inactive.
            cars[i].active = i == 0;
        }
        foreach (var arrow in new[] { "Right", "Left" })
        {
            // Each arrow's tag equals its name; Right stands at x 700 and Left at 324, each an
            // 80-unit box.
            var go = Box(arrow, arrow, arrow == "Right" ? 700 : 324, 600, 10, 80);
            go.AddComponent<Animation>();
        }

        var menu = Obj("Menu").AddComponent<Menu>();
        menu.gameObject.AddComponent<AudioSource>().clip = Clip("menuMusic");
        menu.clickSound = Clip("click");
        menu.play = Button("Play", null, 412, 300, 200, 80, "playButton");
        menu.settings = Button("Settings", null, 412, 180, 200, 80, "settings");
        menu.speaker = Button("Speaker", null, 20, 680, 64, 64, "sound");
        // The speaker's own texture is the sound-on texture; the cast is needed because
        // GUITexture.texture is typed as Texture.
        menu.soundTexture = (Texture2D)menu.speaker.texture;
        menu.sound_muteTexture = Tex("sound_mute");
        menu.carSelection = Obj("CarSelection");
        menu.left = Button("CarLeft", menu.carSelection, 40, 340, 80, 80, "left");
        menu.right = Button("CarRight", menu.carSelection, 904, 340, 80, 80, "right");
        menu.next = Button("CarNext", menu.carSelection, 824, 40, 160, 80, "next");
        menu.back = Button("CarBack", menu.carSelection, 40, 40, 160, 80, "back");
        // Only the CarSelection object itself is made inactive here; its four buttons keep their
        // own active flags.
        Hidden(menu.carSelection);
        menu.nextText = (Texture2D)menu.next.texture;
        menu.buyText = Tex("buy");
        menu.carLocked = Hidden(Button("CarLocked", null, 462, 400, 100, 100, "lock").gameObject).guiTexture;
        menu.priceText = Text("Price", null, 512, 380);
        menu.totalCoins = Text("TotalCoins", null, 940, 740);
        menu.coinTex = Tex("coin");
        menu.coinPos = new Vector2(860, 10);
        menu.notEnoughCoins = Text("NotEnoughCoins", null, 512, 700, "Not enough coins");
        Hidden(menu.notEnoughCoins.gameObject);
        // The board's starting texture is reused as entry 0, so index 0 matches what is shown at
        // start.
        menu.boardTexture = new[] { (Texture2D)board.material.mainTexture, Tex("board1") };
        menu.cars = cars;
        menu.prices = new[] { 1000, 2500, 5000 };

        var gallery = Obj("Gallery").AddComponent<Gallery>();
        gallery.gameObject.AddComponent<AudioSource>();
        menu.gallery = gallery;
        gallery.clickSound = Clip("click");
        gallery.back = Button("GalleryBack", null, 40, 140, 160, 80, "back");
        gallery.play = Button("GalleryPlay", null, 432, 40, 160, 80, "play");
        gallery.playTexture = (Texture2D)gallery.play.texture;
        gallery.lockedTexture = Tex("locked");
        gallery.locked = Button("Locked", null, 462, 400, 100, 100, "lock");
        gallery.boardTexture = new Texture2D[8];
        // Level boards are named level1 to level8 and sized 400×300 to match the board button.
        for (int i = 0; i < 8; i++)
            gallery.boardTexture[i] = Tex("level" + (i + 1), 400, 300);
        gallery.board = Button("LevelBoard", null, 312, 250, 400, 300, "level1");
        gallery.bestTime = Text("BestTime", null, 512, 230);
        // Every gallery element starts hidden.
        foreach (var element in new GUIElement[] { gallery.back, gallery.play, gallery.locked, gallery.board, gallery.bestTime })
            Hidden(element.gameObject);
    }

    static void Level(int n)
    {
        Ground();
        GameObject car;
        var wheels = Car("Car", 0, out car);
        car.tag = "Player";
        car.AddComponent<AudioSource>();
        var bodies = new GameObject[4];
        var meshes = new GameObject[4];
        // One hidden Skid object is the slip prefab shared by all four wheel meshes.
        var skid = Hidden(Obj("Skid"));
        for (int i = 0; i < 4; i++)
        {
            // Four body variants, one per car texture, each one unit above the root.
            bodies[i] = Obj("Body" + i, car, 0, 1, 0);
            bodies[i].AddComponent<Renderer>().material.mainTexture = Tex("car" + i);
            // Each wheel mesh sits at its collider's local x and z under the car root.
            meshes[i] = Obj(WheelNames[i] + "Mesh", car, wheels[i].transform.localPosition.x, 0, wheels[i].transform.localPosition.z);
            var align = meshes[i].AddComponent<WheelAlignment_Script>();
            align.CorrespondingCollider = wheels[i];
            align.SlipPrefab = skid;
        }
        var explosion = Explosion("Explosion", car);
        var endPanel = Hud();

        var pause = Button("PauseButton", null, 944, 688, 64, 64, "pause");
        var pausePanel = Obj("PausePanel");
        var pauseScript = pause.gameObject.AddComponent<pauseButton>();
        pauseScript.pause = pause;
        pauseScript.pauseMenu = pausePanel;
        var resumeButton = Button("ResumeButton", pausePanel, 462, 400, 100, 60, "resume");
        var resume = resumeButton.gameObject.AddComponent<Resume>();
        resume.resume = resumeButton;
        resume.clickSound = Clip("click");
        // The pause panel is hidden only after the resume button has been parented to it.
        resume.pauseMenu = Hidden(pausePanel);
        resume.pauseBtn = pause.gameObject;

        var complete = Obj("CompletePanel");
        var home = Button("HomeButton", complete, 362, 200, 100, 60, "home");
        var homeScript = home.gameObject.AddComponent<Home>();
        homeScript.home = home;
        homeScript.clickSound = Clip("click");
        // Level 8 gets no Next button; any other level's Next leads to the level after it, e.g.
        // Level3 to 4.
        if (n < 8)
        {
            var nextButton = Button("NextButton", complete, 562, 200, 100, 60, "next");
            var next = nextButton.gameObject.AddComponent<Next>();
            next.next = nextButton;
            next.nextLevelNum = n + 1;
        }
        var completed = complete.AddComponent<LevelCompleted>();
        // LevelCompleted's gui field holds the pause button's object, not a panel.
        completed.gui = pause.gameObject;
        completed.yourTime = Text("YourTime", complete, 512, 420);
        completed.bestTimeTxt = Text("BestTimeText", complete, 512, 380);
        completed.currLevel = n;
        // The completion panel and everything wired into it exist from the start but begin
        // inactive.
        Hidden(complete);

        var script = car.AddComponent<PlayerCar_Script>();
        completed.playerScript = script;
        script.FrontLeftWheel = wheels[0];
        script.FrontRightWheel = wheels[1];
        script.BackLeftWheel = wheels[2];
        script.BackRightWheel = wheels[3];
        // The same gear array as every other car in this program.
        script.GearRatio = Gears;
        script.score = Text("Score", null, 512, 600);
        Hidden(script.score.gameObject);
        script.coins = Text("CoinCount", null, 940, 740);
        script.timerText = Text("Timer", null, 512, 740);
        script.airTime = Text("AirTime", null, 512, 560);
        Hidden(script.airTime.gameObject);
        script.sound = Clip("coin");
        script.fuel_sound = Clip("fuel");
        script.spark = Hidden(Obj("Spark"));
        script.noseSpark = Hidden(Obj("NoseSpark")).transform;
        script.levelCompleted = complete;
        script.cars = bodies;
        // CarProperties receives the same body, wheel and mesh arrays as the player script.
        var properties = car.AddComponent<CarProperties>();
        properties.body = bodies;
        properties.wheels = wheels;
        properties.wheelsBody = meshes;
        var crash = car.AddComponent<Crash>();
        crash.gameOver = endPanel;
        crash.explossion = explosion;

        var speedo = Obj("Speedo").AddComponent<Speedo>();
        speedo.dialTexture = Tex("dial", 128, 128);
        speedo.needleTexture = Tex("needle", 128, 128);
        speedo.dialPos = new Vector2(880, 620);
        var hudCoin = Obj("HudCoin").AddComponent<gui>();
        hudCoin.coinTex = Tex("coin");
        hudCoin.coinPos = new Vector2(860, 10);

        Pickups();
        // An untagged box at x 140 beside the pickups.
        Box("_collider", "Untagged", 140, 60, 0);
        var barrel = Box("Barrel", "Untagged", 150, 60, 0).AddComponent<BarrelExplossion>();
        barrel.gameObject.AddComponent<AudioSource>();
        barrel.sound = Clip("explosion");
        barrel.ExplosionPrefab = Explosion("BarrelFire", null).transform;
        // The barrel's two explosions are root-level and inactive, passed by their transforms.
        barrel.ExplosionPrefab2 = Explosion("BarrelSmoke", null).transform;
        barrel.car = car;
        barrel.gameOver = endPanel;
        barrel.explossion = explosion;

        var waypoints = Obj("Waypoints", null, 0, 0, 10);
        // The waypoint parent stands at z 10 and WP1–WP3 at local z 10, 20 and 30, so world z 20,
        // 30 and 40.
        waypoints.AddComponent<DrawWaypointGizmos_Script>();
        for (int i = 1; i <= 3; i++)
            Obj("WP" + i, waypoints, 0, 0, 10 * i);
    }

    static void Swipe()
    {
        Obj("Camera", null, 0, 0, -10).AddComponent<Camera>();
        // The two controls sit at y 576 and 192, three quarters and one quarter of a 768-high
        // screen.
        var controls = new[] { Obj("Control1", null, 512, 576, 10).AddComponent<SwipeControl>(), Obj("Control2", null, 512, 192, 10).AddComponent<SwipeControl>() };
        Obj("Swipes").AddComponent<Example3D>().swipeCtrl = controls;
        var cube = Obj("Cube3", null, 800, 384, 10);
        // Cube3's script reads the SwipeControlFor3D on the same object.
        cube.AddComponent<Example3D2>().swipeCtrl = cube.AddComponent<SwipeControlFor3D>();
    }

    static void TestTrack()
    {
        Ground();
        GameObject car;
        // The four test cars stand 20 units apart at x 0, 20, 40 and 60.
        var wheels = Car("Car1", 0, out car);
        car.tag = "Player";
        car.AddComponent<AudioSource>();
        car.AddComponent<Crash>();
        var script = car.AddComponent<PlayerCar_Script1>();
        script.FrontLeftWheel = wheels[0];
        script.FrontRightWheel = wheels[1];
        script.BackLeftWheel = wheels[2];
        script.BackRightWheel = wheels[3];
        script.GearRatio = Gears;
        // Hidden returns the object, so GetComponent fetches the text back for the field.
        script.score = Hidden(Text("Score", null, 512, 600).gameObject).GetComponent<GUIText>();
        script.coins = Text("CoinCount", null, 940, 740);
        script.timerText = Text("Timer", null, 512, 740);
        script.airTime = Hidden(Text("AirTime", null, 512, 560).gameObject).GetComponent<GUIText>();
        script.sound = Clip("coin");
        script.spark = Hidden(Obj("Spark"));
        script.noseSpark = Hidden(Obj("NoseSpark")).transform;
        // Here the completed panel is a single hidden text rather than a panel with buttons.
        script.levelCompleted = Hidden(Text("Completed", null, 512, 400, "Level Completed").gameObject);
        script.bestMinute = 1;
        script.bestSeconds = 30;
        script.bestSeconds2Stars = 45;
        Pickups();

        wheels = Car("Car2", 20, out car);
        var my = car.AddComponent<MyCar>();
        my.FrontLeftWheel = wheels[0];
        my.FrontRightWheel = wheels[1];
        my.RareLeftWheel = wheels[2];
        my.RareRightWheel = wheels[3];
        my.GearRatio = Gears;
        for (int i = 0; i < 4; i++)
            Obj(WheelNames[i] + "Mesh", car).AddComponent<CarWheel>().CorrespondingCollider = wheels[i];

        wheels = Car("Car3", 40, out car);
        var player = car.AddComponent<PlayerCar>();
        player.FrontWheel_left = wheels[0];
        player.FrontWheel_right = wheels[1];
        player.RearWheel_left = wheels[2];
        player.RearWheel_right = wheels[3];
        player.GearRatio = Gears;
        for (int i = 0; i < 4; i++)
            Obj(WheelNames[i] + "Mesh", car).AddComponent<WheelAlignment_Script>().CorrespondingCollider = wheels[i];

        wheels = Car("Car4", 60, out car);
        var handling = car.AddComponent<CarHandling>();
        handling.frontWheelCollider = wheels[0];
        handling.backWheelCollider = wheels[2];
        // CarHandling gets only a front and a back wheel, and each mesh is a child of its wheel's
        // object.
        handling.frontWheelTransform = Obj("FrontMesh", wheels[0].gameObject).transform;
        handling.backWheelTransform = Obj("BackMesh", wheels[2].gameObject).transform;
    }
}
