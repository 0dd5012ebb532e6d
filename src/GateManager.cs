/*
 * Switches the gate panel between its chapter list and the level list of one chapter, with the
 * back button visible (alpha 1) only in the level view. The static Instance refers to this panel
 * only while it is enabled; GateBtn goes through it to reach the level list's sweep popup.
 */
using UnityEngine;

public class GateManager : MonoBehaviour {

	public enum PopType
	{
		Gate,
		Elite
	}
	private PopType popType = PopType.Gate;
	public ChapterListManger chapterListManger;
	public LevelListManager levelListManager;

	public UIWidget backBtn;

	public static GateManager Instance = null;

	void Start () {

		UIEventListener.Get(this.backBtn.gameObject).onClick += this.GoBackChapter;
	}

	void OnEnable()
	{
		Instance = this;
	}

	void OnDisable()
	{
		Instance = null;
	}

	/// <summary>
	/// Inits the gate.
	/// </summary>
	public void InitGate()
	{
		this.popType = PopType.Gate;
		this.chapterListManger.InitChapter ();
		// Resets to the chapter view: back button invisible, pass tip hidden.
		this.backBtn.alpha = 0;
		this.levelListManager.passTipsLabel.gameObject.SetActive (false);
	}

	/// <summary>
	/// Gos the back chapter.
	/// </summary>
	/// <param name="sender">Sender.</param>
	public void GoBackChapter (GameObject sender)
	{
		backBtn.alpha = 0;
		PopViewAnimManager.PlayIn(this.chapterListManger.gameObject,PopViewInOutAnim.LeftToRight,0.5f,null,string.Empty);
		levelListManager.Hide ();
	}

	/// <summary>
	/// 战斗返回回来显示当前章节
	/// </summary>
	public void FightingBack()
	{
		PopViewAnimManager.PlayOut(this.chapterListManger.gameObject,PopViewInOutAnim.RightToLeft,0.1f,null,string.Empty);
		// Reopens the chapter stored by the last entered gate, with a 0.1 s slide against 0.5 s in
		// GoLevel.
		levelListManager.Init (GlobalModule.Instance.currentChpater);
		levelListManager.Show ();
		backBtn.alpha = 1;
	}

	/// <summary>
	/// Goes the level.
	/// </summary>
	/// <param name="chapterId">Chapter identifier.</param>
	public void GoLevel(int chapterId)
	{
		PopViewAnimManager.PlayOut(this.chapterListManger.gameObject,PopViewInOutAnim.RightToLeft,0.5f,null,string.Empty);
		levelListManager.Init (chapterId);
		levelListManager.Show ();
		backBtn.alpha = 1;
	}
	
	void Update()
	{
		
	}

	private void PlayIn()
	{

	}

	private void PlayOut()
	{

	}
}
