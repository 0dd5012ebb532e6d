/*
 * Drives a small fight marker: one Init tints it and shows the first letter of a name, the other
 * sets a hero portrait and backing sprite, and PlayShake moves it out and back with its
 * TweenPosition, timed from the hero fighting wait time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Flag : MonoBehaviour
{
    public UISprite colorSprite;
    public UILabel label;
    public UISprite portraitSprite;
    public UISprite backSprite;
    private TweenPosition tween;
    void Start()
    {

    }

    public void Init(Color color, string name)
    {
        colorSprite.color = color;
        // Trim runs first, so leading spaces are skipped; a null, empty or all-space name throws
        // here.
        label.text = name.Trim().Substring(0, 1);
    }
    public void Init(HeroData heroData)
    {
        portraitSprite.spriteName = heroData.GetImg();
        backSprite.spriteName = heroData.heroPro.tColorTypeImg;
    }

    public void PlayShake()
    {
        if (tween == null)
        {
            tween = GetComponent<TweenPosition>();
            // The duration is fixed on the first call only, at 0.3 of the wait: with a 1 s wait
            // the marker moves out in 0.3 s, holds 0.7 s, then returns in 0.3 s.
            tween.duration = FightingManager.GetWaitTime(FightingTimeTypeEnum.HERO_FIGHTING_TIME) * 0.3f;
        }
        StopAllCoroutines();
        // Unity cannot start a coroutine on an inactive object, so an inactive flag only has its
        // earlier shake stopped.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(Shake());
        }
    }

    IEnumerator Shake()
    {
        tween.Play(true);
        yield return new WaitForSeconds(FightingManager.GetWaitTime(FightingTimeTypeEnum.HERO_FIGHTING_TIME));
        tween.Play(false);
    }

}
