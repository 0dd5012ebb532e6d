/*
 * Closes by switching off its own object when the gray background is clicked.
 */
using UnityEngine;

public class InviteTipsManager : MonoBehaviour {

    public GameObject GrayBagd;

    void Start()
    {
        UIEventListener.Get(GrayBagd).onClick = GetClose;
    }

    void GetClose(GameObject sender)
    {
        gameObject.SetActive(false);
    }
}
