/*
 * Keeps score and coin counts in public statics that ThirdScene reads and resets: each coin-tagged
 * trigger adds 1 coin and 7 points, then destroys the coin after a short wait. Update saves any
 * new high score to PlayerPrefs under this class's own key, and OnGUI draws both counts each call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
[System.Serializable]
public class coincollection3 : MonoBehaviour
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
		highscore = PlayerPrefs.GetInt("High Scoreee");
	}
		
	public virtual void Update (){
		if(score > highscore){
			highscore = score;
			PlayerPrefs.SetInt("High Scoreee", highscore);
			Debug.Log("High Score is " + highscore);
		}
	}
	
	public virtual IEnumerator OnTriggerEnter (Collider other)
	{

		if(other.tag == "coin")
		{
			coinsound.SetActive(true);
				coin += 1;
				// Seven per coin, so 28 coins give 196, past ThirdScene's 190 threshold for a win.
				score += 7;
				yield return new WaitForSeconds(0.01f);
				
					UnityEngine.Object.Destroy(other.gameObject);
		
		}
		
	}
	
	public virtual void OnGUI ()
	{
		
		
		GUI.skin = skin;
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
