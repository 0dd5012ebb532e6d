/*
 * Shows the practice tower ranking held by the player data manager in a grid. It reuses row
 * objects made from the RankShow prefab. Init must be called from elsewhere, because Start only
 * wires the close button.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankOfTowerManager : MonoBehaviour {
	public GameObject closeBtn;
	public GameObject RankShow;
	public UILabel tipsLabel;
	
	public UIGrid grid;
	private List<ListShow> tmpListShow = new List<ListShow>();
	
	public void Init(){
		
		List<PracticeTowerRankData> tListRankData = Singleton<UserDataManager>.Instance.mPracticeDataManager.mPracticeTowerRankDataList;
		
		int i = 0;
		for(  i = 0; i < tListRankData.Count; i++){
			
			// New rows are instantiated only when the ranking has more entries than the pool.
			if( i >= tmpListShow.Count )
			{
				GameObject go = NGUITools.AddChild(grid.gameObject, RankShow);
				tmpListShow.Add(go.GetComponent<ListShow>());
			}
			tmpListShow[i].gameObject.SetActive(true);	
			tmpListShow[i].Init(tListRankData[i]);
			
			// Rank 7 becomes "00007", so sorting the rows by name follows rank order for ranks up
			// to 99999.
			tmpListShow[i].gameObject.name = tListRankData[i].mRankId.ToString("00000");
		}
		// i continues from the ranking count, so only the surplus pooled rows are hidden.
		for( ; i < tmpListShow.Count; i++ ){
			tmpListShow[i].gameObject.SetActive(false);
		}
		
		// The tip shows the configured number of ranked places.
		tipsLabel.text = string.Format(LabelDescManager.GetStr("PracticeTowerRankTips"),Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntBaseProValue(IntBaseProEnum.IntBaseProEnumPracticeTowerRankNum));
	}
	
	void Start () {
		UIEventListener.Get(closeBtn).onClick += Close;
	}
	
	void Close(GameObject go){
		this.gameObject.SetActive(false);
	}
	
   
}
