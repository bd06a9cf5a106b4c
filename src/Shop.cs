/*
 * Lets the player buy, select and upgrade spinners, keeping the state in PlayerPrefs. Start pulls
 * prices from GBNHZinit and loads the saved "idBow", money and bought flags, with index 0 always
 * owned. ChangeBow cycles the preview, and LoadPP loads that spinner's stabilisation level and
 * cap. Buy and UpgradeButton spend YourMoney and then call Save, which writes money, idBow, the
 * bought flags and, for owned spinners, the "selectedBow" key that GeneralScript reads. Update
 * redraws buttons, bars and prices every frame from this state.
 */
using UnityEngine;
using UnityEngine.UI;
using GBSNames;

public class Shop : MonoBehaviour {


    public int stabilisationCount;

    public GameObject btnUpgrade;
    public Image barMaxStab;
    public Image barStabilisation;
    public Image barNoStab;

    public GameObject ArrowsContiener;
    public GameObject BowsContiener;

    public GameObject[] BowS;
    public GameObject[] Arrows;

    public GameObject[] Equips;

    public int Price;
    public Text PriceT;
    public Text MoneyYour;
    public int NumberBuy;
    public Text Money;
    public Text MoneyYour2;
    public Text Money2;
    public Text MoneyYour3;
    public Text Money3;
    public Text stabCost;



    public int YourMoney;
    public int selectedBow;
    public GameObject[] bows;
    public int[] bowPrices;
    public bool[] boughtBows;
    
    public GameObject price;
    public Button btnBuy;
    public Text btnText;
    public int idBow;



    public int stabilisationLevel;

    public GameObject ButtonBUY;

    private static Shop _instance;

    public GameObject closeNoMoney;

    /// <summary>
    /// Finds an existing Shop in the scene but never creates one, so it returns null when none is
    /// present.
    /// </summary>
    public static Shop Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<Shop>();

                

            }
            return _instance;
        }
    }

    void OnEnable()
    {
        if (Instance)
        {

        }

        GBNFlurry.Instance.pSetEventStr("Shop");
    }
    void OnDisable()
    {
        GBNFlurry.Instance.pSetEventStr("Close Shop");
    }

    void UpgradeBowPrices()
    {
        // Reads the keys "spin0" to "spin7", so bowPrices needs at least eight entries.
        for (int i = 0; i < 8; i++)
        {
            bowPrices[i] = GBNHZinit.GetSpinCost("spin" + i);
        }
    }

    void Start()
    {
        UpgradeBowPrices();

        // Reset on every Start, so only the first purchase after the shop starts shows
        // "buyitemFirst".
        ifFirst = true;

        // idBow is the equipped spinner and selectedBow the previewed one; both start from the
        // saved choice.
        idBow = selectedBow = PlayerPrefs.GetInt("idBow");

        LoadPP(selectedBow);

        foreach (var bow in bows) {
            bow.SetActive(false);
        }
        bows[selectedBow].SetActive(true);

        Instance.YourMoney = PlayerPrefs.GetInt("YourMoney", 0);
        for (int i = 0; i < boughtBows.Length; i++)
        {
            boughtBows[i] = PlayerPrefs.GetInt("boughtBows" + i) == 0 ? false : true;
            if (i == 0)
            {
                // Spinner 0 counts as owned whatever was saved.
                boughtBows[i] = true;
            }
        }
    }

    public bool ifFirst;
    public int[] maxStab;
    int stabMax;


    /// <summary>
    /// The bars are out of 10, so a cap of 6 fills barMaxStab to 0.6 and barNoStab to 0.4. The
    /// default saved level rises with the index, from 0 for spinner 0 up to 5 for spinner 7. An
    /// index above 7 leaves stabilisationLevel at the previous spinner's value.
    /// </summary>
    public void LoadPP(int n)
    {
        stabMax = maxStab[n];
        barMaxStab.fillAmount = stabMax / 10f;
        barNoStab.fillAmount = (10 - stabMax) / 10f;
        if (n == 0)
        {
            stabilisationLevel = PlayerPrefs.GetInt("stabilisation" + n, 0);
        }
        else if (n == 1 || n == 2)
        {
            stabilisationLevel = PlayerPrefs.GetInt("stabilisation" + n, 1);
        }
        else if (n == 3 || n == 4)
        {
            stabilisationLevel = PlayerPrefs.GetInt("stabilisation" + n, 2);
        }
        else if (n == 5)
        {
            stabilisationLevel = PlayerPrefs.GetInt("stabilisation" + n, 3);
        } else if (n == 6)
        {
            stabilisationLevel = PlayerPrefs.GetInt("stabilisation" + n, 4);
        }
        else if (n == 7)
        {
            stabilisationLevel = PlayerPrefs.GetInt("stabilisation" + n, 5);
        }
    }

    public void SavePP(int n)
    {
        PlayerPrefs.SetInt("stabilisation" + n, stabilisationLevel);
    }
	
