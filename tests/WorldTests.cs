/*
 * Tests for world-level behaviour: the map's bounds and free-point check, wall placement on reset,
 * time-scale components that pause, slow and restore, slowing zones, player movement and input
 * sensitivity, rigidbody force modifiers, and small helpers. Each test builds a live scene, steps
 * frames of 0.02 s unless told otherwise, and reads back velocities, positions or Time.timeScale.
 * Tests that loop over option values call Engine.Clear between cases, so each case starts from an
 * empty scene.
 */
using System.Collections.Generic;
using Irrelevant.Assets.Scripts.Helpers;
using UnityEngine;
using Xunit;
using static Scene;

public class WorldTests : SceneTest
{
    [Fact]
    public void MapCheckPassesOnlyFreePointsInside()
    {
        // With no map in the scene any point passes, even one a million units out.
        Assert.True(Map.Check(new Vector3(1e6f, 0, 0)));
        MakeMap(0, 10);
        GameObject rock = Create("Rock", 8, 0, 8);
        // The rock counts as an obstacle only through its layer, so a point on it at (8,0,8) must
        // fail.
        rock.layer = LayerMask.NameToLayer("SpawnObsticle");
        Add<Collider>(rock);
        Live(rock);
        // The marker's 1-unit range must block (2.5,0,2), even though the marker stands 5 units
        // higher.
        DoNotSpawnInRange marker = Add<DoNotSpawnInRange>(Create("Marker", 2, 5, 2), "_range", 1f);
        Live(marker.gameObject);

        Assert.True(Map.Check(new Vector3(5, 0, 5)));
        Assert.False(Map.Check(new Vector3(11, 0, 5)));
        Assert.False(Map.Check(new Vector3(1, 0, 5), 2, false));
        Assert.False(Map.Check(new Vector3(8, 0, 8)));
        Assert.False(Map.Check(new Vector3(2.5f, 0, 2)));
        Assert.True(Map.Check(new Vector3(2.5f, 0, 2), 0, false, true));
        // Disabling the marker removes its exclusion, so the same point passes.
        marker.enabled = false;
        Assert.True(Map.Check(new Vector3(2.5f, 0, 2)));
    }

    [Fact]
    public void MapResetPutsWallFacesOnTheEdges()
    {
        var walls = new Collider[4];
        // The walls start scattered, each 2 wide on x and z. Reset must move each one so its inner
        // face lies on an edge of the -10..10 map.
        for (int i = 0; i < 4; i++) walls[i] = Add<Collider>(Create("Wall", i * 3, 0, i * 5), "size", new Vector3(2, 1, 2));
        GameObject map = Create("Map");
        Add<Map>(map, "_min", Create("Min", -10, 0, -10).transform, "_max", Create("Max", 10, 0, 10).transform,
            "_leftCollider", walls[0], "_topCollider", walls[1], "_rightCollider", walls[2], "_bottomCollider", walls[3]);

        Send(map, "Reset");

        Assert.Equal(-10, walls[0].bounds.max.x, 4);
        Assert.Equal(10, walls[1].bounds.min.z, 4);
        Assert.Equal(10, walls[2].bounds.min.x, 4);
        Assert.Equal(-10, walls[3].bounds.max.z, 4);
    }

    [Fact]
    public void TimeControlPausesSlowsAndRestores()
    {
        GameObject world = Live(Create("World"));
        // Pausing keeps the previous scale of 0.5 and puts it back when the component is disabled.
        Time.timeScale = 0.5f;
        PauseWorld pause = world.AddComponent<PauseWorld>();
        Assert.Equal(0, Time.timeScale);
        pause.enabled = false;
        Assert.Equal(0.5f, Time.timeScale);

        world.AddComponent<PauseWorldOnApplicationPause>();
        // Adding the application-pause component and running a frame must not change the scale by
        // itself.
        Engine.Frame();
        Assert.Equal(0.5f, Time.timeScale);
        Send(world, "OnApplicationPause", true);
        Assert.Equal(0, Time.timeScale);
        Send(world, "OnApplicationPause", false);
        Assert.Equal(0.5f, Time.timeScale);

        SlowWorld slow = world.AddComponent<SlowWorld>();
        // Slowing halves the current 0.5 to 0.25, and disabling restores 0.5.
        Assert.Equal(0.25f, Time.timeScale);
        slow.enabled = false;
        Assert.Equal(0.5f, Time.timeScale);
    }

