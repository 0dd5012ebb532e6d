/*
 * Shows the latest three chat messages in a small label and opens the full chat window on click.
 * The label is rebuilt on Start and again whenever a CHAT_MSG_ADD_ONE packet arrives while the
 * component is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChatMini : MonoBehaviour
{
    public UILabel chatMiniLab;

    void Start()
    {
        ChatMiniLab();
    }

    public void ChatMiniLab()
    {
        List<ChatMsg> msgs = Singleton<UserDataManager>.Instance.mChatDataManager.mAllChatMsgList;
        string chatInfoStr = string.Empty;
        //每一次新获取的数据都添加进列表刷新
        List<ChatMsg> chatList = new List<ChatMsg>();
        if (msgs.Count != 0)
        {
            // Walks back from the newest entry over at most three indices; the i >= 0 check skips
            // indices below zero when fewer than three messages exist.
            for (int i = msgs.Count - 1; i > msgs.Count - 1 - 3; i--)
            {
                if (i >= 0)
                    chatList.Add(msgs[i]);
            }
        }
        // Restores ascending message-id order after the reverse walk, so the oldest of the three
        // is printed first.
        chatList.Sort(SortByMsgId);
        int num = 0;
        foreach (ChatMsg tmp in chatList)
        {
            string text = tmp.GetMsgText();
            if (string.Empty == text)
                continue;
            else
            {
                chatInfoStr += text;
                if(num<chatList.Count-1)
                    chatInfoStr += "\n";
                ++num;
            }
        }
        
        chatMiniLab.text = chatInfoStr;

        // Chooses the anchor from the rendered width: with fontSize 20, a width above 40 pins the
        // label bottom-right, otherwise top-left.
        if (chatMiniLab.width > chatMiniLab.fontSize * 2)
        {
            chatMiniLab.pivot = UIWidget.Pivot.BottomRight;
        }
        else
        {
            chatMiniLab.pivot = UIWidget.Pivot.TopLeft;
        }
    }

    /// <summary>
    /// Orders by ascending mMsgId.
    /// </summary>
    private int SortByMsgId(ChatMsg c1, ChatMsg c2)
    {
        if (c1.mMsgId < c2.mMsgId)
        {
            return -1;
        }
        return c1.mMsgId > c2.mMsgId ? 1 : 0;
    }

    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    private void OnReceive(Opcodes protocolID)
    {
        switch (protocolID)
        {
            case Opcodes.CHAT_MSG_ADD_ONE:
                //聊天界面
                ChatMiniLab();
                break;
        }
    }
    void OnClick()
    {
        PopViewManager.CreatePopPanel("Lobby/ChatWindowPanel");
        UIToggle fireTest = this.GetComponent<UIToggle>();
        if (fireTest != null)
        {
            fireTest.value = false;
        }
    }
}
