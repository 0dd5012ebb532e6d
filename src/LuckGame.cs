/*
 * Runs the lucky-box spin. ClickStartBtn checks that a key is available and sends an open request.
 * When the server's ITEM_BOX_OPEN reply arrives, StartGame computes how many steps to take, and a
 * chain of NextPoint coroutines moves the box highlight one sprite per step. Each step's delay
 * first shrinks and later grows, and the spin stops on the slot derived from the server's index.
 * Reward labels and the key count refresh through Change on open, after each spin and after a
 * SHOP_BUY reply.
 */
using UnityEngine;
using System.Collections;

public class LuckGame : MonoBehaviour {
    public UISprite chestTexture;
    public UILabel chestName;
    public GameObject startBtn;
    public UISprite[] spriteList;
    public UITexture box;
    public Transform root;

	/// <summary>
	/// Number of slots, taken from spriteList.Length in Init.
	/// </summary>
	int count;
	public int endPoint;
    public float totalTime = 5;
    private float startSpeed;
    private float maxSpeed;

    private float accTime;
    private int accCount;

    private float descTime;
    private int descCount;

    private float currentSpeed;

    /// <summary>
    /// Number of laps around the slots; Init resets it to 5.
    /// </summary>
    public int r = 5;
    private int stayCount;

    /// <summary>
    /// Per-step changes to the delay during acceleration (a) and deceleration (b); Init and
    /// StartGame derive them.
    /// </summary>
    private float a;
    private float b;

    /// <summary>
    /// Step count at which the spin stops, set by StartGame.
    /// </summary>
    private int totalCount;
    /// <summary>
    /// Keeps increasing during a spin and is reduced modulo count when the spin ends, so between
    /// spins it is a valid slot index.
    /// </summary>
    int currentPos;

    float maxV;

    /// <summary>
    /// Blocks a second open request until the current spin has finished.
    /// </summary>
    bool isStart = false;

    ItemBoxShowData mItemBoxShowData;

    GameObject mOutBox;

    /// <summary>
    /// Slot where the last spin stopped; the acceleration window is measured from it.
    /// </summary>
    int lastEndPos = 0;

    public GameObject mCloseBtn;

    public GameObject AddBtn;
    public UILabel hasGetItemLab;
    public UILabel ruleLab;
    public UILabel keyNumLab;
    ICard card;
	// Use this for initialization
	void Start () 
    {
        UIEventListener.Get(startBtn).onClick = ClickStartBtn;
        UIEventListener.Get(AddBtn).onClick   = BuyKey;
        UIEventListener.Get(mCloseBtn).onClick= Close;
	}

    /// <summary>
    /// Speeds here are delays in seconds between steps, so smaller means faster.
    /// </summary>
    private void Init()
    {
        totalTime = 1f;
        startSpeed = 0.1f;
        maxSpeed = 0.01f;
        accTime = 0.5f;
        descTime = 2f;
        accCount = 10;
        descCount = 20;
		//初始化n个砖石点
		count = spriteList.Length;

        //转动次数
        r = 5;
        // The value of a makes the accCount accelerating delays sum to accTime. 2*(0.5-1)/90 is
        // about -0.0111, and 10*0.1 + 45*a = 0.5.
        a = 2 * (accTime - startSpeed * accCount) / (accCount * (accCount-1));
    }
    /// <summary>
    /// The packet subscription follows the object's enabled state, so only a visible spin view
    /// reacts to replies.
    /// </summary>
    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    /// <summary>
    /// ITEM_BOX_OPEN carries the winning index and starts the spin; SHOP_BUY refreshes the labels,
    /// for example after buying a key through BuyKey.
    /// </summary>
    void OnReceive(Opcodes opCode)
    {
        switch (opCode) {
        case Opcodes.ITEM_BOX_OPEN:
            int endIndex = Singleton<UserDataManager>.Instance.mItemBoxDataManager.mItemBoxOpenMsg.mBoxIndex;
            StartGame(endIndex);
            break;

        case Opcodes.SHOP_BUY:
            Change();
            break;
        }
    }

    /// <summary>
    /// Fills at most spriteList.Length slots; any extra rewards are skipped by the continue.
    /// </summary>
    public void Init(ItemBoxShowData itemBoxShowData, GameObject outBox) 
    {
        mItemBoxShowData = itemBoxShowData;
        card = itemBoxShowData.mItemBoxPro.mNeedKitPro;
        chestTexture.spriteName = mItemBoxShowData.mItemBoxPro.tImg.Trim();
        chestName.text = mItemBoxShowData.mItemBoxPro.tName;
        this.gameObject.SetActive(true);
        mOutBox = outBox;
        ruleLab.text = mItemBoxShowData.GetRule();

        int i =0;

        foreach (ItemBoxRewardPro value in mItemBoxShowData.mItemBoxPro.mItemBoxRewardPro)
        {
            if (i >= spriteList.Length)
            {
                continue;
            }
            spriteList[i++].GetComponent<LuckGoodsSprote>().Init(value.mRewardGoodPro);
        }


        startBtn.GetComponent<UIButton>().isEnabled = true;
        Init();
        // Keeps the starting slot in range in case count differs from the previous session.
        currentPos = currentPos % count;
        isStart = false;

        lastEndPos = currentPos;

        Change();

    }

