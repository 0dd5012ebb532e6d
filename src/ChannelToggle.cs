using UnityEngine;

/// <summary>
/// A channel tab of the chat window: a click shows that channel's messages.
/// </summary>
public class ChannelToggle : MonoBehaviour
{
    public ChannelTypeEnum mChannelType;

    private ChatManager mChatManager;

    public void Init(ChatManager chatManager)
    {
        mChatManager = chatManager;
        UIEventListener.Get(gameObject).onClick = ShowChannel;
    }

    void ShowChannel(GameObject sender)
    {
        mChatManager.InitShow(mChannelType);
    }
}