    private static Rigidbody Body(string tag, bool player = false)
    {
        GameObject body = Create("Body");
        // Every body starts moving at 8 on z, so a slow multiplier of 4 gives 2.
        Rigidbody rigidbody = Add<Rigidbody>(body, "velocity", new Vector3(0, 0, 8));
        Add<Collider>(body);
        if (player) body.AddComponent<Player>();
        Add<WorldObject>(body, "_tags", new[] { tag });
        Live(body);
        return rigidbody;
    }

    private static void Zone(params object[] fields)
    {
        GameObject zone = Create("Zone");
        // The 50-unit trigger around the origin contains the bodies where they are created. Moving
        // a body to x 1000 takes it out.
        Add<Collider>(zone, "isTrigger", true, "size", new Vector3(50, 50, 50));
        Add<SlowObjectsModifier>(zone, fields);
        Live(zone);
    }

    [Fact]
    public void SlowObjectsSlowOnEnterAndRestoreOnExitByType()
    {
        // Expected velocity after exit for each restore type, for a body set to (3,0,0) while
        // inside. Type 0 keeps (3,0,0), type 1 gives back the entry velocity (0,0,8), type 2 gives
        // speed 8 along the new direction, and type 3 multiplies by 4 to reach 12.
        var expected = new[] { new Vector3(3, 0, 0), new Vector3(0, 0, 8), new Vector3(8, 0, 0), new Vector3(12, 0, 0) };
        for (int type = 0; type < 4; type++)
        {
            Engine.Clear();
            Zone("_slowMultiplier", 4f, "_restoreSpeed", type);
            Rigidbody body = Body("rock");
            // A second collider on the body must not log an error, and the velocity must still
            // come out at 2.
            body.gameObject.AddComponent<Collider>();
            Assert.DoesNotContain("Error", Logged(() => Engine.Frame()));
            Assert.Equal(2, body.velocity.z, 3);

            body.velocity = new Vector3(3, 0, 0);
            body.transform.position = new Vector3(1000, 0, 0);
            Engine.Frame();
            Near(expected[type], body.velocity);
        }
    }

    [Fact]
    public void SlowObjectsRampTheSlowOverTheDelay()
    {
        // With a 1 s delay the slow works toward 8 / 5 = 1.6. It reads about 4 after 26 frames
        // (0.52 s) and 1.6 after 56 frames.
        Zone("_slowMultiplier", 5f, "_slowDelay", 1f);
        Rigidbody body = Body("rock");
        Frames(26);
        Assert.Equal(4, body.velocity.z, 1);
        Frames(30);
        Assert.Equal(1.6f, body.velocity.z, 2);
    }

    [Fact]
    public void SlowObjectsChooseByPlayerAndTags()
    {
        // Each case gives whether the body is a player, its tag, the zone's ignoreTags flag, and
        // whether it should slow. A listed tag slows unless ignoreTags is set, in which case only
        // unlisted tags slow. The player case uses an empty tag list and is not slowed.
        var cases = new (bool player, string tag, bool ignoreTags, bool slowed)[]
        {
            (true, "rock", false, false), (false, "rock", false, false), (false, "ice", false, true), (false, "ice", true, false), (false, "rock", true, true)
        };
        foreach (var c in cases)
        {
            Engine.Clear();
            Zone("_slowMultiplier", 4f, "_ignoreTags", c.ignoreTags, "_tags", c.player ? new string[0] : new[] { "ice" });
            Rigidbody body = Body(c.tag, c.player);
            Engine.Frame();
            Assert.Equal(c.slowed ? 2 : 8, body.velocity.z, 3);
        }
    }

