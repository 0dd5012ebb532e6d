/*
 * Lays out several hero portraits side by side in a fixed 360-unit width. Each one is a
 * HeroTexAnim cropped around the hero's head, with split lines between them. Init grows a pooled
 * list to the hero count, hides the extras and centers the row. PlayBeHit flashes every entry, and
 * Back lowers the depths so the strip drops behind.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MutiTexManager : MonoBehaviour
{
    public UITexture texturePrefab;
    public List<HeroTexAnim> heroTexList;
    public UISprite splitSprite;
    public int offsetWidth = 3;
    int texWidth = 360;


    public void Init(List<HeroFighting> heroFightingList)
    {
        gameObject.SetActive(true);
        int texCount = heroFightingList.Count;
        //每张贴图实际显示的大小
        int singleTexWidth = 0;

        if (heroTexList == null)
        {
            heroTexList = new List<HeroTexAnim>();
        }
        //根据头像数量生成装有HeroTexAnim组件的物体
        for (int i = heroTexList.Count; i < texCount; i++)
        {
            GameObject obj = Instantiate(texturePrefab.gameObject) as GameObject;
            obj.transform.parent = transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            HeroTexAnim anim = obj.GetComponent<HeroTexAnim>();
            heroTexList.Add(anim);
        }


        //初始化头像
        for (int i = 0; i < heroTexList.Count; i++)
        {
            if (i < texCount)
            {
                Texture mTexture = null;
                //加载贴图
                if (FightingManager.Instance.textureList.ContainsKey(heroFightingList[i].heroData.GetImg()))
                {
                    mTexture = FightingManager.Instance.textureList[heroFightingList[i].heroData.GetImg()];
                }
                else
                {
                    mTexture = Resources.Load("HeroTex/" + heroFightingList[i].heroData.GetImg()) as Texture;
                    if (mTexture != null)
                    {
                        FightingManager.Instance.textureList.Add(heroFightingList[i].heroData.GetImg(), mTexture);
                    }
                    else
                    {
                        Debuger.LogError("HeroTex not found ! heroTex name :" + heroFightingList[i].heroData.GetImg());
                    }
                }
                //设置单张贴图的实际显示大小
                singleTexWidth = texWidth / texCount;

                HeroPro heroPro = heroFightingList[i].heroData.heroPro;

                heroTexList[i].gameObject.SetActive(true);
                //设置显示位置
                heroTexList[i].transform.localPosition = new Vector3((singleTexWidth + offsetWidth) * 1f * i, 0, 0);

                heroTexList[i].transform.localRotation = Quaternion.identity;

                heroTexList[i].Reset(heroFightingList.Count, mTexture, heroPro.tHeadPixelX, singleTexWidth);
            }
            else
            {
                heroTexList[i].gameObject.SetActive(false);
            }

        }
        //设置分割线的位置
        splitSprite.gameObject.SetActive(true);
        splitSprite.depth = 4;
        splitSprite.transform.localPosition = new Vector3(-(singleTexWidth + offsetWidth) * 0.5f, 0, 0);
        // Shifting the parent back by half the row span centers it; with 3 heroes, −(2 × 123) / 2
        // = −123 moves the slots to −123, 0 and 123.
        transform.localPosition = new Vector3(-(texCount - 1) * (singleTexWidth + offsetWidth) * 0.5f, 0, 0);
        // A single hero has nothing to divide, so the shared line and the first entry's own line
        // are hidden.
        if (heroFightingList.Count == 1)
        {
            splitSprite.gameObject.SetActive(false);
            heroTexList[0].splitLineSprite.gameObject.SetActive(false);
        }
    }

    public void PlayBeHit()
    {
        foreach (HeroTexAnim heroTex in heroTexList)
        {
            heroTex.Play();
        }
    }
    /// <summary>
    /// Depths 0 and 1 put the strip behind; the next Init restores 3 and 4 through
    /// HeroTexAnim.Reset and splitSprite.
    /// </summary>
    public void Back()
    {
        foreach (HeroTexAnim heroTex in heroTexList)
        {
            //设置渲染深度
            heroTex.texture.depth = 0;
            heroTex.splitLineSprite.depth = 1;
        }
        splitSprite.depth = 1;
    }

}
