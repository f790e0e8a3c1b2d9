// Stand-in for the mobile native popups plug-in. No native dialog here: a dialog logs its title
// and message, and its "complete" listeners are told MNDialogResult.CLOSED.
using System.Collections.Generic;
using UnityEngine;

public class CEvent
{
    public EventDispatcher dispatcher;
    public object data;

    public CEvent(EventDispatcher dispatcher, object data)
    {
        this.dispatcher = dispatcher;
        this.data = data;
    }
}

public class EventDispatcher
{
    List<KeyValuePair<string, DataEventHandlerFunction>> listeners = new List<KeyValuePair<string, DataEventHandlerFunction>>();

    public virtual void addEventListener(string eventName, DataEventHandlerFunction handler)
    {
        listeners.Add(new KeyValuePair<string, DataEventHandlerFunction>(eventName, handler));
    }

    public void dispatch(string eventName, object data)
    {
        foreach (var listener in listeners.ToArray())
            if (listener.Key == eventName) listener.Value(new CEvent(this, data));
    }

    public void clearEvents() { listeners.Clear(); }
}

public class MobileNativeDialog : EventDispatcher
{
    public MobileNativeDialog(string title, string message) { Debug.Log("Dialog: " + title + " - " + message); }

    public override void addEventListener(string eventName, DataEventHandlerFunction handler)
    {
        base.addEventListener(eventName, handler);
        dispatch("complete", MNDialogResult.CLOSED);
    }
}

public class MobileNativeMessage
{
    public MobileNativeMessage(string title, string message) { Debug.Log("Message: " + title + " - " + message); }
}
