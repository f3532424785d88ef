namespace BriveRo
{
    /// <summary>
    /// The installer hands its values to UpdateDB in an encoded form that is not in this tree, so
    /// GetString decodes nothing and hands each value on unchanged.
    /// </summary>
    internal static class StringFromIS
    {
        public static string GetString(string value)
        {
            return value;
        }
    }
}
