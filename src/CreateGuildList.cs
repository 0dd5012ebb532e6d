/*
 * Requests the full guild list each time the object is enabled. On the first list reply after
 * that, it opens or reuses a child guild list panel and initialises it. isOpen gates this step, so
 * later replies are ignored until the next enable.
 */
using UnityEngine;

public class CreateGuildList : MonoBehaviour 
{
    GuildListPageControl guildListPageControl;
    public GameObject closeBtn;
    public UIToggle mainToggle;

    private bool isOpen;

    void Start()
    {
        UIEventListener.Get(closeBtn).onClick += Close;
    }

    void OnEnable()
    {
        // isOpen is set before the request goes out so that the reply to this request is handled.
        isOpen = true;
        PacketManager.OnReceiveEvent += OnReceive;
        Singleton<SendPacket>.Instance.LEAGUE_GET_LIST(LeagueListGetEnum.LeagueListGetEnumNoLimit, 0);
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    void OnReceive(Opcodes opcode)
    {
        switch (opcode)
        {
            case Opcodes.LEAGUE_GET_LIST:
                if (isOpen)
                {
                    // The child panel is created once and kept for later enables.
                    if (guildListPageControl == null)
                    {
                        guildListPageControl =
                            PopViewManager.CreateChildPopPanel("Lobby/GuildListPanel",
                                                               transform).GetComponent<GuildListPageControl>();
                    }
                    guildListPageControl.Init(true);
                    isOpen = false;
                }
                break;
            default:
                break;
        }
    }

    void Close(GameObject sender)
    {
        // Closing is done only by turning mainToggle on.
        mainToggle.value = true;
    }
}
