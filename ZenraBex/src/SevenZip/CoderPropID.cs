namespace ZenraBex.SevenZip
{
    /// <summary>
    /// Coder property ids for ISetCoderProperties. No caller in the program names a member, so
    /// none are listed.
    /// </summary>
    public enum CoderPropID
    {
    }
}
