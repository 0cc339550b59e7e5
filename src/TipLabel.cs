/*
 * Singleton label that exposes its text and passes clicks on to registered components. Awake sets
 * the static instance, so other scripts must use it only after Awake has run; on OnClick, each
 * registered receiver is sent an OnTipClicked message.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Label that shows tips
/// </summary>
[RequireComponent(typeof(UILabel))]
public class TipLabel : MonoBehaviour {

    public static TipLabel instance;

    private UILabel _label;

    private List<MonoBehaviour> _receivers = new List<MonoBehaviour>();

    public string Text
    {
        set
        {
            _label.text = value;
        }
        get
        {
            return _label.text;
        }
    }

    private void Awake()
    {
        instance = this;
        _label = GetComponent<UILabel>();
    }

    public void RegisterReceiver(MonoBehaviour receiver)
    {
        /// if not already in list, add it
        if(!_receivers.Contains(receiver))
        {
            _receivers.Add(receiver);
        }
    }

    public void UnRegisterReceiver(MonoBehaviour receiver)
    {
        _receivers.Remove(receiver);
    }

    private void OnClick()
    {
        foreach (MonoBehaviour receiver in _receivers)
        {
            // Receivers destroyed without unregistering are skipped but stay in the list.
            if(receiver)    receiver.SendMessage("OnTipClicked", SendMessageOptions.DontRequireReceiver);
        }
    }
}
