/*
 * Destroys its own GameObject two seconds after Start, through a coroutine started there.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 销毁自身
/// </summary>
public class DestroyGameObject : MonoBehaviour
{
    
	void Start () {
        StartCoroutine(Des());
    }

    IEnumerator Des()
    {
        yield return new WaitForSeconds(2f);
        Destroy(gameObject);
    }

}
