/*
 * Declares a query for the all-bit-rates mode and a factory that creates copy sessions.
 */
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;

namespace CDRip
{
	public interface CopyFromCDConfiguration
	{
		bool IsAllAudioBitRatesModeEnabled();
	}
	public interface CopyFromCDSessionFactory
	{
		CopyFromCDSession CreateCopyFromCDSession();
	}
}
