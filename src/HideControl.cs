/*
 * Blinks mHideObj by flipping its active state each time more than hideGap seconds have built up,
 * starting with a hide because showOrHide begins false.
 */
using UnityEngine;

public class HideControl : MonoBehaviour
{
    public GameObject mHideObj;
    private int i = 0;

    private float timeDelay = 0;

    public float hideGap = 0.5f;

    private bool showOrHide = false;
    private void Start()
    {
    }

    private void Update()
    {
        timeDelay += Time.deltaTime;
        if (timeDelay > hideGap)
        {
            if (showOrHide)
            {
                mHideObj.SetActive(true);
            }
            else
            {
                mHideObj.SetActive(false);
            }

            showOrHide = !showOrHide;
            // Reset to zero, so any time past hideGap in the frame that crossed it is dropped.
            timeDelay = 0;
        }
    }
}
