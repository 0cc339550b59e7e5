/*
 * Decides whether a world position lies inside the playable area and is free for spawning. The
 * latest Map to awaken becomes the static instance, and Min and Max read its corner transforms or
 * fall back to unbounded defaults. Check combines an XZ rectangle test, an optional raycast onto
 * the Map layer, an obstacle raycast and the spawn-distance rule, using layer masks that Awake
 * sets.
 */
using UnityEngine;

public class Map : MonoBehaviour
{
	/// <summary>
	/// Y is zero and X and Z span the whole float range, so with no Map every position passes the
	/// rectangle test.
	/// </summary>
	public static Vector3 DefaultMin = new Vector3(float.MinValue, 0, float.MinValue);
	public static Vector3 DefaultMax = new Vector3(float.MaxValue, 0, float.MaxValue);


	[SerializeField]
	private Transform _min;
	[SerializeField]
	private Transform _max;

	[SerializeField]
	private Collider _leftCollider;
	[SerializeField]
	private Collider _topCollider;
	[SerializeField]
	private Collider _rightCollider;
	[SerializeField]
	private Collider _bottomCollider;

	[SerializeField]
	private bool _useColliderAsMap;


	public static Map instance;


	public static Vector3 Min
	{
		get
		{
			if (instance && instance._min)
				return instance._min.position;

			return DefaultMin;
		}
	}

	public static Vector3 Max
	{
		get
		{
			if (instance && instance._max)
				return instance._max.position;

			return DefaultMax;
		}
	}


	private static int _spawnObsticleLayerMask;
	private static int _mapLayerMask;


	private void Reset()
	{
		Vector3 min = _min.position;
		Vector3 max = _max.position;

		Vector3 leftPosition = _leftCollider.transform.position;
		// Moves the wall so its bounds' max X sits on min.x. For example, min.x = -10, transform x
		// = -12 and bounds.max.x = -11 give a gap of 1 and a new x of -11.
		leftPosition.x = min.x - (_leftCollider.bounds.max.x - leftPosition.x);
		_leftCollider.transform.position = leftPosition;

		Vector3 rightPosition = _rightCollider.transform.position;
		rightPosition.x = max.x + (rightPosition.x - _rightCollider.bounds.min.x);
		_rightCollider.transform.position = rightPosition;

		Vector3 bottomPosition = _bottomCollider.transform.position;
		bottomPosition.z = min.z - (_bottomCollider.bounds.max.z - bottomPosition.z);
		_bottomCollider.transform.position = bottomPosition;

		Vector3 topPosition = _topCollider.transform.position;
		topPosition.z = max.z + (topPosition.z - _topCollider.bounds.min.z);
		_topCollider.transform.position = topPosition;
	}

	private void Awake()
	{
		instance = this;

		_spawnObsticleLayerMask = 1 << LayerMask.NameToLayer("SpawnObsticle");
		_mapLayerMask = 1 << LayerMask.NameToLayer("Map");
	}

	public static bool Check(Vector3 position)
	{
		return Check(position, 0, false);
	}

	private static bool CheckSpawnObsticle(Vector3 position)
	{
		RaycastHit hitInfo;

		// Casts 200 units down from 100 above, so anything on the SpawnObsticle layer within 100
		// units above or below the position rejects it.
		return !Physics.Raycast(position + Vector3.up * 100, Vector3.down, out hitInfo, 200, _spawnObsticleLayerMask);
	}

	public static bool Check(Vector3 position, float boundsOffset, bool ignoreBounds)
	{
		return Check(position, boundsOffset, ignoreBounds, false);
	}

	public static bool Check(Vector3 position, float boundsOffset, bool ignoreBounds, bool ignoreSpawnDistance)
	{
		Vector3 min = Min;
		Vector3 max = Max;

		// Pulls both corners inward on X and Z only, so an offset of 2 on a -10..10 area accepts
		// -8..8.
		Vector3 padding = new Vector3(boundsOffset, 0, boundsOffset);
		min += padding;
		max -= padding;

		bool inBounds;

		if (ignoreBounds)
		{
			inBounds = true;
		}
		else
		{
			inBounds = position.x >= min.x && position.z >= min.z && position.x <= max.x && position.z <= max.z;

			if (instance && instance._useColliderAsMap)
			{
				RaycastHit hitInfo;
				inBounds &= Physics.Raycast(position + Vector3.up * 100, Vector3.down, out hitInfo, 1000, _mapLayerMask);
			}
		}

		// Because && short-circuits, the obstacle and spawn-distance checks run only for positions
		// already in bounds.
		return inBounds && CheckSpawnObsticle(position) && (ignoreSpawnDistance || DoNotSpawnInRange.Check(position));
	}
}
