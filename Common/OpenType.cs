namespace Common
{
    /// <summary>
    /// How FindHIDBLL opens the devices.
    /// </summary>
    public enum OpenType
    {
        Default
    }
}
