namespace SKUtils
{
    /// <summary>
    /// Strings for joining a label and its value.
    /// </summary>
    internal static class SKString
    {
        /// <summary>
        /// Put between a label and its value.
        /// </summary>
        public const string ParamAssignment = ": ";

        /// <summary>
        /// A label ({0}) and its value ({1}).
        /// </summary>
        public const string FormatStringColon = "{0}: {1}";
    }
}
