/*
 * Runs the main menu by switching the menu object's child panels by index and choosing which ads
 * appear at each step. Start shows an interstitial and two large top native ads. After five
 * seconds the loading coroutine swaps panels and moves the native ads to the bottom right. Update
 * hides the overlay image of each cleared level every frame, and Menu handles every button,
 * matched by a string argument. All ad calls go through the AdsManagerLhr singleton, so it must
 * exist in the scene before this runs.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;

public class MainMenu : MonoBehaviour {

    public GameObject soundOn,soundOff;
    public GameObject[] levelImages;
    /// <summary>
    /// Stays true until the loading coroutine finishes. Start reads it before then, so the top
    /// native ads are always requested at startup.
    /// </summary>
    bool isLoad = true;
	// Use this for initialization
	void Start () {
        // WaitForSeconds uses scaled time, so a time scale of 0 would stop the loading coroutine
        // from ever finishing.
        Time.timeScale = 1;
        // Started before the ad calls below, but its body runs five seconds later, after Start has
        // returned.
        StartCoroutine(loading());
        AudioListener.pause = false;
        AdsManagerLhr.Instace.ShowInterstitial();
        if (isLoad == true)
        {
            AdsManagerLhr.Instace.ShowNativeLargeTopRight();
            AdsManagerLhr.Instace.ShowNativeLargeTopLeft();
        }
	}
	
	// Update is called once per frame
	void Update () {
        // GetKey is true on every frame the key is held, so this keeps activating child 3, the
        // panel that the "yes" and "no" buttons answer.
        if (Input.GetKey(KeyCode.Escape))
        {
            transform.GetChild(3).gameObject.SetActive(true);
        }

        // Each check hides levelImages[n-1] once PlayerPrefs holds the exact string "true" under
        // levelNcleared. For example, when level3cleared is saved as "true", levelImages[2] is
        // hidden. There are nine checks, so levelImages needs at least nine entries. They run
        // every frame, so a flag saved elsewhere takes effect without a reload.
        if (PlayerPrefs.GetString("level1cleared") == "true")
        {
            levelImages[0].SetActive(false);
        }
        if (PlayerPrefs.GetString("level2cleared") == "true")
        {
            levelImages[1].SetActive(false);
        }
        if (PlayerPrefs.GetString("level3cleared") == "true")
        {
            levelImages[2].SetActive(false);
        }
        if (PlayerPrefs.GetString("level4cleared") == "true")
        {
            levelImages[3].SetActive(false);
        }
        if (PlayerPrefs.GetString("level5cleared") == "true")
        {
            levelImages[4].SetActive(false);
        }
        if (PlayerPrefs.GetString("level6cleared") == "true")
        {
            levelImages[5].SetActive(false);
        }
        if (PlayerPrefs.GetString("level7cleared") == "true")
        {
            levelImages[6].SetActive(false);
        }
        if (PlayerPrefs.GetString("level8cleared") == "true")
        {
            levelImages[7].SetActive(false);
        }
        if (PlayerPrefs.GetString("level9cleared") == "true")
        {
            levelImages[8].SetActive(false);
        }
	}

    public void Menu(string str)
    {
        // The click sound plays on every call, even when the string matches no case.
        GetComponent<AudioSource>().Play();
        // Trimming and then lowercasing lets strings such as " Level3" or "PLAY" still match the
        // lowercase cases.
        str = str.Trim();
        str = str.ToLower();

        switch (str)
        {
            case "level1":
                {
                    // Every level button follows the same steps: load the scene, hide child 2,
                    // show child 0, request the large top native ads and show an interstitial. The
                    // native views outlive the scene change because AdsManagerLhr is kept with
                    // DontDestroyOnLoad.
                    Application.LoadLevel("level1");
                    transform.GetChild(2).gameObject.SetActive(false);
                    transform.GetChild(0).gameObject.SetActive(true);
                    AdsManagerLhr.Instace.ShowNativeLargeTopRight();
                    AdsManagerLhr.Instace.ShowNativeLargeTopLeft();
                    AdsManagerLhr.Instace.ShowInterstitial();
                    break;
                }
            case "level2":
                {
                    Application.LoadLevel("level2");
                    transform.GetChild(2).gameObject.SetActive(false);
                    transform.GetChild(0).gameObject.SetActive(true);
                    AdsManagerLhr.Instace.ShowNativeLargeTopRight();
                    AdsManagerLhr.Instace.ShowNativeLargeTopLeft();
                    AdsManagerLhr.Instace.ShowInterstitial();
                    break;
                }
            case "level3":
                {
                    Application.LoadLevel("level3");
                    transform.GetChild(2).gameObject.SetActive(false);
                    transform.GetChild(0).gameObject.SetActive(true);
                    AdsManagerLhr.Instace.ShowNativeLargeTopRight();
                    AdsManagerLhr.Instace.ShowNativeLargeTopLeft();
                    AdsManagerLhr.Instace.ShowInterstitial();
                    break;
                }
            case "level4":
                {
                    Application.LoadLevel("level4");
                    transform.GetChild(2).gameObject.SetActive(false);
                    transform.GetChild(0).gameObject.SetActive(true);
                    AdsManagerLhr.Instace.ShowNativeLargeTopRight();
                    AdsManagerLhr.Instace.ShowNativeLargeTopLeft();
                    AdsManagerLhr.Instace.ShowInterstitial();
                    break;
                }
            case "level5":
                {
                    Application.LoadLevel("level5");
                    transform.GetChild(2).gameObject.SetActive(false);
                    transform.GetChild(0).gameObject.SetActive(true);
                    AdsManagerLhr.Instace.ShowNativeLargeTopRight();
                    AdsManagerLhr.Instace.ShowNativeLargeTopLeft();
                    AdsManagerLhr.Instace.ShowInterstitial();
                    break;
                }
            case "level6":
                {
                    Application.LoadLevel("level6");
                    transform.GetChild(2).gameObject.SetActive(false);
                    transform.GetChild(0).gameObject.SetActive(true);
                    AdsManagerLhr.Instace.ShowNativeLargeTopRight();
                    AdsManagerLhr.Instace.ShowNativeLargeTopLeft();
                    AdsManagerLhr.Instace.ShowInterstitial();
                    break;
                }
            case "level7":
                {
                    Application.LoadLevel("level7");
                    transform.GetChild(2).gameObject.SetActive(false);
                    transform.GetChild(0).gameObject.SetActive(true);
                    AdsManagerLhr.Instace.ShowNativeLargeTopRight();
                    AdsManagerLhr.Instace.ShowNativeLargeTopLeft();
                    AdsManagerLhr.Instace.ShowInterstitial();
                    break;
                }
            case "level8":
                {
                    Application.LoadLevel("level8");
                    transform.GetChild(2).gameObject.SetActive(false);
                    transform.GetChild(0).gameObject.SetActive(true);
                    AdsManagerLhr.Instace.ShowNativeLargeTopRight();
                    AdsManagerLhr.Instace.ShowNativeLargeTopLeft();
                    AdsManagerLhr.Instace.ShowInterstitial();
                    break;
                }
            case "level9":
                {
                    Application.LoadLevel("level9");
                    transform.GetChild(2).gameObject.SetActive(false);
                    transform.GetChild(0).gameObject.SetActive(true);
                    AdsManagerLhr.Instace.ShowNativeLargeTopRight();
                    AdsManagerLhr.Instace.ShowNativeLargeTopLeft();
                    AdsManagerLhr.Instace.ShowInterstitial();
                    break;
                }
            case "level10":
                {
                    Application.LoadLevel("level10");
                    transform.GetChild(2).gameObject.SetActive(false);
                    transform.GetChild(0).gameObject.SetActive(true);
                    AdsManagerLhr.Instace.ShowNativeLargeTopRight();
                    AdsManagerLhr.Instace.ShowNativeLargeTopLeft();
                    AdsManagerLhr.Instace.ShowInterstitial();
                    break;
                }
            case "play":
                {
                    // Moves from child 1 to child 2 and removes the bottom-right native ad that
                    // the loading coroutine placed.
                    transform.GetChild(1).gameObject.SetActive(false);
                    transform.GetChild(2).gameObject.SetActive(true);
                    AdsManagerLhr.Instace.ShowInterstitial();
                    AdsManagerLhr.Instace.DestroyNativeLargeBottomRight();
                    break;
                }
            case "soundon":
                {
                    // The "soundon" button mutes: volume drops to 0 and the shown icon swaps to
                    // soundOff. The "soundoff" case reverses both.
                    AudioListener.volume = 0;
                    soundOn.SetActive(false);
                    soundOff.SetActive(true);
                    break;
                }
            case "soundoff":
                {
                    AudioListener.volume = 1;
                    soundOn.SetActive(true);
                    soundOff.SetActive(false);
                    break;
                }
            case "back":
                {
                    // Returns from child 2 to child 1; the bottom-right native ad removed by
                    // "play" is not brought back here.
                    transform.GetChild(1).gameObject.SetActive(true);
                    transform.GetChild(2).gameObject.SetActive(false);
                    AdsManagerLhr.Instace.ShowInterstitial();
                    break;
                }
            case "yes":
                {
                    
                    // Confirms the quit asked for by the child 3 panel; in the editor
                    // Application.Quit has no effect.
                    Application.Quit();
                    break;
                }
            case "no":
                {
                    // Closes the panel that Escape opened, without quitting.
                    transform.GetChild(3).gameObject.SetActive(false);
                    break;
                }
            case "more":
                {
                    Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Games&hl=en");
                    break;
                }
        }
    }

    IEnumerator loading()
    {
        // After five seconds of scaled time, hides child 0 and shows child 1. It then replaces the
        // two large top native ads and the small top-centre one with a single large bottom-right
        // ad. If no small ad was shown, its Destroy call does nothing.
        yield return new WaitForSeconds(5);
        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(1).gameObject.SetActive(true);
        AdsManagerLhr.Instace.DestroyNativeLargeTopLeft();
        AdsManagerLhr.Instace.DestroyNativeLargeTopRight();
        AdsManagerLhr.Instace.ShowNativeLargeBottomRight();
        AdsManagerLhr.Instace.DestroyNativeSmallTopCentre();
        // Only Start reads this flag, and Start has already run, so clearing it has no effect on
        // the calls above.
        isLoad = false;
    }
}
