using UnityEngine;

/// <summary>
/// Builds objects the way a scene file loads them: made inactive, components added, serialized
/// fields set, then activated by the caller so that Awake sees the fields.
/// </summary>
public static class Scene
{
    public static GameObject Create(string name, float x = 0, float y = 0, float z = 0)
    {
        var gameObject = new GameObject(name);
        gameObject.SetActiveRecursively(false);
        gameObject.transform.position = new Vector3(x, y, z);
        return gameObject;
    }

    /// <summary>Adds a component and sets its fields from name, value pairs.</summary>
    public static T Add<T>(GameObject gameObject, params object[] fields) where T : Component
    {
        T component = gameObject.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2) Engine.SetField(component, (string)fields[i], fields[i + 1]);
        return component;
    }
}
