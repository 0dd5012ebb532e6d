/*
 * Stops its Animator and ends the DestinyGamePart game when StopAnimation is called.
 */
using UnityEngine;

public class ShaizigaiAnima : MonoBehaviour {

    public Animator animation;
    public DestinyGamePart gamePart;

    //动画执行到点数时执行，用于在最后停止动画
    public void StopAnimation()
    {
        animation.enabled = false;
        gamePart.GameOver();
    }
}
