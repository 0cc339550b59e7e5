/*
 * PlayerInput calls Move on each registered receiver with every drag delta.
 */
using UnityEngine;

public interface IPlayerMobileReceiver {
	void Move(Vector2 movementVector);
}
