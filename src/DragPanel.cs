/*
 * Turns a horizontal swipe on a UI element into hero navigation. On press it records the touch
 * point and builds a plane through it, facing along the object's rotation. On release it projects
 * the touch onto that plane and calls the show manager's Next or Previous, depending on the x
 * offset.
 */
using UnityEngine;

public class DragPanel : MonoBehaviour
{

    Vector3 mLastPos;
    Plane mPlane;
    Transform mTrans; 
    public System.Action Previous;
    public System.Action Next;

    void OnPress (bool pressed)
    {
	if (mTrans == null)
	    mTrans = transform;
	if ( pressed )
	{
	    // Remember the hit position       
	    mLastPos = UICamera.lastWorldPosition;
	    // Create the plane to drag along      
	    mPlane = new Plane(mTrans.rotation * Vector3.back,mLastPos );
	}
	else
	{
	    Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
	    float rayDistance = 0f;//射线击中距离
	    // If the release ray runs parallel to the plane, Raycast fails and the swipe is ignored.
	    if (mPlane.Raycast(ray, out rayDistance))
	    {
		Vector3 currentPos = ray.GetPoint(rayDistance);
		Vector3 delta = currentPos - mLastPos;
		mLastPos = currentPos;
		// A move of more than 0.2 world units to the left (e.g. delta.x = -0.5) goes to the next
		// hero, and more than 0.2 to the right goes to the previous one; a smaller move does
		// nothing.
		if (delta.x < -0.2f){
                    Debuger.LogError("next");
		    HeroShowManger.instance.Next(null);
                }
        else if (delta.x > 0.2f)
        {
            Debuger.LogError("previous");
            HeroShowManger.instance.Previous(null);
        }
	    }
	}
    }
}
