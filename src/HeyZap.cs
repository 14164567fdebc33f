/*
 * Starts the Heyzap SDK with a publisher id and no option flags, then shows an interstitial once
 * on Start.
 */
using System;
using UnityEngine;

[Serializable]
public class HeyZap : MonoBehaviour
{
    public virtual void Start()
    {
        HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
        HZInterstitialAd.show(string.Empty);
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
