/*
 * On Awake, clones the RubberJointAnimation prefab and attaches its ends to the start and end
 * transforms.
 */
using UnityEngine;

public class TestRubberJoint : MonoBehaviour 
{
	
	[SerializeField]
	private Transform start;

	[SerializeField]
	private Transform end;
	
	[SerializeField]
	private RubberJointAnimation _rubberJoint;
	
	void Awake () 
	{
		var j = Instantiate(_rubberJoint) as RubberJointAnimation;
		j.AttachStart(start);
		j.AttachEnd(end);
	}
}
