// The start: lays out the scenes' objects on the Unity stand-in and plays frames from typed lines.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Layer index of solid ground; whatIsGround becomes 1 &lt;&lt; 8 = 256, so only boxes on this
    /// layer count for the player's ground check.
    /// </summary>
    const int GroundLayer = 8;
    /// <summary>
    /// Set by Level and read by Status, which only reads them while SampleScene is active.
    /// </summary>
    static PlayerMovement player;
    static elevator door;
    static tirolina zipline;

    public static void Main()
    {
        Load("Menu");
        for (string line; (line = System.Console.ReadLine()) != null;)
        {
            System.Console.WriteLine(Play(line));
        }
    }

    public static void Load(string scene)
    {
        // All three scenes are registered on each call, so any scene can be loaded first; the
        // menu's and the cinematic's single Button calls their component's NextScene.
        SceneManager.buildSettings["Menu"] = () => Wire(new GameObject("Play").AddComponent<playScript>().NextScene);
        SceneManager.buildSettings["Cinematic"] = () => Wire(new GameObject("Next").AddComponent<nextScene>().NextScene);
        SceneManager.buildSettings["SampleScene"] = Level;
        SceneManager.LoadScene(scene);
    }

    /// <summary>
    /// Besides click and instrument, which run no frame, a line is whitespace-separated keys with
    /// an optional frame count last: "a d 5" cancels to horizontal 0 for 5 frames, and a line with
    /// no number runs one frame.
    /// </summary>
    public static string Play(string line)
    {
        string[] keys = line.Split();
        if (line == "click")
        {
            Object.FindObjectOfType<Button>()?.onClick();
        }
        else if (line == "instrument")
        {
            Object.FindObjectOfType<MiniGameManager>()?.instrumentCount += 1;
        }
        else
        {
            Input.horizontal = (keys.Contains("d") ? 1 : 0) - (keys.Contains("a") ? 1 : 0);
            Input.vertical = (keys.Contains("w") ? 1 : 0) - (keys.Contains("s") ? 1 : 0);
            // Every token counts as pressed, but RunFrame clears them after the first frame, so
            // presses last one frame while the axes stay set for all of them; a count of 0 or less
            // runs no frame and leaves the presses queued.
            Input.keysDown.UnionWith(keys);
            for (int i = int.TryParse(keys[^1], out int frames) ? frames : 1; i > 0; i--)
            {
                PlayerLoop.RunFrame();
            }
        }
        return Status();
    }

    static string Status()
    {
        string scene = SceneManager.GetActiveScene().name;
        if (scene != "SampleScene")
        {
            return scene;
        }
        Animator anim = player.playerSprite.GetComponent<Animator>();
        return $"{scene} {player.transform.position} {player.GetComponent<Rigidbody2D>().bodyType}"
            + $" facing {player.playerSprite.transform.rotation.y} Moving {anim.GetBool("Moving")} Jump {anim.GetBool("Jump")}"
            + $" cableSolid {!player.cable.GetComponent<PolygonCollider2D>().isTrigger} prompt {door.textoPuertas.activeSelf}"
            + $" FadeIn {door.black.IsPlaying("FadeIn")} wall {zipline.colliderWall.activeSelf} alert {zipline.alert.activeSelf}";
    }

    static void Wire(System.Action click) => new GameObject("Button").AddComponent<Button>().onClick = click;

    /// <summary>
    /// The parent is set before the position because the stub's Transform keeps position relative
    /// to its parent; a width of 0 gives a marker with no collider.
    /// </summary>
    static GameObject Box(string name, float x, float y, float width = 0, float height = 0, bool isTrigger = false, GameObject parent = null)
    {
        GameObject box = new GameObject(name);
        box.transform.parent = parent?.transform;
        box.transform.position = new Vector2(x, y);
        if (width > 0)
        {
            Collider2D collider = box.AddComponent<Collider2D>();
            (collider.isTrigger, collider.size) = (isTrigger, new Vector2(width, height));
        }
        return box;
    }

    static void Level()
    {
        // Colliders are centred on their boxes: the wall trigger spans y 0 to 8 around the
        // player's start, the roof's top is at y 2 so a 1x1 player rests at 2.5, where the
        // elevator's Target is, and the street's top at -5 gives -4.5.
        Box("wall", 0, 4, 4, 8, true).tag = "Ground";
        Box("roof", 7, 1, 10, 2).layer = GroundLayer;
        Box("roofTrigger", 7, 3, 10, 2, true).tag = "GroundPlatform";
        Box("street", 20, -5.5f, 60, 1).layer = GroundLayer;

        GameObject body = Box("Player", 0, 4, 1, 1);
        body.tag = "Player";
        body.AddComponent<Rigidbody2D>();
        player = body.AddComponent<PlayerMovement>();
        player.speed = 5;
        player.jumpSpeed = 7;
        player.timeTrigger = 1;
        player.checkRadius = 0.2f;
        player.whatIsGround = 1 << GroundLayer;
        // groundCheck sits 0.5 below the player's centre, on the bottom edge of its 1x1 box; the
        // limiters sit 0.65 above and below it.
        player.limiterTop = Box("limiterTop", 0, 4.65f, 0.2f, 0.2f, true, body).AddComponent<collisionCheck>().gameObject;
        player.limiterBot = Box("limiterBot", 0, 3.35f, 0.2f, 0.2f, true, body).AddComponent<collisionCheck>().gameObject;
        player.groundCheck = Box("groundCheck", 0, 3.5f, parent: body).transform;
        player.playerSprite = Box("playerSprite", 0, 4, parent: body).AddComponent<Animator>().gameObject;
        player.cable = Box("cable", 17, 1.9f);
        player.cable.layer = GroundLayer;
        player.cable.AddComponent<PolygonCollider2D>().size = new Vector2(10, 0.2f);

        door = Box("elevator", 18, -4, 2, 2, true).AddComponent<elevator>();
        door.textoPuertas = Box("textoPuertas", 18, -2);
        door.Target = Box("Target", 8, 2.5f);
        door.black = Box("black", 0, 0).AddComponent<Animation>();

        zipline = Box("tirolina", 26, -4, 2, 2, true).AddComponent<tirolina>();
        zipline.colliderWall = Box("colliderWall", 28, -2.5f, 0.5f, 5);
        zipline.alert = Box("alert", 26, -2);
        zipline.MiniGameManager = Box("MiniGameManager", 0, 0).AddComponent<MiniGameManager>().gameObject;

        AudioManager audio = Box("AudioManager", 0, 0).AddComponent<AudioManager>();
        audio.sounds = new AudioSource[5];
        for (int i = 0; i < 5; i++)
        {
            audio.sounds[i] = audio.gameObject.AddComponent<AudioSource>();
            // Names run Ground0 to Ground2 and Tejado0 to Tejado1; AudioManager.Play matches whole
            // names.
            audio.sounds[i].clip = new AudioClip { name = i < 3 ? "Ground" + i : "Tejado" + (i - 3) };
        }
    }
}
