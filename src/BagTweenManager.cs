/*
 * Coordinates four slide-out lists, hero detail, package, skill list and friend chip, that share
 * one Right panel. Each button activates its list and toggles that list's tween; if the tween now
 * plays forward, the other three are sent back, so opening one list closes the rest. The Right
 * panel plays forward on every click and reverses only when all four tweens point Reverse. The
 * callbacks deactivate a list once its tween points Reverse, and ResetToBegin snaps every tween to
 * its start.
 */
using UnityEngine;

public class BagTweenManager : MonoBehaviour
{
    public GameObject Right;
    public GameObject HeroDetailList;
    public GameObject Package;
    public GameObject SKillList;
    private TweenPosition skillListTween;
    private TweenPosition heroDetailListTween;
    private TweenPosition packageTween;
    private TweenPosition rightTween;
    //按钮
    public GameObject DetailBtn;
    public GameObject BagBtn;
    public GameObject SkillBtn;

    public GameObject FriendChip;//好友阵法碎片
    private TweenPosition friendChipTween;
	public GameObject friendChipBtn;//按钮
	// Use this for initialization
	void Start()
    {
        // DetailClick replaces any earlier handler with =, while the other three buttons add
        // theirs with +=.
        UIEventListener.Get(DetailBtn).onClick = DetailClick;
        UIEventListener.Get(BagBtn).onClick += BagClick;
        UIEventListener.Get(SkillBtn).onClick += SkillClick;
		UIEventListener.Get(friendChipBtn).onClick +=FriendChipShow;
    }
    /// <summary>
    /// 显示好友碎片
    /// </summary>
    /// <param name="go"></param>
    void FriendChipShow(GameObject go){
        GetCompondent();
        MoveRightForward();
        // Activates the list before toggling, so the tween plays on a visible object.
        if (!FriendChip.activeSelf)
        {
            FriendChip.SetActive(true);
        }
        // Toggle flips the tween's direction and plays it; Forward afterwards means this click
        // opened the list.
        friendChipTween.Toggle();
        if (friendChipTween.direction == AnimationOrTween.Direction.Forward)
        {
            heroDetailListTween.PlayReverse();
            skillListTween.PlayReverse();
            packageTween.PlayReverse();
        }
        // If this click closed the last open list, every tween points Reverse and Right slides
        // back. For example, opening and then reclosing the package leaves all four tweens
        // Reverse.
        MoveRightReverse();
    }
    /// <summary>
    /// 技能按钮
    /// </summary>
    /// <param name="go"></param>
    void SkillClick(GameObject go)
    {
        GetCompondent();
        MoveRightForward();
        if (!SKillList.activeSelf)
        {
            SKillList.SetActive(true);
        }
        skillListTween.Toggle();

        if (skillListTween.direction == AnimationOrTween.Direction.Forward)
        {
            heroDetailListTween.PlayReverse();
			friendChipTween.PlayReverse();
			packageTween.PlayReverse();
        }

        MoveRightReverse();
    }


