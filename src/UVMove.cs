using UnityEngine;

/// <summary>
/// Scrolls the texture of its UITexture sideways while isPlay is set (the combo text effect).
/// </summary>
public class UVMove : MonoBehaviour
{
    public bool isPlay;

    /// <summary>
    /// Texture widths scrolled per second.
    /// </summary>
    private const float Speed = 1f;
    private UITexture mTexture;

    void Awake()
    {
        mTexture = GetComponent<UITexture>();
    }

    public void Play()
    {
        isPlay = true;
    }

    void Update()
    {
        if (!isPlay)
        {
            return;
        }
        Rect uv = mTexture.uvRect;
        uv.x += Speed * Time.deltaTime;
        mTexture.uvRect = uv;
    }
}
