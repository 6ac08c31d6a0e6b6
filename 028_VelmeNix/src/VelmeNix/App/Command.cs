namespace VelmeNix.App
{
	/// <summary>The browser's navigation commands whose state DMXView.SetNavigatingState shows (the values of the browser's CSC_NAVIGATEFORWARD/CSC_NAVIGATEBACK).</summary>
	public enum Command
	{
		Next = 1,
		PrevPage = 2,
	}
}
