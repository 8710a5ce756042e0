using System;

namespace GameAnalyticsSDK
{
    /// <summary>
    /// Enum values used in to specify the flow type in a resource event call
    /// </summary>
    public enum GAResourceFlowType
    {
        /// <summary>
        /// Undefined is first, so an unset flow type is Undefined.
        /// </summary>
        Undefined,
        Source,
        Sink
    }
}
