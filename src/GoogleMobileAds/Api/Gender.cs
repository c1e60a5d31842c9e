namespace GoogleMobileAds.Api
{
    /// <summary> Gender </summary>
    public enum Gender
    {
        /// <summary> unknown </summary>
        Unknown,

        /// <summary> male </summary>
        Male,

        /// <summary> female </summary>
        Female
    }
}
