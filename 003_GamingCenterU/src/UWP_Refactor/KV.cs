namespace UWP_Refactor
{
    /// <summary>
    /// One-value payload, sent as {"Action": value} like the other …/Control commands.
    /// </summary>
    public class KV<T>
    {
        public T Action;

        public KV(T action)
        {
            Action = action;
        }
    }
}
