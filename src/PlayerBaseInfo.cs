/*
 * Shows a player's name, hit points and energy pips. UpdateHp sets the number at once, and Update
 * then slides the bar toward currentHp / initHp at 0.3 per second. The energy methods swap pip
 * sprites and raise energyChange.
 */
using UnityEngine;

public class PlayerBaseInfo : MonoBehaviour
{
    //player info
    public UILabel nameLabel;
    public UILabel Hp;
    public UISlider hpSlider;
    public UISprite[] energySprite;
    public int initHp;
    public int energyCount;
    public int currentHp;
    bool isValueChange;
    bool isFirst;
    public event FightingEventHandler energyChange;

    void Awake()
    {
        isFirst = true;
    }

    public void UpdateHp(int hp)
    {
        currentHp = hp;
        if (isFirst)
        {
            isFirst = false;
        }
        Hp.text = currentHp.ToString();
        isValueChange = true;
    }

    public void Update()
    {
        if (isValueChange)
        {
            hpSlider.ForceUpdate();
            // initHp must be nonzero. Going from 1000 to 700 with initHp 1000 gives a target of
            // 0.7; the bar falls from 1.0 for about a second, then snaps to 0.7 and stops.
            float value = currentHp * 1f / initHp;
            if (hpSlider.value - value < 0)
            {
                hpSlider.value += 0.3f * Time.deltaTime;
                if (hpSlider.value > value)
                {
                    hpSlider.value = value;
                    isValueChange = false;
                }
            }
            else
            {
                hpSlider.value -= 0.3f * Time.deltaTime;
                if (hpSlider.value < value)
                {
                    hpSlider.value = value;
                    isValueChange = false;
                }
            }
            hpSlider.ForceUpdate();
        }
    }

    public void ResetEnergy(int maxEnergy)
    {
        energyCount = maxEnergy;
        // With 5 pips and maxEnergy 3, pips 0–2 show full and pips 3–4 are hidden.
        for (int i = 0; i < energySprite.Length; i++)
        {
            if (i < energyCount)
            {
                energySprite[i].gameObject.SetActive(true);
                energySprite[i].spriteName = "nengliang";

            }
            else
            {
                energySprite[i].gameObject.SetActive(false);
            }
        }
        if (energyChange != null)
        {
            energyChange();
        }
    }

    public void CostEnergy(int costCount)
    {
        // A cost above the current count only logs an error. Listeners hear of the change before
        // the pips are redrawn; with 3 energy, a cost of 2 leaves pip 0 full and sets every other
        // pip to the empty sprite.
        if (costCount <= energyCount)
        {
            energyCount -= costCount;
            if (energyChange != null)
            {
                energyChange();
            }
            for (int i = 0; i < energySprite.Length; i++)
            {
                if (i < energyCount)
                {
                    energySprite[i].spriteName = "nengliang";
                }
                else
                {
                    energySprite[i].spriteName = "nengliangcao";
                }
            }
        }
        else
        {
            Debuger.LogError("数据出错！");
        }
    }
}
