/*
 * A ScriptableObject holding one random float between 0 and 1, drawn per instance.
 */
using System;
using UnityEngine;

[AddComponentMenu("Storage/Tests/AdditionalData")]
public class AdditionalData : ScriptableObject
{
    public float value = UnityEngine.Random.value;
}
