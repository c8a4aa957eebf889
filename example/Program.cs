// Does the engine's part: builds the scenes in code, runs frames and plays the level.
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Drives one scripted play-through of the level on the stub engine. Registering Scenes.Build as
// the scene builder lets LoadScene(0) construct the level in code, so that assignment must come
// first. The player is moved straight onto each trigger so that the next frame's overlap test
// fires it. It is then turned toward the chicken and fires until that enemy reports ChickenFall,
// while Step advances simulated time and logs the health text after each action.
SceneManager.build = Scenes.Build;
SceneManager.LoadScene(0);
Step("starts the level", 0.1f);
Walk<Pickup>("walks into the coin");
Walk<BlasterPickup>("walks into the blaster pickup");
Walk<OpenDoor>("walks into the door");
Walk<SarahOpenDoor>("walks into Sarah's door");
Walk<MagicDoor>("walks into the magic door");
var chicken = Object.FindObjectOfType<EnemyFall>();
Scenes.player.transform.position = new Vector3(0, 0, 20);
Scenes.player.transform.LookAt(chicken.transform);
Step("faces the chicken", 1);
// Each pass presses Fire1 once and runs 25 frames; Engine.Frame clears presses after the first of
// them, so each press is seen for one frame only. The loop ends only when ChickenFall becomes
// true.
while (!chicken.ChickenFall)
{
    Input.Press("Fire1");
    Step("fires", 0.5f);
}
Step("waits", 3);
Step("waits on the winner screen", 19);

// The player's unit box then overlaps the trigger's box in the next frame, which sends
// OnTriggerEnter once. With no active T the lookup gives null and reading its transform throws.
void Walk<T>(string what) where T : Component
{
    Scenes.player.transform.position = Object.FindObjectOfType<T>().transform.position;
    Step(what, 0.1f);
}

void Step(string what, float seconds)
{
    Debug.Log("Player " + what);
    Scenes.Run(seconds);
    var display = Object.FindObjectOfType<Text>();
    if (display != null)
    {
        Debug.Log("Health display: " + display.text);
    }
}

public static class Scenes
{
    public static GameObject player;

    /// <summary>
    /// Runs about seconds / 0.02 frames: 0.1 gives frames at 0.01, 0.03, 0.05, 0.07 and 0.09, which
    /// is 5, and 0.02 gives 1. Starting half a frame in keeps float drift from adding or losing a
    /// frame.
    /// </summary>
    public static void Run(float seconds)
    {
        for (float time = 0.01f; time < seconds; time += 0.02f)
        {
            Engine.Frame(0.02f);
        }
    }

