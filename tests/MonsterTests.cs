// Death, monster senses, monster movement, monster effects.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

public class MonsterTests : EngineTest
{
    /// <summary>
    /// The builder runs inside LoadScene and stores its result in the captured tuple. Two frames
    /// then let the scripts start before the tuple is returned.
    /// </summary>
    static (Player player, MoveNavMesh monster) Level(Vector3 monsterAt, byte moveMod = 1, params Vector3[] checkpoints)
    {
        (Player, MoveNavMesh) made = default;
        Engine.RegisterScene("level2", () => made = MonsterScenes.Level(monsterAt, moveMod, checkpoints));
        Engine.LoadScene("level2");
        Engine.Frames(2);
        return made;
    }

    static ActionManager Actions(MoveNavMesh monster) => monster.GetComponent<ActionManager>();

    [Fact]
    public void AnAttackKillsThePlayerAndTheDefeatScreenFollows()
    {
        PlayerPrefs.SetInt("english", 1);
        var (player, monster) = Level(new Vector3(0, 0, 2), 0);
        // The player's light area (layer 2, "Ignore Raycast") stands between them and does not block the sight line.
        GameObject.Find("LightLevel").transform.localScale = new Vector3(2, 2, 2);
        // Timeline from the start: the attack lands within the first second. At 3.5 s the defeat
        // menu is not shown yet. At 4 s it is, which agrees with the three-second deathTime. The
        // player script is disabled and the controller is flagged as attacked.
        Engine.Seconds(1);
        Assert.True(player.deaded);
        Assert.True(Actions(monster).isAttack);
        Assert.False(player.enabled);
        Assert.True(player.GetComponent<FirstPersonController>().m_IsAttack);
        var death = player.GetComponent<PlayerDeath>();
        var body = player.GetComponent<Animator>();
        Assert.True(body.enabled);
        // varDeath minus 2 indexes the three attack sounds, so 2, 3 and 4 select attack1, attack2
        // and attack3.
        int variant = (int)body.Parameters["varDeath"];
        Assert.True(new[] { death.attack1, death.attack2, death.attack3 }[variant - 2].isPlaying);
        Engine.Seconds(2.5f);
        Assert.False(PauseMenu.Instance.defeat);
        Engine.Seconds(0.5f);
        // Defeat sets achievement 6 to 1, shows the English hint text because "english" was stored
        // as 1, and pauses the game with a time scale of 0.
        Assert.Equal(1, Achievement(6));
        Assert.True(PauseMenu.Instance.defeat && PauseMenu.Instance.pause);
        Assert.Equal("You died \n 1.The creature sees badly in the dark. Turn off the light. \n 2.The creature can hear you if it passes by. \n 3.Use the radio to listen to how far the creature is.",
            PauseMenu.Instance.PauseText.GetComponent<Text>().text);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void ADeadZoneKillsOnce()
    {
        var (player, monster) = Level(new Vector3(0, 0, 40));
        monster.gameObject.SetActive(false);
        // With the monster inactive and NoEnemie set, only the dead zone can kill the player.
        player.NoEnemie = true;
        DeadZone zone = null;
        Engine.Build(() =>
        {
            zone = Parts.Make("DeadZone", null).AddComponent<DeadZone>();
            zone.PlayerG = player.gameObject;
            zone.transform.position = new Vector3(0, 0, 10);
        });
        Engine.Frame();
        Assert.False(player.deaded);
        // At z 0 the player, 10 units from the zone, survives. At z 8, 2 units away, the player
        // dies and the zone sets DieAlready.
        player.transform.position = new Vector3(0, 1, 8);
        Engine.Frame();
        Assert.True(player.deaded && zone.DieAlready);
        Assert.False(player.enabled);
        // The script is re-enabled by hand and stays enabled on the next frame, so the zone does
        // not kill a second time.
        player.enabled = true;
        Engine.Frame();
        Assert.True(player.enabled);
    }

    [Fact]
    public void ARunningPlayerIsHeardNearerThanTheTriggerLevel()
    {
        var (player, monster) = Level(new Vector3(0, 0, 10));
        // triggerSoundLvl is 5 in this scene. Running for a second 10 units away leaves the
        // monster patrolling (moveMod 1). At 5 units it switches to the chase (0) with isRun set
        // within 0.2 s.
        Engine.Press(KeyCode.LeftShift);
        Engine.Seconds(1);
        Assert.Equal(1, monster.moveMod);
        player.transform.position = new Vector3(0, 1, 5);
        Engine.Seconds(0.2f);
        Assert.Equal(0, monster.moveMod);
        Assert.True(Actions(monster).isRun);
    }

    [Fact]
    public void ALitPlayerInSightIsChasedUnlessSomethingIsBetween()
    {
        var (player, monster) = Level(new Vector3(0, 0, 15));
        var flashlight = player.flashlight.GetComponent<Flashlight>();
        // The wall stands at z 7, between the player at z 0 and the monster at z 15. It is 10 wide
        // and 4 tall. While it stands, the lit player is not chased. Within half a second of its
        // removal, the chase starts.
        var wall = PlayerScenes.Box("Wall", new Vector3(0, 1, 7));
        wall.transform.localScale = new Vector3(10, 4, 1);
        flashlight.actLight.enabled = true;
        Engine.Seconds(1);
        Assert.Equal(1, monster.moveMod);
        Object.Destroy(wall);
        Engine.Seconds(0.5f);
        Assert.Equal(0, monster.moveMod);
    }

    [Fact]
    public void ADarkPlayerIsNotChased()
    {
        var (player, monster) = Level(new Vector3(0, 0, 15));
        // Without lamps or the flashlight, the light amount is 0, below the scene's minLight of 3,
        // so the monster keeps patrolling.
        Engine.Seconds(1.5f);
        Assert.Equal(0, player.amountLight);
        Assert.Equal(1, monster.moveMod);
    }

    [Fact]
    public void TheLightLevelSumsNearbyLightsAndTheFlashlight()
    {
        var (player, monster) = Level(new Vector3(0, 0, 40));
        Engine.Build(() =>
        {
            // The lamp stands 6 units in front of the player, with range 10 and intensity 2. It
            // lies inside the player's 20-unit light trigger. The expected 20 / 5.5 (about 3.64)
            // is checked to two decimals.
            var lamp = PlayerScenes.Box("Lamp", new Vector3(0, 1, 6));
            lamp.AddComponent<Light>().range = 10;
            lamp.GetComponent<Light>().intensity = 2;
            lamp.GetComponent<BoxCollider>().isTrigger = true;
        });
        Engine.Frames(2);
        var level = player.GetComponentInChildren<LightLevel>();
        level.CalcAmountLight();
        Assert.Equal(20f / 5.5f, player.amountLight, 2);
        player.flashlight.GetComponent<Flashlight>().actLight.enabled = true;
        level.CalcAmountLight();
        // Switching on the flashlight adds 4 to the same sum.
        Assert.Equal(20f / 5.5f + 4, player.amountLight, 2);
    }

    [Fact]
    public void ThePatrolWalksToTheNearestCheckpointThenOn()
    {
        // Checkpoints stand at x 10 and x 30. The monster at x 0 heads first to the nearer one,
        // and after four seconds it has passed x 10 and targets x 30.
        var (player, monster) = Level(new Vector3(0, 0, 40), 1, new Vector3(10, 0, 40), new Vector3(30, 0, 40));
        var agent = monster.GetComponent<NavMeshAgent>();
        Assert.Equal(new Vector3(10, 0, 40), agent.destination);
        Engine.Seconds(4);
        Assert.Equal(new Vector3(30, 0, 40), agent.destination);
        Assert.True(monster.transform.position.x > 10);
    }

    [Fact]
    public void TheChaseEndsBeyondTheFollowDistanceAndPatrolReturnsEightSecondsLater()
    {
        // The monster starts in the chase (moveMod 0) 15 units from the player.
        var (player, monster) = Level(new Vector3(0, 0, 15), 0);
        // A wall keeps the player out of sight on the first tick, before the monster has measured its distance.
        Engine.Build(() => PlayerScenes.Box("Wall", new Vector3(0, 1.5f, 11)).transform.localScale = new Vector3(3, 3, 0.2f));
        Engine.Seconds(0.7f);
        Assert.True(Actions(monster).isRun);
        // Moving the player to z 60 ends the chase within 0.3 s: moveMod becomes 2 and isRun
        // clears. Patrol (1) returns between 7.5 s and 8.1 s after that.
        player.transform.position = new Vector3(0, 1, 60);
        Engine.Seconds(0.3f);
        Assert.Equal(2, monster.moveMod);
        Assert.False(Actions(monster).isRun);
        Engine.Seconds(7.5f);
        Assert.Equal(2, monster.moveMod);
        Engine.Seconds(0.6f);
        Assert.Equal(1, monster.moveMod);
    }

    [Fact]
    public void AfterTheAttackTheMonsterNoLongerTurnsToThePlayer()
    {
        var (player, monster) = Level(new Vector3(1, 0, 2), 0);
        GameObject.Find("LightLevel").transform.localScale = new Vector3(2, 2, 2);
        Engine.Seconds(1.5f);
        Assert.True(Actions(monster).isAttack);
        var facing = monster.transform.forward;
        // After the attack, the player is moved to the side. Within 0.3 s the monster's facing
        // changes by less than a degree.
        player.transform.position = new Vector3(5, 1, 0);
        Engine.Seconds(0.3f);
        Assert.Equal(0, Vector3.Angle(facing, monster.transform.forward), 1);
    }

    [Fact]
    public void ARunOnCancelsThePendingReturnToPatrol()
    {
        // These objects sit in the reset world with no loaded level. The movement script is
        // disabled, so only ActionManager's calls change moveMod.
        var player = PlayerScenes.Player();
        var move = Parts.Make("Monster", null, typeof(NavMeshAgent), typeof(Animator)).AddComponent<MoveNavMesh>();
        move.player = player.gameObject;
        move.enabled = false;
        var actions = move.gameObject.AddComponent<ActionManager>();
        actions.RunOff();
        Engine.Seconds(1);
        actions.RunOn();
        // RunOn comes one second after RunOff. The check falls 8.5 s after RunOff, past the eight
        // seconds the previous test found for the return to patrol. moveMod still being 0 shows
        // that RunOn dropped the pending return.
        Engine.Seconds(7.5f);
        Assert.Equal(0, move.moveMod);
    }

    [Fact]
    public void TheNextTargetIsTheNearestOnTheMonstersFloor()
    {
        var (player, monster) = Level(new Vector3(0, 0, 40), 1, new Vector3(0, 0, 80));
        Transform At(float x, float y) { var t = Parts.Make("Target", null).transform; t.position = new Vector3(x, y, 40); return t; }
        monster.targets = new List<Transform> { At(30, 3), At(10, 3) };
        // Both targets are at height 3, off the monster's floor at height 0. The nearer one, x 10,
        // is chosen, and its height is returned as 0.
        Assert.Equal(new Vector3(10, 0, 40), monster.RndNearPoint());
        // (5,3) is nearer, but (10,0) is on the monster's floor, so it wins.
        monster.targets = new List<Transform> { At(5, 3), At(10, 0), At(20, 0) };
        Assert.Equal(new Vector3(10, 0, 40), monster.RndNearPoint());
        monster.targets = new List<Transform> { At(1, 3), At(10, 0), At(20, 0), At(30, 0), At(90, 0) };
        // The call is repeated thirty times so that a pick that varies between calls still never
        // lands on the target at height 3.
        for (int i = 0; i < 30; i++) Assert.NotEqual(new Vector3(1, 0, 40), monster.RndNearPoint());
    }

    [Fact]
    public void WhenTheLightsTargetsRunOutTheMonsterWandersAndTheSwitchKeepsThem()
    {
        var (player, monster) = Level(new Vector3(0, 0, 40), 1, new Vector3(0, 0, 80));
        var lamps = new List<Transform> { Parts.Make("Lamp1", null).transform, Parts.Make("Lamp2", null).transform };
        lamps[0].position = new Vector3(3, 0, 40);
        lamps[1].position = new Vector3(6, 0, 40);
        monster.LightOn(lamps);
        // Frames run until the monster is back on patrol, up to 300 frames. After that its
        // destination is not the last lamp, and the caller's list still holds both lamps.
        for (int i = 0; i < 300 && monster.moveMod != 1; i++) Engine.Frame();
        Assert.Equal(1, monster.moveMod);
        Assert.NotEqual(new Vector3(6, 0, 40), monster.GetComponent<NavMeshAgent>().destination);
        Assert.Equal(2, lamps.Count);
    }

    [Fact]
    public void NoAttackWhileAnyCheckPointCannotSeeThePlayer()
    {
        var (player, monster) = Level(new Vector3(0, 0, 2), 0);
        Engine.Build(() =>
        {
            // A thin bar at height 1.65, halfway between the monster and the player, blocks part
            // of the sight lines. That is enough to keep the monster from attacking for a second.
            var blocker = PlayerScenes.Box("Blocker", new Vector3(0, 1.65f, 1));
            blocker.transform.localScale = new Vector3(3, 0.2f, 0.2f);
        });
        Engine.Seconds(1);
        Assert.False(Actions(monster).isAttack);
        Assert.False(player.deaded);
    }

    [Fact]
    public void TheMonsterOpensAClosedDoorOnItsWayOnce()
    {
        // moveMod 4 is the scripted move. The monster at z 40, facing -z, is sent to z 39.5 while
        // a closed door stands at z 38 ahead of it.
        var (player, monster) = Level(new Vector3(0, 0, 40), 4);
        DoorScript door = null;
        Engine.Build(() => door = PlayerScenes.Door(new Vector3(0, 1, 38)));
        monster.transform.rotation = Quaternion.LookRotation(new Vector3(0, 0, -1));
        monster.GoToPos(new Vector3(0, 0, 39.5f), true);
        // The door is open after 0.7 s and still open a second later, so it is not toggled shut
        // again.
        Engine.Seconds(0.7f);
        Assert.True(door.open);
        Engine.Seconds(1);
        Assert.True(door.open);
    }

    [Fact]
    public void AGapStopsTheAgent()
    {
        var (player, monster) = Level(new Vector3(0, 0, 15), 0);
        Engine.Build(() =>
        {
            // The 10-unit gap at the origin surrounds the player. Within 0.8 s the agent is
            // stopped, and it does not move during the next half second.
            var gap = Parts.Make("Gap", null);
            gap.transform.localScale = new Vector3(10, 10, 10);
            player.GetComponentInChildren<GapsEffect>().gap = new[] { gap };
        });
        Engine.Seconds(0.8f);
        Assert.True(monster.GetComponent<NavMeshAgent>().isStopped);
        var at = monster.transform.position;
        Engine.Seconds(0.5f);
        Assert.Equal(at, monster.transform.position);
    }

    [Fact]
    public void ASwitchedOnLightAndAScriptedPointDrawTheMonster()
    {
        var (player, monster) = Level(new Vector3(0, 0, 40));
        var agent = monster.GetComponent<NavMeshAgent>();
        var lamp = Parts.Make("LampTarget", null).transform;
        lamp.position = new Vector3(20, 3, 20);
        // LightOn and GoToPos take effect at once. The light sets moveMod 3 and the lamp's
        // position with its height dropped to 0. GoToPos sets moveMod 4, drops the height the same
        // way and sets speed 3.
        monster.LightOn(new List<Transform> { lamp });
        Assert.Equal(3, monster.moveMod);
        Assert.Equal(new Vector3(20, 0, 20), agent.destination);
        monster.GoToPos(new Vector3(-5, 1, 30));
        Assert.Equal((4, new Vector3(-5, 0, 30), 3f), (monster.moveMod, agent.destination, agent.speed));
    }
}

public class MonsterEffectTests : EngineTest
{
    [Fact]
    public void InAGapGrayscaleAndNoiseRiseAndOutsideTheyFall()
    {
        // The 4-unit gap at the origin contains the effect object. Within half a second the
        // grayscale is on, and noise and ring volume have passed 0.2. After 4.5 s the noise is
        // close to 2. Once the gap moves away, four seconds bring both back to 0 and switch the
        // grayscale off.
        GapsEffect effect = null; GameObject gap = null;
        Engine.RegisterScene("level2", () =>
        {
            effect = Parts.Make("Effects", null, typeof(PP_Noise), typeof(GrayscaleEffect), typeof(AudioSource)).AddComponent<GapsEffect>();
            effect.Zvon = effect.GetComponent<AudioSource>();
            effect.Zvon.volume = 0;
            gap = Parts.Make("Gap", null);
            gap.transform.localScale = new Vector3(4, 4, 4);
            effect.gap = new[] { gap };
        });
        Load("level2");
        var noise = effect.GetComponent<PP_Noise>();
        Engine.Seconds(0.5f);
        Assert.True(effect.inside && effect.GetComponent<GrayscaleEffect>().enabled);
        Assert.True(noise.noiseScale > 0.2f && effect.Zvon.volume > 0.2f);
        Engine.Seconds(4);
        Assert.Equal(2, noise.noiseScale, 1);
        gap.transform.position = new Vector3(10, 0, 0);
        Engine.Seconds(4);
        Assert.False(effect.inside || effect.GetComponent<GrayscaleEffect>().enabled);
        Assert.Equal((0f, 0f), (noise.noiseScale, effect.Zvon.volume));
    }

