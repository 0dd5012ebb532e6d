using UnityEngine;

/// <summary>
/// A battle speed button. The first one shows the chosen speed and opens the choice (FightingManager
/// binds its click; isOpen then says whether the choice is open). The other two show the speeds not
/// chosen; isOpen says whether the player has that speed, and a click hands it to
/// FightingManager.SpeedChange.
/// </summary>
public class SpeedUpInfo : MonoBehaviour
{
    public UILabel speedLabel;
    public UISprite lockSprite;

    /// <summary>
    /// The speed shown: 1, 2 or 3.
    /// </summary>
    [HideInInspector]
    public int currentValue = 1;
    [HideInInspector]
    public bool isOpen;

    /// <summary>
    /// The first button: shows the chosen speed, with the choice closed.
    /// </summary>
    public void InitFirst(int value, bool isOpen = false)
    {
        Show(value, isOpen);
        lockSprite.gameObject.SetActive(false);
    }

    /// <summary>
    /// A choice button, locked when the player does not have the speed.
    /// </summary>
    public void Init(int value, bool isOpen)
    {
        Show(value, isOpen);
        lockSprite.gameObject.SetActive(!isOpen);
        UIEventListener.Get(gameObject).onClick = OnSpeedClick;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void Show(int value, bool isOpen)
    {
        currentValue = value;
        this.isOpen = isOpen;
        speedLabel.text = "x" + value;
        gameObject.SetActive(true);
    }

    void OnSpeedClick(GameObject sender)
    {
        FightingManager.Instance.SpeedChange(this);
    }
}
