/*
 * Forwards an OnClick message to ExecuteEvent with no argument.
 */
using UnityEngine;

public class OnClickEventTranslator : EventTranslator
{
	void OnClick()
	{
		ExecuteEvent("OnClick", null);
	}
}
