namespace UWP_Refactor.Models
{
    /// <summary>
    /// Marks a class that raises ChangedHandler callbacks; it asks for no members.
    /// </summary>
    interface ChangedListener
    {
    }
}
