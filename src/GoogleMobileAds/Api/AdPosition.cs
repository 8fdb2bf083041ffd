namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Anchor points for placing a banner on screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// The ad positioned in the top center of the screen.
        /// </summary>
        Top,

        /// <summary>
        /// The ad positioned in the bottom center of the screen.
        /// </summary>
        Bottom,

        /// <summary>
        /// The ad positioned in the top left of the screen.
        /// </summary>
        TopLeft,

        /// <summary>
        /// The ad positioned in the top right of the screen.
        /// </summary>
        TopRight,

        /// <summary>
        /// The ad positioned in the bottom left of the screen.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// The ad positioned in the bottom right of the screen.
        /// </summary>
        BottomRight,
    }
}
