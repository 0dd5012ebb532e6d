using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>The frames between the client and the game server, as PacketManager and SendPacket handle them.</summary>
public class ProtocolTests
{
    /// <summary>A success frame reaches its handler and the views; an error result shows its text and reaches the error listeners instead.</summary>
    [Fact]
    public void RepliesReachTheirHandlerOrTheErrorPath()
    {
        Client.EnterLobby();
        List<Opcodes> received = new List<Opcodes>();
        List<Opcodes> failed = new List<Opcodes>();
        Action<Opcodes> onReceive = op => received.Add(op);
        Action<Opcodes> onError = op => failed.Add(op);
        PacketManager.OnReceiveEvent += onReceive;
        PacketManager.ErrOnReceiveEvent += onError;
        try
        {
            Client.Push("104 0 i:1 i:3 i:7000");
            Assert.Equal(7000, Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SILVER));
            Assert.Contains(Opcodes.USER_ATTR_CHANGE, received);

            received.Clear();
            Client.Push("104 110 i:1 i:3 i:1");
            Assert.Equal(7000, Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_SILVER));
            Assert.DoesNotContain(Opcodes.USER_ATTR_CHANGE, received);
            Assert.Equal(new[] { Opcodes.USER_ATTR_CHANGE }, failed);
            Assert.Equal(Singleton<UserDataManager>.Instance.downLoadDataManager.mErrCodeProList[Errcode.ERR_USER_SLIVER_NOT_ENOUGH].mErrCodeStr, PopViewManager.Instance.textTips.text);

            failed.Clear();
            Client.Push("104 20001 s:\"Server restarts soon\"");
            Assert.Equal("Server restarts soon", PopViewManager.Instance.textTips.text);
            Assert.Empty(failed);
        }
        finally
        {
            PacketManager.OnReceiveEvent -= onReceive;
            PacketManager.ErrOnReceiveEvent -= onError;
        }
    }

    /// <summary>A request goes out as int32 length, int16 opcode, then the fields; a string is an int16 byte count and UTF-8.</summary>
    [Fact]
    public void RequestsAreWrittenInTheServersFrameLayout()
    {
        Client.EnterLobby();
        byte[] sent = null;
        lock (GameServer.Requests) sent = GameServer.Requests.Find(r => BitConverter.ToInt16(r, 0) == (short)Opcodes.LOGIN);

        MemoryStream expected = new MemoryStream();
        BinaryWriter w = new BinaryWriter(expected);
        w.Write((short)Opcodes.LOGIN);
        foreach (string s in new[] { "player1", "secret" })
        {
            w.Write((short)Encoding.UTF8.GetByteCount(s));
            w.Write(Encoding.UTF8.GetBytes(s));
        }
        Assert.Equal(expected.ToArray(), sent.AsSpan(0, (int)expected.Length).ToArray());
    }
}
