/*
 * Loads a full-screen ad through an Android Java plugin object on Awake, then polls it each frame
 * and shows the ad once it reports loaded.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
[System.Serializable]
public class AdmobInterstitial : MonoBehaviour
{
	private static AdmobInterstitial s_Controller;
	private static AndroidJavaObject jo;
	public static string InterUnit_Id = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
	
	private static int iTime;
	
	public bool bol_ = true;
	public virtual void Awake ()
	{
		s_Controller = this;
		jo = new AndroidJavaObject("com.example.googleplayplugin.playads");
		jo.Call("playintads", InterUnit_Id);
	}
		
		public virtual void Update ()
		{
			if(jo.Call<bool>("isInterstitialLoaded") && bol_ == true )
			{
				// Cleared so later frames do not show the ad again.
				bol_ = false;
				jo.Call("displayInterstitial");
			}
		}
	
}
