/*
 * Crops one hero texture to a vertical slice for a multi-hero strip and, once Play is called,
 * fades that slice from white to mColor, holds it, then fades back, updating the color each
 * LateUpdate until all three phases have passed.
 */
using UnityEngine;
public class HeroTexAnim : MonoBehaviour
{
    public UITexture texture;
    public UISprite splitLineSprite;
    public float appearTime;
    public float redTime;
    public float redDisappearTime;
    public Color mColor;
    public bool isPlay;
    private float startTime;

    void Start()
    {
    }

    public void Reset(int texCount, Texture mTexture, int headPixel, int width)
    {
        //保存texture的实际尺寸
        int realWidth = mTexture.width;
        //计算分割后单一的texture的实际像素大小
        int itemWidth = realWidth / texCount;
        splitLineSprite.gameObject.SetActive(true);
        //设置分割线为贴图中头的位置
        float posX = Mathf.Clamp(headPixel * (itemWidth * 1f / width) - itemWidth * 0.5f, 0, realWidth - itemWidth);

        float uvX = Mathf.Clamp01(posX * 1f / realWidth);
        texture.mainTexture = mTexture;
        texture.color = Color.white;
        texture.depth = 3;
        texture.width = width;
        texture.uvRect = new Rect(uvX, 0, 1f / texCount, 1);
        // Puts the divider (width + 3) / 2 from the texture's origin; the 3 matches
        // MutiTexManager's default offsetWidth gap.
        splitLineSprite.transform.localPosition = new Vector3((width + 3) * 0.5f, 0, 0);
        splitLineSprite.depth = 4;
    }


    public void Play()
    {
        isPlay = true;
        startTime = Time.time;
    }

    void LateUpdate()
    {
        if (isPlay)
        {
            // Phases are timed from startTime. With 0.2, 0.5 and 0.3, the tint ramps in over 0–0.2
            // s, holds until 0.7 s, fades out by 1.0 s, and then isPlay clears. A phase of zero
            // length fails its strict comparison and is skipped, so its division never runs.
            if (Time.time - startTime < appearTime)
            {
                texture.color = Color.Lerp(Color.white, mColor, (Time.time - startTime) / appearTime);
            }
            else if (Time.time - startTime - appearTime < redTime)
            {
                texture.color = mColor;
            }
            else if (Time.time - startTime - appearTime - redTime < redDisappearTime)
            {
                texture.color = Color.Lerp(mColor, Color.white, (Time.time - startTime - appearTime - redTime) / redDisappearTime);
            }
            else
            {
                isPlay = false;
            }
        }
    }
}
