/*
 * Lists a hero's friend-chip descriptions in a grid, reusing a pool of row objects. Each Init
 * walks the chip list and adds a row from the prefab under the grid only when the pool is too
 * short. It then initialises each used row and hides the leftovers; rows are never destroyed. The
 * HeroData overload marks a chip open when the player's or the enemy's chip data for that hero
 * contains it. The HeroNamePro overload shows every chip closed.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendChipShowManager : MonoBehaviour
{
	public UIGrid friendGrid;
	public GameObject friengList;
	List<FriendListControl> friendChipList = new List<FriendListControl>();
	
	public void Init(HeroData mHeroData)
	{
		int i = 0;
		
		foreach(FriendChipPro mFriendChipPro in mHeroData.heroPro.mHeroNamePro.mFriendChipProList)
		{
			if(i >= friendChipList.Count)
			{
				GameObject friend = NGUITools.AddChild(friendGrid.gameObject,friengList);
				friendChipList.Add(friend.GetComponent<FriendListControl>());
			}
			
			bool isOpen = false;
			
			// Own heroes read the player's dictionary and other heroes the enemy one. A hero
			// missing from the dictionary leaves every chip closed.
			if(mHeroData.mIsSelf)
			{
				if(Singleton<UserDataManager>.Instance.mFriendChipDataManager.mFriendChipDataDic.ContainsKey(mHeroData.tHeroId))
				{
					isOpen = Singleton<UserDataManager>.Instance.mFriendChipDataManager.mFriendChipDataDic[mHeroData.tHeroId].mFriendChipProDic.ContainsKey(mFriendChipPro.tId);
				}
			}
			else
			{
				if(Singleton<UserDataManager>.Instance.mFriendChipDataManager.mEnemyFriendChipDataDic.ContainsKey(mHeroData.tHeroId))
				{
					isOpen = Singleton<UserDataManager>.Instance.mFriendChipDataManager.mEnemyFriendChipDataDic[mHeroData.tHeroId].mFriendChipProDic.ContainsKey(mFriendChipPro.tId);
				}
			}
			
			
			friendChipList[i].gameObject.SetActive(true);
			friendChipList[i].GetComponent<FriendListControl>().Init(mFriendChipPro,isOpen);
			
			i++;
		}
		
		// With a pool of 5 rows and 3 chips, rows 3 and 4 are hidden.
		for (int j = i; j < friendChipList.Count; j++) {
			friendChipList [j].gameObject.SetActive (false);
		}
		
	}
	
	public void Init(HeroNamePro mHeroNamePro)
	{
		int i = 0;
		foreach(FriendChipPro mFriendChipPro in mHeroNamePro.mFriendChipProList)
		{
			if(i >= friendChipList.Count)
			{
				GameObject friend = NGUITools.AddChild(friendGrid.gameObject,friengList);
				friendChipList.Add(friend.GetComponent<FriendListControl>());
			}
			
			friendChipList[i].gameObject.SetActive(true);
			friendChipList[i].GetComponent<FriendListControl>().Init(mFriendChipPro,false);
			
			i++;
		}
		
		for (int j = i; j < friendChipList.Count; j++) {
			friendChipList [j].gameObject.SetActive (false);
		}
	}
	
	
	
	
	void Start() 
	{
	}
	
	void Update() 
	{
	}
}
