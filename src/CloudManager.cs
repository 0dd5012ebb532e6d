/*
 * Plays a cloud transition and a timed search message. ShowCloud starts a coroutine that plays the
 * Cloud object's UIPlayTween forward and waits one second. It then shows the search objects for
 * two seconds, plays the tween in reverse while hiding them, and deactivates this object one
 * second later.
 */
using UnityEngine;
using System.Collections;

public class CloudManager : MonoBehaviour
{
    public GameObject Cloud;
    public GameObject search;
    public GameObject searchLab;

    void Start()
    {
        // The search objects start hidden, and only the WaitFor coroutine shows them.
        search.SetActive(false);
        searchLab.SetActive(false);
    }

    void Open()
    {
        UIPlayTween mUIPlayTween = Cloud.GetComponent<UIPlayTween>();
        mUIPlayTween.playDirection = AnimationOrTween.Direction.Reverse;
        mUIPlayTween.Play(true);
    }

    void Close()
    {
        UIPlayTween mUIPlayTween = Cloud.GetComponent<UIPlayTween>();
        mUIPlayTween.playDirection = AnimationOrTween.Direction.Forward;
        mUIPlayTween.Play(true);
    }

    public void ShowCloud()
    {
        StartCoroutine(WaitFor());
    }

    IEnumerator WaitFor()
    {
        Close();
        yield return new WaitForSeconds(1f);
        search.SetActive(true);
        searchLab.SetActive(true);
        yield return new WaitForSeconds(2f);
        Open();
        search.SetActive(false);
        searchLab.SetActive(false);
        yield return new WaitForSeconds(1f);
        gameObject.SetActive(false);
    }
}
