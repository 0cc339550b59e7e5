/*
 * Joints sit in a static list from Awake to OnDestroy, so GetInstanceByEnds can find one by its
 * exact start and end pair. Each Update places the object at the start, aims its forward axis at
 * the end and sets its z scale to their distance.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stretches between its two ends each frame and goes when either end is gone.
/// </summary>
public class RubberJointAnimation: MonoBehaviour {
	private static readonly List<RubberJointAnimation> _instances = new List<RubberJointAnimation>();

	private Transform _transform;
	private Transform _start;
	private Transform _end;

	public static RubberJointAnimation GetInstanceByEnds(Transform start, Transform end) {
		// Gives the first match in wake order, or null when no joint has both ends.
		return _instances.Find(joint => joint._start == start && joint._end == end);
	}

	public void AttachStart(Transform start) {
		_start = start;
	}

	public void AttachEnd(Transform end) {
		_end = end;
	}

	private void Awake() {
		_transform = transform;
		_instances.Add(this);
	}

	private void OnDestroy() {
		_instances.Remove(this);
	}

	private void Update() {
		// A joint whose ends were never set also destroys itself on its first Update.
		if (!_start || !_end) {
			Destroy(gameObject);
			return;
		}

		Vector3 delta = _end.position - _start.position;
		_transform.position = _start.position;
		_transform.rotation = Quaternion.LookRotation(delta);

		Vector3 scale = _transform.localScale;
		// Ends at (0,0,0) and (3,4,0) give a z scale of 5.
		scale.z = delta.magnitude;
		_transform.localScale = scale;
	}
}
