namespace UWP_Refactor
{
    /// <summary>
    /// One-value payload, sent as {"Action": value} like the other …/Control commands.
    /// </summary>
    public class MQTTSingleDataModel<T>
    {
        public T Action;

        public MQTTSingleDataModel(T action)
        {
            Action = action;
        }
    }
}
