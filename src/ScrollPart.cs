/*
 * Spins a reel of rune orbs built from two grids holding the same children. Each step moves both
 * grids down and jumps whichever one passes the lower bound back above, so the strip appears
 * endless. PlayRuneGame works out a total scroll distance from the current and target index and
 * runs StartGame, which slows from 120 to 60 to 30 per step and then records the target index,
 * clears isPlaying and calls IsGameOver. PlayQuickRunes instead scrolls at 60 until quickStop is
 * set and the distance reaches a whole multiple of two grid heights.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/*
 * 滚动符文光球
 */ 
public class ScrollPart : MonoBehaviour {

    public bool isPlaying;
    int oneRuneHeight = 120;//一个符文光球图片的高度
    public GameObject mGrid1,mGrid2;

    public GameObject runesPrefab;

    public RuneGamePanel runeGamePanel;

    Vector3 oldPos1;
    Vector3 oldPos2;
    int childNum;

    int distance;//移动的累计距离
    int stopDistance;//停止时候移动的距离

    int stopDex;//停止的下标
    int oldDex;//当前下标
    public bool quickStop = false;

    /// <summary>
    /// 当前在界面显示的符文
    /// key:符文id
    /// </summary>
    public Dictionary<int,RunesBasePro> mRunesDataList;
  

	// Use this for initialization
	void Start ()
    {
        DownLoadDataManger downloadmanage = Singleton<UserDataManager>.Instance.downLoadDataManager;

        // Assigns the manager's dictionary itself, not a copy.
        mRunesDataList = downloadmanage.mRunesBaseProDic;
        InitRune();
	}
    /// <summary>
    /// 初始化符文光球的数量
    /// </summary>
    public void InitRune()
    {
		foreach(KeyValuePair<int,RunesBasePro> kv in mRunesDataList)
		{
			if(kv.Value.tRunesIsShow)
			{
				GameObject go = NGUITools.AddChild(mGrid1,runesPrefab);
				RunesBasePro runesData = kv.Value;
				KitBagAtlasManager.Instance.SetSprite(go.transform.GetComponent<UISprite>(), runesData.tRunesImg);

				GameObject go2 = NGUITools.AddChild(mGrid2, runesPrefab);
				KitBagAtlasManager.Instance.SetSprite(go2.transform.GetComponent<UISprite>(), runesData.tRunesImg);
			}
		}

        // childNum counts every child of mGrid1; e.g. five shown runes give 5, so oldDex starts at
        // 3 and mGrid1 at y 360.
        childNum = mGrid1.transform.childCount;
        oldDex = childNum - 2;//初始停在中间位置
        //Gird1在上方
		oldPos1 = mGrid1.transform.localPosition;
		oldPos1.y = oneRuneHeight * (childNum - 2);//设置Y
        mGrid1.transform.localPosition = oldPos1;

        //Grid2在下方
        oldPos2 = mGrid2.transform.localPosition;
        // mGrid2 sits one full grid height higher than mGrid1, at y 960 for five runes.
        oldPos2.y = oneRuneHeight * (childNum - 2) + (childNum * oneRuneHeight);//设置Y
        mGrid2.transform.localPosition = oldPos2;
    }

    
    IEnumerator StartGame(int speed)
    {
        distance += speed;

        //grid1
        oldPos1.y -= speed;
        mGrid1.transform.localPosition = oldPos1;

        // With a height of 120 the bound is -194, and the jump goes to twice the grid height minus
        // 194, which is 1006 for five runes; the new y reaches the transform only on the next
        // step.
        if (oldPos1.y <= -oneRuneHeight * 1.5 - 14)
        {
            oldPos1.y = (oneRuneHeight * childNum) *2 - oneRuneHeight * 1.5f- 14;
        }

        //grid2
        oldPos2.y -= speed;
        mGrid2.transform.localPosition = oldPos2;

        if (oldPos2.y <= -oneRuneHeight * 1.5 - 14)
        {
            oldPos2.y = (oneRuneHeight * childNum) * 2 - oneRuneHeight * 1.5f- 14;
        }

        yield return new WaitForSeconds(0.01f);

        //如果移动的距离小于这个数就继续移动
        if (distance < oneRuneHeight * childNum * 2 * 1.5)
        {
            // For five runes, two grid heights are 1200, so speed 120 holds below 1800, then 60
            // below 2400, then 30 until stopDistance plus 600.
            StartCoroutine(StartGame(120));
        }
        else if ((distance < (oneRuneHeight * childNum) * 2 * 2) && (distance >= (oneRuneHeight * childNum) * 2 * 1.5))
        {
            StartCoroutine(StartGame(60));
        }
        else if (distance < stopDistance + (oneRuneHeight * childNum) * 2 * 0.5 && distance >= (oneRuneHeight * childNum) * 2 * 2)
        {
            StartCoroutine(StartGame(30));
        }else
        {
            // distance is cleared below so that the next PlayRuneGame counts from zero.
            oldDex = stopDex;
            isPlaying = false;
            
            //移动结束，调用函数，显示炼化背包界面
            runeGamePanel.IsGameOver();

            distance = 0;
        }
    }

    //快速符文光球的移动
    IEnumerator StartQuickGame(int speed)
    {
        distance += speed;

        //grid1
        oldPos1.y -= speed;
        mGrid1.transform.localPosition = oldPos1;

        if (oldPos1.y <= -oneRuneHeight * 1.5 - 14)
        {
            oldPos1.y = (oneRuneHeight * childNum) * 2 - oneRuneHeight * 1.5f - 14;
        }

        //grid2
        oldPos2.y -= speed;
        mGrid2.transform.localPosition = oldPos2;

        if (oldPos2.y <= -oneRuneHeight * 1.5 - 14)
        {
            oldPos2.y = (oneRuneHeight * childNum) * 2 - oneRuneHeight * 1.5f - 14;
        }

        yield return new WaitForSeconds(0.01f);

        if (quickStop)
        {

            // Stops only on a whole multiple of two grid heights, 1200 for five runes, counted
            // from the start of this spin.
            if (distance % ((oneRuneHeight * childNum) * 2) != 0)
            {
                StartCoroutine(StartQuickGame(60));
            }
            else
            {
                quickStop = false;
                distance = 0;

            }
            
        }
        else
        {
            StartCoroutine(StartQuickGame(60));
        }
    }

    public void PlayRuneGame(int targetNum)
    {
        if (!isPlaying)
        {
            isPlaying = true;

            // With five runes, oldDex 3 and target 1, stopDistance is 2400 + 240 + 60 = 2700, so
            // the spin ends at distance 3300; a target equal to oldDex adds a full grid height
            // instead of zero.
            stopDex = targetNum;

            //((oneRuneHeight * childNum) * 2)两轮滚动的距离
            //oneRuneHeight * (oldDex - stopDex>0?oldDex - stopDex:oldDex - stopDex + childNum) 当前与中间位置差距的高度

            stopDistance = ((oneRuneHeight * childNum) * 2) * 2 + (oneRuneHeight * (oldDex - stopDex > 0 ? oldDex - stopDex : oldDex - stopDex + childNum)) + oneRuneHeight/2;
            StartCoroutine(StartGame(120));
        }
    }
    //开始快速炼制
    public void PlayQuickRunes()
    {
        if (!isPlaying)
        {
            // Clears any earlier stop request before the first step.
            quickStop = false;
            StartCoroutine(StartQuickGame(60));
        }
    }
}
