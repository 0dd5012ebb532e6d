/*
 * Makes its object pulse forever by growing its uniform scale from minRatio to maxRatio and
 * shrinking it back. Start sets the scale to minRatio; each Update moves all three axes by one
 * step in the current direction.
 */
using UnityEngine;

public class ZoomControl : MonoBehaviour {
    public float time = 1f;
    public float minRatio = 0.9f;
    public float maxRatio = 1.1f;
    private bool zoomInOrZoomOut = true;
    private float gap;

	// Use this for initialization
	void Start () {
        this.transform.localScale = new Vector3(minRatio, minRatio, minRatio);
        zoomInOrZoomOut = true;
	}
	
	// Update is called once per frame
	void Update () {
        // The range is spread over half of time, so a full cycle lasts about time seconds; e.g.
        // time 1, range 0.2, deltaTime 0.02 gives 0.002.
        gap = Time.deltaTime / (time * 2) * (maxRatio - minRatio);
        if (zoomInOrZoomOut)
        {
            this.transform.localScale = new Vector3(this.transform.localScale.x + gap, this.transform.localScale.y + gap, this.transform.localScale.z + gap);
            // The scale is not clamped, so it may overshoot a bound by up to one step.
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
            }
        }
	}
}