public void BowsContienerOn()
    {
		BowsContiener.SetActive (true);
		ArrowsContiener.SetActive (false);
	}
	public void ArrowsContienerOn()
    {
		BowsContiener.SetActive (false);
		ArrowsContiener.SetActive (true);
	}
	
	///////////////
	///// BOWS
	/////////////

	public void ChangeBow(int side)
    {
        // Wraps around at both ends; for example, stepping -1 from 0 lands on the last spinner.
        selectedBow += side;
        if (selectedBow < 0)
        {
            selectedBow = bows.Length - 1;
        }
        if (selectedBow > bows.Length - 1)
        {
            selectedBow = 0;
        }
        foreach (var bow in bows) {
            bow.SetActive(false);
        }
        bows[selectedBow].SetActive(true);

        // Owned spinners are equipped and saved as soon as they are shown; unowned ones are only
        // previewed.
        if (boughtBows[selectedBow])
        {
            idBow = selectedBow;
            Save();
        }

        LoadPP(selectedBow);

        Debug.Log("SELECT " + selectedBow);
    }
    public void Buy()
    {

        for (int i = 0; i < 8; i++)
        {
            // Only the iteration matching selectedBow acts, and only when that spinner is not
            // owned yet.
            if (selectedBow == i && !boughtBows[selectedBow])
            {
                if (bowPrices[i] <= YourMoney)
                {
                    YourMoney -= bowPrices[selectedBow];
                    PlayerPrefs.SetInt("YourMoney", PlayerPrefs.GetInt("YourMoney") - bowPrices[0]);
                    if (ifFirst)
                    {
                        GBNHZshow.Show("buyitemFirst");
                        ifFirst = false;
                    } else
                    {
                        GBNHZshow.Show("buyitemSecond");
                    }
                    GBNFlurry.Instance.pSetEventKeyVal("Buy Item ", "spinner" + selectedBow);
                    
                    boughtBows[selectedBow] = true;
                }
                else
                {
                    // Shown when the price is more than YourMoney; nothing is deducted.
                    closeNoMoney.SetActive(true);
                }
            }
        }
        if (boughtBows[selectedBow])
        {
            idBow = selectedBow;
        }
        // Runs whether or not the purchase went through.
        Save();
    }
    
    public void Save()
    {
        

        PlayerPrefs.SetInt("YourMoney", YourMoney);
        PlayerPrefs.SetInt("idBow", idBow);



        for (int i = 0; i < boughtBows.Length; i++)
        {
            PlayerPrefs.SetInt("boughtBows" + i, boughtBows[i] == false ? 0 : 1);
        }


        // Only owned spinners are written to "selectedBow", so this method never saves an unowned
        // index.
        if (boughtBows[selectedBow])
        { 
            PlayerPrefs.SetInt("selectedBow", selectedBow);
        }
    }

    public void UpgradeButton() {
        // An upgrade needs an owned spinner below its cap. The price is read from the key for the
        // next level, so level 2 reads "up3".
        if (boughtBows[selectedBow] && stabilisationLevel < stabMax) {
            stabilisationCount = (stabilisationLevel + 1) * 50;
            stabilisationCount = GBNHZinit.GetUpCost("up" + (stabilisationLevel + 1));   
                                     
            if (YourMoney >= stabilisationCount)
            {
                YourMoney -= stabilisationCount;
                GBNHZshow.Show("upgrade");
                // The reported level is the value before the increment below.
                GBNFlurry.Instance.pSetEventNameKeyVal("Upgrade" , "Item" + selectedBow + "Stability",  stabilisationLevel.ToString());
                stabilisationLevel++;
                // The per-spinner level is stored under "stabilisation" plus the index, and Save
                // then stores the reduced money.
                SavePP(selectedBow);
                Save();
            }
            else
            {
                closeNoMoney.SetActive(true);
            }            
         }           

    }
    // Update is called once per frame
    void Update () {
        
        // The buy button is shown only while the previewed spinner is unowned.
        if (!boughtBows[selectedBow]){
            ButtonBUY.SetActive(true);
		  }
        else{
            ButtonBUY.SetActive(false);
        }

        barStabilisation.fillAmount = stabilisationLevel / 10f;

        stabCost.text = ((stabilisationLevel + 1) * 50).ToString();

        // Shows the next upgrade's cost from the same key UpgradeButton charges.
        stabCost.text = GBNHZinit.GetUpCost("up" + (stabilisationLevel + 1)).ToString();


        if (stabilisationLevel >= stabMax)
        {
            btnUpgrade.SetActive(false);
        }
        else
        {
            btnUpgrade.SetActive(true);
        }

        PriceT.text = bowPrices[selectedBow].ToString();
        Money.text = YourMoney.ToString(" 0 ");
        MoneyYour.text = YourMoney.ToString(" 0 ");
        MoneyYour2.text = YourMoney.ToString(" 0 ");
        Money2.text = YourMoney.ToString(" 0 ");
	
		// The button has three states: an unowned spinner shows "BUY" with its price, an owned but
		// unequipped one shows "SELECT", and the equipped one shows a disabled "SELECTED".
		if (boughtBows[selectedBow])
        {
			price.SetActive (false);
            if (selectedBow != idBow)
            {
				btnText.text = "SELECT";
				btnBuy.interactable = true;
			}
            else
            {
				btnText.text = "SELECTED";
				btnBuy.interactable = false;
			}
		} else
        {
			btnBuy.interactable = true;
			btnText.text = "BUY";
			price.SetActive (true);
		}
	}
}
