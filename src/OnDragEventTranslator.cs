/*
 * Forwards OnDrag to ExecuteEvent, passing the drag delta as the argument.
 */
using UnityEngine;

public class OnDragEventTranslator : EventTranslator
{
    void OnDrag(Vector2 delta)
    {
        ExecuteEvent("OnDrag", delta);
    }
}
