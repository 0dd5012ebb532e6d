/*
 * One title-and-content row. Both Init overloads copy the same two fields, so Raiders and
 * explanation entries look identical.
 */
using UnityEngine;

/// <summary>
/// 攻略/说明条目
/// </summary>
public class RaidersPrefab : MonoBehaviour
{
    public UILabel title;

    public UILabel content;


    /// <summary>
    /// 显示攻略标题和内容
    /// </summary>
    /// <param name="data"></param>
    public void Init(RaidersPro data)
    {
        title.text = data.tTitle;

        content.text = data.tContent;
    }

    public void Init(ExplanationPro data)
    {
        title.text = data.tTitle;

        content.text = data.tContent;
    }
}
