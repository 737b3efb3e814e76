/*
 * Initialises an ad SDK with app credentials on Start and shows its default interstitial, then
 * shows it again whenever Escape is released.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
[System.Serializable]
public class ChartBoost : MonoBehaviour
{
	public virtual void Start ()
	{
		Chartboost.CBBinding.init("YOUR_CHARTBOOST_APP_ID","YOUR_CHARTBOOST_APP_SIGNATURE");
		Chartboost.CBBinding.showInterstitial("Default");	
	}
	
	public virtual void Update ()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
				    Chartboost.CBBinding.showInterstitial("Default");	
	}
	public virtual void Main ()
	{
	}
}
