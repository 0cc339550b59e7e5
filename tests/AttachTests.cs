/*
 * Checks each attach modifier on its own. An Attachable is built with a single modifier of the
 * tested type and attached to an Attacher whose _attachTo is a separate part, which Attacher()
 * keeps in _part. Each test asserts the modifier's effect after Attach and, for most, its undoing
 * after Detach. The last test presses a GUI button instead and checks one frame's log.
 */
using UnityEngine;
using Xunit;
using static Scene;

public class AttachTests : SceneTest
{
    private GameObject _part;

    /// <summary>
    /// The modifier is added before the Attachable, because the array argument is built first;
    /// fields are name and value pairs for the modifier.
    /// </summary>
    private static Attachable Attachable<T>(params object[] fields) where T : AttachModifier
    {
        GameObject gameObject = Create("Attachable", 1, 2, 3);
        gameObject.AddComponent<Collider>();
        Attachable attachable = Add<Attachable>(gameObject, "_modifiers", new AttachModifier[] { Add<T>(gameObject, fields) });
        Live(gameObject);
        return attachable;
    }

    private Attacher Attacher()
    {
        _part = Create("Part", 9, 9, 9);
        // A Renderer and a Collider on the part let the hide test check that both are switched
        // off.
        _part.AddComponent<Renderer>();
        _part.AddComponent<Collider>();
        Live(_part);
        GameObject gameObject = Create("Attacher", 5, 0, 0);
        // A 90 degree turn about up maps forward (0,0,1) onto (1,0,0), the facing the Allign test
        // expects.
        gameObject.transform.rotation = Quaternion.AngleAxis(90, Vector3.up);
        Attacher attacher = Add<Attacher>(gameObject, "_attachTo", _part.transform);
        Live(gameObject);
        return attacher;
    }

    [Fact]
    public void AllignSnapsToTheAttacherThenLeadsItsPart()
    {
        Attachable attachable = Attachable<AllignAttachModifier>();
        attachable.Attach(Attacher());
        Near(new Vector3(5, 0, 0), attachable.Transform.position);
        Near(new Vector3(1, 0, 0), attachable.Transform.forward);

        // Moving the attachable and running one frame must carry the attached part along, with the
        // same facing.
        attachable.Transform.position = new Vector3(7, 0, 0);
        Engine.Frame();
        Near(new Vector3(7, 0, 0), _part.transform.position);
        Near(new Vector3(1, 0, 0), _part.transform.forward);
    }

    [Fact]
    public void HideAttacherHidesThePartWhileAttached()
    {
        Attachable attachable = Attachable<HideAttacherAttachModifier>();
        attachable.Attach(Attacher());
        Assert.False(_part.GetComponent<Renderer>().enabled || _part.GetComponent<Collider>().enabled);
        attachable.Detach();
        Assert.True(_part.GetComponent<Renderer>().enabled && _part.GetComponent<Collider>().enabled);
    }

    [Fact]
    public void SetLayerMovesTheAttachableAndChildrenWhileAttached()
    {
        Attachable attachable = Attachable<SetLayerAttachModifier>();
        GameObject child = Live(Create("Child"));
        // The child is parented before Attach, so it shows whether the layer change reaches
        // children.
        child.transform.parent = attachable.Transform;
        attachable.Attach(Attacher());
        Assert.Equal((10, 10), (attachable.GameObject.layer, child.layer));
        attachable.Detach();
        Assert.Equal((0, 0), (attachable.GameObject.layer, child.layer));
    }

    [Fact]
    public void SetTriggerMakesTheColliderATriggerWhileAttached()
    {
        Attachable attachable = Attachable<SetTriggerAttachModifier>();
        attachable.Attach(Attacher());
        Assert.True(attachable.Collider.isTrigger);
        attachable.Detach();
        Assert.False(attachable.Collider.isTrigger);
    }

    [Fact]
    public void ShowHideObjectsFollowTheAttach()
    {
        // Runs once with each setting of _showOnAttach, each pass with its own objects.
        foreach (bool showOnAttach in new[] { true, false })
        {
            GameObject shown = Live(Create("Shown"));
            Attachable attachable = Attachable<ShowHideObjectsAttachModifier>("_showOnAttach", showOnAttach, "_objects", new[] { shown });
            // Before any Attach, the object is already in the detached state, the opposite of
            // _showOnAttach.
            Assert.Equal(!showOnAttach, shown.activeSelf);
            attachable.Attach(Attacher());
            Assert.Equal(showOnAttach, shown.activeSelf);
            attachable.Detach();
            Assert.Equal(!showOnAttach, shown.activeSelf);
        }
    }

    [Fact]
    public void TestSerialisationLogsXmlAndJson()
    {
        Live(Create("Test")).AddComponent<TestSerialisation>();
        // The click comes before the frame, so that frame's call for the "Test serialization"
        // button can see it.
        Engine.Click("Test serialization");
        string log = Logged(() => Engine.Frame());
        Assert.Contains("<GameProgressMetadata", log);
        Assert.Contains("{}", log);
    }
}
