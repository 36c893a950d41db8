// Stand-in for the ad plugin's cross-promotion manager (BxLib.BxAds.CrossPromotion): written for
// this build, not its maker's code. It takes the ads line that BxAds hands it; nothing is shown.
namespace BxLib.BxAds.CrossPromotion
{
	public class CrossPromotionManager
	{
		static readonly CrossPromotionManager s_instance = new CrossPromotionManager();

		public static CrossPromotionManager GetInstance()
		{
			return s_instance;
		}

		public void SetAds(string ads)
		{
		}
	}
}