    [Fact]
    public void PlayerMovesByInputStopsAndTakesSensitivity()
    {
        Player player = Add<Player>(Create("Player"), "_inputMultiplier", 2f);
        Live(player.gameObject);
        Rigidbody body = player.rigidbody;
        player.ControlMultiplier = 0.5f;
        // Input (3,4) × input multiplier 2 × control 0.5 × 0.02 s gives (0.06, 0, 0.08) after one
        // frame.
        player.Move(new Vector2(3, 4));
        Engine.Frame();
        Near(new Vector3(0.06f, 0, 0.08f), body.velocity, 4);
        // While movement is blocked, a further move leaves the velocity unchanged.
        player.MovementBlocked = true;
        player.Move(new Vector2(3, 4));
        Engine.Frame();
        Near(new Vector3(0.06f, 0, 0.08f), body.velocity, 4);

        PlayerInputSensitiviryModifier sensitivity = Live(Create("Sensitivity")).AddComponent<PlayerInputSensitiviryModifier>();
        // The sensitivity modifier raises the multiplier from 2 to 3 while it is enabled.
        Assert.Equal(3, player.InputMultiplier, 4);
        sensitivity.enabled = false;
        Assert.Equal(2, player.InputMultiplier, 4);

        player.Stop(0);
        Assert.Equal(0, body.velocity.x);
        body.velocity = new Vector3(10, 0, 0);
        // Stop(1) brakes over about 1 s: roughly half speed after 0.5 s and zero after 1.1 s.
        player.Stop(1);
        Frames(25);
        Assert.InRange(body.velocity.x, 4.5f, 5.5f);
        Frames(30);
        Assert.Equal(0, body.velocity.x);
    }

    [Fact]
    public void RigidbodyModifiersPushEachPhysicsStep()
    {
        GameObject facing = Create("Forward");
        facing.transform.rotation = Quaternion.LookRotation(new Vector3(1, 0, 0));
        // A force of 5 for one 0.02 s step along +x gives a velocity of 0.1.
        Near(new Vector3(0.1f, 0, 0), PushedOnce(Add<ForwardForceRigidbodyModifier>(facing, "_force", 5f)));

        Transform magnet = Create("Magnet", 4, 0, 0).transform;
        // Each case gives the force type, maxDelta and the expected x speed toward the magnet at x
        // 4 with force 8. Type 0 gives 0.16 (8 × 0.02), and types 1 and 2 give smaller pushes.
        // Type 0 with maxDelta 3 and the magnet 4 away gives no push.
        var cases = new (int type, float maxDelta, float speed)[] { (0, 0, 0.16f), (1, 0, 0.08f), (2, 5, 0.04f), (0, 3, 0) };
        foreach (var c in cases)
        {
            RigidbodyModifier modifier = Add<TransformMagnetRigidbodyModifier>(Create("Body"),
                "_magnetTransform", magnet, "_forceType", c.type, "_force", 8f, "_deltaMultiplier", 0.5f, "_maxDelta", c.maxDelta);
            Assert.Equal(c.speed, PushedOnce(modifier).x, 4);
        }

        Live(Create("Player", 0, 0, -4)).AddComponent<Player>();
        // The player magnet pulls toward the player at z -4: 8 × 0.02 = 0.16 along -z.
        Near(new Vector3(0, 0, -0.16f), PushedOnce(Add<PlayerMagnetRigidbodyModifier>(Create("Body"), "_force", 8f)), 4);
    }

    [Fact]
    public void AddSomeForceSpinsOnceAndHelpersConvert()
    {
        GameObject spinner = Create("Spinner");
        Rigidbody body = spinner.AddComponent<Rigidbody>();
        GameObject child = Create("Child");
        child.transform.parent = spinner.transform;
        AddSomeForce force = spinner.AddComponent<AddSomeForce>();
        Live(spinner);
        // aChild must be filled with the child's transform once the spinner is activated.
        Assert.Same(child.transform, force.aChild);
        Engine.Frame();
        // A spin is applied on the first frame only. After the velocity is zeroed, the next frame
        // adds none.
        Assert.NotEqual(0, body.angularVelocity.sqrMagnitude);
        body.angularVelocity = Vector3.zero;
        Engine.Frame();
        Assert.Equal(0, body.angularVelocity.sqrMagnitude);

        // Convert maps (x,y) to (x,0,y), and the reverse conversion drops y.
        Near(new Vector3(2, 0, 5), VectorHelper.Convert(new Vector2(2, 5)));
        Vector2 flat = VectorHelper.Convert(new Vector3(2, 7, 5));
        Assert.Equal((2f, 5f), (flat.x, flat.y));

        var events = new List<string>();
        EnableDisableNotifier notifier = Live(Create("Notifier")).AddComponent<EnableDisableNotifier>();
        notifier.Enabled += b => events.Add("enabled");
        notifier.Disabled += b => events.Add("disabled");
        notifier.enabled = false;
        notifier.enabled = true;
        // The events must arrive in the order the component was toggled.
        Assert.Equal(new[] { "disabled", "enabled" }, events);
    }
}
