/*
 * Keeps a running float total; AddScore adds a signed delta and raises ScoreChanged with the new
 * total.
 */
using System;
using UnityEngine;

public class Score : EventTranslator
{
	public static Score instance;

	protected float _score;

	public event Action<float> ScoreChanged;

	public float Value { get { return _score; } }

	private void Awake()
	{
		instance = this;
	}

	public virtual void AddScore(float scoreDelta)
	{
		_score += scoreDelta;
		if (ScoreChanged != null) ScoreChanged(_score);
	}
}
