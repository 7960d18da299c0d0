/*
 * Common and None share value 0, so they compare equal.
 */
namespace SocialHelper
{
	public enum Provider
	{
		None,
		Common = None,
		Facebook,
		Twitter
	}
}
