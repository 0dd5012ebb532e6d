/*
 * Placeholder cell that Init switches on; clicking it shows the tips object handed to Init, so
 * Init must come before any click.
 */
using UnityEngine;

public class HeroLockScript : MonoBehaviour {

    private GameObject tipsObj;
    void Start()
    {
        UIEventListener.Get(this.gameObject).onClick = GetOnClick;
    }

    public void Init(GameObject tips)
    {
        gameObject.SetActive(true);
        tipsObj = tips;
    }


    void GetOnClick(GameObject sender)
    {
        tipsObj.SetActive(true);
    }
}