    /// <summary>
    /// Indexes 1 and 2 each get one restart object, and any other index builds the level. Its
    /// triggers sit on x = 0 at z 4, 8, −4, 12, 14 and 16, and its enemies stand between z 20 and
    /// 30.
    /// </summary>
    public static void Build(int scene)
    {
        if (scene == 1)
        {
            new GameObject("Winner").AddComponent<WinnerRestart>();
            return;
        }
        if (scene == 2)
        {
            new GameObject("Defeat").AddComponent<DefeatRestart>();
            return;
        }
        player = Make("Player", 0, 0);
        player.tag = "Player";
        player.AddComponent<BoxCollider>();
        player.AddComponent<PlayerCasting>();
        var camera = player.AddComponent<Camera>();
        var health = new GameObject("Health");
        health.AddComponent<Text>();
        health.AddComponent<GlobalHealth>().healthDisplay = health;

        var coin = Trigger("Coin", 4).AddComponent<Pickup>();
        coin.Coin = coin.gameObject;
        coin.CoinSound = coin.gameObject.AddComponent<AudioSource>();
        coin.gameObject.AddComponent<CoinRotate>();

        var blaster = Trigger("FakeBlaster", 8).AddComponent<BlasterPickup>();
        blaster.fakeBlaster = blaster.gameObject;
        blaster.realBlaster = Blaster<BlasterBlast>("Blaster", camera);
        var julia = Trigger("JuliaPickup", -4).AddComponent<BlasterPickup>();
        julia.fakeBlaster = blaster.realBlaster;
        julia.realBlaster = Blaster<BlasterBlastJulia>("JuliaBlaster", camera);

        Trigger("DoorTrigger", 12).AddComponent<OpenDoor>().theDoor = Door("Door");
        var sarah = Trigger("SarahTrigger", 14).AddComponent<SarahOpenDoor>();
        sarah.SarahDoor = Door("SarahDoor");
        sarah.AlyssaDoor = Door("AlyssaDoor");
        sarah.RachelDoor = Door("RachelDoor");
        var magic = Trigger("MagicTrigger", 16).AddComponent<MagicDoor>();
        magic.TheMagic = new GameObject("Magic");
        magic.TheMagicB = new GameObject("MagicB");
        magic.Hint = new GameObject("Hint");

        Enemy<EnemyFall>("Chicken", -5, 20, 90).AddComponent<LookAt>().thePlayer = player.transform;
        Enemy<EnemyFallBrian>("Brian", 5, 20, 0);
        Enemy<EnemyFallSmall>("SmallChicken", 0, 25, 0).AddComponent<LookAt>().thePlayer = player.transform;
        var officer = Enemy<MoverFallSmall>("Officer", 5, 30, 0);
        officer.AddComponent<NavMeshAgent>();
        var mover = officer.AddComponent<MoverLookAt>();
        mover.thePlayer = player.transform;
        mover.EGPDest = Make("OfficerDest", 5, 34);
        mover.EGPOfficer = officer;
    }

    static GameObject Make(string name, float x, float z)
    {
        var made = new GameObject(name);
        made.transform.position = new Vector3(x, 0, z);
        return made;
    }

    static GameObject Hidden(string name)
    {
        var hidden = new GameObject(name);
        hidden.SetActive(false);
        return hidden;
    }

    static GameObject Trigger(string name, float z)
    {
        var trigger = Make(name, 0, z);
        trigger.AddComponent<BoxCollider>().isTrigger = true;
        return trigger;
    }

    static GameObject Door(string name)
    {
        var door = new GameObject(name);
        door.AddComponent<Animator>();
        return door;
    }

    static GameObject Blaster<T>(string name, Camera camera) where T : Component, new()
    {
        var blaster = Hidden(name);
        blaster.AddComponent<Animator>();
        // dynamic sets the same field names on either blaster type, resolved at run time, so a
        // missing field fails only when this line runs.
        dynamic blast = blaster.AddComponent<T>();
        blast.theBlaster = blaster;
        blast.theBlasterFX = Hidden(name + "FX");
        blast.theBlasterSFX = blaster.AddComponent<AudioSource>();
        blast.fpsCam = camera;
        return blaster;
    }

    static GameObject Enemy<T>(string name, float x, float z, float turn) where T : Component, new()
    {
        var enemy = Make(name, x, z);
        enemy.AddComponent<BoxCollider>();
        enemy.AddComponent<Animator>();
        dynamic fall = enemy.AddComponent<T>();
        fall.theChicken = enemy;
        // Brian gets no AI object, so its enemyAI and theChickenMain are left unset.
        if (typeof(T) != typeof(EnemyFallBrian))
        {
            var ai = Make(name + "AI", x, z);
            // Forward becomes (sin turn, 0, cos turn): 90 gives (1, 0, 0), pointing the chicken's
            // AI object from x = −5 toward x = 0, and 0 leaves it along +z.
            ai.transform.Rotate(0, turn, 0, Space.Self);
            var growl = ai.AddComponent<AI>();
            growl.Chicken = enemy;
            growl.ChickenSound = ai.AddComponent<AudioSource>();
            growl.ChickenHurt = Hidden(name + "Hurt");
            fall.enemyAI = ai;
            fall.theChickenMain = enemy;
        }
        return enemy;
    }
}
