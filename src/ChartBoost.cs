/*
 * Initialises the Chartboost binding with app credentials and shows the default interstitial on
 * Start, then again each time Escape is released.
 */
using System;
using UnityEngine;
using Chartboost;

[Serializable]
public class ChartBoost : MonoBehaviour
{
    public virtual void Start()
    {
        CBBinding.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE");
        CBBinding.showInterstitial("Default");
    }

    public virtual void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            CBBinding.showInterstitial("Default");
        }
    }

    public virtual void Main()
    {
    }
}
