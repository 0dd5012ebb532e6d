/*
 * Sets up tweens for a dialogue background and two hero portraits. The In and Out methods write
 * from and to values. The hero methods also reset and play the slide and fade together; the
 * background methods only set values.
 */
using UnityEngine;

public class TalkManager : MonoBehaviour {
	public TweenAlpha backGround;
	public TweenPosition heroP1;
	public TweenAlpha heroA1;
	public TweenPosition heroP2;
	public TweenAlpha heroA2;

	// Use this for initialization
	void Start () {
	
	}

	void BgdIn()
	{
		backGround.from = 0;
		backGround.to = 1;
	}

	void BgdOut()
	{
		backGround.from = 1;
		backGround.to = 0;
	}

	void HeroOneIn()
	{
		// The hero slides along y = 15 from x -353 to 370 while fading in. HeroOneOut runs the
		// same path in reverse.
		heroP1.from = new Vector3(-353, 15 ,0);
		heroP1.to = new Vector3(370, 15 ,0);
		heroA1.from = 0;
		heroA1.to = 1;
		HeroOnePlay();
	}

	void HeroOneOut()
	{
		heroP1.from = new Vector3(370, 15 ,0);
		heroP1.to = new Vector3(-353, 15 ,0);
		heroA1.from = 1;
		heroA1.to = 0;
		HeroOnePlay();

	}

	/// <summary>
	/// Resetting before PlayForward makes both tweens start over from the newly set from values.
	/// </summary>
	void HeroOnePlay()
	{
		heroP1.ResetToBeginning();
		heroA1.ResetToBeginning();
		heroP1.PlayForward();
		heroA1.PlayForward();
	}

	void HeroTwoIn()
	{
		heroP2.from = new Vector3(-353, 15, 0);
		heroP2.to = new Vector3(370, 15, 0);
		heroA2.from = 0;
		heroA2.to = 1;
		HeroTwoPlay();
	}

	void HeroTwoOut()
	{
		heroP2.from = new Vector3(370, 15, 0);
		heroP2.to = new Vector3(-353, 15, 0);
		heroA2.from = 1;
		heroA2.to = 0;
		HeroTwoPlay();
	}

	void HeroTwoPlay()
	{
		heroP2.ResetToBeginning();
		heroA2.ResetToBeginning();
		heroP2.PlayForward();
		heroA2.PlayForward();
	}
}
