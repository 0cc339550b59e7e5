/*
 * Component whose Awake callback has an empty body.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
	private void Awake()
	{
	}
}
