// Stands in for SonicHTTPClientlib (Sonic's online registration/update HTTP client COM library, not available here).
// DMX's ConnectionManager only names the type of the client's notifications; it never connects.
namespace SonicHTTPClientlib
{
	/// <summary>Kinds of notifications the HTTP client raises.</summary>
	public enum EVENT_TYPE
	{
	}
}
