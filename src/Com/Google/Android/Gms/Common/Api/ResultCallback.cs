/*
 * Callback interface whose onResult receives a value constrained to the Result interface.
 */
using UnityEngine;

#pragma warning disable 1591

namespace Com.Google.Android.Gms.Common.Api {
	public interface ResultCallback<R> where R : Com.Google.Android.Gms.Common.Api.Result {
   		void onResult(R arg_Result_1);
	}
}
