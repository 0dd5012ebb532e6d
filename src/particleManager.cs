using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// 受击粒子. Lives in the Fighting scene. A particle loads from "Effect/Particle/" + its id, plays
/// for one second at the position, runs the callback if one is given and is removed.
/// </summary>
public class particleManager : MonoBehaviour
{
    public static particleManager instance;

    private const float PlayTime = 1f;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// A particle on the player's side is mirrored.
    /// </summary>
    public void CreateEffect(int particleId, Vector3 position, Action endCallBack, bool isSelf)
    {
        GameObject prefab = Resources.Load(ResourcesFloder.EffectFloder + "Particle/" + particleId, typeof(GameObject)) as GameObject;
        GameObject particle = NGUITools.AddChild(gameObject, prefab);
        particle.transform.position = position;
        particle.transform.localScale = new Vector3(isSelf ? -1 : 1, 1, 1);
        StartCoroutine(EndEffect(particle, endCallBack));
    }

    IEnumerator EndEffect(GameObject particle, Action endCallBack)
    {
        yield return new WaitForSeconds(PlayTime);
        if (endCallBack != null)
        {
            endCallBack();
        }
        Destroy(particle);
    }
}