    /// <summary>
    /// 改变数据
    /// </summary>
    public void Change() 
    {
        hasGetItemLab.text = mItemBoxShowData.GetHasGetItemStr();

        keyNumLab.text = mItemBoxShowData.GetRemainKeyStr();
    }

    public void Close(GameObject sender) 
    {
        this.gameObject.SetActive(false);
        mOutBox.SetActive(true);
    }

	/// <summary>
	/// 定时器
	/// </summary>
	IEnumerator NextPoint(float time) {
		// Each call waits the current delay, advances one slot and schedules the next call, so one
		// chain of coroutines drives the whole spin.
		yield return new WaitForSeconds(time);
        //前进一个点
		currentPos ++;

        box.transform.localPosition = spriteList[currentPos % count].transform.localPosition;

		// Stopping resets the state so another spin can start from where this one ended.
		if (currentPos >= totalCount -1) {
			startBtn.GetComponent<UIButton>().isEnabled = true;
			currentPos = currentPos % count;
            Change();
            isStart = false;
            lastEndPos = currentPos;
		} else {
            // The first steps after lastEndPos add a, shortening the delay. The last descCount
            // steps add b, lengthening it. The steps in between keep a constant delay.
            if (currentPos < accCount + lastEndPos)
            {
                currentSpeed += a;
            }
            else if (currentPos > totalCount - descCount)
            {
                currentSpeed += b;
            }

            // Starting from 0.1, nine additions of a bring the delay to about zero, and float
            // rounding can push it below zero; a negative delay is replaced with maxSpeed.
            if (currentSpeed < 0)
            {
                currentSpeed = maxSpeed;
            }

            StartCoroutine(NextPoint(currentSpeed));
		} 
	}
	
	/// <summary>
	/// 主函数 actor
	/// </summary>
	void StartGame(int endIndex) {
        //设置玩家和金币最后停留的位置
        int pos = endIndex;
        // Example: r 5, count 8 and endIndex 3 give 35. The chain stops once currentPos reaches
        // 34, leaving the box on sprite 34 % 8 = 2 whatever the start slot was; only the lap
        // length depends on the start.
        totalCount = (r-1) * count + pos;

        float totalA = startSpeed + (accCount - 1) * a;

        

        // The value of b makes the descCount decelerating delays sum to descTime. 2*(2-0.2)/380 is
        // about 0.00947, and 20*0.01 + 190*b = 2.
        b = 2 * (descTime - maxSpeed * descCount) / (descCount * (descCount-1));
        // Places the box on the current slot before the first step.
        box.transform.localPosition = spriteList[currentPos].transform.localPosition;
        float time = startSpeed;
        currentSpeed = startSpeed;  //设置当前速度
		StartCoroutine(NextPoint(time));
		startBtn.GetComponent<UIButton>().isEnabled = true;
	}

	public void ClickStartBtn(GameObject sender)
	{
        // The callback passed to IsRequestEnough calls this method again; the open request is sent
        // only when no spin is pending and the key check passes.
        if (isStart == false && GlobalModule.Instance.IsRequestEnough(mItemBoxShowData.mItemBoxPro.mNeedKitPro, 1, () =>
            {
                this.ClickStartBtn(this.gameObject);
            }))
        {
            isStart = true;
            Singleton<SendPacket>.Instance.ITEM_BOX_OPEN(mItemBoxShowData.mItemBoxPro.tId);
        }
	}

    void BuyKey(GameObject sender) 
    {
        // Looks for the quick-buy entry whose goods id matches the key card this box needs.
        QuickBuyPro quickBuyPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mQuickBuyProList.Find((o) =>
        {
            return o.tGoodsId == card.GetId();
        });
        // The purchase goes through the ordinary shop Init of BuyManager; the SHOP_BUY reply then
        // refreshes the key count through Change.
        if (quickBuyPro != null && quickBuyPro.mShopPro != null)
        {
            ShopShowData shopShowData = Singleton<UserDataManager>.Instance.mShopDataManager.CreateShopShowData(quickBuyPro.mShopPro);
            if (shopShowData != null)
            {
                BuyManager BuyManager = PopViewManager.CreatePopPanel("Lobby/BuyEnsurePanel").GetComponent<BuyManager>();
                BuyManager.Init(shopShowData);
            }
        }
    }
}
