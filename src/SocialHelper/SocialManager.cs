/*
 * Offers social sharing. Only the Common provider reports that it can post, and ShareUrl ignores
 * the provider and passes the message and URL to a static method of an Android Java helper class.
 */
using UnityEngine;

namespace SocialHelper
{
	public class SocialManager
	{
		public static void Initialize()
		{
		}

		public static bool CanPostTo(SocialHelper.Provider provider)
		{
			switch (provider)
			{
			case Provider.Common:
				{
					return true;

				}
			}
			return false;
		}

		public static void ShareUrl(SocialHelper.Provider provider, string msg, string url)
		{
			shareUrl(msg, url);
		}

		private static void shareUrl(string msg, string url)
		{
			var ajc = new AndroidJavaClass("com.ixretix.social.SocialShareHelper");
			ajc.CallStatic("shareUrl", msg, url);
		}
	}
}
