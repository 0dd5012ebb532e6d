using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 弹出界面管理. Sits on the scene's popup parent (the UI root) and loads every view from
/// "PopView/" + its path, e.g. "Lobby/VipPanel" loads "PopView/Lobby/VipPanel". A view is added
/// under the popup parent (or under the given transform for a child view) and keeps its prefab's
/// name, so callers can find it with Instance.transform.FindChild("VipPanel"). It also shows the
/// loading indicators and the floating text tips.
/// </summary>
public class PopViewManager : MonoBehaviour
{
    public static PopViewManager Instance;

    /// <summary>
    /// Views opened with CreatePopPanel that are still open, oldest first. Child views are not in it.
    /// </summary>
    public static List<GameObject> allPopViewList = new List<GameObject>();

    /// <summary>
    /// Views opened with CreateSecondPopPanel (tips and small windows above the views) still open.
    /// </summary>
    private static List<GameObject> secondPopViewList = new List<GameObject>();

    /// <summary>
    /// Indicator shown while a request waits for its reply.
    /// </summary>
    public GameObject loading;
    /// <summary>
    /// Indicator shown while a scene or the tables load.
    /// </summary>
    public GameObject sceneLoading;
    public UILabel textTips;

    /// <summary>
    /// A new scene starts with no view open. The popup parent is also found by its tag
    /// (NoviceLead, BagSlot).
    /// </summary>
    void Awake()
    {
        Instance = this;
        gameObject.tag = "PopViewParent";
        allPopViewList.Clear();
        secondPopViewList.Clear();
        CloseLoading();
        CloseSceneLoading();
        textTips.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    #region 创建界面

    public static GameObject CreatePopPanel(string path)
    {
        GameObject go = CreateChildPopPanel(path, Instance.transform);
        allPopViewList.Add(go);
        return go;
    }

    public static GameObject CreatePopPanel(PopViewEnum popView)
    {
        return CreatePopPanel(GetPath(popView));
    }

    public static GameObject CreatePopPanel(string path, PopViewInOutAnim inAnim, PopViewInOutAnim outAnim, float duration)
    {
        GameObject go = CreatePopPanel(path);
        PlayIn(go, inAnim, outAnim, duration);
        return go;
    }

    public static GameObject CreatePopPanel(PopViewEnum popView, PopViewInOutAnim inAnim, PopViewInOutAnim outAnim, float duration)
    {
        return CreatePopPanel(GetPath(popView), inAnim, outAnim, duration);
    }

    public static GameObject CreateSecondPopPanel(string path)
    {
        GameObject go = CreateChildPopPanel(path, Instance.transform);
        secondPopViewList.Add(go);
        return go;
    }

    public static GameObject CreateSecondPopPanel(string path, PopViewInOutAnim inAnim, PopViewInOutAnim outAnim, float duration)
    {
        GameObject go = CreateSecondPopPanel(path);
        PlayIn(go, inAnim, outAnim, duration);
        return go;
    }

    /// <summary>
    /// A child view belongs to the view it is created in and goes with it, so it is kept in no list.
    /// </summary>
    public static GameObject CreateChildPopPanel(string path, Transform parent)
    {
        GameObject prefab = Resources.Load(ResourcesFloder.PopViewFloder + path, typeof(GameObject)) as GameObject;
        GameObject go = NGUITools.AddChild(parent.gameObject, prefab);
        go.name = prefab.name;
        return go;
    }

    public static GameObject CreateChildPopPanel(PopViewEnum popView, Transform parent)
    {
        return CreateChildPopPanel(GetPath(popView), parent);
    }

    /// <summary>
    /// The view keeps its PopViewAnimManager, so it can play the out-animation later.
    /// </summary>
    private static void PlayIn(GameObject go, PopViewInOutAnim inAnim, PopViewInOutAnim outAnim, float duration)
    {
        PopViewAnimManager anim = go.GetComponent<PopViewAnimManager>();
        if (anim == null)
        {
            anim = go.AddComponent<PopViewAnimManager>();
        }
        anim.Init(inAnim, outAnim, duration);
    }

    /// <summary>
    /// A screen id names its path: the part before the first '_' is the folder, the rest the prefab
    /// (Lobby_VipPanel gives "Lobby/VipPanel"). The ids whose prefab is named otherwise take their
    /// PopViewPath constant.
    /// </summary>
    private static string GetPath(PopViewEnum popView)
    {
        switch (popView)
        {
            case PopViewEnum.Lobby_GuildManager:
                return PopViewPath.guildManager;
            case PopViewEnum.Lobby_EnsureSpeedUp:
                return PopViewPath.Lobby_EnsureSpeedUp;
            case PopViewEnum.OnlineRewardPanel:
                return PopViewPath.OnlineReward;
            case PopViewEnum.ChipSelectHero:
                return PopViewPath.ChipSelectHero;
            case PopViewEnum.StarComposeSuccess:
                return PopViewPath.StarCompose;
        }
        string name = popView.ToString();
        int split = name.IndexOf('_');
        return name.Substring(0, split) + "/" + name.Substring(split + 1);
    }

    #endregion

    #region 关闭界面

    public static void ClosePopPanel(GameObject go)
    {
        allPopViewList.Remove(go);
        secondPopViewList.Remove(go);
        Destroy(go);
    }

    public static void CloseSecondPopPanel(GameObject go)
    {
        ClosePopPanel(go);
    }

    /// <summary>
    /// Closes every open second view with this name, e.g. "WindowTips".
    /// </summary>
    public static void CloseSecondPop(string name)
    {
        foreach (GameObject go in secondPopViewList.FindAll(o => o.name == name))
        {
            ClosePopPanel(go);
        }
    }

    /// <summary>
    /// Closes every view and second view; child views go with their views.
    /// </summary>
    public void CloseAllPop()
    {
        foreach (GameObject go in allPopViewList)
        {
            Destroy(go);
        }
        foreach (GameObject go in secondPopViewList)
        {
            Destroy(go);
        }
        allPopViewList.Clear();
        secondPopViewList.Clear();
    }

    #endregion

    #region 进度条和文字提示

    public void ShowLoading()
    {
        loading.SetActive(true);
    }

    public void CloseLoading()
    {
        loading.SetActive(false);
    }

    public void ShowSceneLoading()
    {
        sceneLoading.SetActive(true);
    }

    public void CloseSceneLoading()
    {
        sceneLoading.SetActive(false);
    }

    /// <summary>
    /// Shows the text for two seconds; a new tip replaces the one still shown and restarts the time.
    /// </summary>
    public void ShowTextTips(string tipsInfo, Color color)
    {
        textTips.text = tipsInfo;
        textTips.color = color;
        textTips.gameObject.SetActive(true);
        StopCoroutine("HideTextTips");
        StartCoroutine("HideTextTips");
    }

    IEnumerator HideTextTips()
    {
        yield return new WaitForSeconds(2f);
        textTips.gameObject.SetActive(false);
    }

    #endregion
}
