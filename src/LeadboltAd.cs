/*
 * Requests a display ad on Start and again whenever onModuleFailedEvent is called, each time
 * initialising AdController with a section id, then caching and loading the ad.
 */
using System;
using UnityEngine;

[Serializable]
public class LeadboltAd : MonoBehaviour
{
    public virtual void Start()
    {
        LeadboltAd.loadDisplayAd();
    }

    public virtual void Update()
    {
    }

    public virtual void onModuleFailedEvent()
    {
        LeadboltAd.loadDisplayAd();
    }

    public static void loadDisplayAd()
    {
        AdController.initAdWithSectionId("YOUR_LEADBOLT_SECTION_ID", AdController.TYPE_DISPLAY);
        AdController.loadAdToCache();
        AdController.loadAd();
    }
}
