using CommonUIManaged.UIObjects;

namespace CommonUIManaged.Engine
{
	/// <summary>Makes the tool tip (title and text) a list shows for one of its buttons.</summary>
	public interface ITipsGenerator
	{
		void Generate(int assembly, Button button, out string title, out string contents);
	}
}
