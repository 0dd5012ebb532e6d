/*
 * Pulses an NGUI texture's alpha between minAlpha and maxAlpha at a constant rate, starting from
 * startAlpha and reversing direction once alpha reaches either bound.
 */
using UnityEngine;

public class AlphaTextureControl : MonoBehaviour {
    public UITexture texture;
    public float gap = 0.5f;
    public float minAlpha;
    public float startAlpha;
    public float maxAlpha = 1f;
    public ChangeOrient changeOrient;
    public enum ChangeOrient
    {
        ChangeOrientUp,
        ChangeOrientDown,
    }
    float speed = 1;
	void Start () {
        texture.alpha = startAlpha;
        // The rate is the range divided by gap, so 0.2 to 1 with gap 0.5 runs at 1.6 per second. A
        // single frame's step can pass the bound before the direction turns.
        speed = (maxAlpha - minAlpha) / gap;
	}
	
	// Update is called once per frame
	void Update () {
        if (changeOrient == ChangeOrient.ChangeOrientUp)
        {
            texture.alpha += speed * Time.deltaTime;

            if (texture.alpha >= maxAlpha)
            {
                changeOrient = ChangeOrient.ChangeOrientDown;
            }
        }
        else
        {
            texture.alpha -= speed * Time.deltaTime;
            if (texture.alpha <= minAlpha)
            {
                changeOrient = ChangeOrient.ChangeOrientUp;
            }
        }
	}
}
