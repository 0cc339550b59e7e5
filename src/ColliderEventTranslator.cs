/*
 * Forwards Unity's six collision and trigger messages to the inherited ExecuteEvent, passing the
 * message name as a string and the Collision or Collider argument.
 */
using UnityEngine;

/// <summary>
/// Unity only sends these messages to objects with a Collider, so adding this component also adds
/// one.
/// </summary>
[RequireComponent(typeof(Collider))]
public class ColliderEventTranslator : EventTranslator
{
	void OnCollisionEnter(Collision collisionInfo)
	{
		ExecuteEvent("OnCollisionEnter", collisionInfo);
	}

	void OnCollisionExit(Collision collisionInfo)
	{
		ExecuteEvent("OnCollisionExit", collisionInfo);		
	}

	void OnCollisionStay(Collision collisionInfo)
	{
		ExecuteEvent("OnCollisionStay", collisionInfo);		
	}

	void OnTriggerEnter(Collider other)
	{
		ExecuteEvent("OnTriggerEnter", other);		
	}

	void OnTriggerExit(Collider other)
	{
		ExecuteEvent("OnTriggerExit", other);		
	}

	void OnTriggerStay(Collider other)
	{
		ExecuteEvent("OnTriggerStay", other);		
	}
}
