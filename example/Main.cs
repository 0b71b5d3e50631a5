//The start: does the engine's part, building scene 0 in code and running its frames from typed input
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Set anew by each Build; Run measures bullet hits against it and Status reads its position
    /// and health.
    /// </summary>
    public static GameObject player;

    public static void Main(string[] args)
    {
        // Two arguments set the screen width and height for the background to scale to; int.Parse
        // throws on anything not a whole number.
        if (args.Length == 2)
        {
            Screen.width = int.Parse(args[0]);
            Screen.height = int.Parse(args[1]);
        }
        Boot();
        Console.WriteLine(Status());
        string line;
        // Each line is one command, answered by a new status line, until input ends.
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ');
            // A numeric second word sets the frame count: "Space 5" holds Space for 5 frames,
            // while "wait" or "wait x" runs 1.
            int n = words.Length > 1 && int.TryParse(words[1], out var count) ? count : 1;
            if (words[0] == "Space" || words[0] == "wait")
            {
                Run(n, words[0] == "Space");
            }
            else if (!Press(words[0]))
            {
                Console.WriteLine("unknown: " + line);
            }
            Console.WriteLine(Status());
        }
    }

    //Loads scene 0 afresh and runs its first frame
    public static void Boot()
    {
        // Set before LoadScene, which first destroys every live object and then calls this
        // builder.
        SceneManager.buildScene = Build;
        SceneManager.LoadScene(0);
        Run(1, false);
    }

    //Scene 0, as its scene file would hold it
    static void Build()
    {
        var gm = New("GameManager").AddComponent<GameManager>();
        gm.introPanel = New("IntroPanel");
        gm.gamePanel = New("GamePanel");
        gm.gameOverPanel = New("GameOverPanel");
        gm.gameFinishedPanel = New("GameFinishedPanel");
        gm.levelHolders = new Home[3];
        for (int i = 0; i < 3; i++)
        {
            var home = gm.levelHolders[i] = New("Home" + (i + 1)).AddComponent<Home>();
            home.healthBar = New("HomeHealthBar", home.transform).AddComponent<Slider>();
            home.hd = New("House", home.transform).AddComponent<HouseDestroy>();
            for (int j = 0; j < 3; j++)
            {
                // Walls sit in a row at x = -1, 0 and 1, raised 1 and 5 ahead in z, each with a
                // Rigidbody, gravity on by default, for Run's physics to move.
                New("Wall", home.hd.transform, new Vector3(j - 1, 1, 5)).AddComponent<Rigidbody>();
            }
        }

        player = New("Player");
        player.AddComponent<Animator>();
        player.AddComponent<PlayerMovement>();
        var health = player.AddComponent<Health>();
        health.healthBar = New("PlayerHealthBar").AddComponent<Slider>();
        health.healthBarImage = New("Fill", health.healthBar.transform).AddComponent<Image>();
        // Red at 0, green at 1: Evaluate(0.9) gives at = 0.9, keys 0 and 1, f = 0.9, so r 0.1 and
        // g 0.9.
        health.healthGradient = new Gradient { colorKeys = new[] { new Color { r = 1 }, new Color { g = 1 } } };

        var shooter = New("Shooter").AddComponent<Shooter>();
        // The template's parent Prefabs is made inactive, so the template never updates or counts
        // in Status; Instantiate's copies have no parent and so are active.
        var bullet = New("Bullet", New("Prefabs").transform);
        bullet.transform.parent.gameObject.SetActive(false);
        bullet.layer = 9;
        shooter.bulletPrefab = bullet.AddComponent<Rigidbody>();
        shooter.bulletPrefab.useGravity = false;
        shooter.shootingStartPoint = New("ShootingStartPoint", null, new Vector3(0, 0, -2)).transform;
        shooter.shootingDirections = new[] { New("Direction1", null, new Vector3(-3, 0, 2)).transform, New("Direction2", null, new Vector3(3, 0, 2)).transform };

        var background = New("Background");
        background.AddComponent<RectTransform>();
        background.AddComponent<Image>().sprite = new Sprite { bounds = new Bounds { size = new Vector3(4, 3, 0) } };
        background.AddComponent<SC_BackgroundScaler>();
        //Awake once on each behaviour, first, as when a scene loads
        GameObject.scene.ForEach(o => o.SendMessage("Awake"));
    }

    public static GameObject New(string name, Transform parent = null, Vector3 position = default)
    {
        var o = new GameObject(name);
        o.transform.position = position;
        if (parent != null)
        {
            o.transform.SetParent(parent);
        }
        return o;
    }

    //Runs n frames, Space held or not
    public static void Run(int n, bool space)
    {
        // Held for all n frames, so Input.GetKey(KeyCode.Space) is true throughout; null means no
        // key.
        Input.held = space ? KeyCode.Space : null;
        for (int i = 0; i < n; i++)
        {
            // Taken before Start and Update, so a coroutine started this frame, already run to its
            // first yield by StartCoroutine, is first stepped next frame.
            var running = MonoBehaviour.routines.ToArray();
            // Copied so Update can make or destroy objects; the o check skips ones destroyed
            // earlier this frame.
            foreach (var o in GameObject.scene.ToArray())
            {
                if (o && o.activeInHierarchy)
                {
                    if (!o.started)
                    {
                        o.started = true;
                        o.SendMessage("Start");
                    }
                    o.SendMessage("Update");
                }
            }
            foreach (var (owner, routine) in running)
            {
                // Each frame takes 0.02 s off a WaitForSeconds, holding the routine while over
                // 0.001 s remains: a 1 s wait resumes on its 50th step despite float rounding.
                bool waiting = routine.Current is WaitForSeconds wait && (wait.left -= Time.deltaTime) > 0.001f;
                // A routine is dropped once its owner is destroyed, even mid-wait, or once it runs
                // out.
                if (!owner || !waiting && !routine.MoveNext())
                {
                    MonoBehaviour.routines.Remove((owner, routine));
                }
            }
            // Gathered after coroutines, so bullets made this frame move at once; copied so
            // collision handlers may destroy objects.
            foreach (var body in GameObject.scene.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null).ToArray())
            {
                if (!body.isKinematic)
                {
                    // Gravity adds 9.81 × 0.02 = 0.1962 downward to the speed each frame, before
                    // the move.
                    body.velocity.y -= body.useGravity ? 9.81f * Time.deltaTime : 0;
                    body.transform.Translate(body.velocity * Time.deltaTime);
                }
                // Any body, kinematic or not, within 1 unit of the player's centre sends the
                // player OnCollisionEnter, each frame it stays that close.
                var d = body.transform.position - player.transform.position;
                if (d.x * d.x + d.y * d.y + d.z * d.z < 1)
                {
                    player.SendMessage("OnCollisionEnter", new Collision { gameObject = body.gameObject });
                }
            }
        }
        Input.held = null;
    }

    //Presses a panel's button when that panel shows, then runs a frame; false for no such button
    public static bool Press(string button)
    {
        var gm = GameManager.Instance;
        var panel = button == "FinishedIntro" ? gm.introPanel : button == "NextLevel" ? gm.gameFinishedPanel : button == "RloadLevel" ? gm.gameOverPanel : null;
        if (panel == null)
        {
            return false;
        }
        // A hidden panel's button does nothing, but a frame still runs and true comes back.
        if (panel.activeSelf)
        {
            gm.gameObject.SendMessage(button);
        }
        Run(1, false);
        return true;
    }

    public static string Status()
    {
        var gm = GameManager.Instance;
        var home = gm.GetCurrentHome();
        var size = GameObject.scene.First(o => o.name == "Background").GetComponent<RectTransform>().sizeDelta;
        // panel names the first shown of the four panels, or is empty when none shows; home is "-"
        // when there is no current home.
        return $"state={gm.gameState} panel={new[] { gm.introPanel, gm.gamePanel, gm.gameOverPanel, gm.gameFinishedPanel }.FirstOrDefault(p => p.activeSelf)?.name} x={player.transform.position.x:0.00}"
            + $" health={player.GetComponent<Health>().healthBar.value:0.00} home={(home ? home.healthBar.value.ToString("0.00") : "-")} bullets={GameObject.scene.Count(o => o.layer == 9 && o.activeInHierarchy)} background={size.x}x{size.y}";
    }
}
