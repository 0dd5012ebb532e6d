/*
 * Keeps one static TCP client socket. SocketConnection opens it, IsConnect probes it and Send
 * writes whole packets. Receive reads available bytes into an accumulation buffer and passes each
 * complete length-prefixed packet to PacketManager. Buffers and the fill count are static, so a
 * partial packet waits for the next Receive. A zero-byte read or any receive error closes the
 * socket and sets it to null.
 */
using UnityEngine;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System;

public class UnitySocket 
{
   #region 成员
   public static Socket clientSocket = null;
   protected static int bytesReturned = 0;

   protected static byte[] recvBytes = new byte[65536];//0x10000 64k
   /// <summary>
   /// Accumulates unparsed bytes; recvBytesLen counts the valid bytes from index 0.
   /// </summary>
   protected static byte[] recvBytesTemp = new byte[65536];//0x10000 64k
   protected static int recvBytesLen = 0;
   #endregion


   static bool IsSocketConnected(Socket client)
   {
       // A zero-byte non-blocking send probes the connection without sending data; the original
       // blocking mode is restored in finally.
       bool blockingState = client.Blocking;
       try
       {
           byte[] tmp = new byte[1];
           client.Blocking = false;
           client.Send(tmp, 0, 0);
           return true;
       }
       catch (SocketException e)
       {
           // 产生 10035 == WSAEWOULDBLOCK 错误，说明被阻止了，但是还是连接的
           if (e.NativeErrorCode.Equals(10035))
               return true;
           else
               return false;
       }
       finally
       { 
           client.Blocking = blockingState;
       }
   }

    #region connection

   public static bool IsConnect()
   {
       try
       {
           if (clientSocket == null)
           {
               return false;
           }

           if (!clientSocket.Connected)
           {
               return false;
           }

           // Poll waits up to 1000 microseconds; readable with zero bytes available is the
           // closed-peer case.
           bool bpoll = clientSocket.Poll(1000, SelectMode.SelectRead);
           bool availabl = (clientSocket.Available == 0);

           if ((bpoll && availabl))
           {
               // 连接已中断           
               return false;
           }

           if (!IsSocketConnected(clientSocket))
           {
               return false;
           }

           return true;
       }
       catch(Exception e)
       {
           Debuger.Log(e.ToString());
       }
       // An exception during the checks is logged, and the method still reports connected.
       return true;
   }

   public static bool SocketConnection(string serverIP, int serverPort)
   { 
       // An existing live connection is reused and reported as success.
       if(IsConnect())
       {
           Debuger.LogError("SocketConnect success but want to connect repeat");
           return true;
       }

       clientSocket = new Socket(AddressFamily.InterNetwork,SocketType.Stream, ProtocolType.Tcp);
       // IPAddress.Parse runs before the try, so a malformed address string throws to the caller.
       IPEndPoint iep = new IPEndPoint(IPAddress.Parse(serverIP),serverPort);
       try
       {
           clientSocket.Connect(iep);
           if (IsConnect())
           {
               Debuger.Log(" Connect Success IP: " + serverIP.ToString() + " Port : " + serverPort.ToString());
               return true;
           }
       }
       catch (Exception e)
       {
           Debuger.Log(e.ToString());
           return false;
       }

       return false;
   }
   #endregion

   public static void Send(byte[] bytes)
   {
       if (!IsConnect())
       {
           Debuger.Log("socket send but, socket not connect, and now repeatconnect");
           // When disconnected, the packet is not sent, and GlobalModule is asked to reconnect.
           GlobalModule.Instance.RepeatConnect();

           return;
       }

       // This is a zero-timeout write poll; if the socket is not writable, the packet is only
       // logged, not queued.
       if (clientSocket.Poll(0, SelectMode.SelectWrite))
       {
           int res = clientSocket.Send(bytes, bytes.Length, 0);

           // Only for logging: the Int16 at byte offset 4 is read as the opcode.
           Int16 opcode = BitConverter.ToInt16(bytes, 4);
           Debuger.Log("send prototal " + (Opcodes)opcode + " len = " + res);

           if (bytes.Length != res)
           {
               Debuger.Log("Send Network Packets len err len = " + res + " byte.len = " + bytes.Length);
           }
       }
       else
       {
           Debuger.Log("socket send poll res = 0");
       }
    }

   public static void Receive()
   {
       if (clientSocket == null)
           return;
       if (clientSocket.Poll(0, SelectMode.SelectRead))
       {
           try
           {
               bool is_available = clientSocket.Available == 0;
               if (is_available)
               {
                    return;
               }

               SocketFlags temptFlags = SocketFlags.None;
               // Reads no more than the space left in recvBytesTemp, so the append below cannot
               // overflow.
               bytesReturned = clientSocket.Receive(recvBytes, 0, recvBytesTemp.Length - recvBytesLen, temptFlags);

               Buffer.BlockCopy(recvBytes, 0, recvBytesTemp, recvBytesLen, bytesReturned);
               recvBytesLen += bytesReturned;

               while (true)
               {
                   if (recvBytesLen < sizeof(int))
                       break;

                   // The Int32 prefix is the whole packet length including itself, so values under
                   // 4 or over 65536 are rejected.
                   int msgLen = BitConverter.ToInt32(recvBytesTemp, 0);
                   if (msgLen < sizeof(int) || msgLen > recvBytesTemp.Length)
                   {
                       throw new IOException("Invalid network packet length = " + msgLen);
                   }
                   if (msgLen <= recvBytesLen)
                   {
                       // The reader starts at offset 0 of the accumulation buffer, where the
                       // current packet begins.
                       MemoryStream netRequest = new MemoryStream(recvBytesTemp);
                       System.IO.BinaryReader br = new System.IO.BinaryReader(netRequest);
                       
                       recvBytesLen -= msgLen;

                       try
                       {
                           Singleton<PacketManager>.Instance.OnRecive(br);
                           br.BaseStream.Position += msgLen;
                       }                       
                       catch (Exception e)
                       {
                           Debuger.LogError(e.ToString());

                           netRequest.Close();
                       }
                       
                       netRequest.Close();
                       netRequest.Dispose();

                       br.Close();

                       // Shifts the leftover bytes to the front: with 30 bytes and a 12-byte
                       // packet, bytes 12 to 29 move to 0 to 17, and recvBytesLen becomes 18.
                       Buffer.BlockCopy(recvBytesTemp, msgLen, recvBytesTemp, 0, recvBytesLen);
                   }
                   else
                   {
                       break;
                   }
               }
 
               //服务器断开连接
               if (bytesReturned == 0)
               {
                   clientSocket.Close();
                   clientSocket = null;
               }
           }
           catch (Exception e)
           {
               clientSocket.Close();
               clientSocket = null;
               Debuger.LogError(e.ToString());
           }
       }
   }
}
