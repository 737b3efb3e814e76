/*
 * Runs a timed level's screens in immediate-mode GUI: each OnGUI call picks the win screen, the
 * quit screen or the normal view with its countdown, music toggle, pause dialog and game-over
 * screen. OnCollisionEnter ends the round through shared statics that OnGUI reads: rem_time 0
 * means game over, rem_time2 5 means a win. Score and coin counts come from coincollection3's
 * statics.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
[System.Serializable]
public class ThirdScene : MonoBehaviour
{
    public GUIStyle resume;
    public GUIStyle restart;
    public GUIStyle mainmenu;
    public GUIStyle last;
    public GUIStyle pause1;
/// <summary>
/// Shared pause flag; in the normal view it freezes time and audio and brings up dialog.
/// </summary>
public static bool ispause;
	/// <summary>
	/// Round clock in seconds; at or below 1 the normal view shows game over.
	/// </summary>
	public static float rem_time;
	/// <summary>
	/// The win screen shows only while this equals exactly 5.
	/// </summary>
	public static float rem_time2;
	/// <summary>
	/// With TimeChecktwo, keeps the pause button hidden after game over.
	/// </summary>
	public bool TimeCheck;
	public bool TimeChecktwo;
	public Texture gameover;
	public Texture hide;
	public GameObject explosion;
public static bool pause;
	public GUIStyle mute;
	public GUIStyle unmute;
	public GameObject planemusic;
	public GUISkin finall;
	public GUISkin time;
	public Type chq = typeof(int);
	public bool quit;
	public Texture quitTexture;
	public Texture gameend;
	public GUIStyle exit;
	public GUIStyle MainScene;
	public GUIStyle win;
	public int i;
	public GameObject MyGameObject;
	public int scoree;
	
	/// <summary>
	/// A missing music key reads as 0, so music starts inactive on first run.
	/// </summary>
	public virtual void Start ()
	{
		AudioListener.pause = false;
		i=0;
		coincollection3.score=0;
		coincollection3.coin = 0;
		if(PlayerPrefs.GetInt("music")==0)
			planemusic.SetActive(false);
		else if(PlayerPrefs.GetInt("music")==1)
			planemusic.SetActive(true);
	}
	
	public virtual void Update ()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
			quit = true;
	}
    
	public virtual void OnGUI ()
	{
		// Checked first, so a win overrides the quit screen and the normal view.
		if (rem_time2 == 5)
		{
			ispause = true;
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),quitTexture,ScaleMode.StretchToFill,true,10);
			GUI.Button(new Rect(Screen.width/4,Screen.height/4 - 15,Screen.width/2,Screen.height/6),"",win);
        
			if(GUI.Button(new Rect((Screen.width/2)/2-10,(Screen.height/1.5f),Screen.width/5,Screen.height/12),"",MainScene))
			{
				Application.LoadLevel("MainScene");
				ispause = false;
			}
			if(GUI.Button(new Rect((Screen.width/1.5f),(Screen.height/1.5f),Screen.width/5,Screen.height/12),"",exit))
			Application.Quit();
		}
		else if(quit)
		{
		ispause = true;
		GUI.DrawTexture(new Rect(Screen.width/3.5f,Screen.height/22,Screen.width/2,Screen.height/2),quitTexture,ScaleMode.ScaleToFit,true,10);
		// Freezes physics and coroutines while the quit screen is up; the main-menu button
		// restores the time scale before loading MainScene.
		if (ispause)
				Time.timeScale = 0;
			if(GUI.Button(new Rect((Screen.width/2)/2-10,(Screen.height/1.5f),Screen.width/3,Screen.height/12),"",MainScene))
			{
				Time.timeScale = 1;
				Application.LoadLevel("MainScene");
				ispause = false;
			}
			if(GUI.Button(new Rect((Screen.width/1.5f),(Screen.height/1.5f),Screen.width/3,Screen.height/12),"",exit))
				Application.Quit();
		}
		else
		{
			// At 0 the mute-styled button turns music on and stores 1; at 1 the reverse.
			if(PlayerPrefs.GetInt("music")==0)
			{
				if(GUI.Button(new Rect(Screen.width/1.1f,Screen.height/28,Screen.width/20,Screen.height/12),"",mute))
				{
					planemusic.SetActive(true);
					PlayerPrefs.SetInt("music",1);
				}
			}
			else if(PlayerPrefs.GetInt("music")==1)
			{
				if(GUI.Button(new Rect(Screen.width/1.1f,Screen.height/28,Screen.width/20,Screen.height/12),"",unmute))
				{
					planemusic.SetActive(false);
					PlayerPrefs.SetInt("music",0);
				}
			}
			// The && short-circuits, so the pause button is not drawn at all once any of these
			// flags is set.
			if(!ispause && !TimeCheck &&!TimeChecktwo && GUI.Button(new Rect(Screen.width/1.2f,Screen.height/28,Screen.width/20,Screen.height/12),"",pause1))
				ispause = true;
			if (ispause)
			{
				Time.timeScale = 0;
				AudioListener.pause = true;
		
				dialog(); 
            
            
			}
        
			else if (!ispause)
			{
				// The game-over branch below sets the scale back to 0 later in the same call.
				Time.timeScale = 1f;
				AudioListener.pause = false;
			}
			if(!(rem_time <= 1))
			{
				GUI.skin = time;
				// Counts down at half of real time, so Main's 72 lasts about 144 seconds; OnGUI
				// can run more than once per frame, so only the repaint subtracts.
				if (Event.current.type == EventType.Repaint)
					rem_time -= (Time.deltaTime/2);
				// Example: rem_time 65.5 gives 1 minute and 5 seconds, shown as " 01 : 05".
				if (Mathf.FloorToInt(rem_time % 60) < 10)
					GUI.Label (new Rect(Screen.width/2.3f, Screen.height/25, Screen.width/2, Screen.height/5), " " + "0" + Mathf.FloorToInt(rem_time / 60) + " : 0" + Mathf.FloorToInt(rem_time % 60) );
				else
					GUI.Label (new Rect(Screen.width/2.3f, Screen.height/25, Screen.width/2, Screen.height/5), " " + "0" + Mathf.FloorToInt(rem_time / 60) + " : " + Mathf.FloorToInt(rem_time % 60) );
			}
			else
			{
				// Redrawn every call, so time stays frozen until a button loads a scene.
				Time.timeScale = 0;
				AudioListener.pause = true;
				GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),gameend,ScaleMode.StretchToFill,true,10);
				GUI.DrawTexture(new Rect(Screen.width/3.5f,Screen.height/22,Screen.width/2,Screen.height/2),gameover,ScaleMode.ScaleToFit,true,10);
				GUI.skin = finall;
GUI.Label (new Rect(Screen.width/2.2f,Screen.height/2.1f,Screen.width/2,Screen.height/2)," Score : " +  coincollection3.score);
GUI.skin = finall;
				
				GUI.Label (new Rect(Screen.width/2.2f,(Screen.height/2.5f)-25,Screen.width/2,Screen.height/2)," Coin  :  " +  coincollection3.coin);

				TimeCheck = true;
				
				// Time.timeScale outlives a scene load, so it is reset to 1 before loading.
				if(GUI.Button(new Rect((Screen.width/2)/2-100,Screen.height/1.5f,Screen.width/4,Screen.height/12),"",restart))
					{
					Time.timeScale = 1;
					Application.LoadLevel("jetscene3");
					}

					 if(GUI.Button(new Rect((Screen.width/1.8f),Screen.height/1.5f,Screen.width/4,Screen.height/12),"",mainmenu))
			{Time.timeScale = 1;
				Application.LoadLevel("MainScene");}
			}
		
		
		}
	}
	
	/// <summary>
	/// Pause menu drawn while ispause is set; resume clears the flag so the next OnGUI call
	/// restores audio, and the scene-loading buttons clear it first since the static flag outlives
	/// the scene.
	/// </summary>
	public virtual void dialog ()
	{
	if(GUI.Button(new Rect(Screen.width/2.8f,Screen.height/3,Screen.width/3,Screen.height/12),"",resume))
		{Time.timeScale = 1;
		ispause = false;
		}
	if(GUI.Button(new Rect(Screen.width/2.8f,Screen.height/2.3f,Screen.width/3,Screen.height/12),"",restart))
		{Time.timeScale = 1;
		ispause = false;
			Application.LoadLevel("jetscene3");
			}
			
			if(GUI.Button(new Rect(Screen.width/2.8f,Screen.height/1.9f,Screen.width/3,Screen.height/12),"",mainmenu))
			{Time.timeScale = 1;
				ispause=false;
				Application.LoadLevel("MainScene");}
			if(GUI.Button(new Rect(Screen.width/2.8f,Screen.height/1.59f,Screen.width/3,Screen.height/12),"",last))
			Application.Quit();
	}

	/// <summary>
	/// Runs as a coroutine. From coins alone at 7 points, 28 coins give 196 and win at the
	/// endpoint, while 27 give 189 and lose.
	/// </summary>
	public virtual IEnumerator OnCollisionEnter (Collision collision)
	{
		MonoBehaviour.print("true abc");
		if (collision.gameObject.tag == "endpoint" && coincollection3.score > 190)
        {
			UnityEngine.Object.Instantiate(explosion, transform.position, transform.rotation);
			// WaitForSeconds uses scaled time, so this does not finish while paused.
			yield return new WaitForSeconds(0.1f);
            rem_time2 = 5;
		}
		
		if (collision.gameObject.tag == "endpoint" && coincollection3.score <= 190)
		{
			UnityEngine.Object.Instantiate(explosion, transform.position, transform.rotation);
			yield return new WaitForSeconds(0.1f);
			UnityEngine.Object.Destroy(GameObject.FindWithTag("craft"));
			rem_time = 0;
		}
		
		if(collision.gameObject.tag == "ground")
		{
		// From i = 0, ground hits one to three spawn MyGameObject and raise i to 3; the fourth
		// ends the round.
		if(i <= 2)
			UnityEngine.Object.Instantiate(MyGameObject, transform.position, transform.rotation);
			if(i > 2)
		 {
			 MonoBehaviour.print("true abc");
			UnityEngine.Object.Instantiate(explosion, transform.position, transform.rotation);
			yield return new WaitForSeconds(0.2f);
			UnityEngine.Object.Destroy(GameObject.FindWithTag("craft"));
			rem_time = 0;
		}
		else
		i++;
		MonoBehaviour.print(i);
	}
							// Runs after every collision once any wait above has finished, hiding
							// the pause button and closing the quit screen.
							TimeChecktwo = true;
							quit = false;
	}
	
	public static void Display_LeadboltAd()
	{
		AdController.initAdWithSectionId("YOUR_LEADBOLT_SECTION_ID", AdController.TYPE_DISPLAY);
		AdController.loadAdToCache();
		AdController.loadAd();
	}
	public virtual void Main ()
	{
		// One below the 5 that brings up the win screen.
		rem_time = 72;
		rem_time2 = 4;
	}
}
