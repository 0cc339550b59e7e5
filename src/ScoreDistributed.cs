/*
 * Each AddScore call adds one equal share of _totalScore and ignores its own scoreDelta. For
 * example, with 4 distributors and a total of 100, successive calls give 25, 50, 75 and 100.
 */
using UnityEngine;

public class ScoreDistributed : Score
{
	[SerializeField]
	private string _messageOnAllScored;
	
	[SerializeField]
	private float _totalScore = 100;

	private int _distributorsConsumed = 0;
	
	private int _distributorsCount = -1;
	
	private int DistributorsCount
	{
		get
		{
			// The value -1 marks "not counted yet". The distributor count is taken on first use
			// and then kept.
			if(_distributorsCount < 0)
				_distributorsCount = ScoreDistributor.instances.Count;
			return _distributorsCount;
		}
	}

	public override void AddScore(float scoreDelta)
	{
		_distributorsConsumed++;
		_score = _totalScore * _distributorsConsumed / DistributorsCount;
		base.AddScore(0);
	}
	
	public void AllScored()
	{
		if (ScoreDistributor.instances.Count <= 0 && !string.IsNullOrEmpty(_messageOnAllScored)) ExecuteEvent(_messageOnAllScored, null);
	}
}
