using UnityEngine;

/// <summary>
/// Lifts the pressed widget above the others while it is dragged and puts it back on release.
/// The guide removes it from its target so the target cannot be dragged away.
/// </summary>
public class DragLayer : MonoBehaviour
{
    private const int DragDepth = 100;

    void OnPress(bool isPressed)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
        {
            widget.depth += isPressed ? DragDepth : -DragDepth;
        }
    }
}
