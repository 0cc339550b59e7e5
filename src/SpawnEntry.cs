/*
 * Drives Spawn emitters from this object's local height. At Start, prefabs that are already awake
 * are used directly and the rest are instantiated; each is then activated with emission on and
 * multiplier zero. Every LateUpdate then rescales them.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class SpawnEntry : MonoBehaviour
{
	[SerializeField]
	private Spawn[] _spawnPrefabs = new Spawn[0];
	[SerializeField]
	private float _additionalMultiplier = 1;

	private Spawn[] _spawns;

	private Transform _transform;


	private void Start()
	{
		_transform = transform;

		List<Spawn> spawns = new List<Spawn>();

		foreach (Spawn spawnPrefab in _spawnPrefabs)
		{
			Spawn spawn;

			if (spawnPrefab.Awaken)
				spawn = spawnPrefab;
			else
				spawn = Instantiate(spawnPrefab) as Spawn;

			spawn.gameObject.SetActiveRecursively(true);
			spawn.Multiplier = 0;
			spawn.EmitEnabled = true;
			spawns.Add(spawn);
		}

		_spawns = spawns.ToArray();
	}

	private void LateUpdate()
	{
		foreach (Spawn spawn in _spawns)
			spawn.Multiplier = _transform.localPosition.y * _additionalMultiplier;
	}
}
