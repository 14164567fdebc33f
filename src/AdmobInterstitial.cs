/*
 * Asks an Android Java plugin object to load an interstitial in Awake, then polls it every frame
 * and shows the ad once, on the first frame it reports loaded.
 */
using System;
using UnityEngine;

[Serializable]
public class AdmobInterstitial : MonoBehaviour
{
    [NonSerialized]
    private static AdmobInterstitial s_Controller;
    [NonSerialized]
    private static AndroidJavaObject jo;
    [NonSerialized]
    public static string InterUnit_Id;
    public bool bol_;
    [NonSerialized]
    private static int iTime;

    static AdmobInterstitial()
    {
        InterUnit_Id = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
    }

    public AdmobInterstitial()
    {
        bol_ = true;
    }

    public virtual void Awake()
    {
        s_Controller = this;
        jo = new AndroidJavaObject("com.example.googleplayplugin.playads");
        jo.Call("playintads", InterUnit_Id);
    }

    public virtual void Update()
    {
        if (jo.Call<bool>("isInterstitialLoaded") && bol_)
        {
            // Clearing the flag before displaying limits this instance to one showing; the loaded
            // check still runs every frame because it is evaluated first in the condition.
            bol_ = false;
            jo.Call("displayInterstitial");
        }
    }
}
