/*
 * One portrait slot of the fight view. Init shows either a single hero (a main texture, two ghost
 * copies at zero alpha, and a name) or, through MutiTexManager, several heroes side by side; a
 * null heroFighting marks the group mode. The slot slides in and out with tweener. Depths 3 and 6
 * bring a shown slot to the front, and 0 and 2 send a hidden one behind. A hit plays the
 * Animator's "TexBehited" state plus a bar that Update fills and then fades.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class HeroTexShow : MonoBehaviour
{
    public UITexture texture;
    public UITexture[] ghostTex;
    public MutiTexManager mutiTexManager;
    public UISprite nameBackgroundSprite;
    public UILabel nameLabel;
    TweenPosition tweener;
    TweenPosition textureTween;
    TweenScale texScale;
    public HeroFighting heroFighting;
    public bool isShow;
    public UIProgressBar beHitedSprite;
    public UIPlayTween ghostTween;
    private Animator animator;
    private bool isBeHited;
    private float fillValue;

    void Awake()
    {
        isShow = false;
        isBeHited = false;
        beHitedSprite.alpha = 0;
        beHitedSprite.value = 0;
        // GetComponentInChildren checks this object before its children; texScale and textureTween
        // come from the texture's own object.
        tweener = GetComponentInChildren<TweenPosition>();
        animator = GetComponent<Animator>();
        texScale = texture.GetComponent<TweenScale>();
        textureTween = texture.GetComponent<TweenPosition>();
    }

    public void Init(HeroFighting heroFighting)
    {
        texture.transform.localPosition = Vector3.zero;
        texture.transform.localScale = Vector3.one;
        isShow = true;
        texture.gameObject.SetActive(true);
        mutiTexManager.gameObject.SetActive(false);
        texture.color = Color.white;
        this.heroFighting = heroFighting;
        mutiTexManager.Back();

        Texture tex = null;
        // Textures are cached in FightingManager's textureList by image name. A failed load is not
        // cached, so it is retried next time, and the texture stays null.
        if (FightingManager.Instance.textureList.ContainsKey(heroFighting.heroData.GetImg()))
        {
            tex = FightingManager.Instance.textureList[heroFighting.heroData.GetImg()];
        }
        else
        {
            tex = Resources.Load("HeroTex/" + heroFighting.heroData.GetImg()) as Texture;
            if (tex != null)
            {
                FightingManager.Instance.textureList.Add(heroFighting.heroData.GetImg(), tex);
            }
        }
        texture.mainTexture = tex;
        ghostTex[0].mainTexture = tex;
        ghostTex[0].alpha = 0;
        ghostTex[1].mainTexture = tex;
        ghostTex[1].alpha = 0;
        texture.depth = 3;

        nameLabel.gameObject.SetActive(true);
        nameLabel.text = heroFighting.heroData.heroPro.tName.Trim();
        nameLabel.depth = 6;
        tweener.PlayForward();
    }
    public void Init(List<HeroFighting> heroFightingList)
    {
        mutiTexManager.gameObject.SetActive(true);
        mutiTexManager.Init(heroFightingList);
        texture.transform.localPosition = Vector3.zero;
        texture.gameObject.SetActive(false);
        isShow = true;
        texture.gameObject.SetActive(false);
        // A null heroFighting marks a group slot, and Hide checks this to push the group strip
        // behind.
        heroFighting = null;
        tweener.PlayForward();
        nameLabel.gameObject.SetActive(false);
    }

    public void Hide()
    {
        isShow = false;
        texture.depth = 0;
        // Only a group slot calls Back; a single-hero slot is pushed back by the texture depth of
        // 0 alone.
        if (heroFighting == null)
        {
            mutiTexManager.Back();
        }
        nameLabel.depth = 2;
        tweener.PlayReverse();
        heroFighting = null;
        texture.color = Color.white;
        texture.transform.localPosition = Vector3.zero;
    }

    public void BeHited()
    {
        // ShowTexReady, ShowAtk and ShowBig disable the Animator again, so its clip does not play
        // on while their tweens run.
        animator.enabled = true;
        animator.Play("TexBehited");
    }

    public void ShowTexReady()
    {
        animator.enabled = false;
        texScale.ResetToBeginning();
        texScale.PlayForward();
    }

    public void ShowAtk()
    {
        animator.enabled = false;
        textureTween.duration = 0.3f;
        textureTween.PlayForward();
        ghostTween.Play(true);
    }

    public void HideAtk()
    {
        textureTween.duration = 0.2f;
        textureTween.PlayReverse();
    }
    public IEnumerator SkillBeHited()
    {
        isBeHited = true;
        fillValue = 0;
        beHitedSprite.alpha = 1;
        beHitedSprite.value = 0;
        // The bar starts at once, and the group strip's tint flash follows 0.3 s later.
        yield return new WaitForSeconds(0.3f);
        mutiTexManager.PlayBeHit();
    }
    /// <summary>
    /// Scales up by 1.2 for 0.5 s and restores the scale, then retargets tweener to the skill path,
    /// replays it, and waits its 0.3 s duration.
    /// </summary>
    public IEnumerator ShowBig(bool isSelf)
    {
        animator.enabled = false;
        texture.transform.localScale *= 1.2f;
        yield return new WaitForSeconds(0.5f);
        animator.enabled = false;
        texture.transform.localScale = Vector3.one;
        SetSkillTween(isSelf);
        tweener.ResetToBeginning();
        tweener.PlayForward();
        yield return new WaitForSeconds(tweener.duration);
        animator.enabled = false;
    }
    /// <summary>
    /// Self and enemy paths mirror each other by sign at y −84: the normal path slides in from ±570
    /// to ±15.1, and the skill path continues from ±15.1 to ±260.
    /// </summary>
    public void SetNormalTween(bool isSelf)
    {
        if (isSelf)
        {
            tweener.from = new Vector3(-570, -84, 0);
            tweener.to = new Vector3(-15.1f, -84, 0);
        }
        else
        {
            tweener.from = new Vector3(570, -84, 0);
            tweener.to = new Vector3(15.1f, -84, 0);
        }
        tweener.duration = 0.3f;
    }
    public void SetSkillTween(bool isSelf)
    {
        if (isSelf)
        {
            tweener.to = new Vector3(260, -84, 0);

            tweener.from = new Vector3(-15.1f, -84, 0);
        }
        else
        {
            tweener.to = new Vector3(-260, -84, 0);
            tweener.from = new Vector3(15.1f, -84, 0);
        }
        tweener.duration = 0.3f;
    }
    void Update()
    {
        if (isBeHited)
        {
            if (fillValue < 1)
            {
                // At 10 per second the bar fills in about 0.1 s. Alpha then falls at 15 per
                // second, reaching zero in about 0.07 s, and isBeHited clears until the next
                // SkillBeHited.
                fillValue += 10 * Time.deltaTime;
                beHitedSprite.value = fillValue;
                beHitedSprite.ForceUpdate();
            }
            else
            {
                beHitedSprite.alpha -= 15 * Time.deltaTime;
                beHitedSprite.value = 1;
                beHitedSprite.ForceUpdate();
                if (beHitedSprite.alpha <= 0)
                {
                    isBeHited = false;
                }
            }
        }
    }
}
