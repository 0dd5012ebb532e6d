/*
 * Moves one cloned message label in two tween stages and reports back to SystemChat. Move starts
 * stage one, sliding the label left by its width plus a 60-unit gap at 70 units per second. Each
 * call to GoOnMove advances one stage. The first call slides the label a further panel width and
 * asks SystemChat for the next message; the second removes the label from the list and destroys
 * it.
 */
using UnityEngine;

public class SystemMsgLab : MonoBehaviour {

    private float interval = 60f;
    private float speed = 70;
    private float mIndex;
    private float mPndex;
    private int mCount;
    public TweenPosition tweenPosition;
    private int isFinished;//1第一段完成，2第二段完成
    private GameObject mManagerObj;
    public int currentStep = 0;//当前步骤

	void Start ()
    {
        		
	}

    public void Move(float index, float pIndex, GameObject gameObj, int count)
    {
        currentStep = 1;
        mIndex = index;
        mPndex = pIndex;
        mManagerObj = gameObj;
        mCount = count;
        tweenPosition.from = new Vector3(163, 0, 0);
        // Example: a width of 200 tweens x from 163 to 163-260 = -97, over 260/70 ≈ 3.71 seconds.
        tweenPosition.to = new Vector3(163 - (index + interval), -2, 0);
        tweenPosition.duration = Mathf.Abs((index + interval)) / speed;
        tweenPosition.ResetToBeginning();
        tweenPosition.PlayForward();
        isFinished = 1;
    }

    public void GoOnMove()
    {
        if (isFinished == 2)
        {
            isFinished = 0;
            currentStep = 0;
            // Removes itself from the SystemChat on LobbyManager. SetActive on the mManagerObj
            // SystemChat then hides that object if its list is now empty.
            LobbyManager.Instance.systemChat.msgLabList.Remove(this);
            mManagerObj.GetComponent<SystemChat>().SetActive();
            Destroy(this.gameObject);
        }else if (isFinished == 1)
        {
            tweenPosition.from = transform.localPosition;
            // Example: a panel width of 400 moves the label 400 further left over 400/70 ≈ 5.71
            // seconds.
            tweenPosition.to = new Vector3(transform.localPosition.x - mPndex,-2,0);
            tweenPosition.duration = Mathf.Abs(mPndex) / speed;
            tweenPosition.ResetToBeginning();
            tweenPosition.PlayForward();
            currentStep = 2;
            mManagerObj.GetComponent<SystemChat>().Init();
            isFinished = 2;
        }
    }
}
