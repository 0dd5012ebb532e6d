using UnityEngine;

/// <summary>
/// The chat window's message list, one message per line, and its input: a submitted text is said
/// (CHAT_SAY) on the channel picked in the chat window's popup and the input is emptied. The
/// message comes back from the server like any other.
/// </summary>
public class ChatInput : MonoBehaviour
{
    public UILabel chatLabel;
    public UIInput input;

    void Start()
    {
        EventDelegate.Add(input.onSubmit, Say);
    }

    /// <summary>
    /// A message with no text to show is skipped.
    /// </summary>
    public void AddChatMsg(ChatMsg chatMsg)
    {
        string text = chatMsg.GetMsgText();
        if (text == string.Empty)
        {
            return;
        }
        chatLabel.text = string.IsNullOrEmpty(chatLabel.text) ? text : chatLabel.text + "\n" + text;
    }

    public void Reset()
    {
        chatLabel.text = string.Empty;
    }

    void Say()
    {
        if (input.value == string.Empty)
        {
            return;
        }
        Singleton<SendPacket>.Instance.CHAT_SAY(NGUITools.FindInParents<ChatManager>(gameObject).mChannelTypeEnum, input.value);
        input.value = string.Empty;
    }
}
