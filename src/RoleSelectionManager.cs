/*
 * Runs the create-character screen. Three country toggles each pick a preset hero (101, 201 or
 * 301) from the downloaded hero table, change the background and explanation text, and show the
 * hero through two SelectInitHeroTex slots that take turns. Creating a role sends the account, the
 * typed or suggested name, and the chosen hero's tId.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoleSelectionManager : MonoBehaviour {
    public GameObject randomNameBtn;
    public GameObject createRoleBtn;
    public UIInput nameInput;
    public UIToggle[] toggles;
    public UIToggle selection;
    RoleSelectHeroPro selectHero;
    public List<SelectInitHeroTex> selectInitHeroTexList;
    public UITweener[] tweeners;
    public UISprite[] nameSprites;
    public UILabel[] nameLabel;
    public UISprite rotateSprite;
    public UISprite backgroundSprite;
    public UILabel explainLab;
    /// <summary>
    /// A static value that is read into the name field in Start and again on each recommend-name
    /// reply.
    /// </summary>
    public static string recommentName = string.Empty;

    void Start () {
        UIEventListener.Get(randomNameBtn).onClick = this.RandomName;
        UIEventListener.Get(createRoleBtn).onClick = this.CreateRole;
        
        EventDelegate.Add(nameInput.onChange, OnInputChange);
        nameInput.value = recommentName;
        // Marking the first toggle as selected makes SelectCountry ignore clicks on it until
        // another country is chosen.
        selection = toggles[0];
        explainLab.text = SplitManager.GetSplitMsg(LabelDescManager.GetStr("RoleSelectionManager_SelectCountry_100WeiToggle_explainLab"));

        foreach (UIToggle t in toggles) {
            UIEventListener.Get(t.gameObject).onClick = SelectCountry;
        }
		selectHero = UserDataManager.Instance.downLoadDataManager.mRoleSelectHeroProList [101];
		ShowHero (selectHero.mHeroPro);
    }
    private void RandomName(GameObject sender)
    {
        // Camp is the first three characters of the active toggle's name in group 1.
        // "100WeiToggle" gives 100, which requests SexType 1; 200 and 300 are at least 103, so
        // they request SexType 2.
        int camp = int.Parse(UIToggle.GetActiveToggle(1).name.Substring(0, 3));
        SendPacket.Instance.USER_GET_RECOMEND_NICK_NAME_BY_LANGUAGE(camp >= 103 ? (SexType)(2) : (SexType)(1));
    }
    private void CreateRole(GameObject sender)
    {
        int camp = int.Parse(UIToggle.GetActiveToggle(1).name.Substring(0, 3));
        string name = nameInput.value;
        string account = MyPlayerPrefs.GetAccount();
        // Empty names, and names flagged by the word filter, show a tip and send nothing.
        if (string.IsNullOrEmpty(name) || WordsShielding.Instance.ShieldContent(name))
        {
            string str = LabelDescManager.GetStr("RoleSelectionManager_NickNameIllegal");
            GlobalModule.Instance.ShowTips(str);
            return;
        }

		SendPacket.Instance.USER_CREATE_ROLE_BY_LANGUAGE(account, name, selectHero.tId);
    }
    private void OnInputChange()
    {
        string inputText = nameInput.value;
        // A name containing any character with a code above 12287 gets a 7-character limit; other
        // names get 14.
        if (IsEastern(inputText))
        {
             nameInput.characterLimit = 7;
             if (inputText.Length > 7)
             {
                 nameInput.value = inputText.Substring(0, 6);
             }
        }
        else
        {
            nameInput.characterLimit = 14;
        }
    }
    public bool IsEastern(string str)
    {
        int l = str.Length;
        bool isLetter = false;
        // Scans the whole string. "abc" returns false, while a single character with a code above
        // 12287 anywhere in it returns true.
        for (int i = 0; i < l; i++)
        {
            char c = str[i];
            if (c > 12287)
            {
                isLetter = true;
            }
        }
        return isLetter;
    }
    private void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }
    private void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }
    private void OnReceive(Opcodes opcode)
    {
        switch (opcode)
        {
            case Opcodes.USER_GET_RECOMMEND_NICK_NAME:
                nameInput.value = recommentName;
                break;
        }
    }
    public void SelectCountry(GameObject sender)
    {
        // Clicks on the already selected toggle are ignored, so the hero slots don't swap when
        // nothing has changed.
        if (selection != null && sender == selection.gameObject)
            return;
        // Toggle names must match these cases exactly. Any other name keeps the previous hero and
        // shows it again.
        switch (sender.name)
        {
            case "100WeiToggle":
                selection = toggles[0];
				selectHero = UserDataManager.Instance.downLoadDataManager.mRoleSelectHeroProList [101];
                backgroundSprite.spriteName = "di101";
                explainLab.text = SplitManager.GetSplitMsg(LabelDescManager.GetStr("RoleSelectionManager_SelectCountry_100WeiToggle_explainLab"));
                break;
            case "200ShuToggle":
                selection = toggles[1];
				selectHero = UserDataManager.Instance.downLoadDataManager.mRoleSelectHeroProList [201];
                backgroundSprite.spriteName = "di201";
                explainLab.text = SplitManager.GetSplitMsg(LabelDescManager.GetStr("RoleSelectionManager_SelectCountry_200ShuToggle_explainLab"));
                break;
            case "300WuToggle":
                selection = toggles[2];
				selectHero = UserDataManager.Instance.downLoadDataManager.mRoleSelectHeroProList [301];
                backgroundSprite.spriteName = "di301";
                explainLab.text = SplitManager.GetSplitMsg(LabelDescManager.GetStr("RoleSelectionManager_SelectCountry_300WuToggle_explainLab"));
                break;
        }
        if (selectHero != null)
        {
            ShowHero(selectHero.mHeroPro);
        }
    }
    private void ShowHero(HeroPro heroPro)
    {
        // The two slots alternate. If slot 0 is hidden, the hero goes there and slot 1 hides;
        // otherwise slot 1 takes it. The name sprite depths shift by one so the shown slot's name
        // draws above the other, and the two tweens play in opposite directions.
        if (!selectInitHeroTexList[0].isShow)
        {
            selectInitHeroTexList[0].ShowHero(heroPro);
            nameSprites[0].spriteName = selectHero.tId.ToString();
            nameLabel[0].text = selectHero.mHeroPro.tName;
            ++nameSprites[0].depth;
            --nameSprites[1].depth;
            tweeners[0].PlayForward();
            tweeners[1].PlayReverse();
            selectInitHeroTexList[1].HideHero();
        }
        else
        {
            selectInitHeroTexList[1].ShowHero(heroPro);
            selectInitHeroTexList[0].HideHero();
            ++nameSprites[1].depth;
            --nameSprites[0].depth;
            nameSprites[1].spriteName = selectHero.tId.ToString();
            nameLabel[1].text = selectHero.mHeroPro.tName;
            tweeners[1].PlayForward();
            tweeners[0].PlayReverse();
        }
    }
    void Update()
    {
        // Spins the sprite 40 degrees per second about Z, independent of frame rate.
        rotateSprite.transform.Rotate(new Vector3(0, 0, -40 * Time.deltaTime));
    }
}
