/*
 * Drives the main menu scene by switching among four canvases (main, cars, modes, stages), so that
 * one is active after each switch. It reads and writes PlayerPrefs for coins, the unlock flags
 * "desert", "snow", "city", "trial" and "free", and the challenge progress keys "DC", "PC", "NC"
 * and "SC". The static modes string and LevelNo record the chosen mode and challenge level so that
 * other scenes can read them. When GUI1.next is set, Start uses modes to reopen the same challenge
 * tab. Update refreshes the coin labels, shows or hides the rewarded-video button, and toggles the
 * quit panel with Escape.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
	public GameObject canvasMain,canvasCars,canvasModes,canvasStages,desert,snow,city;
	/// <summary>
	/// Set by selectLevelNo from the button's argument; static, so it persists across scene loads.
	/// </summary>
	public static int LevelNo;
	public GameObject quitpanel,freerideLock,TimeTrialLock;
	[SerializeField]private GameObject Loading, mainmenu, snoww;
	Boolean Isquit;
    /// <summary>
    /// Holds one of "PointsCh", "DistsCh", "NMsCh", "speedsCh", "_endless1", "endless2",
    /// "TimeTrial" or "freeRide"; readers must match these exact strings.
    /// </summary>
    public static string modes = null;
	public Text[] _coins;
   


    // challenges
    public GameObject challegesModePanel, disChlngPanel, PointsChlngPanel, NearMissChlngPanel, SpeedChlngPanel;
    public Button pointsBtn, distsBtn, speedsBtn, nearMissBtn;
    public Sprite[] pointsSp, distsSp, speedsSp, nearMissSp;
    /// <summary>
    /// The unlock loops enable indices 0 to 4 only, so at least five buttons must be assigned.
    /// </summary>
    public Button[] levels;

    //ads
    public static bool ftAd=false;
    public GameObject rewardedVideoBtn;
	//adsENd


	public Sprite up,down;
	public Button ourAppsBtn;
	public GameObject ourAppsPanel;
	/// <summary>
	/// True means the apps panel is hidden; ourAppsBtnFun flips the value before applying it, so
	/// the first press opens the panel.
	/// </summary>
	bool downB = true;

	void Start()
    {
        // The distance tab is the default selection, which matches the "DistsCh" reset further
        // down.
        distsBtn.image.sprite = distsSp[1];
        disChlngPanel.SetActive(true);

		// Enables buttons 0 through the stored DC value, capped at index 4. For example, DC = 2
		// enables 0, 1 and 2, and button 0 is always enabled because the loop runs at least once.
		// Buttons above the limit keep their scene setting here.
		for (int i = 0; i <= PlayerPrefs.GetInt("DC", 0); i++)
        {
            if(i<5)
            {
                levels[i].interactable = true;
            }
        }

		//ads
		AdsManager.Instance.HideBannnerTop();
		AdsManager.Instance.showBanner();

		if(!ftAd)
		AdsManager.Instance.ShowInterstitial ();
		ftAd = true;
		//adsEnd

		mainmenu.SetActive (true);
		snoww.SetActive (true);
		Isquit = false;
		Loading.SetActive (false);
		canvasCars.SetActive (false);
		canvasStages.SetActive (false);
		canvasModes.SetActive (false);
        print(PlayerPrefs.GetInt("desert") + "   " + PlayerPrefs.GetInt("snow") + "   " + PlayerPrefs.GetInt("city"));

        // A flag of 1 marks a bought stage, so its lock overlay is hidden.
        if (PlayerPrefs.GetInt("desert")== 1)
        {
           desert.SetActive(false);
        
        }
             
        if (PlayerPrefs.GetInt("snow") == 1)
        {
            snow.SetActive(false);
        }
            
        if (PlayerPrefs.GetInt("city") == 1)
        {
           
             city.SetActive(false);
        }

        if(PlayerPrefs.GetInt("trial")==1)
        {
            TimeTrialLock.SetActive(false);
        }

        if (PlayerPrefs.GetInt("free") == 1)
        {
            freerideLock.SetActive(false);
        }
        // When GUI1.next is set, the challenge tab named by modes is reopened; otherwise modes
        // goes back to distance challenges.
        if(GUI1.next)
        {
            if (modes == "PointsCh")
            {
                Modes();
                challenges();
                PointsChallenges();
            }
            else if (modes == "DistsCh")
            {
                Modes();
                challenges();
                DistChallenges();
            }
            else if (modes == "NMsCh")
            {
                Modes();
                challenges();
                NearMissChallenges();
            }
            else if (modes == "speedsCh")
            {
                Modes();
                challenges();
                SpeedChallenges();
            }




        }
        else
        {
            modes = "DistsCh";
         
        }
        


	}

	//ads
	public void rewardedVideoClick()
	{
		AdsManager.Instance.ShowRewardedUnityADS ();
	}


	void Update () 
	{
		// Checking activeSelf avoids calling SetActive(true) every frame once the button is
		// visible.
		if (AdsManager.Instance.isRewardeVideoReady ())
		{
			if (!rewardedVideoBtn.activeSelf)
			{
				rewardedVideoBtn.SetActive (true);		
			}
		} else
		{
			rewardedVideoBtn.SetActive (false);	
		}
		//adsEnd
		if (canvasMain.activeSelf &&Input.GetKeyUp(KeyCode.Escape))
		{
			Isquit = !Isquit;
			if (Isquit) {

				AdsManager.Instance.levelQuit ();
				quitpanel.SetActive (true);
			} else
			{
				quitpanel.SetActive (false);
			}
		}
        // Coin labels are redrawn every frame, so deductions made by any unlock show on the next
        // frame.
        foreach (Text _text in _coins)
        {

            _text.text = PlayerPrefs.GetInt("coins")+" $";
        }
      
    }
	/// <summary>
	/// Acts only from the stages canvas, where it returns to modes.
	/// </summary>
	public void back()
	{
		if (canvasStages.activeSelf)
		{
			Modes ();
		}
	}
    //challeges buttons
    public void challenges()
    {
        AdsManager.Instance.HideBannner();
        challegesModePanel.SetActive(true);
    }
    public void challengesBack()
    {
        AdsManager.Instance.showBanner();
        challegesModePanel.SetActive(false); 

    }

    /// <summary>
    /// Each challenge tab disables all level buttons, enables 0 to min(its progress key, 4), and
    /// stores its mode string. It puts sprite 1 on its own tab, sprite 0 on the other three, and
    /// shows only its panel.
    /// </summary>
    public void PointsChallenges()
    {
        foreach (Button level in levels)
        {
            level.interactable = false;
        }
        for (int i = 0; i <= PlayerPrefs.GetInt("PC", 0); i++)
        {
            if (i < 5)
            {
                levels[i].interactable = true;
            }
        }
        modes = "PointsCh";
        pointsBtn.image.sprite = pointsSp[1];
        PointsChlngPanel.SetActive(true);

        distsBtn.image.sprite = distsSp[0];
        disChlngPanel.SetActive(false);

        speedsBtn.image.sprite = speedsSp[0];
        SpeedChlngPanel.SetActive(false);

        nearMissBtn.image.sprite = nearMissSp[0];
        NearMissChlngPanel.SetActive(false);
    }
    public void DistChallenges()
    {
        foreach (Button level in levels)
        {
            level.interactable = false;
        }
        for (int i = 0; i <= PlayerPrefs.GetInt("DC", 0); i++)
        {
            if (i < 5)
            {
                levels[i].interactable = true;
            }
        }
        modes = "DistsCh";
        distsBtn.image.sprite = distsSp[1];
        disChlngPanel.SetActive(true);

        pointsBtn.image.sprite = pointsSp[0];
        PointsChlngPanel.SetActive(false);

        speedsBtn.image.sprite = speedsSp[0];
        SpeedChlngPanel.SetActive(false);

        nearMissBtn.image.sprite = nearMissSp[0];
        NearMissChlngPanel.SetActive(false);
    }
    public void NearMissChallenges()
    {
        foreach (Button level in levels)
        {
            level.interactable = false;
        }
        for (int i = 0; i <= PlayerPrefs.GetInt("NC", 0); i++)
        {
            if (i < 5)
            {
                levels[i].interactable = true;
            }
        }
        modes = "NMsCh";
        nearMissBtn.image.sprite = nearMissSp[1];
        NearMissChlngPanel.SetActive(true);

        distsBtn.image.sprite = distsSp[0];
        disChlngPanel.SetActive(false);

        pointsBtn.image.sprite = pointsSp[0];
        PointsChlngPanel.SetActive(false);

        speedsBtn.image.sprite = speedsSp[0];
        SpeedChlngPanel.SetActive(false);
    }
    public void SpeedChallenges()
    {
        foreach (Button level in levels)
        {
            level.interactable = false;
        }
        for (int i = 0; i <= PlayerPrefs.GetInt("SC", 0); i++)
        {
            if (i < 5)
            {
                levels[i].interactable = true;
            }
        }
        modes = "speedsCh";
        speedsBtn.image.sprite = speedsSp[1];
        SpeedChlngPanel.SetActive(true);

        distsBtn.image.sprite = distsSp[0];
        disChlngPanel.SetActive(false);

        pointsBtn.image.sprite = pointsSp[0];
        PointsChlngPanel.SetActive(false);

        nearMissBtn.image.sprite = nearMissSp[0];
        NearMissChlngPanel.SetActive(false);
    }

    //challenges buttons ends

    public void selectLevelNo(int level)
	{
		// Stores the chosen challenge level, then moves to the stages canvas.
		AdsManager.Instance.showBanner ();
		LevelNo = level;
        stages();
	}
	/// <summary>
	/// Each free-play mode sets its modes string and then opens the stages canvas; the second
	/// endless mode stores "endless2", without the underscore.
	/// </summary>
	public void _endless1()
	{
       
        modes = "_endless1";
		stages ();

	}
	public void _endless2()
	{
      
        modes = "endless2";
        stages ();

	}
	public void _TimeTrial()
	{
   
        modes = "TimeTrial";
        stages ();
	}
	public void _freeRide()
	{
    
        modes = "freeRide";
        stages ();
	}
	/// <summary>
	/// Each mode unlock costs 100000. On success it deducts the coins, saves the flag that Start
	/// checks, and hides the lock.
	/// </summary>
	public void freerideUnLock()
	{
		if(PlayerPrefs.GetInt("coins")>=100000)
		{
			PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins")-100000);
			PlayerPrefs.SetInt("free",1);
			freerideLock.SetActive (false);
		}
	}
	public void TimetrialUnLock()
	{
		if(PlayerPrefs.GetInt("coins")>=100000)
		{
			PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins")-100000);
			PlayerPrefs.SetInt("trial",1);
			TimeTrialLock.SetActive (false);
		}
	}
	/// <summary>
	/// Main, cars, Modes and stages each activate their own canvas and deactivate the other three;
	/// ModesChallenges does the same as Modes and also hides the banner.
	/// </summary>
	public void Main()
	{
		canvasMain.SetActive (true);
		canvasCars.SetActive (false);
		canvasStages.SetActive (false);
		canvasModes.SetActive (false);
	}
	public void cars()
	{
		canvasCars.SetActive (true);
		canvasMain.SetActive (false);
		canvasStages.SetActive (false);
		canvasModes.SetActive (false);
	}
	public void Modes()
	{
		canvasModes.SetActive (true);
		canvasCars.SetActive (false);
		canvasMain.SetActive (false);
		canvasStages.SetActive (false);
	}
    public void ModesChallenges()
    {
        AdsManager.Instance.HideBannner();
        canvasModes.SetActive(true);
        canvasCars.SetActive(false);
        canvasMain.SetActive(false);
        canvasStages.SetActive(false);
    }

    public void stages()
	{
		canvasStages.SetActive (true);
		canvasModes.SetActive (false);
		canvasMain.SetActive (false);
		canvasCars.SetActive (false);
	}
	/// <summary>
	/// Stage prices are desert 50000, snow 100000 and city 500000. For example, 120000 coins can
	/// buy snow, leaving 20000, but cannot buy city.
	/// </summary>
	public void DesertUnlock()
	{
        if (PlayerPrefs.GetInt("coins") >= 50000)
        {
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 50000);
            PlayerPrefs.SetInt("desert", 1);
			desert.SetActive (false);
		}
	}
	public void SnowUnlock()
	{
        if (PlayerPrefs.GetInt("coins") >= 100000)
        {
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 100000);
            PlayerPrefs.SetInt("snow", 1);
            snow.SetActive (false);
		}
	}
	public void CityUnlock()
	{
        if (PlayerPrefs.GetInt("coins") >= 500000)
        {
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 500000);
            PlayerPrefs.SetInt("city", 1);
            city.SetActive (false);
		}
	}
	public void quitYes()
	{
		Application.Quit ();
	}
	public void quitNo()
	{
		// Keeps Isquit matched to the now hidden panel, so the next Escape opens it again.
		Isquit = !Isquit;
		quitpanel.SetActive (false);
	}
	public void link(){
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en");
	}
	public void mylink(){
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.trafficracer.speedrider.rush");
	}

    /// <summary>
    /// Each stage loader shows the loading overlay, hides the banner and requests an interstitial
    /// before loading its scene by name.
    /// </summary>
    public void Suburb()
	{
		Loading.SetActive (true);
		AdsManager.Instance.HideBannner ();
		AdsManager.Instance.ShowInterstitial ();
		Application.LoadLevel ("suburb");
	}
	public void Desert()
	{
		Loading.SetActive (true);
		AdsManager.Instance.HideBannner ();
		AdsManager.Instance.ShowInterstitial ();
		Application.LoadLevel ("Desert");
	}
	public void Snow()
	{
		Loading.SetActive (true);
		AdsManager.Instance.HideBannner ();
		AdsManager.Instance.ShowInterstitial ();
		Application.LoadLevel ("Snow");
	}
	public void City()
	{
		Loading.SetActive (true);
		AdsManager.Instance.HideBannner ();
		AdsManager.Instance.ShowInterstitial ();
		Application.LoadLevel ("City");
	}


    public void InAppYes()
    {

    }
	public void ourGames(string url){
		Application.OpenURL (url);
	}

	public void ourAppsBtnFun()
	{
		// Flipping first and then testing gives a toggle: true swaps in the up sprite and hides
		// the panel, false swaps in down and shows it.
		downB = !downB;


		if(downB == true)
		{
			ourAppsBtn.GetComponent<UnityEngine.UI.Image> ().sprite = up;
			ourAppsPanel.SetActive (false);
		}
		if (downB == false)
		{
			ourAppsBtn.GetComponent<UnityEngine.UI.Image> ().sprite = down;
			ourAppsPanel.SetActive (true);
		}
	}










}
