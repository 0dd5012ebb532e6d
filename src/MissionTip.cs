/*
 * Reward confirmation popup. MissionManager or RechargeManager fills its grid, and Init resizes
 * the background one frame later. The confirm button hides the popup, sends a claim request for
 * each non-null data field of the linked manager's changeBtn, then destroys the grid's cells so
 * the next fill starts empty.
 */
using UnityEngine;
using System.Collections;

public class MissionTip : MonoBehaviour {
	public GameObject[] gblist;
	public GameObject prefab;
	public UIGrid grid;
	public GameObject confirmBtn;
	public MissionManager manager;
	public RechargeManager manager2;

	public UISprite Back;

	public UILabel  title;
	// Use this for initialization
	public void Init ()
	{
		grid.repositionNow=true;
		StartCoroutine(Sort());
	}

	/// <summary>
	/// Waits one frame so the grid's reposition and the new widgets are laid out before they are
	/// measured.
	/// </summary>
	IEnumerator Sort()
	{
		yield return null;
   		 Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(grid.transform);
      // Height is top border plus content height plus bottom border. Borders of 20 and content of
      // 300 give 340; content of 500 gives 540, which is capped at 459.
      Back.height = Mathf.RoundToInt(Back.border.y + bounds.size.y + Back.border.w);
        //如果高度够大，将动态缩小，防止底图太大
        if (Back.height>459)
        {
            Back.height=459;
        }
	}

	void Start ()
	{
			UIEventListener.Get (confirmBtn).onClick = Click;
	}

	/// <summary>
	/// Each non-null field sends its own request, so a row with several fields set sends several
	/// requests; manager and manager2 are checked independently.
	/// </summary>
	void Click(GameObject go){
			gameObject.SetActive(false);

			if(manager!=null)
			{
				if(manager.changeBtn.data!=null)
				{
					Singleton<SendPacket>.Instance.TASK_MAIN_GET_REWARD(manager.changeBtn.data.tType);
				}
				if(manager.changeBtn.data2!=null)
				{
					manager.changeBtn.data2.SendGetRewardPack();
				}
				if(manager.changeBtn.data3!=null)
				{
					Singleton<SendPacket>.Instance.LEAGUE_TASK_GET_REWARD(manager.changeBtn.data3);
				}
				if(manager.changeBtn.data4!=null)
				{
					Singleton<SendPacket>.Instance.TASK_ACTIVITY_GET_REWARD(manager.changeBtn.data4.mTaskActivityPro.tId);
				}
				if(manager.changeBtn.onlineRewardData!=null)
				{
					Singleton<SendPacket>.Instance.ONLINE_REWARD_GET(manager.changeBtn.onlineRewardData.tOnlineRewardProId);
				}
				if(manager.changeBtn.newRewardPro!=null)
				{
					Singleton<SendPacket>.Instance.NEW_REWARD_GET();
				}
			}

			if(manager2!=null)
			{
				if(manager2.changeBtn.payOneReward!=null)
				{
					Singleton<SendPacket>.Instance.PAY_ONE_REWARD_GET(manager2.changeBtn.payOneReward.payOneRewardProId);
				}
				if(manager2.changeBtn.paySumRewardData!=null)
				{
					Singleton<SendPacket>.Instance.PAY_SUM_GET_REWARD(manager2.changeBtn.paySumRewardData.tPaySumRewardProId);
				}
			}
			
		Clean ();
		}

	private void Clean()
	{
			// Destroys every reward cell under the grid; Unity carries out Destroy at the end of
			// the frame.
			foreach(Transform item in grid.transform)
			{
			     Destroy(item.gameObject);
			}
	}
}
