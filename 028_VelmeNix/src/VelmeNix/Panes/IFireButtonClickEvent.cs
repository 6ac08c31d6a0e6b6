namespace VelmeNix.Panes
{
	/// <summary>A toolbar whose buttons the view can press by id (DMXView.FireTransPaneButtonEvents/FireControlPaneButtonEvents).</summary>
	public interface IFireButtonClickEvent
	{
		void FireButtonClick(string szButtonID);
	}
}
