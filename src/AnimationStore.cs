using System;
using UnityEngine;

/// <summary>
/// Named values that animations drive; 0 for a name it doesn't hold.
/// </summary>
public class AnimationStore : MonoBehaviour
{
    public static AnimationStore Instance;

    [SerializeField]
    private string[] _names = new string[0];

    [SerializeField]
    private float[] _values = new float[0];

    public float this[string name]
    {
        get
        {
            int index = Array.IndexOf(_names, name);
            return index < 0 ? 0f : _values[index];
        }
    }

    private void Awake()
    {
        Instance = this;
    }
}
