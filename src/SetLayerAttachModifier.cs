/*
 * While attached, moves the attachable's GameObject, and by default its whole child hierarchy, to
 * the layer named by _setLayer, remembering the previous layer per attachable so ModifyEnd can
 * restore it. The layer index is resolved by name on first use and cached.
 */
using System.Collections.Generic;
using UnityEngine;

internal class SetLayerAttachModifier: AttachModifier {
	[SerializeField]
	private string _setLayer = "IgnoreOnlyMap";
	
	[SerializeField]
	private bool _recursive = true;

	/// <summary>
	/// -1 means not yet resolved; NameToLayer also returns -1 for an unknown name, in which case
	/// the lookup repeats on every access.
	/// </summary>
	private int _layer = -1;

	private int Layer {
		get {
			if (_layer < 0) {
				_layer = LayerMask.NameToLayer(_setLayer);
			}
			return _layer;
		}
	}

	private Dictionary<Attachable, int> _attachableSavedLayers = new Dictionary<Attachable, int>();

	public override void OnAwake(Attachable attachable) {
		
	}

	public override void Modify(Attachable attachable, Attacher attacher) {
		GameObject gameObject = attachable.GameObject;
		if (gameObject) {
			// Only the root's layer is saved, so in recursive mode the restore gives every child
			// that root's layer.
			_attachableSavedLayers[attachable] = gameObject.layer;
			if (_recursive) {
				SetLayerRecursively(gameObject, Layer);
			} else {
				gameObject.layer = Layer;
			}
		}
	}

	public override void ModifyUpdate(Attachable attachable, Attacher attacher) {
		
	}
	
	public override void ModifyEnd(Attachable attachable, Attacher attacher) {
		int layer;
		if (_attachableSavedLayers.TryGetValue(attachable, out layer)) {
			// Removing the entry makes a second ModifyEnd for the same attachable do nothing.
			_attachableSavedLayers.Remove(attachable);
			if (_recursive) {
				SetLayerRecursively(attachable.GameObject, layer);
			} else {
				attachable.GameObject.layer = layer;
			}
		}
	}

	void SetLayerRecursively(GameObject obj, int newLayer) {
		if (obj) {
			obj.layer = newLayer;
			
			// Enumerating a Transform yields its direct children; the recursion reaches deeper
			// levels.
			foreach (Transform child in obj.transform) {
				if (child) {
					SetLayerRecursively(child.gameObject, newLayer);
				}
			}
		}
	}
}
