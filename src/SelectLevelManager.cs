using UnityEngine;

/// <summary>
/// Campaign popup (Lobby/SelectLevelPop): holds the gate entry panel (Lobby/GateInPanel: main line
/// or elite stages, then chapters and gates) and closes with its close button.
/// </summary>
public class SelectLevelManager : MonoBehaviour
{
    public GameObject closeBtn;

    private GateInManager gateInManager;

    void Start()
    {
        UIEventListener.Get(closeBtn).onClick = Close;
    }

    /// <summary>
    /// Opens the gate entry panel inside the popup, once.
    /// </summary>
    public void Init()
    {
        if (gateInManager == null)
        {
            gateInManager = PopViewManager.CreateChildPopPanel("Lobby/GateInPanel", transform).GetComponent<GateInManager>();
        }
    }

    void Close(GameObject sender)
    {
        AudioManager.Instance.PlayAudio(1015);
        PopViewManager.ClosePopPanel(gameObject);
    }
}
