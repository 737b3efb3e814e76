/*
 * Starts an ad SDK with a publisher id and no extra options, then shows an interstitial straight
 * away.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
[System.Serializable]
public class HeyZap : MonoBehaviour
{
	public virtual void Start ()
	{
		 HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
        HZInterstitialAd.show("");
	}
	
	public virtual void Update ()
	{
		
	}
	public virtual void Main ()
	{
	}
}
