namespace GameAnalyticsSDK
{
    /// <summary>
    /// Enum values used to describe the severity of an error event
    /// </summary>
    public enum GAErrorSeverity
    {
        /// <summary>
        /// Undefined is first, so default(GAErrorSeverity) is Undefined.
        /// </summary>
        Undefined,
        Debug,
        Info,
        Warning,
        Error,
        Critical
    }
}
