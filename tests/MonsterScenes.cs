// The tests' monster level: the player rig with its death, light level and gap effect, a monster
// carrying its agent, animator and scripts, checkpoints, and the pause and defeat menus.
using UnityEngine;
using UnityEngine.AI;

public static class MonsterScenes
{
    /// <summary>
    /// The level is built in the current scene. The player stands at (0,1,0). The monster stands at
    /// monsterAt and faces the origin: for example, (0,0,2) gives it a forward of (0,0,-1). moveMod
    /// is handed to the monster unchanged. The player and the monster's movement script are
    /// returned.
    /// </summary>
    public static (Player player, MoveNavMesh monster) Level(Vector3 monsterAt, byte moveMod = 1, params Vector3[] checkpoints)
    {
        LevelScenes.Pause();
        new GameObject("Stats").AddComponent<SteamStatsAndAchievements>();
        var player = PlayerScenes.Player();
        player.transform.position = new Vector3(0, 1, 0);
        player.gameObject.AddComponent<Animator>();
        var death = Parts.Fill(player.gameObject.AddComponent<PlayerDeath>(), player.transform);
        // The death sequence lasts three seconds, and the monster tests time the defeat screen by
        // it.
        death.deathTime = 3;

        var level = PlayerScenes.Box("LightLevel", Vector3.zero, player.transform, "Player");
        level.transform.localPosition = Vector3.zero;
        // Layer 2 is Unity's built-in Ignore Raycast layer. The player's 20-unit light trigger
        // therefore does not stop the monster's sight rays.
        level.layer = 2;
        level.GetComponent<BoxCollider>().isTrigger = true;
        level.transform.localScale = new Vector3(20, 20, 20);
        level.AddComponent<LightLevel>();

        var gaps = Parts.Make("Gaps", player.transform, typeof(PP_Noise), typeof(GrayscaleEffect), typeof(AudioSource)).AddComponent<GapsEffect>();
        gaps.Zvon = gaps.GetComponent<AudioSource>();
        gaps.gap = new GameObject[0];

        // Checkpoints are boxes tagged "CheckPoint" with their colliders disabled, so they block
        // neither movement nor rays.
        foreach (var at in checkpoints) PlayerScenes.Box("CheckPoint", at, null, "CheckPoint").GetComponent<BoxCollider>().enabled = false;

        var monster = Parts.Make("Monster", null, typeof(NavMeshAgent), typeof(Animator));
        monster.GetComponent<NavMeshAgent>().stoppingDistance = 1.5f;
        monster.transform.position = monsterAt;
        monster.transform.rotation = Quaternion.LookRotation(-monsterAt);
        var eyes = Parts.Make("Eyes", monster.transform);
        eyes.transform.localPosition = new Vector3(0, 1.5f, 0);
        var move = monster.AddComponent<MoveNavMesh>();
        move.player = player.gameObject;
        move.moveMod = moveMod;
        move.checkPoits = new System.Collections.Generic.List<Transform>();
        // The one eye transform, 1.5 units up, serves both as the movement script's visibility
        // point and as the enemy's view point.
        move.visibleCheckObj = new[] { eyes.transform };
        var enemy = monster.AddComponent<Enemy>();
        enemy.pointView = eyes.transform;
        enemy.triggerSoundLvl = 5;
        enemy.minLight = 3;
        monster.AddComponent<ActionManager>();
        player.enemy = monster;
        return (player, move);
    }
}
