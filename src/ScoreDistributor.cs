/*
 * Keeps a static list of enabled distributors. When the last one is disabled, it calls AllScored
 * on the Score instance if that instance is a ScoreDistributed.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoreDistributor : MonoBehaviour
{
	public static List<ScoreDistributor> instances = new List<ScoreDistributor>();
	
	void OnEnable()
	{
		instances.Add(this);
	}

	void OnDisable()
	{
		instances.Remove(this);
		if(instances.Count <= 0)
		{
			var sd = Score.instance as ScoreDistributed;
			if(sd)
				sd.AllScored();
		}
	}
}
