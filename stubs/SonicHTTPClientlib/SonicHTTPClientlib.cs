// Stand-in for SonicHTTPClientlib, the interop of Sonic's HTTP client COM server (online registration/update).
// The program keeps only a notification handler with this library's event type and calls nothing on the client,
// so the type is all there is here.
namespace SonicHTTPClientlib
{
	public enum EVENT_TYPE
	{
	}
}
