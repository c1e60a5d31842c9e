namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Members take the implicit values 0 to 5 in declared order.
	/// </summary>
	public enum AdPosition
	{
		/// <summary>
		/// Position at the top of the screen.
		/// </summary>
		Top,

		/// <summary>
		/// Position at the bottom of the screen.
		/// </summary>
		Bottom,

		/// <summary>
		/// Position at the upper left of the screen.
		/// </summary>
		TopLeft,

		/// <summary>
		/// Position at the upper right of the screen.
		/// </summary>
		TopRight, BottomLeft, BottomRight
	}
}
