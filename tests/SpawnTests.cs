/*
 * Tests for the spawning pipeline. A Spawn fed by a Magazine fires SpawnObject copies, and spawn
 * modifiers move, rotate or veto a spawn before it fires. Spawned objects expire by range or
 * lifetime and carry rigidbody and world-object modifiers. The Gun helper builds a gun at (3,0,4)
 * with its magazine wired in, and Alive finds live objects by exact name, including the "(Clone)"
 * suffix on copies. Time advances in fixed frames, so counts and distances follow from rate times
 * elapsed time.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

public class SpawnTests : SceneTest
{
    /// <summary>
    /// Matches names exactly, so "Bullet" and "Bullet(Clone)" are separate sets.
    /// </summary>
    private static GameObject[] Alive(string name)
    {
        return Engine.objects.Where(g => g.name == name).ToArray();
    }

    private static Spawn Gun(SpawnObject prefab, float rate, params object[] spawnFields)
    {
        GameObject gun = Create("Gun", 3, 0, 4);
        Magazine magazine = Add<Magazine>(gun, "_spawnObjectPrefab", prefab, "_rate", rate);
        // The magazine pair is appended after the caller's fields, so every gun gets its magazine
        // link whatever else is set.
        Spawn spawn = Add<Spawn>(gun, spawnFields.Concat(new object[] { "_magazine", magazine }).ToArray());
        Live(gun);
        return spawn;
    }

    private static SpawnObject Shot()
    {
        return Create("Shot").AddComponent<SpawnObject>();
    }

    [Fact]
    public void SpawnFiresAtItsRateAlongTheMuzzle()
    {
        GameObject bullet = Create("Bullet");
        bullet.AddComponent<Rigidbody>();
        SpawnObject prefab = Add<SpawnObject>(bullet, "_startSpeed", 10f);
        // A rate of 5 over 1 s of firing (10 frames of 0.1 s) should give five bullets. The muzzle
        // offset of +1 on z from the gun's z of 4 puts each bullet at z 5, and direction (1,0,0)
        // times start speed 10 gives velocity (10,0,0).
        Spawn spawn = Gun(prefab, 5, "_muzzleOffset", new Vector3(0, 0, 1), "_muzzleDirection", new Vector3(1, 0, 0));

        spawn.Fire(true);
        Frames(10, 0.1f);
        spawn.Fire(false);
        // Ten more frames with firing off confirm that no further bullets appear.
        Frames(10, 0.1f);
        Assert.Equal(5, Alive("Bullet(Clone)").Length);
        foreach (GameObject shot in Alive("Bullet(Clone)"))
        {
            Assert.Equal(5, shot.transform.position.z, 4);
            Near(new Vector3(10, 0, 0), shot.rigidbody.velocity);
        }

        // A health limit checked before firing must block every shot here, so the count stays at
        // five.
        Engine.SetField(spawn, "_beforeFireModifiers", new SpawnModifier[] { spawn.gameObject.AddComponent<HealthLimitModifier>() });
        spawn.Fire(true);
        Frames(10, 0.1f);
        Assert.Equal(5, Alive("Bullet(Clone)").Length);
    }

    [Fact]
    public void FiredObjectsLeaveTheAddedObjectsWhenDestroyed()
    {
        GameObject shell = Create("Shell");
        SpawnObject prefab = shell.AddComponent<SpawnObject>();
        shell.AddComponent<InstantiateOnDestroy>();
        shell.AddComponent<WorldObject>();
        // A rate of 10 with emitting enabled yields one shell in the first 0.1 s frame. The Single
        // call below depends on there being exactly one.
        Spawn spawn = Gun(prefab, 10, "_emitEnabled", true);
        WorldObjectModifier debris = Add<AddObjectOnDestroyWorldObjectModifier>(spawn.gameObject, "_addObjects", new[] { Create("Debris") });
        Engine.SetField(spawn.GetComponent<Magazine>(), "_worldObjectModifiers", new[] { debris });

        Engine.Frame(0.1f);
        spawn.Fire(false);
        Object.Destroy(Alive("Shell(Clone)").Single());
        Engine.Frame();

        // The debris must appear at the gun's position, (3,0,4).
        Near(new Vector3(3, 0, 4), Alive("Debris(Clone)").Single().transform.position);
    }

    [Fact]
    public void RangeModifiersPlaceTheSpawnInTheRingInsideTheMap()
    {
        MakeMap(-10, 10);
        Spawn spawn = Gun(Shot(), 0);
        Player player = Live(Create("Player", 9)).AddComponent<Player>();
        Transform target = Create("Target", -9).transform;
        // Both modifiers place the spawn 2 to 4 units from a centre. The player is at x 9 and the
        // target at x -9, so part of each ring lies outside the -10..10 map and must be avoided.
        SpawnModifier aroundPlayer = Add<PlayerRangeSpawnModifier>(spawn.gameObject, "_minRange", 2f, "_maxRange", 4f);
        SpawnModifier aroundTarget = Add<TransformRangeSpawnModifier>(spawn.gameObject, "_minRange", 2f, "_maxRange", 4f, "_targetTransform", target);

        for (int i = 0; i < 20; i++)
        {
            foreach ((SpawnModifier modifier, Vector3 centre) in new[] { (aroundPlayer, player.Transform.position), (aroundTarget, target.position) })
            {
                Assert.True(modifier.Modify(spawn));
                Vector3 position = spawn.Transform.position;
                // The bounds are widened by 0.001 to allow for float rounding at the ring's edges.
                Assert.InRange((position - centre).magnitude, 1.999f, 4.001f);
                Assert.InRange(position.x, -10, 10);
            }
        }

        Object.Destroy(player.gameObject);
        Engine.Frame();
        // With the player gone the modifier fails, and the spawn is expected to be destroyed by
        // the next frame.
        Assert.False(aroundPlayer.Modify(spawn));
        Engine.Frame();
        Assert.True(spawn == null);
        Spawn other = Gun(Shot(), 0);
        // A transform range modifier with no target also fails and likewise removes its spawn.
        Assert.False(other.gameObject.AddComponent<TransformRangeSpawnModifier>().Modify(other));
        Engine.Frame();
        Assert.True(other == null);
    }

    [Fact]
    public void RectangleRotationAndHealthModifiersShapeTheShot()
    {
        // The corners are given out of order (A at x 3, z 2 and B at x 1, z 1). Positions must
        // still land between the smaller and larger value on each axis.
        SpawnModifier rectangle = Add<RectangleSpawnModifier>(Create("Area"), "_min", Create("A", 3, 0, 2).transform, "_max", Create("B", 1, 0, 1).transform);
        Spawn spawn = Gun(Shot(), 0, "_beforeFireModifiers", new[] { rectangle });
        GameObject gun = spawn.gameObject;
        for (int i = 0; i < 20; i++)
        {
            Assert.True(rectangle.Modify(spawn));
            Assert.InRange(spawn.Transform.position.x, 1, 3);
            Assert.InRange(spawn.Transform.position.z, 1, 2);
        }

        SpawnModifier rotation = gun.AddComponent<RotationSpawnModifier>();
        // The rotation varies, so up to three tries are allowed for forward to move off the z
        // axis.
        Assert.Contains(Enumerable.Range(0, 3), i => rotation.Modify(spawn) && spawn.Transform.forward.z < 0.999f);

        GameObject playerObject = Create("Player");
        Health health = Add<Health>(playerObject, "_value", 5f);
        playerObject.AddComponent<Player>();
        playerObject.AddComponent<WorldObject>();
        Live(playerObject);
        SpawnModifier limit = gun.AddComponent<HealthLimitModifier>();
        // At health 5 the limit vetoes the shot. After dropping to 3 it allows it.
        Assert.False(limit.Modify(spawn));
        health.Modify(-2);
        Assert.True(limit.Modify(spawn));
    }

    [Fact]
    public void SpawnObjectsExpireByRangeAndLifetimeAndRunTheirModifiers()
    {
        Live(Create("Player")).AddComponent<Player>();
        SpawnObject Shot(float x, params object[] fields)
        {
            SpawnObject shot = Add<SpawnObject>(Create("Shot", x), fields);
            Live(shot.gameObject);
            return shot;
        }
        // far starts 6 units from the player, beyond its 5-unit range, and near starts 4 units
        // away, within it. timed and messaged each live for 0.5 s.
        SpawnObject far = Shot(6, "_maxRange", 5f), near = Shot(4, "_maxRange", 5f), timed = Shot(0, "_lifeTime", 0.5f);
        SpawnObject messaged = Shot(0, "_lifeTime", 0.5f, "_destroyWithMessage", "OnClick");
        Recorder receiver = messaged.gameObject.AddComponent<Recorder>();
        GameObject pushed = Create("Pushed");
        Rigidbody body = pushed.AddComponent<Rigidbody>();
        // A force of 5 over 20 frames of 0.02 s should reach a z velocity of 2, which is 5 × 0.4.
        Add<SpawnObject>(pushed, "_rigidbodyModifiers", new[] { Add<ForwardForceRigidbodyModifier>(pushed, "_force", 5f) });
        Live(pushed);

        // After 0.4 s, far is gone while near and timed remain. The next 10 frames carry time past
        // the 0.5 s lifetime.
        Frames(20);
        Assert.True(far == null);
        Assert.True(near && timed);
        Assert.Equal(2, body.velocity.z, 4);
        Frames(10);
        Assert.True(timed == null);
        // The object with a destroy message is expected to survive its lifetime, and its expiry is
        // signalled by OnClick instead.
        Assert.True(messaged);
        Assert.Contains("OnClick", receiver.got);
    }

    [Fact]
    public void SpawnResetTakesTheMuzzleFromItsResetters()
    {
        GameObject gun = Create("Gun", 1, 0, 0);
        Rigidbody body = gun.AddComponent<Rigidbody>();
        Magazine magazine = gun.AddComponent<Magazine>();
        // The offset and direction resetters sit at (1,0,2) and (4,0,2), around a gun at (1,0,0).
        Spawn spawn = Add<Spawn>(gun, "_magazine", magazine, "_muzzleOffsetResetter", Create("Offset", 1, 0, 2).transform,
            "_muzzleDirectionResetter", Create("Direction", 4, 0, 2).transform);

        // Reset runs while the gun is still inactive and must make its body kinematic.
        Send(gun, "Reset");
        Assert.True(body.isKinematic);
        Live(gun);

        // The muzzle lands on the offset resetter's position. The direction points from there
        // toward the direction resetter: (4,0,2) minus (1,0,2), normalised, is (1,0,0).
        Near(new Vector3(1, 0, 2), spawn.GlobalMuzzlePosition);
        Near(new Vector3(1, 0, 0), spawn.GlobalMuzzleDirection);
    }

    [Fact]
    public void SpawnEntryDrivesItsSpawnsFromItsHeight()
    {
        Spawn Unfired(string name)
        {
            GameObject gun = Create(name);
            Magazine magazine = Add<Magazine>(gun, "_rate", 0f);
            return Add<Spawn>(gun, "_magazine", magazine);
        }
        // prefab stays inactive and must be cloned, while placed is already in the scene and is
        // driven directly.
        Spawn prefab = Unfired("Prefab"), placed = Unfired("InScene");
        Live(placed.gameObject);
        GameObject entry = Create("Entry", 0, 2, 0);
        Add<SpawnEntry>(entry, "_spawnPrefabs", new[] { prefab, placed }, "_additionalMultiplier", 1.5f);
        Live(entry);

        // The first frame, at height 2, sets the multiplier to 3 (2 × 1.5). It is read after the
        // move but before the next frame, so it still shows the old height.
        Engine.Frame();
        entry.transform.localPosition = new Vector3(0, 1, 0);
        Assert.Equal(3, placed.Multiplier);
        Engine.Frame();

        Spawn copy = Alive("Prefab(Clone)").Single().GetComponent<Spawn>();
        foreach (Spawn spawn in new[] { copy, placed })
        {
            Assert.True(spawn.EmitEnabled && spawn.gameObject.activeInHierarchy);
            Assert.Equal(1.5f, spawn.Multiplier);
        }
        // The prefab itself stays inactive; only its clone runs.
        Assert.False(prefab.gameObject.activeSelf);
    }

    [Fact]
    public void DragThroughTheTranslatorMovesThePlayer()
    {
        GameObject input = Create("Input");
        input.AddComponent<PlayerInput>();
        GameObject touch = Create("Touch");
        // The translator forwards drag messages to the input object, which in turn moves the
        // player.
        Add<OnDragEventTranslator>(touch, "_receivers", new[] { input });
        Player player = Create("Player").AddComponent<Player>();
        foreach (GameObject gameObject in new[] { input, touch, player.gameObject }) Live(gameObject);
        Engine.Frame();

        Send(touch, "OnDrag", new Vector2(5, 0));
        Engine.Frame();

        // A drag of 5 on x becomes a velocity of 0.1 on x after one frame.
        Near(new Vector3(0.1f, 0, 0), player.rigidbody.velocity);
    }
}
