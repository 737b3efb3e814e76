/*
 * Keeps score and coin counts in public statics: each coin-tagged trigger adds 6 to score and 1 to
 * coin, then destroys the coin after a short wait. Update saves any new high score to PlayerPrefs,
 * and OnGUI draws both counts each call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
[System.Serializable]
public class coincollection2 : MonoBehaviour
{
	public GUIStyle gpgo;
	public Texture a;
public static int score;
	public static int coin;
	public static int highscore;
	public Texture coinn;
	public GUISkin skin;
	public GameObject coinsound;
	public virtual void Start (){
		// A missing key reads as 0.
		highscore = PlayerPrefs.GetInt("High Scoree");
	}
		
	public virtual void Update (){
		if(score > highscore){
			highscore = score;
			PlayerPrefs.SetInt("High Scoree", highscore);
			Debug.Log("High Score is " + highscore);
		}
	}
	
	public virtual IEnumerator OnTriggerEnter (Collider other)
	{

		if(other.tag == "coin")
		{
			coinsound.SetActive(true);
				score += 6;
				coin += 1;
				yield return new WaitForSeconds(0.01f);
				
					UnityEngine.Object.Destroy(other.gameObject);
		
		}
		
	}
	
	public virtual void OnGUI ()
	{
		
		
		GUI.skin = skin;
		// Integer division: a width of 800 gives 800/2/4/2 = 50, minus 25, so x is 25 pixels.
		GUI.Label (new Rect(Screen.width/2/4/2-25, Screen.height/20, Screen.width/2, Screen.height/5), " Score :  " +   score);
		GUI.Label (new Rect(Screen.width/2/4/2-25, Screen.height/50, Screen.width/2, Screen.height/2), " Coin :  " + coin);
		
		
		
	}
		public static void Display_LeadboltAd()
	{
		AdController.initAdWithSectionId("YOUR_LEADBOLT_SECTION_ID", AdController.TYPE_DISPLAY);
		AdController.loadAdToCache();
		AdController.loadAd();
	}
	
	public virtual void Main ()
	{
	}
}
