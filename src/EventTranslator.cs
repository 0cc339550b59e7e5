using UnityEngine;

/// <summary>
/// Forwards events to its receivers as messages.
/// </summary>
public abstract class EventTranslator : MonoBehaviour
{
	[SerializeField]
	private GameObject[] _receivers = new GameObject[0];

	protected void ExecuteEvent(string eventName, object parameter)
	{
		foreach (GameObject receiver in _receivers)
			receiver.SendMessage(eventName, parameter, SendMessageOptions.DontRequireReceiver);
	}
}
