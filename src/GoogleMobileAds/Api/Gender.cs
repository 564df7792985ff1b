namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender values for use with <see cref="GoogleMobileAds.Api.AdRequest"/> objects.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Gender is unknown.
        /// </summary>
        Unknown,       // Gender unknown or unspecified.

        /// <summary>
        /// Gender is male.
        /// </summary>
        Male,          // Male gender.

        /// <summary>
        /// Gender is female.
        /// </summary>
        Female,       // Female gender.
    }
}
