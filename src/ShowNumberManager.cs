using UnityEngine;

/// <summary>
/// 飘字. Lives in the Fighting scene. Each number is a label over the hero, green for a heal or a
/// buff and red for damage or a debuff, removed after one second.
/// </summary>
public class ShowNumberManager : MonoBehaviour
{
    public static ShowNumberManager instance;

    private const float ShowTime = 1f;

    void Awake()
    {
        instance = this;
    }

    public void CreateNumber(string text, ShowTextType textType, Transform target)
    {
        GameObject go = new GameObject();
        go.name = "Number";
        go.transform.parent = transform;
        go.transform.position = target.position;
        UILabel label = go.AddComponent<UILabel>();
        label.text = text;
        label.color = textType == ShowTextType.HP_ADD || textType == ShowTextType.BUFF_ADD ? Color.green : Color.red;
        Destroy(go, ShowTime);
    }
}
