/*
 * Empty component whose only effect is requiring a PlayerInput on its object.
 */
using UnityEngine;

[RequireComponent(typeof(PlayerInput))]
public class Static : MonoBehaviour {
}
