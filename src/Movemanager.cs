/*
 * PanelMove forwards press events here. On press, the touch point is stored together with a plane
 * through it facing along the panel; on release, the touch ray is cut with that plane, and the
 * horizontal travel between the two points picks the page.
 */
using UnityEngine;

/// <summary>
/// Turns a horizontal swipe into a page change of the hero selection.
/// </summary>
public class Movemanager : MonoBehaviour
{
    Vector3 mLastPos;
    Plane mPlane;
    Transform mTrans;
    SelectHeroManager selectHeroManager;

    void Awake()
    {
        selectHeroManager = GetComponent<SelectHeroManager>();
    }
    void Start()
    {
    }
    public void Press(bool pressed)
    {
        if (mTrans == null) mTrans = transform;
        if (pressed)
        {
            mLastPos = UICamera.lastWorldPosition;
            // The plane's normal is the transform's back direction, so release points are measured
            // in the panel's own plane.
            mPlane = new Plane(mTrans.rotation * Vector3.back, mLastPos);
        }
        else
        {
            Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
            float dist = 0f;

            if (mPlane.Raycast(ray, out dist))
            {
                Vector3 currentPos = ray.GetPoint(dist);
                Vector3 offset = currentPos - mLastPos;
                mLastPos = currentPos;
                
                // Travel has to pass 0.2 world units either way. A leftward swipe with offset.x of
                // -0.5 moves to the next page, and anything between -0.2 and 0.2 changes nothing.
                if (offset.x < -0.2f)
                {
                    selectHeroManager.NowPage++;
                }
                else if (offset.x > 0.2f)
                {
                    selectHeroManager.NowPage--;
                }
            }
        }
    }
    public void Drag()
    {
    }
    void Update()
    {
    }
}
