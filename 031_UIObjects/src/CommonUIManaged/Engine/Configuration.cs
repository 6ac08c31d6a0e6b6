namespace CommonUIManaged.Engine
{
	/// <summary>
	/// Summary description for Configuration.
	/// </summary>
	public class Configuration
	{
		/// <summary>
		/// Holds no state; the constructor does nothing.
		/// </summary>
		public Configuration()
		{

		}
	}
}
