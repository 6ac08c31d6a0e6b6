namespace CommonUIManaged.Engine
{
	/// <summary>
	/// A pane that plays what it was left with (e.g. the files just imported) when the application
	/// handles the message the pane posted for it (1045).
	/// </summary>
	public interface PlayImpl
	{
		void ImplCommit();
	}
}
