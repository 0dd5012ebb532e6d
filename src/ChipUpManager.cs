/*
 * Runs a hero star-up screen. The player picks a hero, then spends fragment items from the bag as
 * experience, and the screen shows the star level, progress bar and silver cost before sending the
 * request. Grid rows (ChipUpPrefab) reach this object through the static instance to add and
 * remove fragments and refresh progress, and hero entries call SelectHero. The chosen fragments
 * live in rewardDic, and Experience totals them on every read. When a HERO_UP_STAR_2 reply
 * arrives, the grid, labels and selection are reset and SelectHero runs again for the same hero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
public class ChipUpManager : MonoBehaviour {
	public UISprite heroHead;
	public UISprite heroBack;
	public UISprite chipPic;

	public UILabel heroName;

	public UITexture heroPic;

	public GameObject selectHeroBtn;

	public UIProgressBar bar;
	public UILabel barText;

	public GameObject selectHeroPanel;

	/// <summary>
	/// Static handle that the row prefabs use. Start sets it only if it is empty, and OnDestroy and
	/// Close clear it.
	/// </summary>
	public static ChipUpManager instance;
	public GameObject CloseBtn;

	public HeroData data;

	public UISprite[] star;
	//使用Boolean
	bool isUsed;
	//超出部分
	private int overNum;

	/// <summary>
	/// Set by UpdateProgress when the projected star level reaches 6. While it is set,
	/// AddReward(item, num) refuses to add, and ChipUpPrefab shows a tip.
	/// </summary>
	public bool isFull;
	/// <summary>
	/// Denominator (i) and numerator (j) of the bar from the last UpdateProgress. ChipUpPrefab
	/// reads i - j to cap how many fragments one click adds.
	/// </summary>
	public int i = 0;
	public int j = 0;

	/// <summary>
	/// While true, the next UpdateProgress sets the bar directly instead of animating it.
	/// SelectHero sets it back to true for each newly chosen hero.
	/// </summary>
	private bool isFirst = true;
	/// <summary>
	/// Star level the bar currently shows. The animation coroutines move it one step each time the
	/// bar wraps.
	/// </summary>
	private int barLevel;

	/// <summary>
	/// Selected fragments, keyed by item definition, with the count chosen of each. This is what
	/// Confirm sends and what Experience sums.
	/// </summary>
	private Dictionary<ItemPro, RewardGoodPro> rewardDic = new Dictionary<ItemPro, RewardGoodPro>();

	public GameObject usedBack;
	public UILabel usedLab;

	public  UIGrid grid;
	public GameObject chipPrefab;

	public GameObject confirmBtn;

	public UILabel CostMoney;

	public GameObject ChipNum;
	public GameObject ChipPosition;

	public GameObject tweenpanel;

	void Start () {
		if(instance == null){
			instance =this;
		}

		//显示选择英雄界面
		UIEventListener.Get(selectHeroBtn).onClick += ShowSelectHero;
		UIEventListener.Get(CloseBtn).onClick = Close;

		UIEventListener.Get(confirmBtn).onClick = Confirm;

		InitChip();
		Init();
	}
	void OnDestroy(){
		instance = null;
	}
	#region 参数获取
	//获取物品列表
	private List<RewardGoodPro> GetList{
		get{
			// Copies the values into a new list, so the packet gets a list apart from the live
			// dictionary.
			List<RewardGoodPro> list = new List<RewardGoodPro>(rewardDic.Values);

			return list;
		}
	}


	#endregion
	private void Confirm(GameObject go){

		// With nothing selected, Experience is 0 and no request is made.
		if(Experience==0){
			return;
		}
		//银钱消耗
		if(!GlobalModule.Instance.IsRequestEnough(AttrType.ATTR_SILVER,Experience*Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_HERO_UP_STAR_EXP_COST_SLIVER),()=>{
			Singleton<SendPacket>.Instance.HERO_UP_STAR_2(data.GetId(),this.GetList);
		})){
			return;
		}
		Singleton<SendPacket>.Instance.HERO_UP_STAR_2(data.GetId(),this.GetList);

	}
	//报文接受
	void OnEnable(){
		PacketManager.OnReceiveEvent+=OnReceive;
	}

	void OnDisable(){
		PacketManager.OnReceiveEvent-=OnReceive;
	}
	void OnReceive(Opcodes opCode){
		switch(opCode){
		case Opcodes.HERO_UP_STAR_2:
			//升星成功
			//初始化 经验材料
			InitChip();
			//初始化select
			Init();
			//初始化
			rewardDic.Clear();
			// Runs SelectHero with the stored hero and flag, so stars, bar and grid are rebuilt
			// from the hero's star data.
			SelectHero(data,isUsed);
			break;
		default:
			break;
		}
	}

	//初始化方法
	private void Init(){
		chipPic.gameObject.SetActive(false);
		heroName.text = string.Empty;

		// Stars are hidden with alpha 0 until InitStar makes them visible again.
		foreach(var time in star){
			time.alpha = 0;
		}

		bar.value = 0;
		barText.text  = string.Empty;
		CostMoney.text = string.Empty;
	}
	private void InitChip(){
		//初始化 滚动列表
		this.grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();

		foreach(Transform obj in this.grid.transform){
			Destroy(obj.gameObject);
		}
		List<ItemData> list = new List<ItemData>();
		// Keeps only normal-table items whose type is chip, in the bag's enumeration order.
		foreach(KeyValuePair<int ,ItemData> item in Singleton<UserDataManager>.Instance.mKitBagDataManager.mItemDataList){
			if(item.Value.GetTableType() == TableType.TABLE_TYPE_NORMA_ITEM
				&& item.Value.mItemPro.tType == ItemTypeEnum.ITEM_TYPE_CHIP){
				list.Add(item.Value);
			}
		}
		// With a hero chosen, that hero's own fragment is placed first and the item with tId 1999
		// second, then the rest follow. Find returns null when there is no match, and Remove(null)
		// then changes nothing.
		if(data!=null){
			ItemData itemData = list.Find((ItemData a)=>{
				return a.mItemPro.mHeroNamePro.tId == data.heroPro.mHeroNamePro.tId;
			});

			list.Remove(itemData);

			if(itemData != null){
				GameObject go = NGUITools.AddChild(grid.gameObject,chipPrefab);

				ChipUpPrefab pre = go.GetComponent<ChipUpPrefab>();
				pre.Init(itemData);
			}

			ItemData newList = list.Find((ItemData a)=>{
				return a.mItemPro.tId == 1999;
			});

			list.Remove(newList);

			if(newList != null){
				GameObject go = NGUITools.AddChild(grid.gameObject,chipPrefab);

				ChipUpPrefab pre = go.GetComponent<ChipUpPrefab>();
				pre.Init (newList);
			}
		}


		foreach(ItemData item in list){
			GameObject go = NGUITools.AddChild(grid.gameObject,chipPrefab);

			ChipUpPrefab pre = go.GetComponent<ChipUpPrefab>();
			pre.Init(item);
		}
		// Asks the grid to lay out the new children again.
		grid.repositionNow = true;
	}
	private void Close(GameObject go){
		instance = null;
		PopViewManager.ClosePopPanel(gameObject);
	}
	private void ShowSelectHero(GameObject go){
		if(selectHeroPanel!=null){
			selectHeroPanel.SetActive(true);
			//初始化
			selectHeroPanel.GetComponent<ChipSelectHero>().Init();
			return;
		}
		// The select panel is loaded from Resources on the first click only. Later clicks
		// reactivate it and call its Init.
		GameObject go2 = Resources.Load("PopView/Lobby/ChipSelectpanel", typeof(GameObject)) as GameObject;
		selectHeroPanel = NGUITools.AddChild(gameObject,go2);
	}
	//选择英雄
	public void SelectHero(HeroData data,bool isUsed){
		this.data = data;
		this.isUsed = isUsed;

		//英雄头像
		KitBagAtlasManager.Instance.SetSprite(heroHead,data.GetImg());
		heroBack.spriteName = data.heroPro.tColorTypeImg;
		chipPic.gameObject.SetActive(true);
		//材料背景图片
		KitBagAtlasManager.Instance.SetSprite(chipPic,data.heroPro.mHeroNamePro.mChipPro.GetImg());

		heroName.text = data.GetName();
		// The image name is trimmed before it is used as a Resources path under HeroTex.
		Texture tex = Resources.Load("HeroTex/" + data.heroPro.tImgName.Trim()) as Texture;
		heroPic.mainTexture = tex;

		//是否使用 原装碎片
		usedBack.SetActive(true);
		if(isUsed){
			usedLab.text = "[00FF00]"+LabelDescManager.GetStr("ChipUpManager_SelectHero_usedLab");
		}else{
			usedLab.text = "[FF0000]"+LabelDescManager.GetStr("ChipUpManager_SelectHero_usedLab1");
		}


		// Uses 0 when the hero has no star record.
		int OfficerStarProId = data.mOfficerStarPro!=null?data.mOfficerStarPro.tId:0;
		// The selection is cleared and isFirst set before UpdateProgress, so the bar jumps to the
		// hero's real state. The InitStar call after it then repaints the stars to the current
		// level, replacing the projected level UpdateProgress drew.
		rewardDic.Clear();
		isFirst = true;
		UpdateProgress();
		InitStar(OfficerStarProId);

		// Rebuilding the grid after data is set puts this hero's fragment first, and new rows
		// start with a count of 0, which matches the cleared selection.
		InitChip();
	}

	//初始化星星
	void InitStar(int num){
		foreach(UISprite sp in star){
			sp.alpha = 1;
			sp.color = Color.black;
		}
		for(int i=0;i<num;i++){
			star[i].color = Color.white;
		}
	}

	#region 武将分解模块
	//往碎片材料列表中添加碎片
	public void AddReward(ItemData itemData){
		// Adds a single piece with no isFull check. A new entry starts with a count of 1.
		if(rewardDic.ContainsKey(itemData.mItemPro)){
			rewardDic[itemData.mItemPro].mRewardNum++;
		}else{
			rewardDic.Add(itemData.mItemPro,new RewardGoodPro(1,(ICard)itemData));
		}

		CreateShow(itemData);
	}
	//往碎片材料列表中添碎片
	public bool AddReward(ItemData itemData,int num){
		//如果将要升到六星，返回false；
		if(isFull){
			GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("ChipUpManager_AddReward_ShowTextTips"));
			return false;
		}

		// Merges into an existing entry for the same item definition, otherwise creates one with
		// num pieces.
		if(rewardDic.ContainsKey(itemData.mItemPro)){
			rewardDic[itemData.mItemPro].mRewardNum+=num;
		}else{
			rewardDic.Add(itemData.mItemPro,new RewardGoodPro(num,(ICard)itemData));
		}

		CreateShow(itemData,num);
		return true;
	}

	//从碎片材料列表中删除碎片
	public void RemoveReward(ItemData itemData){
		// Takes off one piece. The entry is dropped when its count would reach 0, and unknown
		// items are ignored.
		if(rewardDic.ContainsKey(itemData.mItemPro)){
			if(rewardDic[itemData.mItemPro].mRewardNum==1){
				rewardDic.Remove(itemData.mItemPro);
			}else{
				rewardDic[itemData.mItemPro].mRewardNum--;
			}
		}
	}

	/// <summary>
	/// A fragment of the chosen hero yields tStarEatSelfExp per piece, and any other fragment
	/// yields tStarEatOtherExp. For example, 3 own pieces at 10 plus 2 others at 4 give 38. A hero
	/// must be selected before this is read.
	/// </summary>
	public int Experience{
		get{
			int exp = 0;

			foreach(var time in rewardDic){
				if((time.Value.mCard as ItemData).mItemPro.mHeroNamePro.tId == data.heroPro.mHeroNamePro.tId){
					exp +=  (time.Value.mCard as ItemData).mItemPro.mHeroNamePro.tStarEatSelfExp * time.Value.mRewardNum;
				}else{
					exp +=  (time.Value.mCard as ItemData).mItemPro.mHeroNamePro.tStarEatOtherExp * time.Value.mRewardNum;
				}
			}

			return exp;
		}
	}

	public void UpdateProgress(){
		isFull = false;
		//更新进度条

		int starlv = OfficerStarPro.ReturnLv(data.tStarExp + OfficerStarPro.GetAllExperience(data.mOfficerStarPro!=null?data.mOfficerStarPro.tId:0)+ Experience);


		// The projected level comes from the hero's stored star experience, plus the cumulative
		// experience of its current star, plus the pending Experience.
		InitStar(starlv);	

		i =0;
		j = 0;
		// At level 0, the target is the threshold of entry 1 and the numerator is the whole total.
		if(starlv<=0){
			i =  Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList[1].tUplvNeedExp;
			j = data.tStarExp + OfficerStarPro.GetAllExperience(data.mOfficerStarPro!=null?data.mOfficerStarPro.tId:0)+Experience;
		}else{
			// At level 6 the bar is shown as 1/1 and isFull is set.
			if(starlv == 6){
				i =j = 1;
				isFull = true;
			}else{
				// Otherwise the target is the next level's requirement, and the numerator is the
				// total minus the cumulative experience of the reached level. For example, a total
				// of 150 with 100 cumulative at level 2 and 80 needed for level 3 gives 50/80.
				i = Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList[starlv+1].tUplvNeedExp;
				j =data.tStarExp + OfficerStarPro.GetAllExperience(data.mOfficerStarPro!=null?data.mOfficerStarPro.tId:0)+Experience - OfficerStarPro.GetAllExperience(starlv);
			}
		}

		if(isFirst){

			bar.value = (float)j/i;
			isFirst = false;
			barLevel = starlv;
		}else{
			FreshProgress((float)j/i,starlv);
		}
		// The text shows j/i. The cost label below uses the same rate as Confirm.
		barText.text = j.ToString()+"/"+i.ToString();

		//金钱消耗                                                                          
		CostMoney.text =((Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_HERO_UP_STAR_EXP_COST_SLIVER))*Experience).ToString();
	}
	#endregion
	/// <summary>
	/// Stops any running bar animation first, then animates up or down. It compares levels first
	/// and, when they are equal, the current fill. Increases play sound 1026.
	/// </summary>
	private void FreshProgress(float value,int level){
		StopAllCoroutines();
		if(barLevel<level){
			StartCoroutine(AddProgress(value,level));
			AudioManager.Instance.PlayAudio(1026);
		}else if(barLevel > level){
			StartCoroutine(MinProgress(value,level));
		}else{
			if(bar.value<value){
				StartCoroutine(AddProgress(value,level));
				AudioManager.Instance.PlayAudio(1026);
			}else{
				StartCoroutine(MinProgress(value,level));
			}
		}
	}

	/// <summary>
	/// Fills 0.02 every 0.02 seconds. Crossing 1 wraps the bar to 0 and raises barLevel. On the
	/// target level it stops at value. Each step starts a new coroutine, which StopAllCoroutines
	/// also ends.
	/// </summary>
	private IEnumerator AddProgress(float value,int level){

		if(barLevel == 6)
			yield break;

		if(barLevel < level){

			bar.value += 0.02f;
			if(bar.value>=1f){
				bar.value= 0;
				barLevel++;
			}
			yield return new WaitForSeconds(0.02f);
			StartCoroutine(AddProgress(value,level));
		}else if(barLevel == level){
			if(bar.value<value){
				bar.value+=0.02f;
				if(bar.value >= value){
					bar.value = value;
				}
				yield return new WaitForSeconds(0.02f);
				StartCoroutine(AddProgress(value,level));
			}
		}
	}

	private IEnumerator MinProgress(float value, int level){

		// Drains 0.05 per step. Reaching 0 wraps the bar to 1 and lowers barLevel until it equals
		// level.
		if(barLevel>level){

			bar.value -= 0.05f;
			if(bar.value<=0f){
				bar.value = 1;
				barLevel --;
			}
			yield return new WaitForSeconds(0.02f);
			StartCoroutine(MinProgress(value,level));
		}else if(barLevel==level){
			// A bar at exactly 0 on the target level ends the animation.
			if(bar.value==0) yield break;

			if(bar.value > value){
				bar.value -= 0.05f;
				if(bar.value<=value){
					bar.value = value;
				}
				yield return new WaitForSeconds(0.02f);
				StartCoroutine(MinProgress(value,level));
			}
		}
	}

	//创造奖励显示
	void CreateShow(ItemData itemData){ //碎片材料
		// Spawns a floating label under ChipPosition with one piece's experience: green for the
		// hero's own fragment, blue for any other.
		GameObject ob = NGUITools.AddChild(ChipPosition,ChipNum);
		UILabel label = ob.GetComponent<UILabel>();
		if(itemData.mItemPro.mHeroNamePro.tId == data.heroPro.mHeroNamePro.tId){
			label.text = string.Format(LabelDescManager.GetStr("ChipUpManager_CreateShow_label0"),itemData.mItemPro.mHeroNamePro.tStarEatSelfExp);
			label.color = Color.green;
		}else{
			label.text = string.Format(LabelDescManager.GetStr("ChipUpManager_CreateShow_label0"),itemData.mItemPro.mHeroNamePro.tStarEatOtherExp);
			label.color = Color.blue ;
		}
	}

	void CreateShow(ItemData itemData,int num){ //碎片材料
		// Same as above, but under tweenpanel and with the experience multiplied by num.
		GameObject ob = NGUITools.AddChild(tweenpanel,ChipNum);
		UILabel label = ob.GetComponent<UILabel>();
		if(itemData.mItemPro.mHeroNamePro.tId == data.heroPro.mHeroNamePro.tId){
			label.text = string.Format(LabelDescManager.GetStr("ChipUpManager_CreateShow_label0"),itemData.mItemPro.mHeroNamePro.tStarEatSelfExp*num);
			label.color = Color.green;
		}else{
			label.text = string.Format(LabelDescManager.GetStr("ChipUpManager_CreateShow_label0"),itemData.mItemPro.mHeroNamePro.tStarEatOtherExp*num);
			label.color = Color.blue ;
		}
	}

	//点击添加
	public void InitTween(GameObject go){
		//生成Tween
		GameObject gos = Instantiate(go) as GameObject;

		// The flying copy loses its collider so it can't take clicks. It moves to tweenpanel while
		// shrinking to zero over 0.7 seconds and is destroyed after 1 second.
		Destroy(gos.GetComponent<BoxCollider>());

		gos.transform.parent = tweenpanel.transform;
		gos.transform.position = go.transform.position;
		gos.transform.localScale = new Vector3(1,1,1);

		iTween.MoveTo(gos,tweenpanel.transform.position ,0.7f);

		TweenScale ts = gos.AddComponent<TweenScale>();
		ts.from =new Vector3(1,1,1);
		ts.to = Vector3.zero;
		ts.duration = 0.7f;

		Destroy(gos,1f);
	}
}
