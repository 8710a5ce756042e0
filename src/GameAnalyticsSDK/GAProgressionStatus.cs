namespace GameAnalyticsSDK
{
    /// <summary>
    /// Enum values used in order to specify the player progression status
    /// </summary>
    public enum GAProgressionStatus
    {
        /// <summary>
        /// Undefined is first, so an unset status is Undefined.
        /// </summary>
        Undefined,
        Start,
        Complete,
        Fail
    }
}
