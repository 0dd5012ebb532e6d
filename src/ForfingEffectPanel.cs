/*
 * Plays a forging animation over a row of material icons. Init copies the caller's icon sprites
 * and resets every position and scale tween under the icons' parent. PlayEffectShow then runs a
 * coroutine that plays the icon tweens, waits, plays the mask and weapon tweens, waits again and
 * calls the supplied callback. Init must come first because it builds the tween arrays the
 * coroutine reads.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class ForfingEffectPanel : MonoBehaviour {
	public GodWeaponMatItem[] mGodWeaponMatItem;
	public TweenAlpha mask;

	TweenPosition[] weaponChip;
	TweenScale[] weaponScale;

	public TweenAlpha godWeapon;
	public GameObject Light;
	public GameObject Forfing;
	Action playEndAction;
	
	public UIPanel mPanel;
	
	void Awake()
	{
		mPanel = GetComponent<UIPanel>();
	}
	void Start () {
	}
	
	public void Init(GodWeaponMatItem[] myWeapon)
	{
		// Copies by index, so myWeapon may not be longer than mGodWeaponMatItem.
		for (int i = 0 ; i < myWeapon.Length; i++) 
		{
			mGodWeaponMatItem[i].Init(myWeapon[i].mIcon.spriteName);
		}

		WeaponChipInit ();
	}
	// Update is called once per frame
	void Update () {
	
	}

	void WeaponChipInit()
	{
		Light.SetActive (true);
		weaponChip = mGodWeaponMatItem[0].transform.parent.GetComponentsInChildren<TweenPosition> ();
		weaponScale = mGodWeaponMatItem[0].transform.parent.GetComponentsInChildren<TweenScale>();
		// Scale tweens are paired with position tweens by child order, so the parent needs at
		// least as many TweenScale as TweenPosition components.
		for (int i = 0; i < weaponChip.Length; i++) {
			weaponChip[i].ResetToBeginning();
			weaponScale[i].ResetToBeginning();
		}
		godWeapon.ResetToBeginning ();
		mask.ResetToBeginning ();
	}

	public void PlayEffectShow(Action playEndAction)
	{
		mPanel.alpha = 1f;
		this.playEndAction = playEndAction;
		StartCoroutine ("PlayEffect");
	}

	IEnumerator PlayEffect()
	{
		PlayItemTween ();
		// Both waits use the first chip's duration: with 0.5 s the callback fires about 1 s after
		// the start.
		yield return new WaitForSeconds(weaponChip [0].duration);
		PlayMaskTween ();
		Light.SetActive (false);
		yield return new WaitForSeconds(weaponChip[0].duration);
		if (playEndAction != null)
		{
			playEndAction ();
		}
	}

	void PlayItemTween()
	{
		for (int i = 0; i < weaponChip.Length; i++) 
		{
			if(weaponChip[i].gameObject.activeSelf)
			{
				weaponChip [i].PlayForward ();
				weaponScale[i].PlayForward();
			}
		}
	}

	void PlayMaskTween()
	{
		mask.PlayForward ();
		godWeapon.PlayForward ();
	}

	public void PopDetail()
	{
	}
}
