namespace GoogleMobileAds.Api
{
    /// Enum values used to specify the positioning of the BannerView.
    public enum AdPosition
    {
        /// <summary>
        /// Top is the first member, so an AdPosition field left unset defaults to Top. Reordering
        /// members changes every stored numeric value.
        /// </summary>
        Top, // Position the AdView at the top of the view, centered horizontally.
        Bottom, // Position the AdView at the bottom of the view, centered horizontally.
        TopLeft, // Position the AdView in the top left of the view, aligned vertically and
        // horizontally.
        TopRight, // Position the AdView in the top right of the view, aligned vertically and
        // horizontally.
        BottomLeft, // Position the AdView in the bottom left of the view, aligned vertically and
        // horizontally.
        BottomRight, // Position the AdView in the bottom right of the view, aligned vertically
        // and horizontally.
        Center, // Position the AdView in the center of the view, centered horizontally.
    } // The Position of the AdView.
}
