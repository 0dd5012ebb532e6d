/*
 * Plays the reward-box opening animation and shows an item sprite on the box; a timed coroutine
 * reports the end of playback through playEnd.
 */
using UnityEngine;
using System.Collections;
using System;

public class BoxShow : MonoBehaviour
{

    private UIPlayAnimation playbyName;
    private Animator animator;
    public UISprite sprite;

    public Action playEnd;

	// Use this for initialization
	void Awake () {
        playbyName = GetComponent<UIPlayAnimation>();
        animator = GetComponent<Animator>();
	}
	
	void Start () {
	
	}

    public void Play()
    {
        animator.enabled = true;
        animator.Play("OpenBox");
    }

    public void Play(string spriteName)
    {
        Debuger.LogError("Box Play");
        sprite.spriteName = spriteName;
        KitBagAtlasManager.Instance.SetSprite(sprite, spriteName);
    }

    /// <summary>
    /// After 1.15 s it calls playEnd if anything has subscribed; with no subscriber it just ends.
    /// </summary>
    IEnumerator DestoryThis()
    {
        yield return new WaitForSeconds(1.15f);
        if (playEnd != null)
        {
            playEnd();
            Debuger.LogError("PlayerEnd");
        }
        
    }

	
}
