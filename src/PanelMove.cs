/*
 * Passes NGUI presses to the nearest parent Movemanager, searched for on each press until one is
 * found; with none, presses are ignored.
 */
using UnityEngine;

public class PanelMove : MonoBehaviour
{
    Movemanager mMoveManager;

    void Start()
    {

    }

    void FindControl()
    {
        mMoveManager = NGUITools.FindInParents<Movemanager>(gameObject);
    }

    void Update()
    {
        
    }

    void OnPress(bool press)
    {
        if (mMoveManager == null) FindControl();
        if (mMoveManager == null) return;
        mMoveManager.Press(press);
    }

    void OnDrag(Vector2 delta)
    {
    }
}
