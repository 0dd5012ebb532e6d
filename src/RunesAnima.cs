/*
 * Drives the three orbs of a rune draw through shared stages held in tweenPositionState.
 * StartAnimation tells each orb how many drawn runes share its id. The orbs call back into
 * RunesMove, which pulls matching orbs together or, when all differ, switches to CENTRE and shows
 * the tips; StopAnima does the same once no orb is playing. A background click in CENTRE switches
 * to STOP, sends every orb off with Pickup and closes the tips.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RunesAnima : MonoBehaviour {

	public List<RunesAnimationPrefab> PrefabList;

	public enum TweenPositionState
	{
		START,
		CENTRE,
		STOP
	}

	public GameObject bgClip;

	public List<Vector3> posList;

	List<RunesBasePro> runesBaseList;
	List<RunesData> runesProList;

	public TweenPositionState tweenPositionState;
	public Transform bag;
	public CommonColorTypeEnum resolveValue;
	public GameObject resolvePos;
	public RuneGame runeGame;

	Vector3 pos1 = new Vector3 (-184, -4.5f, 0);
	Vector3 pos2 = new Vector3 (3, -4.5f, 0);
	Vector3 pos3 = new Vector3 (190, -4.5f, 0);

	private string desManagerString = LabelDescManager.GetStr("RunesAnima_String");

	void Start () {
		// If posList starts empty, its indexes 0 to 2 then map onto the three slots.
		posList.Add (pos1);
		posList.Add (pos2);
		posList.Add (pos3);

		UIEventListener.Get (bgClip).onClick = OnBgClip;
	}
	//开始动画
	public void StartAnimation(List<RunesBasePro> runesBaseList,List<RunesData> runesProList)
    {
		AudioManager.Instance.PlayAudio (1000);

        this.runesBaseList = runesBaseList;
        this.runesProList = runesProList;

        int equalCount;

        // For each drawn rune, counts how many drawn runes share its id, itself included; ids 7,
        // 7, 9 give counts 2, 2, 1. PrefabList needs an entry for every drawn rune.
        for (int i = 0; i < runesBaseList.Count; i++)
        {
            equalCount = 0;

            for (int j = 0; j < runesBaseList.Count; j++)
            {
                if (runesBaseList[i].tRunesId == runesBaseList[j].tRunesId)
                {
                    equalCount++;
                }
            }
            PrefabList[i].ShowGreen(runesBaseList[i],equalCount);
        }
        
    }

    public void RunesMove()
    {
        // Reads indexes 0 to 2, so at least three runes must have been drawn; three alike all
        // gather on the first slot.
        if (runesBaseList[0].tRunesId == runesBaseList[1].tRunesId && runesBaseList[0].tRunesId == runesBaseList[2].tRunesId)
        {
            PrefabList[0].PositionAnimation(posList[0]);
            PrefabList[1].PositionAnimation(posList[0]);
            PrefabList[2].PositionAnimation(posList[0]);
        }
        else if (runesBaseList[0].tRunesId != runesBaseList[1].tRunesId 
            && runesBaseList[0].tRunesId != runesBaseList[2].tRunesId
            && runesBaseList[1].tRunesId != runesBaseList[2].tRunesId)
        {
            // Each orb's timer calls RunesMove, so this check keeps the tips from showing more
            // than once.
            if (tweenPositionState != TweenPositionState.CENTRE)
            {
                tweenPositionState = TweenPositionState.CENTRE;

                runeGame.runeGamePanel.ShowRunesTips();
            }
        }
        else
        {
            // Exactly one pair can match here, and both of its orbs go to the slot of the pair's
            // lower index; e.g. ids 9, 4, 4 meet at slot 1.
            for (int i = 0; i < 2; i++)
            {
                for (int j = i + 1; j < 3; j++)
                {
                    if (runesBaseList[i].tRunesId == runesBaseList[j].tRunesId)
                    {
                        PrefabList[i].PositionAnimation(posList[i]);
                        PrefabList[j].PositionAnimation(posList[i]);
                    }
                }
            }
        }
        
    }
    //让光球停止下来
    public void StopAnima()
    {
        
        if (tweenPositionState == TweenPositionState.CENTRE)
        {
            return;
        }
        // Each orb reports here when its second shrink ends, and the tips open only after all
        // three have stopped.
        if (!PrefabList[0].isPlaying && !PrefabList[1].isPlaying && !PrefabList[2].isPlaying)
        {
            tweenPositionState = TweenPositionState.CENTRE;
            runeGame.runeGamePanel.ShowRunesTips();
        }
        
    }

    void OnBgClip(GameObject bgClip)
    {
        if (tweenPositionState == TweenPositionState.CENTRE)
        {
            tweenPositionState = TweenPositionState.STOP;

            foreach (RunesAnimationPrefab temp in PrefabList)
            {
                temp.Pickup();
            }
            runeGame.runeGamePanel.ShowRunesTipsOver();

        }
    }


    public IEnumerator TimerStartAnimation(List<RunesBasePro> runesBaseList, List<RunesData> runesProList)
    {
        // Delays the start by half a second; it must be run with StartCoroutine.
        yield return new WaitForSeconds(0.5f);
        StartAnimation(runesBaseList,runesProList);
    }
}
