// The scenes of the build, one for each build index, with the object names, tags and inspector
// fields the scripts need. Art and sounds are blank placeholders named after their field.
using System;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Scenes
{
    /// <summary>
    /// Indexes 1 and 23 share the load screen, 22 and 44 are the two endings, and any index not
    /// listed, negatives included, gets the one Level layout.
    /// </summary>
    public static void Build(int index)
    {
        if (index == 0) Menu();
        else if (index == 1 || index == 23) Fill(Add<LoadScreen>(Make("LoadScreen", 0, 0, 0))).levelLoading = Loading();
        else if (index == 22) Ending<EndGameRedux>();
        else if (index == 44) Ending<EndGame>().fireWorks = Make("FireWorks", 0, 1, 0).transform;
        else if (index == 45) Credits();
        else if (index == 46)
        {
            // Fill gives the display its placeholder art; the binding object gets none.
            Fill(Add<HighScoreDisplay>(Make("HighScoreDisplay", 0, 0, 0)));
            Add<iXHighScoreBinding>(Make("HighScoreService", 0, 0, 0));
        }
        else Level();
    }

    /// <summary>
    /// The GameObject constructor already registers the object in Player.scene and adds its
    /// Transform, so Make only names, tags and places it.
    /// </summary>
    private static GameObject Make(string name, float x, float y, float z, string tag = "Untagged")
    {
        GameObject o = new GameObject { name = name, tag = tag };
        o.transform.position = new Vector3(x, y, z);
        return o;
    }

    /// <summary>
    /// AddComponent sends Awake at once unless Player.building is set.
    /// </summary>
    private static T Add<T>(GameObject o) where T : Component { return (T)o.AddComponent(typeof(T)); }

    // Sets every empty texture, sound and skin field to a placeholder named after the field.
    private static T Fill<T>(T script)
    {
        foreach (FieldInfo field in typeof(T).GetFields())
            if (field.GetValue(script) == null && (field.FieldType == typeof(Texture2D) || field.FieldType == typeof(AudioClip) || field.FieldType == typeof(GUISkin)))
            {
                // The placeholder is a bare asset of the field's own type made by its
                // parameterless constructor, so a GUISkin field gets a GUISkin named after the
                // field.
                Object art = (Object)Activator.CreateInstance(field.FieldType);
                art.name = field.Name;
                field.SetValue(script, art);
            }
        return script;
    }

    /// <summary>
    /// Each call adds a fresh GUITexture to the object Player.Prefab returns for LevelLoading.
    /// </summary>
    private static GUITexture Loading() { return Add<GUITexture>(Player.Prefab("LevelLoading")); }

    private static AudioSource Sound(GameObject o, string clip, bool playOnAwake)
    {
        AudioSource source = Add<AudioSource>(o);
        // A null clip leaves the source silent, as the stub AudioSource plays on Awake only when
        // it has a clip.
        source.clip = clip == null ? null : new AudioClip { name = clip };
        source.playOnAwake = playOnAwake;
        return source;
    }

    private static void Menu()
    {
        MainMenu menu = Fill(Add<MainMenu>(Make("MainMenu", 0, 0, 0)));
        GameObject master = Player.Prefab("LevelMaster");
        master.tag = "LevelMaster";
        Add<LevelMaster>(master);
        menu.levelMasterPrefab = master.transform;
        menu.levelLoading = Loading();
        menu.myMusic = Player.Prefab("Music");
        // The loop flag is set after the source is added, so the music is recorded with " (loop)"
        // only if Awake runs later, which AddComponent allows only while Player.building is set.
        Sound(menu.myMusic, "myMusic", true).loop = true;
    }

    /// <summary>
    /// The youWin and levelLoading fields are set by reflection because T is only known to be a
    /// Component; GetField gives null for a field that T lacks, and SetValue on it then throws
    /// NullReferenceException.
    /// </summary>
    private static T Ending<T>() where T : Component
    {
        GameObject ending = Make(typeof(T).Name, 0, 0, 0);
        Sound(ending, "music", false);
        T script = Fill(Add<T>(ending));
        typeof(T).GetField("youWin").SetValue(script, Add<GUIText>(Make("YouWin", 5, 0.6f, 1)));
        typeof(T).GetField("levelLoading").SetValue(script, Add<GUITexture>(Make("LevelLoading", 5, 0.5f, 1)));
        return script;
    }

    private static void Credits()
    {
        ScrollingCredits credits = Add<ScrollingCredits>(Make("Credits", 0, 0, 0));
        credits.myGUICredits = new GUIText[3];
        // Credit1, Credit2 and Credit3 start at viewport x 0.5 and y 0.4, 0.1 and -0.2.
        for (int i = 0; i < 3; i++)
            credits.myGUICredits[i] = Add<GUIText>(Make("Credit" + (i + 1), 0.5f, 0.4f - 0.3f * i, 1));
    }

    /// <summary>
    /// Every body gets a plain, non-trigger Collider; only moving bodies get a Rigidbody, and only
    /// coloured ones a MeshRenderer whose material is named after the object.
    /// </summary>
    private static GameObject Body(GameObject o, bool moves, Color? colour)
    {
        Add<Collider>(o);
        if (moves) Add<Rigidbody>(o);
        if (colour.HasValue) Add<MeshRenderer>(o).material = new Material { name = o.name, color = colour.Value };
        return o;
    }

    // One layout for every level: the paddle near z = 12, the blocks up the field, walls at x = ±20.
    private static void Level()
    {
        Transform spark = Player.Prefab("Spark").transform;
        Transform explosion = Player.Prefab("Explosion").transform;
        // FallingBlock goes on the explosion object that is then handed to each block as its
        // explosion prefab.
        Add<FallingBlock>(explosion.gameObject);

        // Both balls are tagged Player and move; the ball also gets placeholder art from Fill and
        // an AudioSource with no clip.
        GameObject ball = Body(Player.Prefab("Ball"), true, null);
        ball.tag = "Player";
        Fill(Add<Ball>(ball));
        Sound(ball, null, false);
        GameObject largeBall = Body(Player.Prefab("LargeBall"), true, null);
        largeBall.tag = "Player";
        Add<BallGeneric>(largeBall);
        GameObject points = Body(Player.Prefab("PowerPoints"), true, Color.blue);
        points.tag = "PowerPoints";
        Add<PowerUp>(points);

        GameObject game = Make("Game", 0, 0, 0);
        Sound(game, null, false);
        BreakoutGame breakout = Fill(Add<BreakoutGame>(game));
        breakout.ballPrefab = ball.transform;
        breakout.largeBall = largeBall.transform;
        // The socket and the dead-ball point share (0, 1, 14), two units past the paddle at z =
        // 12.
        breakout.ballSocket = Make("BallSocket", 0, 1, 14).transform;
        breakout.deadBall = Make("DeadBall", 0, 1, 14).transform;
        breakout.levelLoading = Loading();

        GameObject paddle = Body(Make("Paddle", 0, 1, 12), false, Color.white);
        Sound(paddle, null, false);
        Fill(Add<Paddle>(paddle)).sparkPrefab = spark;
        GameObject opposite = Body(Make("OppositePaddle", 0, 1, 100), false, Color.white);
        Sound(opposite, null, false);
        Fill(Add<PaddleOpposite>(opposite)).sparkPrefab = spark;
        // The walls stand at x = -20 and x = 20, both at z = 55 and tagged Wall.
        Add<SideWall>(Body(Make("LeftWall", -20, 1, 55, "Wall"), false, null)).sparkPrefab = spark;
        Add<SideWall>(Body(Make("RightWall", 20, 1, 55, "Wall"), false, null)).sparkPrefab = spark;

        // Entries come in pairs: each even entry names a block and the next one gives its tag.
        string[] blocks = { "Pickup1", "Pickup", "Pickup2", "Pickup", "Points1", "Points", "Xball", "Xball", "Crush", "Crush" };
        for (int i = 0; i < blocks.Length; i += 2)
        {
            // With i = 0, 2, 4, 6, 8, 5 * i / 2 is 0, 5, 10, 15, 20 (exact, as 5 * i is even), so
            // the blocks run diagonally from (-10, 1, 60) to (10, 1, 80); i = 4 puts Points1 at
            // (0, 1, 70).
            Block block = Add<Block>(Body(Make(blocks[i], -10 + 5 * i / 2, 1, 60 + 5 * i / 2, blocks[i + 1]), false, Color.white));
            block.explosionPrefab = explosion;
            block.ballPrefab = ball.transform;
            block.pointsPrefab = points.transform;
        }
        // FindGameObjectWithTag picks the first live object with the tag, here the single Xball
        // and Crush blocks, which then carry two block scripts each.
        Add<BlockXBall>(GameObject.FindGameObjectWithTag("Xball"));
        Add<BlockCrush>(GameObject.FindGameObjectWithTag("Crush"));
        Add<BlockGeneric>(Body(Make("Generic", 0, 1, 90), false, Color.white)).explosionPrefab = explosion;
        Add<MoveMe>(Make("Mover", 0, 1, 40)).pongBounds = 8;
        Add<MoveMeUp>(Make("MoverUp", 10, 1, 0));
        Add<RotateMe>(Make("Spinner", -10, 1, 40));
        Add<CamLookAt>(Make("Camera", 0, 30, -10)).target = paddle.transform;
        Add<SmoothFollow>(Make("FollowCamera", 0, 5, 5)).target = paddle.transform;

        GameObject border = Make("Border", 0, 0, 0);
        // The merger starts with an empty filter list; the two border parts below are parented
        // under its object.
        Add<MeshMerger>(border).meshFilters = new MeshFilter[0];
        for (int side = -1; side <= 1; side += 2)
        {
            // side takes -1 then 1, giving BorderLeft at x = -21 and BorderRight at x = 21, one
            // unit outside each wall.
            GameObject part = Make(side < 0 ? "BorderLeft" : "BorderRight", 21 * side, 1, 55);
            part.transform.parent = border.transform;
            // Each part is one quad of two triangles, 0-1-2 and 0-2-3, spanning z from -45 to 45
            // and y from 0 to 2, with every normal along +x.
            Add<MeshFilter>(part).mesh = new Mesh
            {
                vertices = new[] { new Vector3(0, 0, -45), new Vector3(0, 0, 45), new Vector3(0, 2, 45), new Vector3(0, 2, -45) },
                normals = new[] { Vector3.right, Vector3.right, Vector3.right, Vector3.right },
                uv = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1), new Vector2(0, 1) },
                triangles = new[] { 0, 1, 2, 0, 2, 3 }
            };
            Add<MeshRenderer>(part).material = new Material { name = "border" };
        }
    }
}
