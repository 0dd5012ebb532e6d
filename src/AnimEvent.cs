/*
 * Forwards an animation event to the fightingAnimEnd callback, only while the game object is
 * active.
 */
using System;
using UnityEngine;


//动画事件监听器
public class AnimEvent : MonoBehaviour {
    public Action fightingAnimEnd;

    //战斗动作结束
    public void FightingAnimEnd() {
        if (NGUITools.GetActive(gameObject) && null != fightingAnimEnd) {
            fightingAnimEnd();
        }
    }
}
