/*
 * Static helpers that walk a GameObject's transform hierarchy to set active states or to reset
 * particle effects. The two activation helpers differ in depth: one recurses through every
 * descendant, the other stops at direct children and leaves grandchildren's own flags as they
 * were.
 */
using System;
using UnityEngine;

public class ObjectControl
{
    ///  <summary>
    ///  设置对象及其所有子对象的激活状态
    ///  </summary>
    ///  <param name="g">对象</param>
    ///  <param name="isActivateFlag">是否激活</param>
    public static void DeactivateChildren(GameObject g, Boolean isActivateFlag)
    {
        //设置对象本身
        g.SetActive(isActivateFlag);
        //递归处理所有子对象
        foreach (Transform t in g.transform)
        {
            // Because each descendant's own flag is set, passing true also turns on children that
            // were switched off individually, which activating the root alone would not do.
            DeactivateChildren(t.gameObject, isActivateFlag);
        }

    }

    ///  <summary>
    ///  设置对象及其第一层子对象的激活状态
    ///  </summary>
    ///  <param name="g">对象</param>
    ///  <param name="isActivateFlag">是否激活</param>
    public static void DeactivateChildrenOne(GameObject g, Boolean isActivateFlag)
    {
        //设置对象本身
        g.SetActive(isActivateFlag);
        //遍历子对象
        foreach (Transform t in g.transform)
        {
            //仅设置第一层子对象
            t.gameObject.SetActive(isActivateFlag);
        }
    }

    ///  <summary>
    ///  重新播放对象的粒子特效，并清理其子对象的粒子特效
    ///  </summary>
    ///  <param name="g">对象</param>
    public static void EnableParticles(GameObject g)
    {
        if (g.particleSystem != null)
        {
            // Re-enables the renderer so a hidden effect shows again before it restarts.
            g.particleSystem.renderer.enabled = true;
            //使GO时间为0
            g.particleSystem.time = 0;
            g.particleSystem.Clear(true);
            g.particleSystem.Play(true);
        }

        foreach (Transform t in g.transform)
        {
            // Descendants are only cleared here, through the recursive ObjClearParticles; this
            // loop does not restart them.
            ObjClearParticles(t.gameObject);
        }
    }

    /// <summary>
    /// 清理对象及其子对象的粒子特效
    /// </summary>
    /// <param name="g">对象</param>
    public static void ObjClearParticles(GameObject g)
    {
        if (g.particleSystem != null)
        {
            //使GO时间为0
            g.particleSystem.time = 0;
            g.particleSystem.Clear(true);
            // The legacy emitter is cleared only on objects that also have a particle system.
            if (g.particleEmitter != null)
            {
                g.particleEmitter.ClearParticles();
            }
        }

        foreach (Transform t in g.transform)
        {
            ObjClearParticles(t.gameObject);
        }
    }
}
