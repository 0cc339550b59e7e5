/*
 * Receivers register through the static instance, which is whichever PlayerInput woke last;
 * OnDrag, reached by SendMessage, passes each delta on in registration order.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands the player's drags on to its receivers.
/// </summary>
public class PlayerInput : MonoBehaviour {
	public static PlayerInput instance;

	private readonly List<IPlayerMobileReceiver> _receivers = new List<IPlayerMobileReceiver>();

	private void Awake() {
		instance = this;
	}

	public void RegisterPlayerMobileReceiver(IPlayerMobileReceiver receiver) {
		// A second registration is ignored, so a receiver gets one Move per drag.
		if (!_receivers.Contains(receiver)) {
			_receivers.Add(receiver);
		}
	}

	private void OnDrag(Vector2 delta) {
		foreach (IPlayerMobileReceiver receiver in _receivers) {
			receiver.Move(delta);
		}
	}
}
