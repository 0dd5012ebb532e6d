/*
 * Saves the local position at Start, then calls the overridable Init hook.
 */
using UnityEngine;

public class DragFunction : MonoBehaviour {

    public Vector3 position;
    void Start()
    {
        position = transform.localPosition;
        Init();
	}

    protected virtual void Init()
    {
 
    }
}
