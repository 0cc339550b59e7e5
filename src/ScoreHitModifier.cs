/*
 * When the other object passes the tag filter and carries one of _scoreTags, adds _score to the
 * global Score and applies _myStatesToAdd to this object.
 */
using UnityEngine;

internal class ScoreHitModifier: TaggedHitModifier {
	[SerializeField]
	private float _score = 10f;
	
	[SerializeField]
	private string[] _scoreTags = new string[0];

	[SerializeField]
	private string[] _myStatesToAdd = new string[0];

	/// <summary>
	/// Lets other code change the points awarded per hit at runtime.
	/// </summary>
	public float ScoreValue {
		get { return _score; }
		set { _score = value; }
	}

	public override bool Modify(WorldObject other, WorldObject me) {
		if (base.Modify(other, me) && other && other.HasAnyTag(_scoreTags)) {
			Score.instance.AddScore(_score);
			ApplyStates(me, _myStatesToAdd);

			return true;
		}
		return false;
	}
}
