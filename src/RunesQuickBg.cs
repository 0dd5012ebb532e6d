/*
 * Scrolls two background parts down 50 units per step, waiting about 0.01 seconds between steps
 * and wrapping each part back to y 300 once it reaches -300, until isPlaying is cleared.
 */
using UnityEngine;
using System.Collections;

public class RunesQuickBg : MonoBehaviour {
    public GameObject part1;
    public GameObject part2;

    public bool isPlaying=false;
	// Use this for initialization
	void Start () {
        
	}
	
    public void StartMoving()
    {
        part1.transform.localPosition = Vector3.one;
        // part1 starts at y 1 and part2 at y 300; part2 reaches -300 after 12 steps and jumps back
        // to 300.
        part2.transform.localPosition = new Vector3(0,300,0);

        isPlaying = true;

        StartCoroutine(Moving());
    }
    IEnumerator Moving()
    {
        float flag1 = part1.transform.localPosition.y;
        float flag2 = part2.transform.localPosition.y;

        flag1 -= 50;
        flag2 -= 50;

        if (flag1 <= -300)
        {
            flag1 = 300;
        }
        if (flag2 <= -300)
        {
            flag2 = 300;
        }

        part1.transform.localPosition = new Vector3(0, flag1, 0);
        part2.transform.localPosition = new Vector3(0, flag2, 0);

        yield return new WaitForSeconds(0.01f);
        if (isPlaying)
        {
            // Each step starts the next one as a new coroutine, so clearing isPlaying ends the
            // chain after the current step.
            StartCoroutine(Moving());
        }

    }
}