    [Fact]
    public void LightsNearThePlayerBrightenToTheirMaxAndFade()
    {
        MonsterLight glow = null; GameObject player = null;
        Engine.RegisterScene("level2", () =>
        {
            player = Parts.Make("Player", null);
            player.transform.position = new Vector3(0, 0, 5);
            glow = Parts.Make("Glow", null).AddComponent<MonsterLight>();
            glow.PlayerG = player;
            glow.Lights.Add(Parts.Make("Lamp", null));
            // The lamp starts at 0.8. MonsterLight darkens it to 0 when it starts, and 0.8 becomes
            // the brightness it climbs back to.
            glow.Lights[0].AddComponent<Light>().intensity = 0.8f;
            glow.LightsLevel.Add(0);
        });
        Load("level2");
        var lamp = glow.Lights[0].GetComponent<Light>();
        Assert.Equal(0, lamp.intensity);
        player.transform.position = new Vector3(0, 0, 1);
        Engine.Seconds(0.2f);
        Assert.InRange(lamp.intensity, 0.3f, 0.8f);
        // With the player 1 unit away, the lamp passes 0.3 within 0.2 s and CurrentBright reaches
        // about 0.8 within 1.2 s. At 5 units, one second brings CurrentBright to 0 and the lamp
        // below 0.1.
        Engine.Seconds(1);
        Assert.Equal(0.8f, glow.CurrentBright, 1);
        player.transform.position = new Vector3(0, 0, 5);
        Engine.Seconds(1);
        Assert.Equal(0, glow.CurrentBright);
        Assert.True(lamp.intensity < 0.1f);
    }

