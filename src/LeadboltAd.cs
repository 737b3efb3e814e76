/*
 * Holds a static display-ad request (set section and type, cache, load); CallLeadbolt runs it on
 * start and onModuleFailedEvent repeats it.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
[System.Serializable]
public class LeadboltAd : MonoBehaviour
{
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
	}
	
	public virtual void onModuleFailedEvent ()
	{
		LeadboltAd.loadDisplayAd();
	}
	
	public static void loadDisplayAd()
	{
		AdController.initAdWithSectionId("YOUR_LEADBOLT_SECTION_ID", AdController.TYPE_DISPLAY);
		AdController.loadAdToCache();
		AdController.loadAd();
	}
	
	public virtual void Main ()
	{
	}
}
