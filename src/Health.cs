/*
 * A float from 10 that Modify shifts by a signed delta, unclamped.
 */
using UnityEngine;

public class Health : MonoBehaviour
{
    [SerializeField]
    private float _value = 10f;

    public float Value { get { return _value; } }

    public void Modify(float delta)
    {
        _value += delta;
    }
}
