/*
 * Runs the HUD and end states of a timed level. OnGUI draws either an Escape quit prompt or the
 * music toggle, pause button, pause menu, countdown and game-over screen, and sets Time.timeScale
 * and AudioListener.pause to match. The static rem_time and ispause carry the countdown and pause
 * state. Collisions with endpoint or ground either load the next scene or set rem_time to 0, which
 * OnGUI turns into game over.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class SecondScene : MonoBehaviour
{
    public GUIStyle resume;
    public GUIStyle restart;
    public GUIStyle mainmenu;
    public GUIStyle pause1;
    public GUIStyle mute;
    public GUIStyle unmute;
    public GUIStyle exit;
    public GUIStyle MainScene;
    public GUIStyle last;
    [NonSerialized]
    public static bool ispause;
    [NonSerialized]
    public static float rem_time;
    public bool TimeCheck;
    public bool TimeChecktwo;
    [NonSerialized]
    public static bool pause;
    public bool quit;
    public Texture quitTexture;
    public Texture gameover;
    public Texture gameend;
    public Texture hide;
    public GameObject explosion;
    public GameObject planemusic;
    public GameObject MyGameObject;
    public GUISkin finall;
    public GUISkin time;
    public Type chq;
    public int i;

    public SecondScene()
    {
        chq = typeof(int);
    }

    public virtual void Start()
    {
        // AudioListener.pause is global, so a pause left on by the last scene is cleared here.
        AudioListener.pause = false;
        i = 0;
        // Resets the coincollection2 totals that the game-over screen reads.
        coincollection2.score = 0;
        coincollection2.coin = 0;
        // A missing "dalvevex" key reads as 0, which means music is off. Any value other than 0 or
        // 1 leaves planemusic as the scene set it.
        if (PlayerPrefs.GetInt("dalvevex") == 0)
        {
            planemusic.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("dalvevex") == 1)
        {
            planemusic.SetActive(true);
        }
    }

    public virtual void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
            quit = true;
    }

    public virtual void OnGUI()
    {
        // The quit prompt replaces the rest of the GUI; it stops time but leaves
        // AudioListener.pause as it was.
        if (quit)
        {
            ispause = true;
            GUI.DrawTexture(new Rect(Screen.width / 3.5f, Screen.height / 22, Screen.width / 2, Screen.height / 2), quitTexture, ScaleMode.ScaleToFit, true, 10f);
            if (ispause)
            {
                Time.timeScale = 0f;
            }
            // The integer halves round down before the float offset: a 1280-wide screen puts this
            // button at 310.
            if (GUI.Button(new Rect((Screen.width / 2) / 2 - 10f, Screen.height / 1.5f, Screen.width / 3, Screen.height / 12), string.Empty, MainScene))
            {
                Time.timeScale = 1f;
                Application.LoadLevel("MainScene");
                ispause = false;
            }
            if (GUI.Button(new Rect(Screen.width / 1.5f, Screen.height / 1.5f, Screen.width / 3, Screen.height / 12), string.Empty, exit))
            {
                Application.Quit();
            }
        }
        else
        {
            // Shows the mute or unmute style by the stored choice. A click flips both planemusic
            // and the preference, and any other stored value draws no button.
            if (PlayerPrefs.GetInt("dalvevex") == 0)
            {
                if (GUI.Button(new Rect(Screen.width / 1.1f, Screen.height / 28, Screen.width / 20, Screen.height / 12), string.Empty, mute))
                {
                    planemusic.SetActive(true);
                    PlayerPrefs.SetInt("dalvevex", 1);
                }
            }
            else if ((PlayerPrefs.GetInt("dalvevex") == 1) && GUI.Button(new Rect(Screen.width / 1.1f, Screen.height / 28, Screen.width / 20, Screen.height / 12), string.Empty, unmute))
            {
                planemusic.SetActive(false);
                PlayerPrefs.SetInt("dalvevex", 0);
            }
            // Because of short-circuit order, the pause button is not drawn at all once paused,
            // after game over, or after any collision.
            if ((!ispause && !TimeCheck) && (!TimeChecktwo && GUI.Button(new Rect(Screen.width / 1.2f, Screen.height / 28, Screen.width / 20, Screen.height / 12), string.Empty, pause1)))
            {
                ispause = true;
            }
            // Runs on every GUI event, so time and audio are reset each time. The game-over block
            // below comes later, and its timeScale of 0 wins.
            if (ispause)
            {
                Time.timeScale = 0f;
                AudioListener.pause = true;
                RuntimeServices.EqualityOperator(chq, 1);
                dialog();
            }
            else if (!ispause)
            {
                Time.timeScale = 1f;
                AudioListener.pause = false;
            }
            // Below 1 the countdown in the else branch no longer runs; collisions set rem_time to
            // 0 to reach this screen at once.
            if (rem_time <= 1f)
            {
                Time.timeScale = 0f;
                AudioListener.pause = true;
                GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), gameend, ScaleMode.StretchToFill, true, 10f);
                GUI.DrawTexture(new Rect(Screen.width / 3.5f, Screen.height / 22, Screen.width / 2, Screen.height / 2), gameover, ScaleMode.ScaleToFit, true, 10f);
                GUI.skin = finall;
                GUI.Label(new Rect(Screen.width / 2.2f, Screen.height / 2.1f, Screen.width / 2, Screen.height / 2), RuntimeServices.op_Addition(" Score : ", coincollection2.score));
                GUI.skin = finall;
                GUI.Label(new Rect(Screen.width / 2.2f, (Screen.height / 2.5f) - 25f, Screen.width / 2, Screen.height / 2), RuntimeServices.op_Addition(" Coin  :  ", coincollection2.coin));
                TimeCheck = true;
                if (GUI.Button(new Rect((Screen.width / 2) / 2 - 100f, Screen.height / 1.5f, Screen.width / 4, Screen.height / 12), string.Empty, restart))
                {
                    Time.timeScale = 1f;
                    Application.LoadLevel("jetscene2");
                }
                if (GUI.Button(new Rect(Screen.width / 1.8f, Screen.height / 1.5f, Screen.width / 4, Screen.height / 12), string.Empty, mainmenu))
                {
                    Time.timeScale = 1f;
                    Application.LoadLevel("MainScene");
                }
            }
            else
            {
                GUI.skin = time;
                // OnGUI runs once per GUI event; only the repaint, once a frame, takes off half its
                // deltaTime.
                if (Event.current.type == EventType.Repaint)
                {
                    // Timed this way, the clock runs at half speed, so 45 shown seconds last 90
                    // seconds of game time. A timeScale of 0 stops it.
                    rem_time -= Time.deltaTime / 2f;
                }
                // Minutes always get a leading 0, and seconds get one only under 10: 65.4 shows as
                // 01 : 05, and 45 as 00 : 45.
                if (Mathf.FloorToInt(rem_time % 60f) < 10)
                {
                    GUI.Label(new Rect(Screen.width / 2.3f, Screen.height / 25, Screen.width / 2, Screen.height / 5), RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(" ", "0"), Mathf.FloorToInt(rem_time / 60f).ToString()), " : 0"), Mathf.FloorToInt(rem_time % 60f).ToString()));
                }
                else
                {
                    GUI.Label(new Rect(Screen.width / 2.3f, Screen.height / 25, Screen.width / 2, Screen.height / 5), RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(" ", "0"), Mathf.FloorToInt(rem_time / 60f).ToString()), " : "), Mathf.FloorToInt(rem_time % 60f).ToString()));
                }
            }
        }
    }

    /// <summary>
    /// Pause menu, drawn only while ispause holds. Resume just clears the flag, and the next OnGUI
    /// pass restores time and audio.
    /// </summary>
    public virtual void dialog()
    {
        if (GUI.Button(new Rect(Screen.width / 2.8f, Screen.height / 3, Screen.width / 3, Screen.height / 12), string.Empty, resume))
        {
            Time.timeScale = 1f;
            ispause = false;
        }
        if (GUI.Button(new Rect(Screen.width / 2.8f, Screen.height / 2.3f, Screen.width / 3, Screen.height / 12), string.Empty, restart))
        {
            Time.timeScale = 1f;
            ispause = false;
            Application.LoadLevel("jetscene2");
        }
        if (GUI.Button(new Rect(Screen.width / 2.8f, Screen.height / 1.9f, Screen.width / 3, Screen.height / 12), string.Empty, mainmenu))
        {
            Time.timeScale = 1f;
            ispause = false;
            Application.LoadLevel("MainScene");
        }
        if (GUI.Button(new Rect(Screen.width / 2.8f, Screen.height / 1.59f, Screen.width / 3, Screen.height / 12), string.Empty, last))
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// Unity runs this as a coroutine, so code after each yield waits in scaled time. For any tag,
    /// TimeChecktwo and quit are set only after those waits.
    /// </summary>
    public virtual IEnumerator OnCollisionEnter(Collision collision)
    {
        print("true abc");
        Debug.Log("Hit the floor");
        // An endpoint hit with a score above 130 explodes and loads jetscene3. At 130 or less it
        // explodes, destroys the craft-tagged object and forces game over.
        if ((collision.gameObject.tag == "endpoint") && (coincollection2.score > 130))
        {
            UnityEngine.Object.Instantiate(explosion, transform.position, transform.rotation);
            yield return new WaitForSeconds(0.01f);
            Application.LoadLevel("jetscene3");
        }
        if ((collision.gameObject.tag == "endpoint") && (coincollection2.score <= 130))
        {
            UnityEngine.Object.Instantiate(explosion, transform.position, transform.rotation);
            yield return new WaitForSeconds(0.1f);
            UnityEngine.Object.Destroy(GameObject.FindWithTag("craft"));
            rem_time = 0f;
        }
        if (collision.gameObject.tag == "ground")
        {
            // Trace: i goes 0, 1, 2, and each of these hits spawns MyGameObject and adds one,
            // bringing i to 3. The fourth hit explodes and ends the run, and i stays 3, so later
            // hits end it again.
            if (i <= 2)
            {
                UnityEngine.Object.Instantiate(MyGameObject, transform.position, transform.rotation);
            }
            if (i > 2)
            {
                print("true abc");
                UnityEngine.Object.Instantiate(explosion, transform.position, transform.rotation);
                yield return new WaitForSeconds(0.2f);
                UnityEngine.Object.Destroy(GameObject.FindWithTag("craft"));
                rem_time = 0f;
            }
            else
            {
                i++;
            }
            print(i);
        }
        TimeChecktwo = true;
        quit = false;
    }

    public static void Display_LeadboltAd()
    {
        AdController.initAdWithSectionId("YOUR_SECTION_ID", AdController.TYPE_DISPLAY);
        AdController.loadAdToCache();
        AdController.loadAd();
    }

    /// <summary>
    /// Sets a 45-second countdown; rem_time is static, so this value carries across scene loads
    /// until it is changed.
    /// </summary>
    public virtual void Main()
    {
        rem_time = 45f;
    }
}
