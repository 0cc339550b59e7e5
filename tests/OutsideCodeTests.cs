/*
 * Tests for the inventory, tween sample, ad example and info-button behaviours. Each test builds a
 * small live scene with the SceneTest helpers, advances the engine frame by frame, and asserts on
 * component state and on console text captured by Logged. Some tests rely on static state, such as
 * the Interstitial callbacks and Time.timeScale, which they clear or wrap before driving frames.
 */
using Unity.Ads;
using UnityEngine;
using Xunit;
using static Scene;

public class OutsideCodeTests : SceneTest
{
    /// <summary>
    /// Returns the database, but both callers ignore it, so the components under test must find it
    /// in the scene on their own.
    /// </summary>
    private static InvDatabase Database(params InvBaseItem[] items)
    {
        GameObject gameObject = Create("Database");
        InvDatabase database = gameObject.AddComponent<InvDatabase>();
        database.items.AddRange(items);
        Live(gameObject);
        return database;
    }

    [Fact]
    public void EquipItemsEquipsKnownItemsOnceThenGoes()
    {
        InvBaseItem sword = new InvBaseItem { id = 1, slot = 0, minItemLevel = 2, maxItemLevel = 4 };
        Database(sword, new InvBaseItem { id = 2, slot = 1 });
        GameObject hero = Create("Hero");
        // Id 9 is not in the database, so only two of the three ids can equip and the third must
        // be reported in the log.
        Add<EquipItems>(hero, "itemIDs", new[] { 1, 2, 9 });
        Live(hero);

        string log = Logged(() => Engine.Frame());

        InvEquipment equipment = hero.GetComponent<InvEquipment>();
        Assert.Equal(2, equipment.equipped.Count);
        InvGameItem item = equipment.equipped[0];
        Assert.Same(sword, item.baseItem);
        // Only a range can be asserted here: the level must lie between minItemLevel 2 and
        // maxItemLevel 4, both inclusive in Assert.InRange.
        Assert.InRange(item.itemLevel, 2, 4);
        Assert.Contains("Can't resolve the item ID of 9", log);
        // After one frame EquipItems is expected to have removed itself, so it cannot equip again
        // on later frames.
        Assert.Null(hero.GetComponent<EquipItems>());
    }

    [Fact]
    public void EquipRandomItemEquipsFromTheFirstDatabaseOnClick()
    {
        InvBaseItem shield = new InvBaseItem { id = 0, slot = 3 };
        Database(shield);
        InvEquipment equipment = Live(Create("Hero")).AddComponent<InvEquipment>();
        GameObject button = Create("Button");
        Add<EquipRandomItem>(button, "equipment", equipment);
        // Idle has no equipment assigned, so clicking it must neither throw nor log. Send's
        // RequireReceiver and the empty-log check below verify this.
        GameObject idle = Live(Create("Idle"));
        idle.AddComponent<EquipRandomItem>();

        Send(button, "OnClick");
        string log = Logged(() => Send(idle, "OnClick"));

        // The shield's slot 3 decides which index of equipped it lands at.
        Assert.Same(shield, equipment.equipped[3].baseItem);
        Assert.Equal("", log);
    }

    [Fact]
    public void SamplesTweenAwayAndBack()
    {
        GameObject mover = Create("Mover");
        mover.AddComponent<MoveSample>();
        GameObject rotator = Create("Rotator");
        rotator.AddComponent<RotateSample>();
        Live(mover);
        Live(rotator);

        // At 0.02 s per frame, 56 frames is 1.12 s of game time. By then the mover should have
        // reached x near 2, checked to one decimal place.
        Frames(56);
        Assert.Equal(2, mover.transform.position.x, 1);
        Frames(15);
        Near(new Vector3(0, -1, 0), rotator.transform.forward, 1);
        Frames(35);
        Assert.Equal(0, mover.transform.position.x, 1);
        Frames(15);
        Near(new Vector3(0, 0, 1), rotator.transform.forward, 1);
    }

    [Fact]
    public void BasicExampleSceneLoadsTheNextSceneAfterTheAd()
    {
        // Clears a static callback that an earlier test may have set, because this static survives
        // between tests.
        Interstitial.onShowInterstitialSuccess = null;
        GameObject ads = Create("Ads");
        Add<BasicExampleScene>(ads, "interstitialDelay", 0.5f);
        Live(ads);

        // With a 0.5 s delay, 20 frames (0.4 s) must not load the level yet, while 10 more frames
        // (0.6 s in total) must.
        Assert.DoesNotContain("Loading level", Logged(() => Frames(20)));
        Assert.Contains("Loading level BasicNextScene", Logged(() => Frames(10)));
    }

    [Fact]
    public void AdvancedExampleSceneRunsTheAdFlow()
    {
        GameObject ads = Create("Ads");
        Add<AdvancedExampleScene>(ads, "interstitialDelay", 0.5f);
        Live(ads);
        string started = Logged(() => Engine.Frame());
        float scaleWhileShown = -1;
        var hide = Interstitial.onHideInterstitialSuccess;
        // Wraps the existing hide callback so it records timeScale at the moment the ad hides. It
        // then forwards to the original callback so the scene's own flow continues.
        Interstitial.onHideInterstitialSuccess = id => { scaleWhileShown = Time.timeScale; hide(id); };

        string early = Logged(() => Frames(20));
        string log = Logged(() => Frames(60));

        Assert.Contains("Cloud session started", started);
        Assert.Contains("Interstitial cached: Level 1", started);
        Assert.DoesNotContain("shown", early);
        Assert.Contains("Interstitial shown: Level 1", log);
        // Time must be frozen while the ad is on screen and back at 1 afterwards.
        Assert.Equal(0, scaleWhileShown);
        Assert.Equal(1, Time.timeScale);
        Assert.True(log.IndexOf("Interstitial hidden") < log.IndexOf("Loading level AdvancedNextScene"));
    }

    [Fact]
    public void UnityAdsManagerShowsAnAdAfterInitializing()
    {
        Live(Create("Ads")).AddComponent<UnityAdsManager>();
        Assert.Contains("Advertisement shown", Logged(() => Engine.Frame()));
    }

    [Fact]
    public void SampleInfoButtonOpensTheAddress()
    {
        Live(Create("Info")).AddComponent<SampleInfo>();
        Engine.Click("http://itween.pixelplacement.com");
        Assert.Contains("Opening http://itween.pixelplacement.com", Logged(() => Engine.Frame()));
    }
}
