/*
 * Binding interface for a Google Play services API result that exposes its Status; warning 1591
 * (missing XML docs) is suppressed.
 */
using UnityEngine;

#pragma warning disable 1591

namespace Com.Google.Android.Gms.Common.Api {
	public interface Result {
		Com.Google.Android.Gms.Common.Api.Status getStatus();
	}
}
