/*
 * An obsolete manager. Awake sets the static instance to the most recently awakened manager, and
 * the manager keeps a list of registered SpawnObjects. Duplicates are allowed, and each unregister
 * call removes one entry.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Obsolete]
public class SpawnManager : Manager
{
    public static SpawnManager instance;

    private readonly List<SpawnObject> _spawnObjects = new List<SpawnObject>();

    protected override void Awake()
    {
        base.Awake();
        instance = this;
    }

    public void RegisterSpawnObject(SpawnObject spawnObject)
    {
        _spawnObjects.Add(spawnObject);
    }

    public void UnregisterSpawnObject(SpawnObject spawnObject)
    {
        _spawnObjects.Remove(spawnObject);
    }
}
