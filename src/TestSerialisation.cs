/*
 * Draws a 50-pixel button at the top left. Each click logs a new GameProgressMetadata serialized
 * two ways.
 */
using UnityEngine;

public class TestSerialisation : MonoBehaviour
{
	void OnGUI()
	{
		if(GUI.Button(new Rect(0,0,50,50),"Test serialization"))
		{
			var meta = new GameProgressMetadata();
			Debug.Log(Storage.SerializeToString(meta));

			Debug.Log(Serialization.UnitySerializer.JSONSerialize(meta));
		}
	}
}
