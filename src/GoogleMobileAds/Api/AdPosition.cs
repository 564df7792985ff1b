namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Specifies where to position an ad.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Position an ad at the top of the screen.
        /// </summary>
        Top = 0,

        /// <summary>
        /// Position an ad at the bottom of the screen.
        /// </summary>
        Bottom = 1,

        /// <summary>
        /// Position an ad at the top left corner of the screen.
        /// </summary>
        TopLeft = 2,

        /// <summary>
        /// Position an ad at the top right corner of the screen.
        /// </summary>
        TopRight = 3,

        /// <summary>
        /// Position an ad at the bottom left corner of the screen.
        /// </summary>
        BottomLeft = 4,

        /// <summary>
        /// Position an ad at the bottom right corner of the screen.
        /// </summary>
        BottomRight = 5,

        /// <summary>
        /// Position an ad right in the center of the screen.
        /// </summary>
        Center = 6
    }
}
