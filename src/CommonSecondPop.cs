/*
 * Base for second-level popups. Awake plays the centre panel's entry animation and records it as
 * currentShow. The back button closes the whole popup from the centre panel, or returns from a
 * sub-panel to the centre. Subclasses supply OnReceive, which is subscribed to packets while
 * enabled.
 */
using UnityEngine;

public abstract class CommonSecondPop : MonoBehaviour {
	public GameObject backBtn;
	public TweenPosition downTween;

	//英雄坊
	public GameObject centerPanel;

	
	#region property
	protected GameObject currentShow;
	#endregion

	#region abstract functions
	protected abstract void OnReceive(Opcodes protocolID);
	#endregion
	protected virtual void Awake(){
		
		InAnim();
		currentShow = centerPanel;
		UIEventListener.Get(backBtn).onClick += Close;
	}
	protected virtual  void InAnim(){
		if(downTween!= null){
			downTween.PlayForward();
		}
		PopViewAnimManager.PlayIn(centerPanel,PopViewInOutAnim.UpToDown,0.5f);
	}
	protected virtual void Close(GameObject sender){
		//是否是当前面板 ，当前面板
		if(currentShow == centerPanel){
			// Passes this object with the method name Destroy, the method below that closes the
			// pop panel.
			PopViewAnimManager.PlayOut(centerPanel,PopViewInOutAnim.DownToUp,0.5f,gameObject,"Destroy");
			if(downTween!= null){
				downTween.PlayReverse();
			}
			LobbyManager.Instance.ShowMenuScrollView(0.3f);
			AudioManager.Instance.PlayAudio(1005);
		}else{
			//非当前面板
			OtherPlayOutAnim(currentShow);
			ShowMenu();

			AudioManager.Instance.PlayAudio(1015);
		}
		
	}
	
	//非当前面板
	public virtual void OtherPlayOutAnim(GameObject target){
		PopViewAnimManager.PlayOut(target,PopViewInOutAnim.DownToUp,0.5f);
	}
	
	protected virtual void ShowMenu(){
		// IsNeedShow returns false when the centre is already current, so the centre is only
		// replayed when coming back from another panel.
		if(IsNeedShow(centerPanel.gameObject)){
			backBtn.gameObject.SetActive(true);
			PopViewAnimManager.PlayIn(centerPanel,PopViewInOutAnim.UpToDown,0.5f);
		}
	}
	//隐藏按钮
	protected virtual void HideMenu(){
		PopViewAnimManager.PlayOut(centerPanel,PopViewInOutAnim.DownToUp,0.1f);
	}
	
	protected void Destroy(){
		PopViewManager.ClosePopPanel(gameObject);
	}
	/// <summary>
	/// 设置按钮透明度
	/// </summary>
	/// <param name="mButton">M button.</param>
	/// <param name="value">Value.</param>
	protected void SetBtnAlpha(UIButton mButton,float value){
		// Color is a struct, so each of the three state colours is copied, given the new alpha and
		// written back.
		Color mcColor = mButton.defaultColor;
		mcColor.a = value;
		mButton.defaultColor = mcColor;
		
		mcColor = mButton.hover;
		mcColor.a = value;
		mButton.hover = mcColor;
		
		mcColor=mButton.pressed;
		mcColor.a = value;
		mButton.pressed = mcColor;
	}
	
	/// <summary>
	/// 判断是否时当前面板
	/// </summary>
	/// <returns><c>true</c> if this instance is need show the specified target; otherwise, <c>false</c>.</returns>
	/// <param name="target">Target.</param>
	protected bool IsNeedShow(GameObject target){
		//是否是当前状态
		if(currentShow == target){
			//返回
			return false;
		}
		//设置为当前状态
		currentShow = target;
		
		return true;
	}
	
	#region 报文
	protected virtual void OnEnable(){
		PacketManager.OnReceiveEvent+=OnReceive;
	}
	
	protected virtual void OnDisable(){
		PacketManager.OnReceiveEvent-=OnReceive;
	}
	#endregion
	
}
