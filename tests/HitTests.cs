/*
 * Tests the hit modifiers one at a time, mostly by calling Modify(other, me) directly and checking
 * its return value and effects, along with world object states, the score classes and the event
 * translators. Thing builds a live WorldObject with one tag. Receiver builds a live Recorder whose
 * got list collects what it receives. Tests that need time to pass run frames through Engine.Frame
 * or Frames.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

public class HitTests : SceneTest
{
    /// <summary>
    /// The first extra component decides the object: the WorldObject goes on its GameObject, or on
    /// a new object named by the tag when none is given. Only the extras that are HitModifiers
    /// become _hitModifiers, so a Health, SpawnObject or Rigidbody passed here only picks the
    /// object.
    /// </summary>
    private static WorldObject Thing(string tag, params Component[] more)
    {
        GameObject gameObject = more.Length > 0 ? more[0].gameObject : Create(tag);
        WorldObject worldObject = Add<WorldObject>(gameObject, "_tags", new[] { tag }, "_hitModifiers", more.OfType<HitModifier>().ToArray());
        Live(gameObject);
        return worldObject;
    }

    private static Recorder Receiver()
    {
        return Live(Create("Receiver")).AddComponent<Recorder>();
    }

    [Fact]
    public void MeetingWorldObjectsRunTheirHitModifiersOnceWithEachOther()
    {
        // Runs once with a trigger collider and once with a solid one; Engine.Clear empties the
        // scene between passes.
        foreach (bool trigger in new[] { true, false })
        {
            Engine.Clear();
            GameObject a = Create("A");
            a.AddComponent<Rigidbody>();
            Add<Collider>(a, "isTrigger", trigger);
            // Each modifier's mask names the other's tag, so A should grow by 2 from meeting B,
            // and B by 3 from meeting A.
            WorldObject first = Thing("a", Add<ScaleOnHitModifier>(a, "_scaleMultiplier", 2f, "_tagsMask", new[] { "b" }));
            GameObject b = Create("B", 0.5f);
            Add<Collider>(b);
            WorldObject second = Thing("b", Add<ScaleOnHitModifier>(b, "_scaleMultiplier", 3f, "_tagsMask", new[] { "a" }));

            // Three frames of contact: scales of exactly 2 and 3, not 4 or 9, show that each
            // modifier ran once rather than every frame.
            Frames(3);

            Assert.Equal(2, first.Transform.localScale.x);
            Assert.Equal(3, second.Transform.localScale.x);
        }
    }

    [Fact]
    public void TaggedHitModifierPassesOnItsMaskOrTheReverse()
    {
        WorldObject me = Thing("me"), coin = Thing("coin"), rock = Thing("rock");
        GameObject holder = Create("Holder");
        TaggedHitModifier coins = Add<TaggedHitModifier>(holder, "_tagsMask", new[] { "coin" });
        TaggedHitModifier notCoins = Add<TaggedHitModifier>(holder, "_tagsMask", new[] { "coin" }, "_ignoreTags", true);

        // _ignoreTags flips the result: the plain mask passes the coin and not the rock, and the
        // reversed one passes the rock and not the coin.
        Assert.Equal((true, false), (coins.Modify(coin, me), coins.Modify(rock, me)));
        Assert.Equal((false, true), (notCoins.Modify(coin, me), notCoins.Modify(rock, me)));
    }

    [Fact]
    public void DamageLowersHealthAndAddsStates()
    {
        GameObject victimObject = Create("Victim");
        Health health = Add<Health>(victimObject, "_value", 5f);
        WorldObject victim = Thing("victim", health);
        WorldObject me = Thing("me");
        DamageHitModifier damage = Add<DamageHitModifier>(me.gameObject, "_damage", 2f, "_statesToAdd", new[] { "hurt" });

        // Damage 2 takes Health from 5 to 3 and adds the hurt state to the victim.
        Assert.True(damage.Modify(victim, me));
        Assert.Equal(3, health.Value);
        Assert.True(victim.HasAnyState("hurt"));
        // Turned round, the target is me, which has no Health, and Modify is expected to return
        // false.
        Assert.False(damage.Modify(me, victim));
    }

    [Fact]
    public void ScoreHitAddsScoreAndTheLabelShowsTheDelta()
    {
        Live(Create("Score")).AddComponent<Score>();
        GameObject labelObject = Create("Label");
        UILabel label = Add<UILabel>(labelObject, "text", "Score");
        Add<ScoreDeltaLabel>(labelObject, "_delay", 0.5f);
        Live(labelObject);
        WorldObject me = Thing("me");
        ScoreHitModifier hit = Add<ScoreHitModifier>(me.gameObject, "_score", 7f, "_scoreTags", new[] { "coin" }, "_myStatesToAdd", new[] { "scored" });
        Engine.Frame();

        // rock is not in _scoreTags, so nothing is scored; coin is, so 7 is added, me gains the
        // scored state and the label shows +7.
        Assert.False(hit.Modify(Thing("rock"), me));
        Assert.True(hit.Modify(Thing("coin"), me));

        Assert.Equal(7, Score.instance.Value);
        Assert.True(me.HasAnyState("scored"));
        Assert.Equal("+7", label.text);
        // Thirty frames later the label is back to its first text.
        Frames(30);
        Assert.Equal("Score", label.text);
    }

    [Fact]
    public void ScaleCompoundsAndLifetimeGrowsOnHit()
    {
        WorldObject me = Thing("me");
        GameObject shot = Create("Shot");
        SpawnObject spawnObject = Add<SpawnObject>(shot, "_lifeTime", 2f);
        WorldObject other = Thing("shot", spawnObject);
        ScaleOnHitModifier scale = Add<ScaleOnHitModifier>(me.gameObject, "_scaleMultiplier", 1.5f);

        // Two hits compound: 1.5 × 1.5 = 2.25, not 1.5 + 1.5.
        scale.Modify(other, me);
        scale.Modify(other, me);
        // Added with no fields set, the lifetime modifier is expected to take the shot's lifetime
        // from 2 to 7.
        Assert.True(me.gameObject.AddComponent<ChangeLifetimeSpawnObjectHitModifier>().Modify(other, me));

        Assert.Equal(2.25f, me.Transform.localScale.x, 4);
        Assert.Equal(7, spawnObject.LifeTime);
    }

    [Fact]
    public void LaunchJumpLiftsTheNearestAncestorWithoutABody()
    {
        GameObject root = Live(Create("Root"));
        GameObject bodyObject = Create("Body");
        bodyObject.transform.parent = root.transform;
        // The Rigidbody sits on the child Body, so the jump is expected on Root, the nearest
        // ancestor with no body.
        WorldObject other = Thing("body", bodyObject.AddComponent<Rigidbody>());
        WorldObject me = Thing("me");
        LaunchJumpOnHitModifier jump = Add<LaunchJumpOnHitModifier>(me.gameObject, "_animationTime", 1f, "_offset", 4f);

        Assert.True(jump.Modify(other, me));
        Assert.NotNull(root.GetComponent<JumpAnimation>());
        // With _animationTime 1 and _offset 4, root should be near y 4 after 25 frames, back at 0
        // after 30 more, and by then its JumpAnimation should be gone.
        Frames(25);
        Assert.Equal(4, root.transform.position.y, 1);
        Frames(30);
        Assert.Equal(0, root.transform.position.y);
        Assert.Null(root.GetComponent<JumpAnimation>());
    }

    [Fact]
    public void RubberJointsLinkTheirEndsOnce()
    {
        RubberJointAnimation prefab = Create("Joint").AddComponent<RubberJointAnimation>();
        GameObject storeObject = Create("Store");
        AnimationStore store = Add<AnimationStore>(storeObject, "_names", new[] { "rubber" }, "_values", new[] { 0f });
        Live(storeObject);
        WorldObject me = Thing("me"), other = Thing("other");
        other.Transform.position = new Vector3(0, 0, 3);
        RubberJointAttachHitModifier rubber = Add<RubberJointAttachHitModifier>(me.gameObject, "_rubberJoint", prefab, "_enableAnimationName", "rubber");

        // The stored rubber value is 0, so no joint is made; once it is set to 1, the modifier
        // passes on both calls.
        Assert.False(rubber.Modify(other, me));
        Engine.SetField(store, "_values", new[] { 1f });
        Assert.True(rubber.Modify(other, me));
        Assert.True(rubber.Modify(other, me));
        Engine.Frame();

        // Two passing hits still leave a single copy of the joint prefab, named Joint(Clone). Its
        // z scale of 3 matches other's place 3 along z, and it faces +z toward other.
        GameObject[] joints = Engine.objects.Where(g => g.name == "Joint(Clone)").ToArray();
        Assert.Single(joints);
        Assert.Equal(3, joints[0].transform.localScale.z, 4);
        Near(new Vector3(0, 0, 1), joints[0].transform.forward);

        GameObject test = Create("Test");
        // TestRubberJoint gets other as start and me as end, and a joint must then be found for
        // those two ends.
        Add<TestRubberJoint>(test, "start", other.Transform, "end", me.Transform, "_rubberJoint", prefab);
        Live(test);
        Assert.NotNull(RubberJointAnimation.GetInstanceByEnds(other.Transform, me.Transform));
    }

    [Fact]
    public void LookAtPlayerTurnsAndPushesTowardThePlayer()
    {
        // With no Player in the scene, the push is zero.
        Assert.Equal(0, PushedOnce(Add<LookAtPlayerForceRigidbodyModifier>(Create("Body"), "_force", 10f)).sqrMagnitude);

        Live(Create("Player", 5)).AddComponent<Player>();
        LookAtPlayerForceRigidbodyModifier look = Add<LookAtPlayerForceRigidbodyModifier>(Create("Body"), "_force", 10f);
        // With the Player at x 5, both the push and the body's new forward point along +x.
        Near(new Vector3(0.2f, 0, 0), PushedOnce(look));
        Near(new Vector3(1, 0, 0), look.transform.forward);
    }

    [Fact]
    public void WorldObjectStatesAddWithoutDuplicatesAndRemove()
    {
        WorldObject thing = Thing("thing");
        var raised = new List<string>();
        // Each AddStates call raises StatesAdded with the whole list passed in, so raised ends as
        // a, b, a even though a was already held.
        thing.StatesAdded += states => raised.AddRange(states);

        thing.AddStates(new[] { "a", "b" });
        thing.AddStates(new[] { "a" });
        Assert.True(thing.HasAnyState(new[] { "x", "b" }));
        // One RemoveStates of a clears it, so a was stored only once; b stays.
        thing.RemoveStates(new[] { "a" });

        Assert.False(thing.HasAnyState("a"));
        Assert.True(thing.HasAnyState("b"));
        Assert.Equal(new[] { "a", "b", "a" }, raised);
    }

    [Fact]
    public void ScoreDistributedSharesTheTotalAndTellsWhenAllAreScored()
    {
        var distributors = Enumerable.Range(0, 4).Select(i => Live(Create("Part")).AddComponent<ScoreDistributor>()).ToArray();
        Recorder receiver = Receiver();
        GameObject scoreObject = Create("Score");
        ScoreDistributed score = Add<ScoreDistributed>(scoreObject, "_messageOnAllScored", "AllScored", "_receivers", new[] { receiver.gameObject });
        Live(scoreObject);

        score.AddScore(1);
        score.AddScore(1);
        // Two scores with four distributors give a Value of 50.
        Assert.Equal(50, score.Value);
        // Disabling every distributor counts as all scored, and the receiver must get
        // _messageOnAllScored exactly once.
        foreach (ScoreDistributor distributor in distributors) distributor.enabled = false;
        Assert.Equal(new[] { "AllScored" }, receiver.got);
    }

    [Fact]
    public void EventTranslatorsForwardUnderTheirOwnNames()
    {
        Recorder receiver = Receiver();
        GameObject[] receivers = { receiver.gameObject };
        GameObject source = Create("Source");
        Add<Collider>(source, "isTrigger", true);
        Add<OnClickEventTranslator>(source, "_receivers", receivers);
        Add<OnDragEventTranslator>(source, "_receivers", receivers);
        Add<OnPressEventTranslator>(source, "_receivers", receivers);
        Add<ColliderEventTranslator>(source, "_receivers", receivers);
        Live(source);

        // Each translator forwards under its own name, and the expected strings carry the drag's 3
        // and the press flag.
        Send(source, "OnClick");
        Send(source, "OnDrag", new Vector2(3, 0));
        Send(source, "OnPress", true);
        GameObject ball = Create("Ball");
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<Collider>();
        // The ball, with a body and a collider, meets the source's trigger collider in the next
        // frame, and ColliderEventTranslator forwards OnTriggerEnter with the ball's name.
        Live(ball);
        Engine.Frame();
        Assert.Equal(new[] { "OnClick", "OnDrag 3", "OnPress True", "OnTriggerEnter Ball" }, receiver.got);

        GameObject tipObject = Create("Tip");
        TipLabel tip = tipObject.AddComponent<TipLabel>();
        Live(tipObject);
        // The same receiver is registered twice, yet a click must reach it only once.
        tip.RegisterReceiver(receiver);
        tip.RegisterReceiver(receiver);
        // Earlier messages are cleared so that only the tip's forward is counted.
        receiver.got.Clear();
        Send(tipObject, "OnClick");
        Assert.Equal(new[] { "OnTipClicked" }, receiver.got);
    }
}
