/*
 * Plays one grow-then-shrink pulse on demand. Nothing moves until StartZoom resets the scale to
 * minRatio and turns updating on; Update then steps the uniform scale up to maxRatio, back to
 * minRatio, and switches itself off.
 */
using UnityEngine;

public class ZoomOnce : MonoBehaviour {
    public float time = 1f;
    public float minRatio = 0.9f;
    public float maxRatio = 1.1f;
    private bool zoomInOrZoomOut = true;
    private float gap;

    private bool isNeedUpdate = false;

	// Use this for initialization
	void Start () {
   
	}
	
	// Update is called once per frame
	void Update () {
        if (isNeedUpdate)
        {
            gap = Time.deltaTime / (time * 2) * (maxRatio - minRatio);
            if (zoomInOrZoomOut)
            {
                this.transform.localScale = new Vector3(this.transform.localScale.x + gap, this.transform.localScale.y + gap, this.transform.localScale.z + gap);
                if (this.transform.localScale.x >= maxRatio)
                {
                    zoomInOrZoomOut = false;
                }
            }
            else
            {
                gap = -gap;
                this.transform.localScale = new Vector3(this.transform.localScale.x + gap, this.transform.localScale.y + gap, this.transform.localScale.z + gap);
                if (this.transform.localScale.x <= minRatio)
                {
                    zoomInOrZoomOut = true;
                    // Direction is reset to growing here, so the next StartZoom begins with an
                    // upward pass.
                    isNeedUpdate = false;
                }
            }
        }
	}

    public void StartZoom()
    {
        isNeedUpdate = true;

        // Calling this mid-shrink snaps to minRatio while still shrinking, so the pulse ends on
        // the next frame.
        this.transform.localScale = new Vector3(minRatio, minRatio, minRatio);
    }
}
