/*
 * Contract for an ad button's host: it checks whether ads may be shown, starts them, and receives
 * AdsHelper's result.
 */
using UnityEngine;

public interface AdsButtonContext
{
    bool CanShowAds();
    void OnShowAds();
    void OnShowAdsResult(AdsHelper.Result result);
}
