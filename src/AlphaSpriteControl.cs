/*
 * Fades an NGUI sprite's alpha back and forth between minAlpha and maxAlpha, starting at
 * startAlpha. It flips changeOrient each time alpha reaches or passes a bound.
 */
using UnityEngine;

public class AlphaSpriteControl : MonoBehaviour {
    public UISprite sprite;
    public float gap = 0.5f;
    public float minAlpha;
    public float startAlpha;
    public float maxAlpha = 1;
    public ChangeOrient changeOrient;
    public enum ChangeOrient
    {
        ChangeOrientUp,
        ChangeOrientDown,
    }
    float speed = 1;
	void Start () {
        sprite.alpha = startAlpha;
        // One full sweep takes gap seconds. For example, a range of 0 to 1 with gap 0.5 moves
        // alpha by 2 per second.
        speed = (maxAlpha - minAlpha) / gap;
	}
	
	// Update is called once per frame
	void Update () {
        if (changeOrient == ChangeOrient.ChangeOrientUp)
        {
            sprite.alpha += speed * Time.deltaTime;
            
            if (sprite.alpha >= maxAlpha)
            {
                changeOrient = ChangeOrient.ChangeOrientDown;
            }
        }
        else
        {
            sprite.alpha -= speed * Time.deltaTime;
            if (sprite.alpha <= minAlpha)
            {
                changeOrient = ChangeOrient.ChangeOrientUp;
            }
        }
	}
}
