using System;

namespace GameAnalyticsSDK
{
    /// <summary>
    /// Enum values used to describe a users gender in a cohorting class
    /// </summary>
    public enum GAGender
    {
        /// <summary>
        /// Undefined is first, so an unset GAGender is Undefined.
        /// </summary>
        Undefined,
        male,
        female
    }
}