    /// <summary>
    /// Fetches each TweenPosition only while its cached field is null, so a component that is found
    /// is looked up once. Every entry point calls this first.
    /// </summary>
    void GetCompondent()
    {
        if (skillListTween == null)
        {
            skillListTween = SKillList.GetComponent<TweenPosition>();
        }
        if (heroDetailListTween == null)
        {
            heroDetailListTween = HeroDetailList.GetComponent<TweenPosition>();
        }
        if (packageTween == null)
        {
            packageTween = Package.GetComponent<TweenPosition>();
        }
        if (rightTween == null)
        {
            rightTween = Right.GetComponent<TweenPosition>();
        }
		if (friendChipTween == null) {
			friendChipTween=FriendChip.GetComponent<TweenPosition>();
				}
    }
    /// <summary>
    /// 收回技能列表回调
    /// </summary>
    public void SkillCallBack()
    {
        GetCompondent();
        // Hides the list only when its tween points Reverse, so a tween that ends while opening
        // leaves the list shown.
        if (SKillList.activeSelf && skillListTween.direction == AnimationOrTween.Direction.Reverse)
        {
            SKillList.SetActive(false);
        }
    }
    /// <summary>
    /// 收回包裹回调
    /// </summary>
    public void PackageCallBack()
    {
        GetCompondent();
        if (Package.activeSelf && packageTween.direction == AnimationOrTween.Direction.Reverse)
        {
            Package.SetActive(false);
        }
    }
    /// <summary>
    /// 收回武将详情回调
    /// </summary>
    public void HeroDetailListCallBack()
    {
        GetCompondent();
        if (HeroDetailList.activeSelf && heroDetailListTween.direction == AnimationOrTween.Direction.Reverse)
        {
            HeroDetailList.SetActive(false);
        }
    }
    /// <summary>
    /// 收回好友阵法回调函数
    /// </summary>
    public void FriendChipListCallBack()
    {
        GetCompondent();
        if (FriendChip.activeSelf && friendChipTween.direction == AnimationOrTween.Direction.Reverse)
        {
            FriendChip.SetActive(false);
        }
    }
    /// <summary>
    /// 重置
    /// </summary>
    public void ResetToBegin()
    {
        GetCompondent();
        // Moves each object to its tween's from position and resets the tween. Right stays active,
        // while the four lists are deactivated.
        rightTween.transform.localPosition = rightTween.from;
        rightTween.ResetToBeginning();

        Package.transform.localPosition = packageTween.from;
        packageTween.ResetToBeginning();
        packageTween.gameObject.SetActive(false);

        heroDetailListTween.transform.localPosition = heroDetailListTween.from;
        heroDetailListTween.ResetToBeginning();
        heroDetailListTween.gameObject.SetActive(false);

        skillListTween.transform.localPosition = skillListTween.from;
        skillListTween.ResetToBeginning();
        skillListTween.gameObject.SetActive(false);

        friendChipTween.transform.localPosition = friendChipTween.from;
        friendChipTween.ResetToBeginning();
        friendChipTween.gameObject.SetActive(false);
    }
    /// <summary>
    /// 右侧移动到前面
    /// </summary>
    void MoveRightForward()
    {
        GetCompondent();
        rightTween.PlayForward();
    }
    void MoveRightReverse()
    {
        GetCompondent();
        // Right reverses only when all four lists point Reverse; one open list keeps it out.
        if (
            packageTween.direction == AnimationOrTween.Direction.Reverse &&
            heroDetailListTween.direction == AnimationOrTween.Direction.Reverse &&
            skillListTween.direction == AnimationOrTween.Direction.Reverse &&
            friendChipTween.direction == AnimationOrTween.Direction.Reverse)
        {
            rightTween.PlayReverse();
        }
    }
    /// <summary>
    /// When true, the next BagClick is ignored and the flag is cleared; nothing in this class sets
    /// it to true.
    /// </summary>
    public bool bagJudge;
    public void BagClick(GameObject go)
    {
        GetCompondent();
        if (bagJudge) {
            bagJudge = false;
        } else {
            MoveRightForward();
            if (!Package.activeSelf) {
                Package.SetActive (true);
            }
            packageTween.Toggle ();
            if (packageTween.direction == AnimationOrTween.Direction.Forward) {
                heroDetailListTween.PlayReverse ();
                skillListTween.PlayReverse ();
                friendChipTween.PlayReverse();
            }
            MoveRightReverse ();
        }
    }


    /// <summary>
    /// Follows the same open-one, close-others pattern as the other buttons, using the hero detail
    /// list.
    /// </summary>
    public void DetailClick(GameObject go)
    {
        GetCompondent();
        MoveRightForward();
        if (!HeroDetailList.activeSelf)
        {
            HeroDetailList.SetActive(true);
        }
        heroDetailListTween.Toggle();

        if (heroDetailListTween.direction == AnimationOrTween.Direction.Forward)
        {
            packageTween.PlayReverse();
            skillListTween.PlayReverse();
			friendChipTween.PlayReverse();
        }

        MoveRightReverse();
    }
}
