public static class EvenDispatcherExtension
{
    /// <summary>
    /// Posts the event through the dispatcher (Gift22Behaviour calls it as
    /// EvenDispatcherExtension.PostEvent(EventDispatcher.Instance, id, param)).
    /// </summary>
    public static void PostEvent(this EventDispatcher listener, EventID eventID, object param = null)
    {
        EventDispatcher.Instance.PostEvent(eventID, param);
    }
}
