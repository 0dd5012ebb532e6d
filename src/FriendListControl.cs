/*
 * Shows a friend chip's description, prefixed with an NGUI colour tag when the chip is open.
 */
using UnityEngine;

public class FriendListControl : MonoBehaviour {

	public UILabel desLab;

	public void Init(FriendChipPro mFriendChipPro,bool isOpen)
	{
		if(isOpen)
		{
			desLab.text = "[8B00FF]" + mFriendChipPro.tDesc;
		}
		else
		{
			desLab.text = mFriendChipPro.tDesc;
		}

	}

	void Start() 
	{
	
	}
	
	void Update()
	{

	}
}