    [Fact]
    public void ALightInTheTriggerFlickersUntilItLeavesAndIsRestored()
    {
        GameObject lamp = null;
        Engine.RegisterScene("level2", () =>
        {
            var zone = PlayerScenes.Box("Flicker", Vector3.zero).AddComponent<TriggerEnemy>();
            zone.GetComponent<BoxCollider>().isTrigger = true;
            zone.transform.localScale = new Vector3(4, 4, 4);
            lamp = PlayerScenes.Box("Lamp", new Vector3(10, 0, 0));
            lamp.AddComponent<Light>().intensity = 2;
        });
        Load("level2");
        var light = lamp.GetComponent<Light>();
        // The lamp starts outside the trigger at x 10 and is moved in after the scene has started.
        // Within half a second its intensity falls below 1.6. Moving it out restores intensity 2
        // and bounce intensity 1.
        lamp.transform.position = Vector3.zero;
        Engine.Seconds(0.5f);
        Assert.True(light.intensity < 1.6f);
        lamp.transform.position = new Vector3(10, 0, 0);
        Engine.Seconds(0.5f);
        Assert.Equal((2f, 1f), (light.intensity, light.bounceIntensity));
    }

    [Fact]
    public void AMoverFollowsThePlayerOrCyclesCheckpoints()
    {
        MoveTransform follower = null, walker = null; GameObject player = null;
        Engine.RegisterScene("level2", () =>
        {
            player = Parts.Make("Player", null);
            player.transform.position = new Vector3(0, 0, 10);
            follower = Parts.Make("Follower", null, typeof(CharacterController)).AddComponent<MoveTransform>();
            follower.player = player;
            walker = Parts.Make("Walker", null, typeof(CharacterController)).AddComponent<MoveTransform>();
            // With moveMod false, the walker cycles its checkpoints, A at x 5 and B at x -5. Its
            // turn speed is high enough that turning costs almost no time. It passes x 2 by 0.6 s
            // and is below x 0 by 1.8 s.
            walker.moveMod = false;
            walker.moveSpeed = 5;
            walker.turnSpeed = 3000;
            walker.player = player;
            walker.checkPoits = new List<Transform> { Parts.Make("A", null).transform, Parts.Make("B", null).transform };
            walker.checkPoits[0].position = new Vector3(5, 0, 0);
            walker.checkPoits[1].position = new Vector3(-5, 0, 0);
        });
        Load("level2");
        Engine.Seconds(0.6f);
        Assert.True(walker.transform.position.x > 2);
        Engine.Seconds(0.4f);
        // The follower, left at its defaults, heads for the player at z 10. It reaches z 1.6 to
        // 2.4 by 1 s and z 6 to 8.5 by 5 s, and it stays on x 0.
        Assert.InRange(follower.transform.position.z, 1.6f, 2.4f);
        Engine.Seconds(0.8f);
        Assert.True(walker.transform.position.x < 0);
        Engine.Seconds(4);
        Assert.InRange(follower.transform.position.z, 6, 8.5f);
        Assert.Equal(0, follower.transform.position.x, 1);
    }
}
