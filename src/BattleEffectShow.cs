/*
 * Shows a pop-up counter when the player's summed battle effect rises after a hero, equipment,
 * troop, relic or star soul packet. Awake caches the starting sum, and OnRecive calls
 * OnValueChange for the listed opcodes. OnValueChange either starts the StartShow coroutine or,
 * while the panel is already up, only moves the target. Update counts currentValue up to
 * changeToValue on every second frame and then starts Hide, which fades the panel out and clears
 * isShow so the next rise opens it again.
 */
using UnityEngine;
using System.Collections;
using System.Collections;

public class BattleEffectShow : MonoBehaviour
{

	public Animator animator;
	public TweenScale backScale;
	public TweenAlpha backAlpha;
	TweenAlpha panelAlpha;
	public UITexture lightTex;
	public UILabel valueLabel;
	public UIPanel showPanel;
	/// <summary>
	/// Value shown on the label; Update only ever raises it toward changeToValue, and OnValueChange
	/// ignores drops, so it never goes down.
	/// </summary>
	int currentValue;
	int changeToValue;
	TweenScale texTweenScale;
	bool isShow = false;

	public float rotateSpeed = 150;
	public int steps = 10;

	void Awake ()
	{
		panelAlpha = showPanel.GetComponent<TweenAlpha> ();
		currentValue = Singleton<UserDataManager>.Instance.troopDataManager.GetSumBattleEffect (true);
		changeToValue = currentValue;
		showPanel.gameObject.SetActive (false);
		valueLabel.text = currentValue.ToString ();
		texTweenScale = valueLabel.transform.parent.GetComponent<TweenScale> ();
	}

	void Start ()
	{
		
	}

	void OnEnable ()
	{
		PacketManager.OnReceiveEvent += OnRecive;
	}

	void OnDisable ()
	{
		PacketManager.OnReceiveEvent -= OnRecive;
	}

	void OnRecive (Opcodes opCodes)
	{
		switch (opCodes) {
		case Opcodes.HERO_ADD:
		case Opcodes.HERO_UP_LV:
		case Opcodes.HERO_TURN:
		case Opcodes.HERO_UP_STAR:
		case Opcodes.HERO_UP_STAR_2:
		case Opcodes.HERO_LV_UP_QUICK:
		case Opcodes.EQUIP_UP_LV:
		case Opcodes.EQUIP_TURN:
		case Opcodes.EQUIP_ADD_GEM:
		case Opcodes.EQUIP_REMOVE_GEM:
		case Opcodes.EQUIP_LV_UP_QUICK:
		case Opcodes.KIT_BAG_MAGIC_UPGRADE:
		case Opcodes.KIT_BAG_MAGIC_WEAR:
		case Opcodes.KIT_BAG_MAGIC_UNWEAR:
		case Opcodes.TROOP_SEAT_CHANGE:
		case Opcodes.TROOP_CHANGE_EQUIP:
		case Opcodes.RELIC_FORGE:
		case Opcodes.RELIC_ADVANCED:
		case Opcodes.STAR_SOUL_COMPOSE:
			{
				OnValueChange ();
			}
			break;
		}
	}

	void OnValueChange ()
	{

		int addValue = Singleton<UserDataManager>.Instance.troopDataManager.GetSumBattleEffect (true);


		if (addValue <= currentValue) {
			return;
		}

		// Count speed per counting frame: a rise under 100 uses 5, otherwise half the gap. From
		// 1000 to 1500 steps is 250, and at 0.016 s per frame each step adds CeilToInt(250 × 0.016
		// × 5) = 20.
		if (addValue - currentValue < 100) {
			steps = 5;	
		} else {
			steps = (addValue - currentValue) / 2;
		}

		if (!isShow) {
			isShow = true;
			panelAlpha.gameObject.SetActive (true);
			showPanel.alpha = 0;
			// Two above NGUI's next free panel depth, so the pop-up draws over panels already
			// open.
			showPanel.depth = UIPanel.nextUnusedDepth + 2; 
			panelAlpha.duration = 0.2f;
			panelAlpha.PlayReverse ();

			valueLabel.transform.parent.gameObject.SetActive (false);
			animator.gameObject.SetActive (false);
			StartCoroutine ("StartShow", addValue);
		} else {
			// Already showing: only the target moves, so the running count carries on to the new
			// sum.
			changeToValue = addValue;
		}

	}

	IEnumerator StartShow (int effectValue)
	{
		yield return null;
		yield return new WaitForSeconds (panelAlpha.duration);
		valueLabel.transform.parent.gameObject.SetActive (true);

		texTweenScale.ResetToBeginning ();
		texTweenScale.PlayForward ();

		yield return new WaitForSeconds (texTweenScale.duration);

		animator.gameObject.SetActive (true);
		
		// Until this line changeToValue equals currentValue, so Update stays idle and counting
		// starts only after the label and its scale tween have appeared.
		changeToValue = effectValue;

		PlayAnim ();
	}

	void Update ()
	{
		lightTex.transform.Rotate (new Vector3 (0, 0, -rotateSpeed * Time.deltaTime));

		// Counting runs only on even frames, while the light keeps rotating every frame.
		if (Time.frameCount % 2 == 0) {
			if (currentValue == changeToValue) {
				return;
			}



			if (currentValue < changeToValue) {

				currentValue += Mathf.CeilToInt (steps * Time.deltaTime * 5);
				valueLabel.text = currentValue.ToString ();
			}

			// Clamps the overshoot, e.g. 1490 + 20 gives 1510, reset to 1500. It then restarts
			// Hide so its 0.5 s delay begins from this moment; stopping by name works because Hide
			// is always started by name.
			if (currentValue >= changeToValue) {
				currentValue = changeToValue;
				valueLabel.text = currentValue.ToString ();

				StopCoroutine ("Hide");
				StartCoroutine ("Hide");
			}

		}

	}

	IEnumerator Hide ()
	{
		yield return new WaitForSeconds (0.5f);
		panelAlpha.PlayForward ();
		panelAlpha.duration = 0.5f;
		yield return new WaitForSeconds (panelAlpha.duration);
		showPanel.gameObject.SetActive (false);
		isShow = false;
	}

	void PlayAnim ()
	{
		backScale.ResetToBeginning ();
		backScale.PlayForward ();

		backAlpha.ResetToBeginning ();
		backAlpha.PlayForward ();
	}
}
