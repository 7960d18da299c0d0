/*
 * Runtime callbacks that return an empty string as the requested user ID.
 */
using UnityEngine;

namespace TapjoyUnity
{
	public class TapjoyCallbacksSample : TapjoyRuntimeCallbacks
	{
		public override string GetFyberUserId ()
		{
			return string.Empty;
		}
	}
}
