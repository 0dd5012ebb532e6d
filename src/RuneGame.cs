/*
 * Runs the rune screen. Start stores the singleton, wires four buttons, plays the entry animation
 * and reads rune exp, chips and league contribution. Three views are switched by buttons: the rune
 * game panel, the rune bag (RuneHero) and the shop. Each disables its own button and enables the
 * others, and bag and shop are created on first use. While enabled, server replies arrive through
 * PacketManager.OnReceiveEvent, and each opcode refreshes the panels and counters it affects. Exp
 * changes are animated by counting the label toward the new value.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RuneGame : MonoBehaviour
{
    /// <summary>
    /// Set in Start and cleared in OnDestroy, so Instance is null before Start runs and after
    /// destruction.
    /// </summary>
    private static RuneGame instance;
	public RuneGamePanel runeGamePanel;
	public GameObject runeBagBtn;
	public GameObject runeResolveBtn;
    public GameObject runeShopBtn;
	public GameObject backBtn;
	public RuneHero runeHero;
    public GameObject runeShop;
	public Transform allRunesPrefab;
	public UIGrid runesRoot;

    public UILabel shopChipLabel;
    public UILabel bagRuneExpLabel;

	public Dictionary<int, RunesPro> mRunesDataList;
    public GameObject shopGrid;
    public GameObject shopPrefab;
	public RuneIntroduce runesIntroduce;
	/// <summary>
	/// Amount added per animation tick; the RunesExp setter recomputes it on each change.
	/// </summary>
	private int expOneAdd;

	private int runesExp;
	/// <summary>
	/// The setter animates only when the value changes, and starts from the number in runeExpMc, so
	/// that label must hold an integer. The step is (target - shown)/200 + 1; shown 100 and target
	/// 1100 give 6 per tick. A lower target, for example 1100 to 100, gives a step of -4, and the
	/// clamp in RunesExpAnima sets 100 at once.
	/// </summary>
	public int RunesExp
	{
		set
		{
			int dicExp = runesExp;
			runesExp = value;

			if (dicExp != runesExp)
			{
				int exp = int.Parse(runeGamePanel.runeExpMc.text);
				expOneAdd = (runesExp - exp) / 200 + 1;
				// Ends any running count, so only one animation writes the labels.
				StopAllCoroutines();
				StartCoroutine(RunesExpAnima(exp));
			}
		}
		get { return runesExp; }
	}

	private int runesChip = 0;
	/// <summary>
	/// The shop label is updated only once the shop has been created and its label found.
	/// </summary>
	public int RunesChip
	{
		set
		{
			runesChip = value;
			runeGamePanel.runeChipMc.text = value.ToString();
			if (shopChipLabel != null)
			{
				shopChipLabel.text = value.ToString();
			}
		}
		get { return runesChip; }
	}

	private int runesContribution = 0;
	public int RunesContribution
	{
		set
		{
			runesContribution = value;
			runeGamePanel.runesContributionLabel.text = value.ToString();
		}

		get { return runesContribution; }
	}

    public static RuneGame Instance
    {
        get { return instance; }
    }
	// Use this for initialization
	void Start ()
	{
	    instance = this;
		UIEventListener.Get(runeBagBtn).onClick = OnRuneBagBtn;
		UIEventListener.Get(runeResolveBtn).onClick = OnRuneResolveBtn;
		UIEventListener.Get(runeShopBtn).onClick = OnRuneShopBtn;
		UIEventListener.Get(backBtn).onClick = OnBackBtn;
		
		//符文炼制面版入
		PopViewAnimManager.PlayIn(gameObject, PopViewInOutAnim.UpToDown, 0.4f, null, string.Empty);
		
		// Written to the field, not through RunesExp, so the first display does not animate. The
		// label is set directly instead.
		runesExp = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_RUNES_EXP);
		runeGamePanel.runeExpMc.text = runesExp.ToString();

		RunesChip = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_RUNES_CHIP);
		RunesContribution = Singleton<UserDataManager>.Instance.mLeagueDataManager.GetSelfLeagueUser().tContribute;

        // The game panel is the view shown first, so its button starts disabled.
        runeResolveBtn.GetComponent<UIButton>().isEnabled = false;
	}

	private void OnEnable()
	{
		// Subscribed only while enabled; OnDisable removes the handler so hidden screens take no
		// replies.
		PacketManager.OnReceiveEvent += OnReceive;
	}

	private void OnDisable()
	{
		PacketManager.OnReceiveEvent -= OnReceive;
	}

	private void OnReceive(Opcodes opCode)
	{
		switch (opCode)
		{
			// The bag is refreshed only if it has already been created.
			case Opcodes.RUNES_EXCHANGE:
				runeGamePanel.StartRuneGame();
				runeGamePanel.SetQuickRunesCostLabel();
				
				if (runeHero != null)
				{
					runeHero.SetBagRune();
				}
				
				break;
			
			// This case and the next call runeHero and runesIntroduce with no null check. Both are
			// set when the bag is first opened.
			case Opcodes.RUNES_DECOMPOSE:
				AudioManager.Instance.PlayAudio(1026);
				runeHero.SetHeroRunes();
				runeHero.SetBagRune();
				runesIntroduce.CloseIntroduce();
				RunesExp = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_RUNES_EXP);
				string tipsStr = LabelDescManager.GetStr("RuneGame_RunesResolve");
				GlobalModule.Instance.ShowTextTips(tipsStr);
				break;

			case Opcodes.RUNES_CHANGE_TROOP:
				AudioManager.Instance.PlayAudio(1010);
				runeHero.SetHeroRunes();
				runeHero.SetBagRune();
				runesIntroduce.CloseIntroduce();
				break;

			case Opcodes.RUNES_UP_LV:
				// Reads the level after the 'V' of the name text, for example "Name LV3" gives
				// "3". If it differs from the rune's tLv, the level rose, so the tip plays. ReShow
				// afterwards rewrites the text.
				string str1 = runesIntroduce.nameLabel.text.Split('V')[1];
				if (int.Parse(str1) != runesIntroduce.runesData.tLv)
				{
					string str = LabelDescManager.GetStr("RuneGame_RunesLvUp");
					AudioManager.Instance.PlayAudio(1000);
					GlobalModule.Instance.ShowTextTips(str);
				}
				runesIntroduce.ReShow();
				runeHero.SetHeroRunes();
				runeHero.SetBagRune();

				RunesExp = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_RUNES_EXP);
				break;

			case Opcodes.RUNES_LEAGUE_BUY:
				RunesChip = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_RUNES_CHIP);
				string str2 = LabelDescManager.GetStr("RuneGame_RunesBuy");
				GlobalModule.Instance.ShowTextTips(str2);
				if (runeHero != null)
				{
					runeHero.SetBagRune();
				}
				break;

				case Opcodes.RUNES_AUTO_DECOMPOSE_SET:
				break;

				case Opcodes.USER_ATTR_CHANGE:
				break;

				case Opcodes.LEAGUE_USER_CHANGE:
					RunesContribution = Singleton<UserDataManager>.Instance.mLeagueDataManager.GetSelfLeagueUser().tContribute;
				break;

			// Quick exchange changes both chips and exp, so both counters update.
			case Opcodes.RUNES_EXCHANGE_QUICK:
				runeGamePanel.StartQuickRunes();
				RunesChip = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_RUNES_CHIP);
				RunesExp = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_RUNES_EXP);
				runeGamePanel.SetQuickRunesCostLabel();
				
				if (runeHero != null)
				{
					runeHero.SetBagRune();
				}
				break;

                // Donations and gold purchases only affect the quick-exchange cost label.
                case Opcodes.LEAGUE_DONATE:
				    runeGamePanel.SetQuickRunesCostLabel();
				    break;

                case Opcodes.GOLD_EXCHANGE_BUY:
				    runeGamePanel.SetQuickRunesCostLabel();
				    break;
		}
	}

    void OnDestroy()
    {
        instance = null;
    }
	/// <summary>
	/// The first click creates the bag under this object and takes its exp label and introduce
	/// panel. The exp animation and the opcode handlers rely on these. Later clicks re-show a
	/// hidden bag with the same button states.
	/// </summary>
	void OnRuneBagBtn(GameObject runeBagBtn)
	{
		if (runeHero == null)
		{
			runeHero = (PopViewManager.CreateChildPopPanel("Lobby/RuneBag", transform)).GetComponent<RuneHero>();
			bagRuneExpLabel = runeHero.runesExpLabel;
			bagRuneExpLabel.text = runesExp.ToString();
			runesIntroduce = runeHero.runesIntroduce;

			runeBagBtn.GetComponent<UIButton>().isEnabled = false;
			runeGamePanel.gameObject.SetActive(false);
			runeResolveBtn.GetComponent<UIButton>().isEnabled = true;
		    runeShopBtn.GetComponent<UIButton>().isEnabled = true;

		    if (runeShop != null)
		    {
		        runeShop.SetActive(false);
		    }
		}
		if (!runeHero.gameObject.activeSelf)
		{
			runeHero.gameObject.SetActive(true);
			runeBagBtn.GetComponent<UIButton>().isEnabled = false;
			runeGamePanel.gameObject.SetActive(false);
			runeResolveBtn.GetComponent<UIButton>().isEnabled = true;
            runeShopBtn.GetComponent<UIButton>().isEnabled = true;
            if (runeShop != null)
            {
                runeShop.SetActive(false);
            }
		}
	}

	void OnRuneResolveBtn(GameObject runeResolveBtn)
	{
		// Acts only when the game panel is hidden; the bag is hidden only if it exists.
		if (!runeGamePanel.gameObject.activeSelf)
		{
			if (runeHero != null)
			{
				runeHero.gameObject.SetActive(false);
			}
			runeResolveBtn.GetComponent<UIButton>().isEnabled = false;
			runeGamePanel.gameObject.SetActive(true);
			runeBagBtn.GetComponent<UIButton>().isEnabled = true;

            if (runeShop != null)
            {
                runeShop.SetActive(false);
            }
            runeShopBtn.GetComponent<UIButton>().isEnabled = true;
		}
	}

    void OnRuneShopBtn(GameObject runeShopBtn)
    {
        // The shop is created once, hidden, filled by SetShopItem, and then shown by the block
        // below. Its chip label is stored so RunesChip keeps it current.
        if (null == runeShop)
        {
            runeShop = PopViewManager.CreateChildPopPanel("Lobby/RuneShop", transform);
            shopGrid = runeShop.GetComponentInChildren<UIGrid>().gameObject;
            // The shop prefab must have a UILabel at this child path.
            shopChipLabel = runeShop.transform.FindChild("bgSprite/Sprite/chipNumLabel").GetComponent<UILabel>();
            shopChipLabel.text = RunesChip.ToString();
            runeShop.SetActive(false);
            SetShopItem();
        }

        if (!runeShop.activeSelf)
        {
            runeShopBtn.GetComponent<UIButton>().isEnabled = false;
            runeGamePanel.gameObject.SetActive(false);
            runeResolveBtn.GetComponent<UIButton>().isEnabled = true;
            runeShop.SetActive(true);
            runeBagBtn.GetComponent<UIButton>().isEnabled = true;
            if (runeHero != null)
            {
                runeHero.gameObject.SetActive(false);
            }
        }
    }

	void OnBackBtn(GameObject backBtn)
	{
		PopViewAnimManager.PlayOut(gameObject, PopViewInOutAnim.DownToUp,0.4f, gameObject, "Close");
	}

	void Close()
	{
		// Closing the rune screen opens the guild manager panel.
		PopViewManager.ClosePopPanel(gameObject);
		PopViewManager.CreatePopPanel("Lobby/guildManager");
	}
    #region
    //设置符文商城数据
    public void SetShopItem()
    {
        // Adds one item for each rune whose tOpenLv is above zero. Children are appended without
        // clearing, so this runs once per shop creation.
        mRunesDataList = Singleton<UserDataManager>.Instance.downLoadDataManager.mRunesProDic;
        foreach (var rPro in mRunesDataList.Values)
        {
            if (rPro.tOpenLv>0)
            {
                GameObject go = NGUITools.AddChild(shopGrid,shopPrefab);
                Transform t = go.transform;
                RuneShopItem runeItem = t.GetComponent<RuneShopItem>();
                runeItem.InitItem(rPro);
            }
        }
    }
    #endregion 

	#region 符文经验值增加
	/// <summary>
	/// Each tick adds expOneAdd, clamps a value above runesExp down to it and mirrors it to the bag
	/// label if present. It then waits 0.01 s and restarts itself until the shown value equals
	/// runesExp.
	/// </summary>
	IEnumerator RunesExpAnima(int oldExp)
	{
		oldExp += expOneAdd;
		if (oldExp > runesExp)
		{
			oldExp = runesExp;
		}
		runeGamePanel.runeExpMc.text = oldExp.ToString();
		if (bagRuneExpLabel != null)
		{
			bagRuneExpLabel.text = oldExp.ToString();
		}
		yield return new WaitForSeconds(0.01f);
		if (oldExp != runesExp)
		{
			StartCoroutine(RunesExpAnima(oldExp));
		}		
	}
	#endregion
}
