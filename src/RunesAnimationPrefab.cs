/*
 * Animates one orb of a rune draw. ShowGreen shows the sprite of this base rune's count-1 entry,
 * keeps the entry for the shared count for Combina and IsResolve, and plays a burst animation
 * whose end starts a 0.5-second shrink through BoomOver. The first call to ScaleAnimaOver waits
 * half a second and lets RunesAnima group the orbs; the next call clears isPlaying and reports to
 * StopAnima. Pickup then flies the orb to the bag or to the refine spot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RunesAnimationPrefab : MonoBehaviour
{
    public UISprite bgSprite;
    public UISpriteAnimation usAnima;
    public TweenScale tScale;
    private TweenScale mScale;
    public UISprite animaSprite;
    public TweenPosition tPosition;
    public RunesAnima runesAnima;
    public UILabel runesNameLabel;

    private Vector3 starScale = new Vector3(1, 1, 1);

    private Vector3 startPos;

    private RunesPro runes;
    private RunesBasePro baseRunes;

    public bool isPlaying = false;

    private bool iBoomScale = true;//当前是光球放大还是减小

    //重置函数初始化
    public void Reset()
    {
        // Returns the orb to its hidden start state, and also hides RunesAnima's shared background
        // click area.
        gameObject.SetActive(false);
        usAnima.gameObject.SetActive(false);
        bgSprite.spriteName = string.Empty;
        runesNameLabel.text = string.Empty;
        animaSprite.transform.localScale = starScale;
        transform.localScale = new Vector3(1, 1, 1);
        transform.localPosition = startPos;
        runesAnima.bgClip.SetActive(false);
        tScale.enabled = false;
        tPosition.enabled = false;
        mScale.enabled = false;
        iBoomScale = true;
    }
    // Use this for initialization
	void Start ()
	{
	    startPos = transform.localPosition;
        // mScale is the TweenScale on this object; Pickup uses it, and it must be fetched before
        // the Reset below.
        mScale = transform.GetComponent<TweenScale>();

        usAnima.playEndDelegate += BoomOver;

        Reset();
    }

    //光球放大缩小的动画
    public void ScaleAnimation()
    {
        tScale.from = starScale;
        tScale.to = Vector3.zero;
        // The first shrink takes 0.5 seconds and the second takes 1 second; iBoomScale tells them
        // apart.
        float duration = iBoomScale ? 0.5f : 1f;
        tScale.duration = duration;
        tScale.enabled = true;
        tScale.ResetToBeginning();
        tScale.PlayForward();
    }
    //动画完成后的处理
    public void ScaleAnimaOver()
    {
        if (iBoomScale)
        {
            iBoomScale = false;
            // Marks the next shrink as the second one and, half a second later, lets RunesAnima
            // group the orbs.
            StartCoroutine(Timer(0.5f));
        }
        else
        {
            isPlaying = false;
            runesAnima.StopAnima();
        }
    }

    //光球的位置动画
    public void PositionAnimation(Vector3 pos)
    {
        tPosition.from = transform.localPosition;
        tPosition.duration = 0.5f;
        tPosition.to = pos;
        tPosition.enabled = true;
        tPosition.ResetToBeginning();
        tPosition.PlayForward();
    }

    public void Combina()
    {
        // Acts only before the orbs reach CENTRE, and shows the sprite of the entry chosen for the
        // shared count.
        if (runesAnima.tweenPositionState == RunesAnima.TweenPositionState.START)
        {
            usAnima.gameObject.SetActive(true);
            KitBagAtlasManager.Instance.SetSprite(bgSprite,runes.tRunesImg);

            ScaleAnimation();

        }
    }
    
    public void BoomAnimation()
    {
        usAnima.Reset();
        usAnima.gameObject.SetActive(true);
        usAnima.enabled = true;
    }
    public void BoomOver()
    {
        ScaleAnimation();
    }

    public void ShowGreen(RunesBasePro baseRunes,int equalCount)
    {
        gameObject.SetActive(true);

        this.baseRunes = baseRunes;
		List<RunesPro> list = Singleton<UserDataManager>.Instance.downLoadDataManager.mRunesProList;
       
        // List.Find returns null when nothing matches, so the data must hold entries for count 1
        // and for equalCount; e.g. two alike orbs keep the count-2 entry.
        RunesPro runes1 = list.Find(o => o.tRunesBaseProId == baseRunes.tRunesId && o.tRunesBaseCount == 1);

        runes = list.Find(o => o.tRunesBaseProId == baseRunes.tRunesId && o.tRunesBaseCount == equalCount);

        KitBagAtlasManager.Instance.SetSprite(bgSprite, runes1.tRunesImg);

        runesNameLabel.text = baseRunes.tRunesName;
        BoomAnimation();

    }
	//光球飞走行动画（飞向背包或精炼炼制)
    public void Pickup()
    {
        //判断该符文是不是被炼制了
        bool isResolve = IsResolve();

        // Converts the bag's world position into the local space of the RunesAnima transform, for
        // use as the flight target.
        Vector3 pos = runesAnima.transform.InverseTransformPoint(runesAnima.bag.position);
        //更新显示数据
        RuneGame.Instance.RunesChip = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_RUNES_CHIP);
        RuneGame.Instance.RunesExp = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_RUNES_EXP);
        //如果是炼制的就飞向经验值处
        if (isResolve)
        {
            pos = runesAnima.transform.InverseTransformPoint(runesAnima.resolvePos.transform.position);
			AudioManager.Instance.PlayAudio(1026);
        }else
		{
			AudioManager.Instance.PlayAudio(1010);
		}
        PositionAnimation(pos);

        mScale.from = starScale;
        // Shrinks the whole orb to half size over the same 0.5 seconds as its flight.
        mScale.to = new Vector3(.5f,.5f,.5f);
        mScale.duration = 0.5f;
        mScale.enabled = true;
        mScale.ResetToBeginning();
        mScale.PlayForward();
    }

    IEnumerator Timer(float t)
    {
        yield return new WaitForSeconds(t);

        // Each orb runs its own timer, so RunesMove is called once per orb.
        runesAnima.RunesMove();

    }

    /// <summary>
    /// 判断当前的光球符文是否被炼制(炼制等级的，飞往符文精炼的方位，否则飞向背包方位)
    /// </summary>
    /// <returns></returns>
    public bool IsResolve()
    {
        // COMMON_COLOR_BASE turns refinement off; otherwise an orb whose color type is at or below the chosen
        // one is refined.
        if (runesAnima.resolveValue != CommonColorTypeEnum.COMMON_COLOR_BASE && runes.tCommonColorType <= runesAnima.resolveValue)
        {
            // runes is the entry for the shared count, so the check uses that entry's color type;
            // the enum values compare as their underlying numbers.
            return true;
        }
        return false;

    }
}
