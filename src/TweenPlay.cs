/*
 * Restarts this object's position tween from its beginning each time it is enabled.
 */
using UnityEngine;

public class TweenPlay : MonoBehaviour {
	private TweenPosition tween;
	void OnEnable () {
		tween = GetComponent<TweenPosition>();
		tween.ResetToBeginning();
		tween.PlayForward();
	}

	void OnDisable()
	{
	}
}
