using UnityEngine;

/// <summary>
/// HitModifier может не срабатывать при определённом тэге WorldObject
/// </summary>
public class TaggedHitModifier: HitModifier {
	[SerializeField]
	private bool _ignoreTags = false;
	
	[SerializeField]
	private string[] _tagsMask = new string[0];

	/// <summary>
	/// With an empty mask every hit passes; otherwise it passes on a tag match, or on no match when
	/// _ignoreTags inverts the test.
	/// </summary>
	public override bool Modify(WorldObject other, WorldObject me) {
		if (_tagsMask.Length > 0) {
			bool hasAnyTag = other.HasAnyTag(_tagsMask);
			return other && ((!_ignoreTags && hasAnyTag) || (_ignoreTags && !hasAnyTag));
		}
		return true;
	}
}
