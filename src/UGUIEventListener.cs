/*
 * Attaches click and pointer-exit callbacks to any UI object through a Unity EventTrigger
 * component.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UGUIEventListener : EventTrigger
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate OnClick;
    public delegate void BoolDelegate(GameObject go);
    public BoolDelegate OnHover;

    static public UGUIEventListener Get(GameObject go)
    {
        // An existing listener is reused, so repeated Get calls on one object share the same
        // delegates, and handlers added with += pile up.
        UGUIEventListener listener = go.GetComponent<UGUIEventListener>();
        if (listener == null) listener = go.AddComponent<UGUIEventListener>();
        return listener;
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        if (OnClick != null) OnClick(gameObject);
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        // OnHover is raised when the pointer leaves the object.
        if (OnHover != null) OnHover(gameObject);
    }

}
