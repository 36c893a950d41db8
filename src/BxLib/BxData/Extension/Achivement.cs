namespace BxLib.BxData.Extension
{
	/// <summary>
	/// Achievements of the game's services; their names are the ids sent to BxAds.
	/// </summary>
	public class Achivement
	{
		public enum Achievements
		{
			INCREMENTAL_ACHIEVEMENT_ID_UP_TO_LVL,
			INCREMENTAL_ACHIEVEMENT_ID_UP_TO_LVL2,
			INCREMENTAL_ACHIEVEMENT_ID_UP_TO_LVL3
		}
	}
}
