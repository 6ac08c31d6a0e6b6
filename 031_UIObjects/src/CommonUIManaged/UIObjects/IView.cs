namespace CommonUIManaged.UIObjects
{
	/// <summary>The program's view (the root of the drawn tree) as panes refer to it.</summary>
	public interface IView
	{
	}
}
