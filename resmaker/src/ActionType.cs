namespace resmaker
{
    /// <summary>
    /// What SetResourceForm does with the entry: add a new one, or change the selected one.
    /// </summary>
    public enum ActionType
    {
        Add,
        Modify
    }
}
