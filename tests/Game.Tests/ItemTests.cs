using System.IO;
using UnityEngine;
using Xunit;
using static Client;

/// <summary>D. Items and bag.</summary>
public class ItemTests
{
    /// <summary>Five Silver Pouches (item 104) in the bag.</summary>
    const string Pouches = "801 0 i:1 i:104 i:5 i:0";

    /// <summary>Use an item: a Silver Pouch from the bag turns into 1000 silver.</summary>
    [Fact]
    public void UsesASilverPouch()
    {
        Client.EnterLobby("on 811\n804 0 i:1 i:104 i:4 i:0\n104 0 i:1 i:3 i:6000\n811 0\n");
        Client.Push(Pouches);
        BagManager bag = OpenBag();
        Click(bag.Bag1.transform.GetChild(0).gameObject);
        Assert.Equal("Silver Pouch", bag.Title.text);
        Assert.Equal("5", bag.Number.text);
        Assert.Equal("5", bag.Money.text);
        Assert.Equal("Holds 1000 silver.\n", bag.Description.text);
        Assert.Null(GameObject.Find("UIRoot/KitbagPop/Prefab")); // the items' slots only, no slot template

        Client.Click("UIRoot/KitbagPop/UseBtn");
        BinaryReader req = Client.Request(Opcodes.KIT_BAG_ITEM_USE);
        Assert.Equal((int)TableType.TABLE_TYPE_NORMA_ITEM, req.ReadInt32());
        Assert.Equal(104, req.ReadInt32());
        Assert.Equal(1, req.ReadInt32());
        Client.Until(() => TextTip() == "Use to gain 1000 silver.\n", "the use tip");

        Assert.Equal("4", bag.Bag1.transform.GetChild(0).GetComponent<BagSlot>().numberText.text);
        Assert.Equal(6000, Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SILVER));
    }

    /// <summary>Sell items: all five pouches, through the sell popup's max button.</summary>
    [Fact]
    public void SellsAllPouches()
    {
        Client.EnterLobby("on 809\n807 0 i:1 i:104\n104 0 i:1 i:3 i:5025\n809 0\n");
        Client.Push(Pouches);
        BagManager bag = OpenBag();
        Click(bag.Bag1.transform.GetChild(0).gameObject);

        Client.Click("UIRoot/KitbagPop/SellBtn");
        Client.Click("UIRoot/SellPop/MaxBtn");
        Assert.Equal("25", Client.Find("UIRoot/SellPop/money").GetComponent<UILabel>().text);
        Client.Click("UIRoot/SellPop/confirmBtn");

        BinaryReader req = Client.Request(Opcodes.KIT_BAG_SEND);
        Assert.Equal((int)TableType.TABLE_TYPE_NORMA_ITEM, req.ReadInt32());
        Assert.Equal(104, req.ReadInt32());
        Assert.Equal(5, req.ReadInt32());
        Client.Until(() => GameObject.Find("UIRoot/SellPop") == null, "the sell popup to close");
        Assert.False(Singleton<UserDataManager>.Instance.mKitBagDataManager.mItemDataList.ContainsKey(104));
        Assert.Equal(0, bag.Bag1.transform.childCount);
    }

    /// <summary>The sell popup refuses an amount of nothing: a tip, and no request.</summary>
    [Fact]
    public void SellingNothingIsRefused()
    {
        Client.EnterLobby("");
        Client.Push(Pouches);
        BagManager bag = OpenBag();
        Click(bag.Bag1.transform.GetChild(0).gameObject);

        Client.Click("UIRoot/KitbagPop/SellBtn");
        Client.Click("UIRoot/SellPop/DifBtn");
        Client.Click("UIRoot/SellPop/confirmBtn");
        Engine.Run(0.5f);

        Assert.DoesNotContain((short)Opcodes.KIT_BAG_SEND, Client.Sent());
        Assert.NotNull(TextTip());
        Assert.Equal("0/5", Client.Find("UIRoot/SellPop/NumText").GetComponent<UILabel>().text);

        Client.Type("UIRoot/SellPop/NumText", "-2"); // a typed amount below nothing counts as nothing
        Assert.Equal("0/5", Client.Find("UIRoot/SellPop/NumText").GetComponent<UILabel>().text);
        Assert.Equal("0", Client.Find("UIRoot/SellPop/money").GetComponent<UILabel>().text);
        Client.Click("UIRoot/SellPop/confirmBtn");
        Engine.Run(0.5f);
        Assert.DoesNotContain((short)Opcodes.KIT_BAG_SEND, Client.Sent());
    }

    /// <summary>Open a chest on the lucky wheel: a Bronze Key opens the Bronze Chest and the wheel stops on the server's reward.</summary>
    [Fact]
    public void OpensAChestOnTheLuckyWheel()
    {
        Client.EnterLobby("on 1800\n807 0 i:1 i:102\n1800 0 i:1 i:3\n");
        Client.Push("801 0 i:1 i:102 i:1 i:0");
        Client.Click("LobbyManager/LuckyBox");
        Engine.Frame();
        Assert.Null(GameObject.Find("UIRoot/LuckyBoxPanel/chestPrefab")); // the chests, no chest template
        Assert.All(new[] { "popTween", "AddBtn", "gift", "ExplanationLab" }, t => Assert.Null(GameObject.Find("UIRoot/LuckyBoxPanel/" + t))); // nor bare placeholders
        LuckyBoxManager box = Client.Find("UIRoot/LuckyBoxPanel").GetComponent<LuckyBoxManager>();
        LuckGame wheel = box.mLuckGame;
        Assert.False(wheel.gameObject.activeSelf); // the wheel shows once a chest is entered
        Client.Click("UIRoot/LuckyBoxPanel/mOutBox/chestGrid/ChestBtnScript(Clone)/enterBtn");
        Assert.False(box.chestGrid.gameObject.activeInHierarchy); // in place of the chest list
        Assert.Equal("Bronze Chest", wheel.chestName.text);
        Assert.Equal(16, wheel.GetComponentsInChildren<LuckGoodsSprote>().Length); // a slot for each of the box's rewards
        Assert.Null(GameObject.Find("UIRoot/LuckyBoxPanel/mLuckGame/root"));
        Client.Click("UIRoot/LuckyBoxPanel/mLuckGame/AddBtn"); // the key's buy
        Client.Click("UIRoot/BuyEnsurePanel/GrayBagd");
        Client.Click("UIRoot/LuckyBoxPanel/mLuckGame/startBtn");

        Assert.Equal(1, Client.Request(Opcodes.ITEM_BOX_OPEN).ReadInt32());
        Client.Until(() => wheel.hasGetItemLab.text != "", "the wheel to stop");
        Assert.StartsWith(Singleton<UserDataManager>.Instance.downLoadDataManager.mItemBoxProList[1].mItemBoxRewardPro[2].mRewardGoodPro.mCard.GetName() + "X", wheel.hasGetItemLab.text);
        Assert.False(Singleton<UserDataManager>.Instance.mKitBagDataManager.mItemDataList.ContainsKey(102));
    }

}
