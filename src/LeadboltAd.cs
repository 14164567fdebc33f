/*
 * Requests a Leadbolt display ad for a fixed section id; within this class the request starts only
 * from onModuleFailedEvent, since Start and Update are empty.
 */
using System;
using UnityEngine;

[Serializable]
public class LeadboltAd : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void onModuleFailedEvent()
    {
        loadDisplayAd();
    }

    public static void loadDisplayAd()
    {
        // The section and ad type are set before the cache and load calls that follow.
        AdController.initAdWithSectionId("YOUR_LEADBOLT_SECTION_ID", AdController.TYPE_DISPLAY);
        AdController.loadAdToCache();
        AdController.loadAd();
    }

    public virtual void Main()
    {
    }
}
