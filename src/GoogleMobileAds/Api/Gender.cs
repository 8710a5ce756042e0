namespace GoogleMobileAds.Api
{
    /// Enum values used to specify the user's gender.
    public enum Gender
    {
        /// <summary>
        /// Unknown is first, so an unset Gender is Unknown.
        /// </summary>
        Unknown,
        Male,
        Female,
    }
}
