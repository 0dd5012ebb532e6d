using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 技能特效. Lives in the Fighting scene. An effect loads from "Effect/" + its skill id and is
/// placed on each target; after the skill show time the hit callback runs, then the end callback,
/// and the effect objects are removed.
/// </summary>
public class EffectManager : MonoBehaviour
{
    public static EffectManager instance;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Enemy effects are mirrored. With isShow false nothing is drawn but both callbacks still run.
    /// </summary>
    public void CreateEffect(int skillId, Vector3 startPos, List<Vector3> targetPosList, bool isEnemy, Action endCallBack, Action attackCallBack, bool isShow)
    {
        StartCoroutine(PlayEffect(skillId, targetPosList, isEnemy, endCallBack, attackCallBack, isShow));
    }

    IEnumerator PlayEffect(int skillId, List<Vector3> targetPosList, bool isEnemy, Action endCallBack, Action attackCallBack, bool isShow)
    {
        List<GameObject> effectList = new List<GameObject>();
        if (isShow)
        {
            GameObject prefab = Resources.Load(ResourcesFloder.EffectFloder + skillId, typeof(GameObject)) as GameObject;
            foreach (Vector3 pos in targetPosList)
            {
                GameObject effect = NGUITools.AddChild(gameObject, prefab);
                effect.transform.position = pos;
                effect.transform.localScale = new Vector3(isEnemy ? -1 : 1, 1, 1);
                effectList.Add(effect);
            }
        }
        yield return new WaitForSeconds(FightingManager.GetWaitTime(FightingTimeTypeEnum.SKILL_SHOW_TIME));
        if (attackCallBack != null)
        {
            attackCallBack();
        }
        if (endCallBack != null)
        {
            endCallBack();
        }
        foreach (GameObject effect in effectList)
        {
            Destroy(effect);
        }
    }
}
