/*
 * One exchange row. Init fills its texts, its cost icon, and a background texture loaded from
 * "HeroTex/" plus the trimmed image name; the confirm button sends an ARENA_EXCHANGE request with
 * the row's id.
 */
using System;
using UnityEngine;

public class HonorPrefab : MonoBehaviour
{
    public UILabel title;
    public UILabel desc;
    public UILabel price;
    public UIButton confrimBtn;
    public UISprite cost;
    public UITexture back;
    ArenaExchangeShowData arenaExchangeShowData;
    public void Init(ArenaExchangeShowData data)
    {
        arenaExchangeShowData = data;
        desc.text = data.GetDesc();
        title.text = data.mArenaExchangePro.tTitle;
        price.text = data.mArenaExchangePro.tPriceStr;
        cost.spriteName = data.mArenaExchangePro.mUserAttrPro.GetImg();
        Texture tex = Resources.Load("HeroTex/" + data.mArenaExchangePro.tImg.Trim()) as Texture;
        back.mainTexture = tex;
    }

    void Start()
    {
        UIEventListener.Get(confrimBtn.gameObject).onClick = Confrim;
    }

    void Confrim(GameObject go)
    {
        // Init must have run before a click, because the id is read from the stored data.
        Singleton<SendPacket>.Instance.ARENA_EXCHANGE(arenaExchangeShowData.mArenaExchangePro.tId);
    }
}
