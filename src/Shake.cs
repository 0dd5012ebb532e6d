/**
  * 
  * 震动的脚本，把脚本挂到需要震动的物体上
 */
using UnityEngine;
using System.Collections;

public class Shake : MonoBehaviour
{
    
    public float shakeTime = 1;
    public float xOffset = 10;
    public float yOffset = 10;
    public float zOffset = 0;
    public bool mIsNeedStartShake = false;

    /// <summary>
    /// Rest point for the shake: the current position is never read, so each frame's random offset
    /// is added to this value and the object ends here.
    /// </summary>
    public Vector3 startLocalPosition;

    private float shakeTimeControl;

    private void Start()
    {
        if (mIsNeedStartShake)
        {
            StartShake();
        }
    }

    public void StartShake()
    {
        // A call during a running shake only refills the timer, so just one coroutine runs at a
        // time.
        if(shakeTimeControl > 0)
        {
            shakeTimeControl = shakeTime;
            return;
        }

        shakeTimeControl = shakeTime;
        

        StartCoroutine(StartShakeEnum());
    }

    IEnumerator StartShakeEnum()
    {
        while (shakeTimeControl > 0)
        {
            // The timer starts at shakeTime and drops by 1/shakeTime per second, so a shake lasts
            // shakeTime squared seconds: 1 gives 1 s, 2 gives 4 s.
            shakeTimeControl -= Time.deltaTime/ shakeTime;

            float x = UnityEngine.Random.Range(-xOffset, xOffset);
            float y = UnityEngine.Random.Range(-yOffset, yOffset);
            float z = UnityEngine.Random.Range(-zOffset, zOffset);
            this.gameObject.transform.localPosition = startLocalPosition + new Vector3(x, y, z);
            yield return null;
        }

        this.gameObject.transform.localPosition = startLocalPosition;
    }

 }
