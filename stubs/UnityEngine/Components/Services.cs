// Stand-in for the Unity engine: the social platform and analytics namespaces, which the game only imports.
namespace UnityEngine.SocialPlatforms
{
	public enum UserScope { }
}

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { }
}
