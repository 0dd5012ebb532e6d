/*
 * Handles renaming: shows the current rename cost when enabled, limits the name length as the user
 * types, and on confirm rejects filtered words before sending the new nickname if the gold check
 * passes. The cost is the first-change price while the stored change count is zero and the later
 * price once it is above zero; Ensure and OnEnable each work it out the same way.
 */
using UnityEngine;

public class ReNameManager : MonoBehaviour
{
    public UIInput nameInput;
    public GameObject ensureBtn;
    public GameObject quitBtn;
    public UILabel tipsLabel;
	// Use this for initialization
	void Start ()
    {
        nameInput.onChange.Add(new EventDelegate(OnInputChange));
        UIEventListener.Get(ensureBtn).onClick += Ensure;
        UIEventListener.Get(quitBtn).onClick += Quit;
	}

    void Quit(GameObject go)
    {
        gameObject.SetActive(false);
    }
    void Ensure(GameObject go)
    {
        int nickNameChangeNum = UserDataManager.Instance.mUserAttr.tNickNameChangeNum;
        int changeCost = UserDataManager.Instance.downLoadDataManager.GetIntProValue(IntProEnum.IntProEnumFirstChangeNameCost);
        if (nickNameChangeNum > 0)
        {
            changeCost = UserDataManager.Instance.downLoadDataManager.GetIntProValue(IntProEnum.IntProEnumAfterFirstChangeNameCost);
        }
        string value = nameInput.value;
        // A name caught by the word filter shows a tip, clears the field and stops without
        // sending.
        if (WordsShielding.Instance.ShieldContent(value))
        {
            GlobalModule.Instance.ShowTips(LabelDescManager.GetStr("RegisterPopManager_IllegalAccount"));
            nameInput.value = string.Empty;
            return;
        }
        if (GlobalModule.Instance.IsGoldEnough(changeCost))
        {
            SendPacket.Instance.SET_CHANGE_NICKNAME(nameInput.value);
        }
    }

    void OnInputChange()
    {
        string str = nameInput.value;
        // Any character above code 12287 switches the limit to 7; otherwise 14 characters are
        // allowed.
        if (IsEastern(str))
        {
            nameInput.characterLimit = 7;
            if (str.Length > 7)
            {
                nameInput.value = str.Substring(0, 6);
            } 
        }
        else
        {
            nameInput.characterLimit = 14;
        }
    }

    void OnEnable()
    {
        int nickNameChangeNum = UserDataManager.Instance.mUserAttr.tNickNameChangeNum;
        int changeCost = UserDataManager.Instance.downLoadDataManager.GetIntProValue(IntProEnum.IntProEnumFirstChangeNameCost);
        if (nickNameChangeNum > 0)
        {
            changeCost = UserDataManager.Instance.downLoadDataManager.GetIntProValue(IntProEnum.IntProEnumAfterFirstChangeNameCost);
        }

        tipsLabel.text = string.Format(LabelDescManager.GetStr("SetUpPanel_UserChangeNameTips"), changeCost);
        // A tracking click is sent only when the rename costs something; with a cost of 0 nothing
        // is sent.
        if (changeCost > 0)
        {
            SendPacket.Instance.BUY_ACTION_TRACT_CLICK(StatShopBuyTypeEnum.StatShopBuyTypeEnumNickNameChange, 1);

        }
    }

    public bool IsEastern(string str)
    {
        int len = str.Length;
        bool flag = false;
        // Scans the whole string without stopping early; one qualifying character anywhere makes
        // the result true, and an empty string returns false.
        for (int i = 0; i < len; ++i)
        {
            char c = str[i];
            if (c > 12287)
            {
                flag = true;
            }
        }
        return flag;
    }
}
