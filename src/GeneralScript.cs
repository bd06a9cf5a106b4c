/*
 * Runs one bottle-shooting level. Awake reads the hard-mode flag and calls MissionStart, which
 * uses the saved "levelCurrent" to switch on the level's people objects, set the mission text and
 * the hard-mode arrow limit, and enable wind on some levels. Start loads the saved money and the
 * spinner chosen in Shop. Update refreshes the labels and turns the skybox with the wind. After
 * HitThisSheet is raised, Update waits pointsTimer, shows currentBottle, restores the main camera
 * and checks for a win or an arrow-limit loss. This class reads HitThisSheet, currentBottle and
 * countArrows but never raises them.
 */
using UnityEngine;
using UnityEngine.UI;
using GBSNames;
using UnityEngine.SceneManagement;

public class GeneralScript : MonoBehaviour
{
    private static GeneralScript _instance;
    /// <summary>
    /// Returns the cached component, else the first one found in the scene, else one added to a new
    /// GameObject named "GeneralScript"; the result is cached for later calls.
    /// </summary>
    public static GeneralScript Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GeneralScript>();
                
                if (_instance == null)
                {
                    GameObject go = new GameObject("GeneralScript");
                    _instance = go.AddComponent<GeneralScript>();
                }
            }
            return _instance;
        }
    }
	public Animator BowAnim;
	public bool ArrowTurn;
	public GameObject ShootPrefab;
	public GameObject hand;

    public GameObject[] spinners;

	public int HitPoint;
	public Text ShootPoint;
	public bool WindHave;
	public float WindSpeed;
	public float WindSpeedMin;
	public float WindSpeedMax;
	public Text WindSpeedText;
	public Material SkyThis;
	float WindSpeedForText;
	public GameObject WindArrow;
	public GameObject[] Target;
	GameManager GM;
	public Text MissionText;
	public float ShootTimer;
	public bool Natyag;
	public Animator[] BowAnimM;
	public bool HitThisSheet;
	public GameObject Point;
	public Text Points;
	/// <summary>
	/// Delay in seconds between a hit being flagged and its result being shown and judged; it is
	/// reset to 0.5 after each use.
	/// </summary>
	public float pointsTimer;
	public Text ArrowHave;
	bool NoLose;

	public Text MissionText1;
	public Text MissionText2;
	public Text MissionWinText1;
	public Text MissionWinText2;
	public GameObject Camera1;
	public GameObject Camera2;

	public int currentBottle;
	
	void Awake()
	{
		// Starts at 99999 so that, unless MissionStart lowers it for a hard level, the arrow-limit
		// loss in Update never fires in practice: with 3 arrows used, 99999 - 3 stays far above 0.
		countArrowToWin = 99999;

		pointsTimer = 0.5f;

        // isHard must be set before MissionStart, because MissionStart only lowers countArrowToWin
        // and picks the harder mission text when it is true.
        if (PlayerPrefs.GetInt("isHard", 0) == 1)
        {
			isHard = true;
		}

		// Found by object name, so a "CanvasGame" object with a GameManager must already be in the
		// scene when Awake runs, or GetComponent is called on null.
		GM = GameObject.Find("CanvasGame").GetComponent<GameManager>();
		// Must run before the wind check below, since it turns WindHave on for levels 3 to 5 and 7
		// to 8.
		MissionStart();
		// A level with wind draws its speed at the start; one without keeps the scene's WindSpeed.
		if (WindHave)
		{
			WindSpeed = Random.Range(WindSpeedMin, WindSpeedMax);
			WindSpeedForText = WindSpeed;
		}
		ShootTimer = 10;

    }

    public void DeactivateSpin()
    {
        spinHolder.SetActive(false);
    }
	
	/// <summary>
	/// Reads the "selectedBow" key written by Shop.Save to choose which spinner and animator to
	/// use, while bows[0] is always the one shown. The animator speed is set to 0, so the bow stays
	/// frozen until something changes it.
	/// </summary>
	void Start () {


        Money = PlayerPrefs.GetInt("YourMoney");



        count = PlayerPrefs.GetInt("selectedBow");
        foreach (var bow in bows) {
            bow.SetActive(false);
        }
        hand.SetActive(true);
        bows[0].SetActive(true);
        // spinners and BowAnimM both need an entry for every index Shop can save.
        spinners[count].SetActive(true);
		BowAnim = BowAnimM[count];
        Debug.Log("COUNT" +count);
		SkyThis = RenderSettings.skybox;
		BowAnim.speed=0;
    }
	/// <summary>
	/// With no saved level, GetInt returns 0, which activates peoples[0] but sets no mission text.
	/// Levels 12 and from 18 up use indices 0 to 14, so peoples needs at least 15 entries.
	/// </summary>
	public void MissionStart()
	{
		if(PlayerPrefs.GetInt("levelCurrent")<=2)
		{
			peoples[0].SetActive(true);
		}
		if(PlayerPrefs.GetInt("levelCurrent")>=3 && PlayerPrefs.GetInt("levelCurrent")<=5)
		{
			for(int i=0;i<=0;i++)
			{
				peoples[i].SetActive(true);
			}
			peoples[7].SetActive(true);
			WindHave=true;
		}
		if(PlayerPrefs.GetInt("levelCurrent")==6)
		{
			for(int i=0;i<=0;i++)
			{
				peoples[i].SetActive(true);
			}
			peoples[7].SetActive(true);
		}
		if(PlayerPrefs.GetInt("levelCurrent")>=7 && PlayerPrefs.GetInt("levelCurrent")<=8)
		{
			for(int i=0;i<=1;i++)
			{
				peoples[i].SetActive(true);
			}
			peoples[7].SetActive(true);
			WindHave=true;
		}
		if(PlayerPrefs.GetInt("levelCurrent")>=9 && PlayerPrefs.GetInt("levelCurrent")<=11)
		{
			for(int i=0;i<=7;i++)
			{
				peoples[i].SetActive(true);
			}
			
		}
		if(PlayerPrefs.GetInt("levelCurrent")==12)
		{
			for(int i=0;i<=14;i++)
			{
				peoples[i].SetActive(true);
			}
		}
		if(PlayerPrefs.GetInt("levelCurrent")==13)
		{
			peoples[0].SetActive(true);
		}
		if(PlayerPrefs.GetInt("levelCurrent")==14)
		{
			for(int i=0;i<=1;i++)
			{
				peoples[i].SetActive(true);
			}
		}
		if(PlayerPrefs.GetInt("levelCurrent")==15)
		{
			for(int i=0;i<=1;i++)
			{
				peoples[i].SetActive(true);
			}
		}
		if(PlayerPrefs.GetInt("levelCurrent")==16)
		{
			for(int i=0;i<=2;i++)
			{
				peoples[i].SetActive(true);
			}
		}
		if(PlayerPrefs.GetInt("levelCurrent")==17)
		{
			for(int i=0;i<=9;i++)
			{
				peoples[i].SetActive(true);
			}
		}
		if(PlayerPrefs.GetInt("levelCurrent")>=18)
		{
            for (int i = 0; i <= 14; i++)
            {
                peoples[i].SetActive(true);
            }
        }

		// Sets the mission text and the hard-mode arrow limit for each level. For example, level 4
		// in hard mode shows "Knock off 3 bottles" and allows 4 arrows. Levels from 11 up never
		// lower countArrowToWin, so it stays 99999 even in hard mode.
		if (PlayerPrefs.GetInt ("levelCurrent") == 1) 
		{
            if (isHard) {
				countArrowToWin = 2;
            }
				
			MissionText.text = "Knock off 1 bottle";
		}
		if (PlayerPrefs.GetInt ("levelCurrent") == 2 || PlayerPrefs.GetInt ("levelCurrent") == 3) 
		{
            if (isHard) {
				countArrowToWin = 2;
            }
				
			MissionText.text = "Knock off 2 bottles";
        }
		if (PlayerPrefs.GetInt ("levelCurrent") == 4) 
		{
            if (isHard) {
				countArrowToWin = 4;
            }
				
			MissionText.text = "Knock off 3 bottles";
		}
		if (PlayerPrefs.GetInt ("levelCurrent") == 5) 
		{
            if (isHard) {
				countArrowToWin = 5;
            }
				
			MissionText.text = "Knock off 4 bottles";
		}
		if (PlayerPrefs.GetInt ("levelCurrent") == 6) 
		{
			if(isHard)
			{
				MissionText.text = "Knock off 5 bottles";
				countArrowToWin = 5;
            }
			else
			{
				MissionText.text = "Knock off 4 bottles";
            }
				
			
		}
		if (PlayerPrefs.GetInt ("levelCurrent") == 7) 
		{
            if (isHard) {
				countArrowToWin = 7;
            }
				
			MissionText.text = "Knock off 5 bottles";
		}
		if (PlayerPrefs.GetInt ("levelCurrent") == 8) 
		{
			if(isHard)
			{
				MissionText.text = "Knock off 8 bottles";
				countArrowToWin = 10;
            }
			else
			{
				MissionText.text = "Knock off 5 bottles";
            }
				
			
		}
		if (PlayerPrefs.GetInt ("levelCurrent") == 9) 
		{
			if(isHard)
			{
				MissionText.text = "Knock off 10 bottles";
				countArrowToWin = 15;
            }
			else
			{
				MissionText.text = "Knock off 7 bottles";
            }
				 
		}
		if (PlayerPrefs.GetInt ("levelCurrent") == 10) 
		{
			if(isHard)
			{
				MissionText.text = "Knock off 15 bottles";
				countArrowToWin = 20;
			}
			else
			{
				MissionText.text = "Knock off 10 bottles";
            }
				
		}
		if (PlayerPrefs.GetInt ("levelCurrent") == 11) 
		{
			MissionText.text = "Knock off 12 bottles";
		}
		if (PlayerPrefs.GetInt ("levelCurrent") == 12) 
		{
			MissionText.text = "Knock off 15 bottles";
		}
		if (PlayerPrefs.GetInt ("levelCurrent") == 13) 
		{
			MissionText.text = "Knock off 1 bottle";
		}
		if (PlayerPrefs.GetInt ("levelCurrent") == 14) 
		{
			MissionText.text = "Knock off 2 bottle";
		}
		if (PlayerPrefs.GetInt ("levelCurrent") == 15) 
		{
			MissionText.text = "Knock off 3 bottle";
		}
		if (PlayerPrefs.GetInt ("levelCurrent") == 16) 
		{
			MissionText.text = "Knock off 5 bottle";
		}
		if (PlayerPrefs.GetInt ("levelCurrent") == 17) 
		{
			MissionText.text = "Knock off 10 bottle";
		}
		if (PlayerPrefs.GetInt ("levelCurrent") == 18) 
		{
			MissionText.text = "Knock off 15 bottle";
		}
		if (PlayerPrefs.GetInt ("levelCurrent") == 19) 
		{
			MissionText.text = "Knock off 20 bottle";
        }

        if (PlayerPrefs.GetInt("levelCurrent") == 20)
        {
            MissionText.text = "Knock off 25 bottle";
        }
        if (PlayerPrefs.GetInt("levelCurrent") == 21)
        {
            MissionText.text = "Knock off 30 bottle";
        }


}
	public void Save () {
		PlayerPrefs.SetInt ("YourMoney", Money);
	}

	/// <summary>
	/// NoLose is set after Win so that the loss check later in the same Update pass, and in every
	/// later pass, is skipped. A final hit that meets the target and also uses the last arrow
	/// therefore counts as a win.
	/// </summary>
	public void WinScreen() {
		GameObject.Find ("CanvasGame").GetComponent<GameManager> ().Win ();
		NoLose = true;
    }

    /// <summary>
    /// While isMan is true, Update counts timer up and calls GM.Lose once timer reaches one second,
    /// then clears the flag. The flag also stops the hit handling from switching cameras.
    /// </summary>
    public bool isMan;
    public float timer;
    public bool isCameraArrow;
	void Update () {



        // In hard mode the label shows arrows used over arrows allowed, e.g. "Spinners: 3/5";
        // otherwise it shows only the used count.
        if (isHard)
        {
            countArrowsText.text = "Spinners: " + countArrows.ToString() + "/" + countArrowToWin.ToString();
        }
        else
        {
            countArrowsText.text = "Spinners: " + countArrows.ToString();
        }

        


        if (isMan)
        {
            timer += Time.deltaTime;
            if (timer >= 1)
            {
                GM.Lose();
                timer = 0;
                isMan = false;
            }
        }


	// Runs once for each raised HitThisSheet: the flag is cleared when the delay ends, so later
	// frames skip this block until it is raised again.
	if (HitThisSheet == true) {
			pointsTimer -= Time.deltaTime;
			if (pointsTimer <= 0) 
			{
                // Looks up the spawned bottle particle by its clone name so it can be destroyed
                // further down.
                particle = GameObject.Find("ParticleBottle(Clone)");
				
				HitThisSheet = false;
				pointsTimer = 0.5f;
				Points.text = currentBottle.ToString ();
				Instantiate (Point);
                if (!isMan)
                {
                    // Turning Camera1 off and on again reruns OnDisable and OnEnable on its
                    // components before it becomes the active view, with Camera2 switched off.
                    Camera1.SetActive(false);
                    Camera1.SetActive(true);
                    Camera1.GetComponent<Camera>().enabled = true;
                    Camera2.SetActive(false);
                    rotate.Instance.ifRotate = true;
                }
                isCameraArrow = false;

                Destroy(particle);
                

                
                // Each target matches the count given in MissionText. Levels 6 and 8 to 10 use a
                // higher target in hard mode; for example, level 9 needs 10 bottles in hard mode
                // and 7 in normal mode. Levels above 21 have no target here.
                if (PlayerPrefs.GetInt("levelCurrent") == 1) {
					if (currentBottle >= 1) {
						WinScreen ();
					}
				}
				if (PlayerPrefs.GetInt("levelCurrent") >= 2 && PlayerPrefs.GetInt("levelCurrent") <= 3) {
					if (currentBottle >= 2) {
						WinScreen ();
					}
				}
				if (PlayerPrefs.GetInt("levelCurrent") == 4) {
					if (currentBottle >= 3) {
						WinScreen ();
					}
				}
				if (PlayerPrefs.GetInt("levelCurrent") >= 5 && PlayerPrefs.GetInt("levelCurrent") < 6) {
					if (currentBottle >= 4) {
						WinScreen ();
					}
				}
				if (PlayerPrefs.GetInt("levelCurrent") == 6) {
					if(isHard)
					{
						if (currentBottle >= 5) {
							WinScreen ();
						}
					}
					else
					{
						if (currentBottle >= 4) {
							WinScreen ();
						}
					}
					
				}
				if (PlayerPrefs.GetInt("levelCurrent") >= 7 && PlayerPrefs.GetInt("levelCurrent") < 8) {
					if (currentBottle >= 5) {
						WinScreen ();
					}
				}
				if (PlayerPrefs.GetInt("levelCurrent") == 8) {
					if(isHard)
					{
						if (currentBottle >= 8) {
							WinScreen ();
						}
					}
					else
					{
						if (currentBottle >= 5) {
							WinScreen ();
						}
					}
				}
				if (PlayerPrefs.GetInt("levelCurrent") == 9) {
					if(isHard)
					{
						if (currentBottle >= 10) {
							WinScreen ();
						}
					}
					else
					{
						if (currentBottle >= 7) {
							WinScreen ();
						}
					}
				}
				if (PlayerPrefs.GetInt("levelCurrent") == 10) {
					if(isHard)
					{
						if (currentBottle >= 15) {
							WinScreen ();
						}
					}
					else
					{
						if (currentBottle >= 10) {
							WinScreen ();
						}
					}
				}
				if (PlayerPrefs.GetInt("levelCurrent") == 11) {
					if (currentBottle >= 12) {
						WinScreen ();
					}
				}
				if (PlayerPrefs.GetInt("levelCurrent") == 12) {
					if (currentBottle >= 15) {
						WinScreen ();
					}
				}
				if (PlayerPrefs.GetInt("levelCurrent") == 13) {
					if (currentBottle >= 1) {
						WinScreen ();
					}
				}
				if (PlayerPrefs.GetInt("levelCurrent") == 14) {
					if (currentBottle >= 2) {
						WinScreen ();
					}
				}
				if (PlayerPrefs.GetInt("levelCurrent") == 15) {
					if (currentBottle >= 3) {
						WinScreen ();
					}
				}
				if (PlayerPrefs.GetInt("levelCurrent") == 16) {
					if (currentBottle >= 5) {
						WinScreen ();
					}
				}
				if (PlayerPrefs.GetInt("levelCurrent") == 17) {
					if (currentBottle >= 10) {
						WinScreen ();
					}
				}
				if (PlayerPrefs.GetInt("levelCurrent") == 18) {
					if (currentBottle >= 15) {
						WinScreen ();
					}
				}
				if (PlayerPrefs.GetInt("levelCurrent") == 19) {
					if (currentBottle >= 20) {
						WinScreen ();
					}
				}
				if (PlayerPrefs.GetInt("levelCurrent") == 20) {
					if (currentBottle >= 25) {
						WinScreen ();
					}
				}
				if (PlayerPrefs.GetInt("levelCurrent") == 21) {
					if (currentBottle >= 30) {
						WinScreen ();
					}
				}


				// Loses once the arrows used reach the limit: with a limit of 5 and countArrows at
				// 5, the difference is 0. This is checked only at the end of hit handling, and not
				// after WinScreen has set NoLose.
				if (!NoLose && ((countArrowToWin - countArrows) <= 0)) 
				{
					FindObjectOfType<GameManager>().Lose();
				}



				
			}
		}

		


		ShootPoint.text = Money.ToString(" 0 ");
		// WindSpeedForText is only set in Awake when the level has wind, so levels without wind
		// show 0.0.
		WindSpeedText.text = WindSpeedForText.ToString("0.0");

		// Advances by WindSpeed × 100 per second; for example, WindSpeed 0.4 adds 40 each second,
		// and the total is written to the skybox material's _Rotation every frame without
		// wrapping.
		skyRotation = skyRotation + Time.deltaTime * (WindSpeed * 100);
		SkyThis.SetFloat ("_Rotation", skyRotation);

		if (ArrowTurn == true) 
		{			
			BowAnim.Play(null);
		}

	}



    public GameObject[] bottles;

    public GameObject[] peoples;
    public GameObject[] bows;
    public bool isHard;
	public int countPeoples;
	public int countBottles;

    public int countArrows;

    public int countArrowToWin;
    public Text countArrowsText;


    int id;

    public int count;

    public int currentBottles;

    public GameObject particle;

    public bool isRotate;
    float skyRotation;
    public int Money;

    public bool isWin;

    public GameObject ScrenDontTouch;

    public GameObject spinHolder;
}
