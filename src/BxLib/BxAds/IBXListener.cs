namespace BxLib.BxAds
{
	/// <summary>
	/// Told by BxAds when an ad that was shown closes.
	/// </summary>
	public interface IBXListener
	{
		void onAdLoadClosed();
		void onAdWinClosed();
		void onAdLoseClosed();
		void onAdExitClosed();
		void onAdRewardedClosed();
	}
}
