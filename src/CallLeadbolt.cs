/*
 * Requests a display ad through LeadboltAd.loadDisplayAd once the object starts.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
[System.Serializable]
public class CallLeadbolt : MonoBehaviour
{
	public virtual void Start ()
	{
		 LeadboltAd.loadDisplayAd();
	}
	
	public virtual void Update ()
	{
		
	}
	public virtual void Main ()
	{
	}
}
