/*
 * Checks the level's behaviour by rebuilding it, teleporting or aiming the player, pressing Fire1
 * and advancing simulated time. Each test then asserts on health, animator states, active flags
 * and scene changes. Level<T> restores timeScale, re-registers the builder, loads scene 0 and runs
 * one frame so every Start has run, then returns the first active T. Engine, Time, Input and the
 * player live in static fields, so state carries from one test into the next unless Level resets
 * it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    static T Level<T>() where T : Object
    {
        // One test sets timeScale to 0; without this reset, later tests would run with zero
        // deltaTime.
        Time.timeScale = 1;
        SceneManager.build = Scenes.Build;
        SceneManager.LoadScene(0);
        Scenes.Run(0.02f);
        return Find<T>();
    }

    static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    static void Walk(Component to)
    {
        Scenes.player.transform.position = to.transform.position;
        Scenes.Run(0.02f);
    }

    static void Aim(Component enemy)
    {
        // At z = 18 the player's box stays clear of every trigger (the nearest, at 16, is a gap of
        // 1 away), and every enemy lies ahead in z.
        Scenes.player.transform.position = new Vector3(0, 0, 18);
        Scenes.player.transform.LookAt(enemy.transform);
    }

    static void Shoot(Component enemy, int times)
    {
        for (int i = 0; i < times; i++)
        {
            Aim(enemy);
            Input.Press("Fire1");
            Scenes.Run(0.6f);
        }
    }

    /// <summary>
    /// dynamic lets one helper read enemyHealth, theChicken and enemyAI by name from any of the
    /// enemy types.
    /// </summary>
    static void Falls(dynamic enemy)
    {
        Shoot(enemy, 4);
        Assert.Equal(0, enemy.enemyHealth);
        Assert.Equal("Fall", State(enemy.theChicken));
        Assert.False(enemy.enemyAI.activeSelf);
    }

    static string State(GameObject animated) => animated.GetComponent<Animator>().state;

    [Fact]
    public void HealthStartsAtTwentyAndDefeatLoadsAtZero()
    {
        Assert.Equal("20", Level<Text>().text);
        GlobalHealth.healthValue = 0;
        Scenes.Run(0.02f);
        Assert.NotNull(Find<DefeatRestart>());
    }

    [Fact]
    public void CoinHealsSoundsHidesAndSpinsOnlyWithTime()
    {
        var coin = Level<Pickup>();
        // 0.0349 is forward.x after the one frame Level runs. At timeScale 0 the next frame has
        // deltaTime 0, so the value must stay, yet triggers are still tested, so the Walk still
        // collects the coin.
        Assert.Equal(0.0349, coin.transform.forward.x, 4);
        Time.timeScale = 0;
        Scenes.Run(0.02f);
        Assert.Equal(0.0349, coin.transform.forward.x, 4);
        Walk(coin);
        Assert.Equal(25, GlobalHealth.healthValue);
        Assert.True(coin.CoinSound.isPlaying);
        Assert.False(coin.Coin.activeSelf);
    }

    [Fact]
    public void BlasterPickupShowsTheRealBlaster()
    {
        var pickup = Level<BlasterPickup>();
        Walk(pickup);
        Assert.True(pickup.realBlaster.activeSelf);
        Assert.False(pickup.fakeBlaster.activeSelf);
    }

    [Fact]
    public void BlastersDamageWhatTheCameraFacesOncePerBlast()
    {
        Walk(Level<BlasterPickup>());
        var blast = Find<BlasterBlast>();
        var chicken = Find<EnemyFall>();
        Aim(chicken);
        Input.Press("Fire1");
        Scenes.Run(0.02f);
        Assert.Equal(15, chicken.enemyHealth);
        Assert.Equal("PaintBallBlasting", State(blast.theBlaster));
        Assert.True(blast.theBlasterFX.activeSelf);
        Assert.True(blast.theBlasterSFX.isPlaying);
        Scenes.Run(0.4f);
        Assert.False(blast.theBlasterFX.activeSelf);
        Input.Press("Fire1");
        Scenes.Run(0.02f);
        Assert.Equal(15, chicken.enemyHealth);
        // The fake blaster is inactive by now, so this finds the pickup at z = −4.
        Walk(Find<BlasterPickup>());
        Aim(chicken);
        Input.Press("Fire1");
        Scenes.Run(0.02f);
        Assert.Equal(10, chicken.enemyHealth);
        Assert.Equal("PaintBallBlastingJulia", State(Find<BlasterBlastJulia>().theBlaster));
    }

    [Fact]
    public void ChickenAttacksThePlayerItFacesOnlyAfterGrowlRate()
    {
        // The chicken's AI object is the first one built; it sits at (−5, 0, 20) with forward (1,
        // 0, 0), so the player at (0, 0, 20) is 5 units straight ahead.
        var ai = Level<AI>();
        Assert.Equal("Idle", State(ai.Chicken));
        Scenes.player.transform.position = new Vector3(0, 0, 20);
        Scenes.Run(0.02f);
        Assert.Equal("AttackB", State(ai.Chicken));
        Assert.True(ai.ChickenHurt.activeSelf);
        // Elapsed times after the runs are 0.02, 0.62, 3.42 and 3.82 s, so health must be 15 by
        // 0.62 s, still 15 at 3.42 s and 10 by 3.82 s.
        Scenes.Run(0.6f);
        Assert.False(ai.ChickenHurt.activeSelf);
        Assert.True(ai.ChickenSound.isPlaying);
        Assert.Equal(15, GlobalHealth.healthValue);
        Scenes.Run(2.8f);
        Assert.Equal(15, GlobalHealth.healthValue);
        Scenes.Run(0.4f);
        Assert.Equal(10, GlobalHealth.healthValue);
    }

    [Fact]
    public void EnemiesFaceThePlayerAndTheOfficerWalksToItsDestination()
    {
        var chicken = Level<LookAt>();
        var officer = Find<MoverLookAt>();
        Scenes.Run(2);
        // Both enemies face the player at the origin. The chicken looks along (5, 0, −20)/20.62,
        // with x 0.243, and the officer, from its destination (5, 0, 34), along (−5, 0,
        // −34)/34.37, with x −0.145.
        Assert.Equal(0.243, chicken.transform.forward.x, 3);
        Assert.Equal(-0.145, officer.transform.forward.x, 3);
        Assert.Equal(34, officer.transform.position.z, 3);
    }

    [Fact]
    public void FourHitsMakeEnemiesFallAndTheBigOnesEndTheLevel()
    {
        Walk(Level<BlasterPickup>());
        var small = Find<EnemyFallSmall>();
        Falls(small);
        Assert.False(small.theChickenMain.GetComponent<LookAt>().enabled);
        var officer = Find<MoverFallSmall>();
        Falls(officer);
        Assert.False(officer.theChickenMain.GetComponent<MoverLookAt>().enabled);
        var chicken = Find<EnemyFall>();
        Falls(chicken);
        Assert.False(chicken.theChickenMain.GetComponent<LookAt>().enabled);
        Scenes.Run(1.8f);
        Assert.NotNull(Find<GlobalHealth>());
        Scenes.Run(0.2f);
        Assert.NotNull(Find<WinnerRestart>());
        Walk(Level<BlasterPickup>());
        var brian = Find<EnemyFallBrian>();
        Shoot(brian, 4);
        Assert.Equal(0, brian.enemyHealth);
        Assert.Equal("Fall", State(brian.theChicken));
        Scenes.Run(2);
        Assert.NotNull(Find<DefeatRestart>());
    }

    [Fact]
    public void DoorsOpenAndTheMagicDoorHidesTheMagic()
    {
        var door = Level<OpenDoor>();
        Walk(door);
        Assert.Equal("DoorOpenAnim", State(door.theDoor));
        Assert.False(door.GetComponent<BoxCollider>().enabled);
        var sarah = Find<SarahOpenDoor>();
        Walk(sarah);
        Assert.Equal("SarahDoorOpenAnim", State(sarah.SarahDoor));
        Assert.Equal("AlyssaDoor", State(sarah.AlyssaDoor));
        Assert.Equal("RachelDoor", State(sarah.RachelDoor));
        Assert.False(sarah.GetComponent<BoxCollider>().enabled);
        var magic = Find<MagicDoor>();
        Walk(magic);
        Assert.False(magic.TheMagic.activeSelf || magic.TheMagicB.activeSelf || magic.Hint.activeSelf);
        // Counting from the door's opening frame, two more Walks plus 195 frames make 3.94 s with
        // the door still open. Ten more frames make 4.14 s, with the door closed and its trigger
        // enabled again.
        Scenes.Run(3.9f);
        Assert.Equal("DoorOpenAnim", State(door.theDoor));
        Scenes.Run(0.2f);
        Assert.Equal("DoorCloseAnim", State(door.theDoor));
        Assert.True(door.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void WinnerAndDefeatScreensRestartTheLevel()
    {
        Level<GlobalHealth>();
        SceneManager.LoadScene(1);
        Scenes.Run(18.4f);
        Assert.Null(Find<GlobalHealth>());
        Scenes.Run(0.2f);
        Assert.NotNull(Find<GlobalHealth>());
        SceneManager.LoadScene(2);
        Scenes.Run(2.4f);
        Assert.Null(Find<GlobalHealth>());
        Scenes.Run(0.2f);
        Assert.NotNull(Find<GlobalHealth>());
    }

    [Fact]
    public void PlayerCastingMeasuresTheDistanceToWhatThePlayerFaces()
    {
        Aim(Level<EnemyFallSmall>());
        Scenes.Run(0.02f);
        // The ray from z = 18 runs straight along +z and meets the small chicken's unit box at its
        // near face, 25 − 0.5 = 24.5, which is 6.5 ahead.
        Assert.Equal(6.5, PlayerCasting.distanceFromTarget, 3);
    }
}
