/*
 * Wires the scene in dependency order, setting each component's serialized fields by name before
 * any object is activated, then drives the engine one 0.02 s frame at a time. The coin object is
 * never activated, so it stays out of the frame loop and serves only as the prefab handed to
 * Magazine. Each frame a drag of (1, 0.5) goes to the touch object's translator, whose receiver is
 * the input object. Every 50th frame, one simulated second, it prints the player's x and z, the
 * score and the live coin clones.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the host's part: builds a small scene of the game's own scripts and runs five simulated
/// seconds of it, dragging the player while coins are fired around it.
/// </summary>
public static class Program
{
    public static void Main()
    {
        GameObject map = Scene.Create("Map");
        Scene.Add<Map>(map, "_min", Scene.Create("Min", -20, 0, -20).transform, "_max", Scene.Create("Max", 20, 0, 20).transform);

        GameObject score = Scene.Create("Score");
        Scene.Add<Score>(score);

        GameObject input = Scene.Create("Input");
        Scene.Add<PlayerInput>(input);
        GameObject touch = Scene.Create("Touch");
        OnDragEventTranslator drag = Scene.Add<OnDragEventTranslator>(touch, "_receivers", new[] { input });

        GameObject playerObject = Scene.Create("Player");
        Scene.Add<Collider>(playerObject);
        ScoreHitModifier scoreHit = Scene.Add<ScoreHitModifier>(playerObject, "_scoreTags", new[] { "coin" });
        Scene.Add<WorldObject>(playerObject, "_hitModifiers", new HitModifier[] { scoreHit });
        Player player = Scene.Add<Player>(playerObject);

        GameObject coin = Scene.Create("Coin");
        Scene.Add<Collider>(coin, "isTrigger", true);
        Scene.Add<WorldObject>(coin, "_tags", new[] { "coin" });
        SpawnObject coinPrefab = Scene.Add<SpawnObject>(coin, "_lifeTime", 3f);

        GameObject spawnObject = Scene.Create("Spawn");
        // Magazine is made before Spawn because Spawn's _magazine field needs the instance; at
        // rate 3 and a multiplier of 1 it fires about three coins a second.
        PlayerRangeSpawnModifier range = Scene.Add<PlayerRangeSpawnModifier>(spawnObject, "_minRange", 1f, "_maxRange", 3f);
        Magazine magazine = Scene.Add<Magazine>(spawnObject, "_spawnObjectPrefab", coinPrefab, "_rate", 3f);
        Scene.Add<Spawn>(spawnObject, "_magazine", magazine, "_beforeFireModifiers", new SpawnModifier[] { range }, "_emitEnabled", true);

        // Coin is absent here, so the template never takes part in frames.
        foreach (GameObject gameObject in new[] { map, score, input, touch, playerObject, spawnObject })
            gameObject.SetActiveRecursively(true);

        // 250 frames at the default 0.02 s make five seconds, and frame / 50 gives whole seconds 1
        // to 5.
        for (int frame = 1; frame <= 250; frame++)
        {
            drag.SendMessage("OnDrag", new Vector2(1, 0.5f), SendMessageOptions.DontRequireReceiver);
            Engine.Frame();
            if (frame % 50 == 0)
            {
                Vector3 position = player.Transform.position;
                // Clones are counted by the "(Clone)" suffix that Engine's copy appends to the
                // source name.
                int coins = Engine.objects.Count(g => g.name == "Coin(Clone)");
                Console.WriteLine("{0} s: player at ({1:F1}, {2:F1}), score {3}, coins alive {4}", frame / 50, position.x, position.z, Score.instance.Value, coins);
            }
        }
    }
}
