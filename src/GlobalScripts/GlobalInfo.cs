/*
 * Shared static state, the level number and game flags, read and written across scripts.
 */
namespace GlobalScripts
{
	public static class GlobalInfo
	{
		public static int levelnumber;
		public static bool  isPeopleshoot;
		public static bool isShipArrived;
		public static bool isPause;
		public static bool isNext;
		public static bool isRangeShoot;
		public static bool isSound = true;
		public static bool isMusic = true;
	}
}
