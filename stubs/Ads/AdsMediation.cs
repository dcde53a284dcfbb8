// Stand-in for the ads mediation SDK: shows no ad and answers at once that the video was watched.
using System;

namespace Ads
{
	public static class AdsMediation
	{
		const string k_NetworkName = "StandInNetwork";

		public static void ShowRewardedVideo(string i_Placement, Action<string, bool> i_OnClosed)
		{
			i_OnClosed(k_NetworkName, true);
		}
	}
}
