/*
 * Clicking asks the heroInformation panel to show this cell's star count.
 */
using UnityEngine;

public class IllustrationSelectStar : MonoBehaviour {

    public heroInformation manager;

    public int star;

    void OnClick()
    {
        manager.SelectStar(star);
    }
}
