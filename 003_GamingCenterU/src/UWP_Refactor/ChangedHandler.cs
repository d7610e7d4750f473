namespace UWP_Refactor
{
    /// <summary>
    /// Callback for a message: the topic it came on and its payload.
    /// </summary>
    public delegate void ChangedHandler(object topic, object data);
}
