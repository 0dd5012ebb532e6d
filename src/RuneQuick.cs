/*
 * Animates one rune icon from a start slot to a destination. InitRunes sets the sprite, places the
 * icon at one of three fixed positions and fades and scales it in; Moving later shrinks it to half
 * size while flying it to either the refine target or the bag button, with a sound. Start caches
 * those two targets from RuneGame.Instance, so it must have run before Moving, and InitRunes must
 * have run so that stopPos is set.
 */
using UnityEngine;

public class RuneQuick : MonoBehaviour
{
    private GameObject resolve;
    private GameObject bag;

    Vector3 pos1 = new Vector3(-47, 36, 0);
    Vector3 pos2 = new Vector3(144, 36, 0);
    Vector3 pos3 = new Vector3(328, 36, 0);

    Vector3 smallScale = new Vector3(0.5f, 0.5f, 1);

    float timeInit = 0.3f;
    float timeMove = 0.3f;

    int stopPos;

    void Start()
    {
        bag = RuneGame.Instance.runeBagBtn;
        resolve = RuneGame.Instance.runeGamePanel.runeExpMc.gameObject;
    }
    public TweenAlpha tweenAlpha;
    public TweenPosition tweenPos;
    public TweenScale tweenScale;
    public void InitRunes(int startPos,int stopPos,string img)
    {
        this.stopPos = stopPos;
        KitBagAtlasManager.Instance.SetSprite(gameObject.GetComponent<UISprite>(), img);
        // A startPos other than 1, 2 or 3 leaves the current position unchanged.
        switch (startPos)
        {
            case 1:
                transform.localPosition = pos1;
                break;
            case 2:
                transform.localPosition = pos2;
                break;
            case 3:
                transform.localPosition = pos3;
                break;
        }
        tweenAlpha.from = 0;
        tweenAlpha.to = 1;
        tweenAlpha.duration = timeInit;
        tweenAlpha.enabled = true;
        // ResetToBeginning restarts each tween from its from value, so the fade and scale replay
        // after an earlier run.
        tweenAlpha.ResetToBeginning();
        tweenAlpha.PlayForward();
        
        tweenScale.from = Vector3.zero;
        tweenScale.to = Vector3.one;
        tweenScale.duration = timeInit;
        tweenScale.enabled = true;
        tweenScale.ResetToBeginning();
        tweenScale.PlayForward();
    }
    
    public void Moving()
    {
        tweenScale.from = Vector3.one;
        tweenScale.to = smallScale;
        tweenScale.duration = timeMove;
        tweenScale.enabled = true;
        tweenScale.ResetToBeginning();
        tweenScale.PlayForward();

        tweenPos.from = transform.localPosition;
        // With a stopPos other than 1 or 2, tweenPos.to keeps its previous target and no sound
        // plays.
        switch (stopPos)
        {
            
            case 1:
                tweenPos.to = resolve.transform.localPosition;
                AudioManager.Instance.PlayAudio(1000);
                break;
            case 2:
                tweenPos.to = bag.transform.localPosition;
                AudioManager.Instance.PlayAudio(1010);
                break;
        }
        tweenPos.duration = timeMove;
        tweenPos.enabled = true;
        tweenPos.ResetToBeginning();
        tweenPos.PlayForward();
    }
    public void HideRunes()
    {
        gameObject.SetActive(false);
    }

    public void Destroy()
    {
        Object.Destroy(gameObject);
    }

}
