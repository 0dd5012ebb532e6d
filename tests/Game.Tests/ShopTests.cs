using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>I. Shops and payment.</summary>
public class ShopTests
{
    /// <summary>I1 Buy in the mall: the props tab, a tile's buy button, the quantity dialog, SHOP_BUY 1001.</summary>
    [Fact]
    public void I1_BuysInTheMall()
    {
        Client.EnterLobby("on 1001\n1002 0 i:1 i:1 i:1\n104 0 i:1 i:5 i:180\n1001 0 i:1\n");
        Prefab<BuyManager>("Lobby/BuyEnsurePanel").numInput.value = "1";
        Client.Click("LobbyManager/troopSettingsBtn");
        Client.Click("UIRoot/MallPanel/PropsBtn");
        Engine.Run(0.5f);
        Commodity tile = Client.Find("UIRoot/MallPanel/propsGrid").GetComponentsInChildren<Commodity>().First(c => c.mShopShowData.mShopPro.tId == 1);
        ClickOn(tile.buyBtn);
        Client.Click("UIRoot/BuyEnsurePanel/AddBtn");
        Client.Click("UIRoot/BuyEnsurePanel/buyBtn");

        BinaryReader buy = Client.Request(Opcodes.SHOP_BUY);
        Assert.Equal(1, buy.ReadInt32());
        Assert.Equal(2, buy.ReadInt32());
        Client.Until(() => PopViewManager.Instance.textTips.gameObject.activeSelf, "the bought tip");
        Assert.Equal(LabelDescManager.GetStr("NewHonorManager_OnReceive_ShowTextTips"), PopViewManager.Instance.textTips.text);
        Assert.Null(GameObject.Find("UIRoot/BuyEnsurePanel"));
        Assert.Equal(1, Singleton<UserDataManager>.Instance.mShopDataManager.mShopDataList[1].tNum);
        Assert.Equal(180, Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_GOLD));
        Assert.Equal(tile.mShopShowData.GetLimitStr(), tile.limit.text);
    }

    /// <summary>The view's prefab, as a test sets a value the real prefab holds.</summary>
    static T Prefab<T>(string view)
    {
        return Resources.Load<GameObject>("PopView/" + view).GetComponent<T>();
    }

    static void ClickOn(GameObject go)
    {
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        Engine.Frame();
    }
}
