namespace UWP_Refactor.Models
{
    /// <summary>
    /// One-value payload, sent as {"Action": value} like the other …/Control commands.
    /// </summary>
    public class a<T>
    {
        public T Action;

        public a(T action)
        {
            Action = action;
        }
    }
}
