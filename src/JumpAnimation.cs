using UnityEngine;

/// <summary>
/// Lifts its object by Offset at half of AnimationTime and sets it down again, then removes itself.
/// </summary>
public class JumpAnimation : MonoBehaviour {
	private Transform _transform;
	private float _startHeight;
	private float _time;

	public float AnimationTime { get; set; }
	public float Offset { get; set; }

	private void Start() {
		_transform = transform;
		_startHeight = _transform.localPosition.y;
	}

	private void Update() {
		_time += Time.deltaTime;

		Vector3 position = _transform.localPosition;
		if (_time < AnimationTime) {
			position.y = _startHeight + Offset * Mathf.Sin(Mathf.PI * _time / AnimationTime);
		} else {
			position.y = _startHeight;
			Destroy(this);
		}
		_transform.localPosition = position;
	}
}
