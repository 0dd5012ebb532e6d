/*
 * Shows a child SpriteRenderer's animated frames on an NGUI UI2DSprite by copying the current
 * sprite every FixedUpdate. It forwards the AnimEvent end signal to animationPlayEnd while the
 * object is active.
 */
using UnityEngine;

public class UnitySpriteAnimToNGUI : MonoBehaviour 
{
	private SpriteRenderer spriteRender;
	private Animator animator;
	public UI2DSprite ui2DSprite;
	public System.Action animationPlayEnd;

	private AnimEvent animEvent;

	void Awake()
	{
		GetAnimator ();
	}

	void FixedUpdate () 
	{
		if (NGUITools.GetActive (gameObject) && spriteRender != null) {
			ui2DSprite.sprite2D = spriteRender.sprite;
			ui2DSprite.MakePixelPerfect ();
		}
	}

	/// <summary>
	/// Also copies the first frame at once when an Animator is present.
	/// </summary>
	public void GetAnimator ()
	{
		spriteRender = GetComponentInChildren<SpriteRenderer> ();
		animator = GetComponentInChildren<Animator> ();
		ui2DSprite = GetComponent<UI2DSprite> ();

		animEvent = GetComponentInChildren<AnimEvent> ();
		if (animEvent != null) {
			animEvent.fightingAnimEnd += FightingPlayEnd;
		}

		if (animator != null) {
			ui2DSprite.sprite2D = spriteRender.sprite;
			ui2DSprite.MakePixelPerfect ();
		}
	}

    /// <summary>
    /// Skips the call when the layer-0 state already has this name, so a playing clip is not
    /// restarted.
    /// </summary>
    public void PlayAnimation(string clip)
    {
        if (NGUITools.GetActive(gameObject))
        {
			if (animator.GetCurrentAnimatorStateInfo (0).IsName (clip)) {
				return;
			}
			animator.Play (clip);
        }
    }

	private void FightingPlayEnd ()
	{
		if (NGUITools.GetActive (gameObject)) {
			if (animationPlayEnd != null) {
				animationPlayEnd ();
			}
		}
	}
}
