/*
 * Forwards OnPress to ExecuteEvent, passing the pressed flag as the argument.
 */
using UnityEngine;

public class OnPressEventTranslator : EventTranslator
{
	void OnPress(bool pressed)
	{
		ExecuteEvent("OnPress", pressed);
	}
}
