/*
 * Turns client requests into binary packets with a length prefix and passes each one to
 * UnitySocket.Send, with one public method per request. A request method either passes a boxed
 * argument list straight to SendPacketData, with the Int16 opcode as the first element, or builds
 * the list step by step through SendPacketIni, the Push helpers and SendToServer, which all share
 * mSendPacketDataList. SendPacketData resets mWaitOpCode to PROC_CLIENT_SUCCESS on every send.
 * Methods that want a reply tracked therefore set mWaitOpCode only after the send, either through
 * SendPacketDataWaitOpCode or by assigning it directly. Many methods also change local user data
 * before sending, or return without sending when a local check fails, and many ask GlobalModule to
 * show loading.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The constructor is protected, so callers reach the instance through
/// Singleton&lt;SendPacket&gt;.Instance, as Login_TBT does. The wait marker and the builder list
/// live on that instance and are shared by every request method.
/// </summary>
public class SendPacket:Singleton<SendPacket>
{
    /// <summary>
    /// 可以将WaitOpCode这个变量作为一个等待标志
    /// </summary>
    public Opcodes mWaitOpCode;

    /// <summary>
    /// Scratch list for the builder path. SendPacketIni clears it and puts the opcode first, the
    /// Push helpers append to it, and SendToServer copies it out. Because the field is shared, each
    /// build must reach SendToServer before another SendPacketIni starts, or the earlier entries
    /// are lost.
    /// </summary>
    List<object> mSendPacketDataList =new List<object>();

    /// <summary>
    /// Being protected, this stops code outside the class and its subclasses from calling new on
    /// it.
    /// </summary>
    protected SendPacket()
    {

    }

    /// <summary>
    /// Boxes the value as Int32, which SendPacketData counts and writes as 4 little-endian bytes.
    /// </summary>
    private void PushInt(int val)
    {
        mSendPacketDataList.Add(val);
    }

    /// <summary>
    /// Boxes the value as Int16. SendPacketData matches Int16 by exact type, so the cast to short
    /// is what picks the 2-byte write.
    /// </summary>
    private void PushInt16(short val)
    {
        mSendPacketDataList.Add(val);
    }

    /// <summary>
    /// A string goes on the wire as an Int16 count of its UTF-8 bytes, followed by those bytes.
    /// </summary>
    private void PushString(string str)
    {
        mSendPacketDataList.Add(str);
    }

    /// <summary>
    /// Copies the built list into an object array and sends it through SendPacketData. The list is
    /// not cleared here; the next SendPacketIni clears it.
    /// </summary>
    private void SendToServer()
    {
        int length=mSendPacketDataList.Count;
        object[] dataList=new object[length];
        for (int i = 0; i < length; i++)
        {
            dataList[i]=mSendPacketDataList[i];
        }
        // SendPacketData resets mWaitOpCode. Builder methods that track a reply therefore assign
        // mWaitOpCode after this call returns.
        SendPacketData(dataList);
    }

    /// <summary>
    /// Starts a builder packet. Casting to short boxes the opcode as Int16, which passes
    /// SendPacketData's exact-type check. A boxed Opcodes enum would fall into the unsupported
    /// branch and be dropped from the packet.
    /// </summary>
    private void SendPacketIni(Opcodes opcodes)
    {
        mSendPacketDataList.Clear();
        mSendPacketDataList.Add((short)opcodes);
    }

    /// <summary>
    /// 发包，还需要监听这个opcode，监听到之后还需要解绑这个opcode
    /// </summary>
    /// <param name="dataList"></param>
    public void SendPacketDataWaitOpCode(params object[] dataList)
    {
        // Sends first, because SendPacketData sets mWaitOpCode back to PROC_CLIENT_SUCCESS. A wait
        // code assigned before this call would be overwritten.
        SendPacketData(dataList);
        // Unboxing needs dataList[0] to be exactly a boxed Int16. An Int32 or enum there throws
        // InvalidCastException, and an empty array throws IndexOutOfRangeException, in both cases
        // after the send.
        Int16 opCode=(Int16)dataList[0];
        // The numeric opcode is reinterpreted as an Opcodes value. For example, the (Int16)4 sent
        // by GET_RECOMMEND_SERVER leaves mWaitOpCode equal to (Opcodes)4.
        this.mWaitOpCode=(Opcodes)opCode;
    }

    /// <summary>
    /// Makes two passes over dataList. The first adds up the packet size, and the second writes the
    /// same values in the same order into a buffer of exactly that size, which is then sent whole.
    /// </summary>
    public void SendPacketData(params object[] dataList)
    {
        // Every send clears the wait marker. A packet sent without waiting therefore replaces any
        // opcode an earlier request was still waiting on.
        mWaitOpCode=Opcodes.PROC_CLIENT_SUCCESS;
        //计算长度
        int length = 2;
        // The count starts at 2, though the header written later is a 4-byte Int32. Each Int16 is
        // counted as 4 bytes though it is written as 2. When the opcode is the only Int16, the two
        // differences cancel. Example: KEEP_ALIVE sends only (Int16)6, so the count is 2 + 4 = 6,
        // and the writer emits 4 bytes of length plus 2 of opcode, also 6.
        foreach (object val in dataList)
        {
            // A null element throws NullReferenceException here. This loop sits outside the try
            // block, so nothing is sent and the exception reaches the caller.
            Type type = val.GetType();
            // Types are matched exactly. Enums, bool, byte and other numeric types fall through to
            // the error branch, which is why callers cast enum arguments to Int32 before passing
            // them.
            if (type == typeof(Int16))
                length += sizeof(Int32);
            else if (type == typeof(Int32))
                length += sizeof(Int32);
            else if (type == typeof(Int64))
                length += sizeof(Int64);
            else if (type == typeof(string))
            {
                // Counts a 2-byte prefix plus the UTF-8 byte length, not the character count. For
                // example, "abc" adds 5, while two characters that each take 3 bytes in UTF-8 add
                // 8.
                length += sizeof(Int16) + System.Text.Encoding.UTF8.GetBytes((string)val).Length;
            }
            else
            {
                // An unsupported value adds nothing to the size, and the write loop skips it too.
                // The packet is still sent, just without that value.
                Debug.LogError("sendtype not support, type = " + type);
            }
        }

        //开辟内存空间
        byte[] packet = new byte[length];
        //数据写进流里
        MemoryStream mStream = new MemoryStream(packet);
        // The MemoryStream wraps the fixed-size array and cannot grow. Writing past the counted
        // size throws NotSupportedException, which the catch below logs, and the packet is not
        // sent.
        BinaryWriter mWriter = new BinaryWriter(mStream);

        try
        {
            // The first 4 bytes hold the total packet size, including these 4, as a little-endian
            // Int32.
            mWriter.Write(length);

            foreach (object val in dataList)
            {
                Type type = val.GetType();
                // Uses the same exact-type dispatch and order as the sizing loop. The two loops
                // must stay in step, or the buffer ends up filled differently from how it was
                // sized.
                if (type == typeof(Int16))
                {
                    mWriter.Write((Int16)val);
                }
                else if (type == typeof(Int32))
                {
                    mWriter.Write((Int32)val);
                }
                else if (type == typeof(Int64))
                {
                    mWriter.Write((Int64)val);
                }
                else if (type == typeof(string))
                {
                    // The byte count is cast to Int16 without a check. A string whose UTF-8 form
                    // is longer than 32767 bytes gets a wrapped, negative prefix.
                    mWriter.Write((Int16)(System.Text.Encoding.UTF8.GetBytes((string)val).Length));
                    // Encodes the string again. UTF-8 encoding of the same string always gives the
                    // same bytes, so they match what the sizing pass counted.
                    mWriter.Write(System.Text.Encoding.UTF8.GetBytes((string)val));
                }
                else
                {
                    // Writes nothing for unsupported types, matching the sizing loop, which
                    // counted nothing for them.
                    UnityEngine.Debug.LogError("sendtype not support, type = " + type);
                }
            }
            // Sends only after every value has been written. Any exception above skips the send.
            UnitySocket.Send(packet);
        }
        catch (Exception ex)
        {
            // Write and send errors are logged and swallowed, so a caller cannot tell a failed
            // send from a successful one. SendPacketDataWaitOpCode still sets its wait code
            // afterwards.
            Debuger.LogError(ex.ToString());
        }
        // Reached both after a successful send and after a caught exception, so the stream and
        // writer are closed on either path.
        mStream.Close();
        mStream.Dispose();
        mWriter.Close();
    }

    /// <summary>
    /// Sends one of two login forms, chosen by CurrentPlatEnum. The base platform sends opcode 1
    /// with the password as entered and waits on that opcode. Any other platform sends opcode 15
    /// with an MD5 of the password plus the platform, runtime platform and version, and sets no
    /// wait code.
    /// </summary>
    public void LOGIN(string aliasAccountName,string pwd)
    {
        // The version record is read before branching because both branches send its tVersion.
        PlatVersionCode code = GlobalModule.Instance.mPlatDataManager.mPlatVersionCodeManager.GetPlatVersionCode();
        PlatEnum platEnum = GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum;
        if (platEnum == PlatEnum.PlatEnumBase)
        {
            // Only the account alias is logged; the password is not.
            Debuger.Log("LOGIN accountName = " + aliasAccountName);
            // tVersion is passed without a cast, so its declared type decides how it is written.
            // It must be Int16, Int32, Int64 or string, or SendPacketData drops it.
            SendPacketDataWaitOpCode((Int16)1, aliasAccountName, pwd, code.GetPlatVersionCodeForRuntime().tVersion);
        }
        else
        {
            // Md5.GetMd5Str is applied only on non-base platforms. The base platform sends the
            // password unchanged.
            string mdgPwd = Md5.GetMd5Str(pwd);
            Debuger.Log("LOGIN accountName = " + aliasAccountName);
            // Field order after the opcode: alias, hashed password, platform enum, runtime
            // platform, version.
            SendPacketData((Int16)15, aliasAccountName, mdgPwd, (Int32)platEnum, (Int32)code.GetPlatVersionCodeForRuntime().mMyRuntimePlatform, code.GetPlatVersionCodeForRuntime().tVersion);
        }

        // Runs after either branch, so the value stored is always the password as entered, never
        // its hash.
        MyPlayerPrefs.SetPwd(pwd);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// Splits the same way as LOGIN: opcode 3 with the name and raw password on the base platform,
    /// otherwise opcode 16 with the MD5 password plus platform and version. Neither branch sets a
    /// wait code.
    /// </summary>
    public void REGISTER_ACCOUNT(string accountName,string accountPwd)
    {
        PlatEnum platEnum = GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum;
        if (platEnum == PlatEnum.PlatEnumBase)
        {
            SendPacketData((Int16)3, accountName, accountPwd);
        }
        else
        {
            // The version record is fetched only in the non-base branch, the only one that sends
            // it.
            PlatVersionCode code = GlobalModule.Instance.mPlatDataManager.mPlatVersionCodeManager.GetPlatVersionCode();
            string mdgPwd = Md5.GetMd5Str(accountPwd);
            SendPacketData((Int16)16, accountName, mdgPwd, (Int32)platEnum, (Int32)code.GetPlatVersionCodeForRuntime().mMyRuntimePlatform, code.GetPlatVersionCodeForRuntime().tVersion);
        }

        // Stores the entered password, unhashed, right after the request is sent and before any
        // reply.
        MyPlayerPrefs.SetPwd(accountPwd);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// Both branches send opcode 17 with the same field order and differ only in whether pwd is
    /// hashed. On the base platform, the Int32 sent for the platform is PlatEnumBase itself.
    /// </summary>
    public void REGISTER_PLAT_BY_TYPE_WITH_MAIL(string aliasName, string pwd, string mail)
    {
        PlatEnum platEnum = GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum;
        PlatVersionCode code = GlobalModule.Instance.mPlatDataManager.mPlatVersionCodeManager.GetPlatVersionCode();
        if (platEnum == PlatEnum.PlatEnumBase)
        {
            SendPacketData((Int16)17, aliasName, pwd, mail, (Int32)platEnum, (Int32)code.GetPlatVersionCodeForRuntime().mMyRuntimePlatform, code.GetPlatVersionCodeForRuntime().tVersion);
        }
        else
        {
            string mdgPwd = Md5.GetMd5Str(pwd);
            // The mail string goes between the password and the platform fields, each string with
            // its own Int16 byte count.
            SendPacketData((Int16)17, aliasName, mdgPwd, mail, (Int32)platEnum, (Int32)code.GetPlatVersionCodeForRuntime().mMyRuntimePlatform, code.GetPlatVersionCodeForRuntime().tVersion);
        }

        MyPlayerPrefs.SetPwd(pwd);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// Sends opcode 18 with the stored alias followed by the new one, then the password (hashed off
    /// the base platform), mail, platform and version. It shows no loading indicator and sets no
    /// wait code.
    /// </summary>
    public void BIND_ACCOUNT(string newAliasName, string pwd, string mail)
    {
        // The old alias is read from local preferences rather than passed in, so it is whatever
        // MyPlayerPrefs.GetAccountAlias returns at call time.
        string oldAliasName = MyPlayerPrefs.GetAccountAlias();
        PlatEnum platEnum = GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum;
        PlatVersionCode code = GlobalModule.Instance.mPlatDataManager.mPlatVersionCodeManager.GetPlatVersionCode();
        if (platEnum == PlatEnum.PlatEnumBase)
        {
            SendPacketData((Int16)18, oldAliasName, newAliasName, pwd, mail, (Int32)platEnum, (Int32)code.GetPlatVersionCodeForRuntime().mMyRuntimePlatform, code.GetPlatVersionCodeForRuntime().tVersion);
        }
        else
        {
            string mdgPwd = Md5.GetMd5Str(pwd);
            SendPacketData((Int16)18, oldAliasName, newAliasName, mdgPwd, mail, (Int32)platEnum, (Int32)code.GetPlatVersionCodeForRuntime().mMyRuntimePlatform, code.GetPlatVersionCodeForRuntime().tVersion);
        }

        // Stores the new password unhashed whatever the platform, before any reply arrives.
        MyPlayerPrefs.SetPwd(pwd);
    }

    /// <summary>
    /// Registers with the device id as the account name and a newly generated password, under
    /// opcode 19 in both branches.
    /// </summary>
    public void QUICK_REGISTER()
    {
        string accountName = UserDeviceInfo.DeviceId;
        // Format "N" gives 32 hexadecimal digits with no hyphens. The base platform sends that
        // 32-character string; other platforms send its MD5.
        string pwd = Guid.NewGuid().ToString("N");
        PlatEnum platEnum = GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum;
        PlatVersionCode code = GlobalModule.Instance.mPlatDataManager.mPlatVersionCodeManager.GetPlatVersionCode();
        if (platEnum == PlatEnum.PlatEnumBase)
        {
            SendPacketData((Int16)19, accountName, pwd, (Int32)platEnum, (Int32)code.GetPlatVersionCodeForRuntime().mMyRuntimePlatform, code.GetPlatVersionCodeForRuntime().tVersion);
        }
        else
        {
            string mdgPwd = Md5.GetMd5Str(pwd);
            SendPacketData((Int16)19, accountName, mdgPwd, (Int32)platEnum, (Int32)code.GetPlatVersionCodeForRuntime().mMyRuntimePlatform, code.GetPlatVersionCodeForRuntime().tVersion);
        }

        // SetPwd is the only place this method keeps the generated password.
        MyPlayerPrefs.SetPwd(pwd);
    }

    /// <summary>
    /// 设置语言
    /// </summary>
    public void SET_LANGUAGE()
    {
        // Reads the language from Config's jsConfig. USER_LANGUAGE instead sends the
        // LanguageControlManager's current value under opcode 120.
        SendPacketData((Int16)20, (Int32)Config.Instance.jsConfig.languageEnum);
    }

    /// <summary>
    /// Sends opcode 4 with the account name and version data and waits on that opcode. The platform
    /// field comes from the version record's mPlatEnum, not from CurrentPlatEnum as the login
    /// methods use.
    /// </summary>
    public void GET_RECOMMEND_SERVER(string accountName)
    {
        PlatVersionCode code = GlobalModule.Instance.mPlatDataManager.mPlatVersionCodeManager.GetPlatVersionCode();
        Debuger.Log("code.mPlatEnum = " + code.mPlatEnum + " code.GetPlatVersionCodeForRuntime().mMyRuntimePlatform = " + code.GetPlatVersionCodeForRuntime().mMyRuntimePlatform + " code.GetPlatVersionCodeForRuntime().tVersion = " + code.GetPlatVersionCodeForRuntime().tVersion);

        SendPacketDataWaitOpCode((Int16)4, accountName, (Int32)code.mPlatEnum, (Int32)code.GetPlatVersionCodeForRuntime().mMyRuntimePlatform, code.GetPlatVersionCodeForRuntime().tVersion);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// Sends the password as passed, with no hashing, and serverId as a 4-byte Int32. The reply is
    /// tracked as opcode 5.
    /// </summary>
    public void ENTER_GAME(string accountName,string accountPwd,int serverId)
    {
        SendPacketDataWaitOpCode((Int16)5, accountName, accountPwd, serverId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 进入大厅
    /// </summary>
    /// <param name="accountName"></param>
    public void USER_ENTER_LOBBY(string accountName)
    {
        // The server id comes from preferences, so a server must have been saved there before this
        // is called.
        int serverId = MyPlayerPrefs.GetServerId();
        Debuger.Log("USER_ENTER_LOBBY serverId = " + serverId + " accountName = " + accountName);
        // Sets no wait code, though loading is shown.
        SendPacketData((Int16)101, accountName, serverId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 进入大厅，带语言版本
    /// </summary>
    /// <param name="accountName"></param>
    public void USER_ENTER_LOBBY_WITH_LANGUAGE(string accountName)
    {
        // Same as USER_ENTER_LOBBY but under opcode 123, with the current language added as a
        // final Int32.
        int serverId = MyPlayerPrefs.GetServerId();
        Debuger.Log("USER_ENTER_LOBBY serverId = " + serverId + " accountName = " + accountName + " language = " + GlobalModule.Instance.mLanguageControlManager.mLanguageEnumCur);
        SendPacketData((Int16)123, accountName, serverId, (Int32)GlobalModule.Instance.mLanguageControlManager.mLanguageEnumCur);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 体力恢复
    /// </summary>
    public void USER_MUSCLE_RECOVER()
    {
        // Opcode-only packet: 6 bytes on the wire, with no wait code and no loading.
        SendPacketData((Int16)112);
    }

    /// <summary>
    /// 购买体力
    /// </summary>
    public void USER_MUSCLE_BUY()
    {
        // Waits on 113 and shows loading, unlike the recovery request above, which does neither.
        SendPacketDataWaitOpCode((Int16)113);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// A 6-byte packet that nothing waits for. Because of the reset in SendPacketData, a pause sent
    /// while another reply is awaited clears that wait.
    /// </summary>
    public void USER_PAUSE()
    {
        SendPacketData((Int16)114);
    }

    /// <summary>
    /// The same 6-byte shape as USER_PAUSE, under opcode 115.
    /// </summary>
    public void USER_PAUSE_BACK()
    {
        SendPacketData((Int16)115);
    }

    /// <summary>
    /// Sends four strings, the device id, model, operating system and graphics device name, each
    /// with its own byte-count prefix.
    /// </summary>
    public void USER_DEVICE_INFO()
    {
        Debuger.Log("ChangeDevice");
        SendPacketData((Int16)116, UserDeviceInfo.DeviceId, UserDeviceInfo.deviceModel, UserDeviceInfo.operatingSystem, UserDeviceInfo.graphicsDeviceName);
    }

    public void USER_LOACL_TABLE_VERSION()
    {
        // Skipped entirely when ServerConfig marks a test build. Otherwise sends the stored table
        // version, whose type must be one SendPacketData supports.
        if (!Singleton<ServerConfig>.Instance.mIsTest)
        {
            SendPacketData((Int16)118, MyPlayerPrefs.GetTableVersionCode());
        }
        
    }

    public void USER_BUG_REPORT(string msg)
    {
        // The free-text message goes last, after three device strings. Its UTF-8 size must fit the
        // Int16 prefix.
        SendPacketData((Int16)117, UserDeviceInfo.deviceModel, UserDeviceInfo.operatingSystem, UserDeviceInfo.graphicsDeviceName, msg);
    }

    public void USER_INVALID()
    {
        // Opcode-only, 6 bytes, no reply tracked.
        SendPacketData((Int16)119);
    }

    public void USER_LANGUAGE()
    {
        // Sends the language held by LanguageControlManager, cast to Int32 so that it is written
        // rather than skipped.
        SendPacketData((Int16)120, (Int32)GlobalModule.Instance.mLanguageControlManager.mLanguageEnumCur);
    }

    public void USER_ENERGY_RECOVER()
    {
        // Opcode-only recovery notice, same shape as USER_MUSCLE_RECOVER.
        SendPacketData((Int16)121);
    }

    public void USER_SEARCH_NUM_RECOVER()
    {
        // Opcode-only, with no wait code and no loading.
        SendPacketData((Int16)122);
    }

    public void Login_TBT(string idTbt)
    {
        // Forwards to LOGIN_PLAT_BY_TYPE with the PlatTbt sub-platform. That method already shows
        // loading, so the call below shows it a second time.
        Singleton<SendPacket>.Instance.LOGIN_PLAT_BY_TYPE(PlatTorreTorSubEnum.PlatTbt, idTbt);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 平台方渠道登录的地方只发送idPlat和平台type
    /// </summary>
    /// <param name="platEnum"></param>
    /// <param name="idPlat"></param>
    public void LOGIN_PLAT_BY_TYPE(PlatTorreTorSubEnum platEnum, string idPlat)
    {
        // No password is sent on this path. The packet is opcode 12, the sub-platform as Int32,
        // idPlat, the runtime platform and the version, with no wait code.
        PlatVersionCode code = GlobalModule.Instance.mPlatDataManager.mPlatVersionCodeManager.GetPlatVersionCode();
        Debuger.Log("code.GetPlatVersionCodeForRuntime().mMyRuntimePlatform = " + code.GetPlatVersionCodeForRuntime().mMyRuntimePlatform + " code.GetPlatVersionCodeForRuntime().tVersion = " + code.GetPlatVersionCodeForRuntime().tVersion);
        SendPacketData((Int16)12, (Int32)platEnum, idPlat, (Int32)code.GetPlatVersionCodeForRuntime().mMyRuntimePlatform, code.GetPlatVersionCodeForRuntime().tVersion);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 腾讯/企鹅/微信平台获取session 只发送platenum和myruntimeplatform
    /// </summary>
    public void LOGIN_SESSION()
    {
        // The base platform is refused with an error log, and nothing is sent.
        PlatEnum platEnum = GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum;
        if (platEnum == PlatEnum.PlatEnumBase)
        {
            Debug.LogError("LOGIN_SESSION platEnum is base get session");
            return;
        }
        // Starts as RuntimePlatformBase and keeps that value for any platform other than Android
        // or iPhone. In that case the error is logged but the packet is still sent with the base
        // value.
        MyRuntimePlatform myRuntimePlatform = MyRuntimePlatform.RuntimePlatformBase;

        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                myRuntimePlatform = MyRuntimePlatform.RuntimePlatformAndroid;
                break;
            case RuntimePlatform.IPhonePlayer:
                myRuntimePlatform = MyRuntimePlatform.RuntimePlatformIos;
                break;
            default:
                Debug.LogError("LOGIN_SESSION Application.platform err, Application.platform = " + Application.platform);
                break;
        }
        // Sends only two Int32s after the opcode: 2 + 4 + 8 = 14 bytes.
        SendPacketData((Int16)13, (Int32)platEnum, (Int32)myRuntimePlatform);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 心跳包
    /// </summary>
    public void KEEP_ALIVE()
    {
        // Heartbeat of 6 bytes. Like any SendPacketData call it resets mWaitOpCode, so a heartbeat
        // sent during a pending request clears that wait marker.
        SendPacketData((Int16)6);
    }

    /// <summary>
    /// 获取推荐名字协议
    /// </summary>
    /// <param name="sexType"></param>
    public void USER_GET_RECOMMEND_NICK_NAME(SexType sexType)
    {
        // sexType is cast to Int32 because an enum boxed as itself would be dropped by
        // SendPacketData.
        SendPacketDataWaitOpCode((Int16)103, (Int32)sexType);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 获取推荐名字协议，带语言版本
    /// </summary>
    /// <param name="sexType"></param>
    public void USER_GET_RECOMEND_NICK_NAME_BY_LANGUAGE(SexType sexType)
    {
        // The language variant uses opcode 124 and shows loading but sets no wait code, unlike the
        // older request above.
        SendPacketData((Int16)124, (Int32)sexType, (Int32)GlobalModule.Instance.mLanguageControlManager.mLanguageEnumCur);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 创建城主角色
    /// </summary>
    public void USER_CREATE_ROLE_BY_HERO(string accountName,string nickName, int roleSelectHeroProId)
    {
        // Packet layout: opcode, two strings, then the hero id and the saved server id as Int32s.
        // No wait code is set.
        SendPacketData((Int16)109, accountName, nickName, roleSelectHeroProId, MyPlayerPrefs.GetServerId());
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 创建城主角色
    /// </summary>
    public void USER_CREATE_ROLE_BY_LANGUAGE(string accountName, string nickName, int roleSelectHeroProId)
    {
        // Same as USER_CREATE_ROLE_BY_HERO under opcode 125, with the current language added as a
        // final Int32.
        SendPacketData((Int16)125, accountName, nickName, roleSelectHeroProId, MyPlayerPrefs.GetServerId(), (Int32)GlobalModule.Instance.mLanguageControlManager.mLanguageEnumCur);
        GlobalModule.Instance.ShowLoading();
    }

    public void HERO_UP_LV(int heroId)
    {
        // Opcode plus one Int32, 10 bytes, with the reply tracked as 202.
        SendPacketDataWaitOpCode((Int16)202, heroId);
        GlobalModule.Instance.ShowLoading();
    }

    public void HERO_LV_UP_QUICK(int heroId)
    {
        // The quick level-up has the same 10-byte shape as HERO_UP_LV under opcode 208.
        SendPacketDataWaitOpCode((Int16)208, heroId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 转换武将
    /// </summary>
    /// <param name="heroId"></param>
    /// <param name="offerList"></param>
    public void HERO_TURN(int heroId, List<int> offerList)
    {
        // The list length goes before the ids so the receiver knows how many follow. Example:
        // heroId 7 with offers [3, 5] sends opcode, 7, 2, 3, 5, which is 2 + 4 + 4*4 = 22 bytes.
        SendPacketIni(Opcodes.HERO_TURN);
        PushInt(heroId);
        PushInt(offerList.Count);
        foreach (int offerId in offerList)
        {
            PushInt(offerId);
        }
        SendToServer();
        // Assigned after SendToServer because the send resets the marker.
        mWaitOpCode = Opcodes.HERO_TURN;
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 派遣武将
    /// </summary>
    /// <param name="heroId"></param>
    public void HERO_SEND(int heroId)
    {
        // Sends one Int32 and waits on 205.
        SendPacketDataWaitOpCode((Int16)205, heroId);
        GlobalModule.Instance.ShowLoading();
    }

    public void HERO_UP_STAR(int heroId)
    {
        // Sends one Int32 and waits on 206.
        SendPacketDataWaitOpCode((Int16)206, heroId);
        GlobalModule.Instance.ShowLoading();
    }

    public void HERO_UP_STAR_2(int heroId, List<RewardGoodPro> offerList)
    {
        // Each entry adds two Int32s, the card id and its count, after the entry count. Two
        // rewards give 2 + 4 + 4 + 4 + 16 = 30 bytes.
        SendPacketIni(Opcodes.HERO_UP_STAR_2);
        PushInt(heroId);
        PushInt(offerList.Count);
        foreach (RewardGoodPro reward in offerList)
        {
            // Every entry needs a non-null mCard, or GetId throws and SendToServer is never
            // reached.
            PushInt(reward.mCard.GetId());
            PushInt(reward.mRewardNum);
        }
        SendToServer();
        // The reply is tracked under HERO_UP_STAR_2, set after the send.
        mWaitOpCode = Opcodes.HERO_UP_STAR_2;
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 修改编制位置
    /// </summary>
    public void TROOP_SEAT_CHANGE(int srcSeatId, int desSeatId)
    {
        // Local troop data is changed first. On any error the method returns without a log, and
        // the server is never told.
        Errcode errCode = Singleton<UserDataManager>.Instance.troopDataManager.ChangeSeat(srcSeatId, desSeatId);
        if (errCode!=Errcode.PROC_CLIENT_SUCCESS)
        {
            return;
        }

        SendPacketData((Int16)303, srcSeatId, desSeatId);
    }

    /// <summary>
    /// 修改编制位置武将
    /// </summary>
    public Errcode TROOP_HERO_CHANGE(int seatId, int heroId)
    {
        // Logs the local error and returns it. The server request goes out only after the local
        // change succeeded.
        Errcode errCode = Singleton<UserDataManager>.Instance.troopDataManager.HeroChange(seatId, heroId);
        if (errCode!=Errcode.PROC_CLIENT_SUCCESS)
        {
            Debuger.LogError("HeroChange err, errCode = " + errCode);
            return errCode;
        }
        // On success the caller gets PROC_CLIENT_SUCCESS, and no reply opcode is tracked.
        SendPacketData((Int16)304, seatId, heroId);
        return Errcode.PROC_CLIENT_SUCCESS;
    }

    /// <summary>
    /// 修改装备
    /// </summary>
    /// <param name="seatId"></param>
    /// <param name="equipType"></param>
    /// <param name="equipId"></param>
    public Errcode TROOP_CHANGE_EQUIP(int seatId, EquipType equipType, int equipId)
    {
        // Like TROOP_HERO_CHANGE, the local equipment change must succeed before anything is sent.
        Errcode errCode = Singleton<UserDataManager>.Instance.troopDataManager.ChangeEquip(seatId, equipType, equipId);
        if (errCode != Errcode.PROC_CLIENT_SUCCESS)
        {
            Debuger.LogError("TROOP_CHANGE_EQUIP err, errCode = " + errCode);
            return errCode;
        }

        // equipType is cast to Int32 so that it is written between seatId and equipId.
        SendPacketData((Int16)305, seatId, (Int32)equipType, equipId);
        return Errcode.PROC_CLIENT_SUCCESS;
    }

    /// <summary>
    /// 胜利接口
    /// </summary>
    /// <param name="gateId"></param>
    /// <param name="isWin"></param>
    /// <param name="starLv"></param>
    public void GATE_WIN(int gateId, int isWin, int starLv)
    {
        // Builder path with three Int32s. It produces the same 18 bytes (2 + 4 + 12) as
        // SendPacketDataWaitOpCode would with these values.
        SendPacketIni(Opcodes.GATE_WIN);
        PushInt(gateId);
        PushInt(isWin);
        PushInt(starLv);
        SendToServer();
        // The reply is tracked as GATE_WIN, set after the send.
        mWaitOpCode = Opcodes.GATE_WIN;
        GlobalModule.Instance.ShowLoading();
    }

    public void GATE_START_BATTLE(int gateId)
    {
        // One Int32 after the opcode, with the reply tracked as 402.
        SendPacketDataWaitOpCode((Int16)402, gateId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 请求扫荡
    /// </summary>
    /// <param name="gateId"></param>
    /// <param name="sweepNum"></param>
    public void GATE_SWEEP(int gateId, int sweepNum)
    {
        // Two Int32s, 14 bytes, with the reply tracked as 403.
        SendPacketDataWaitOpCode((Int16)403, gateId, sweepNum);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 宝箱奖励接口
    /// </summary>
    /// <param name="gateChapterId"></param>
    /// <param name="rewardIndex"></param>
    public void GATE_STAR_REWARD(int gateChapterId, int rewardIndex)
    {
        // Chapter id then reward index, with the reply tracked as 406.
        SendPacketDataWaitOpCode((Int16)406, gateChapterId, rewardIndex);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 建筑升级
    /// </summary>
    /// <param name="floorProId"></param>
    public void FLOOR_BUILD_UP_LV(int floorProId)
    {
        // Building requests show loading but set no wait code, so mWaitOpCode stays
        // PROC_CLIENT_SUCCESS after them.
        SendPacketData((Int16)501, floorProId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 建筑升级完成
    /// </summary>
    /// <param name="floorProId"></param>
    public void FLOOR_FIHISH_UP_LV(int floorProId)
    {
        // Same 10-byte shape as FLOOR_BUILD_UP_LV under opcode 503.
        SendPacketData((Int16)503, floorProId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 建筑创建
    /// </summary>
    /// <param name="floorProId"></param>
    public void FLOOR_BUILD_CREATE(int floorProId, BuildProIdEnum buildProId)
    {
        // buildProId is cast to Int32 so that the enum is written rather than dropped.
        SendPacketData((Int16)506, floorProId, (Int32)buildProId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 建筑删除
    /// </summary>
    /// <param name="floorProId"></param>
    public void FLOOR_BUILD_DELETE(int floorProId)
    {
        // Sends the floor id under opcode 507, with no wait code.
        SendPacketData((Int16)507, floorProId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 主城收获
    /// </summary>
    public void FLOOR_MAIN_CITY_GAIN()
    {
        // Opcode-only, with loading shown but no wait code.
        SendPacketData((Int16)508);
        GlobalModule.Instance.ShowLoading();
    }

    public void FLOOR_BUILD_GOLD_SPEED(int cdId)
    {
        // The cdId goes as a single Int32 under opcode 510.
        SendPacketData((Int16)510, cdId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 外部资源建筑收获
    /// </summary>
    /// <param name="floorId"></param>
    public void FLOOR_BUILD_GAIN(int floorId)
    {
        // Sends the floor id under opcode 511.
        SendPacketData((Int16)511, floorId);
        GlobalModule.Instance.ShowLoading();
    }

    public void WINE_REFRESH_HERO()
    {
        // Opcode-only refresh, with no wait code.
        SendPacketData((Int16)600);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 酒楼 点击高亮
    /// </summary>
    public void WINE_SELECT_HERO(int seatId, int isSelect)
    {
        // Sends no loading, unlike the manual refresh and the buy request; isSelect is sent as an
        // Int32.
        SendPacketData((Int16)602, seatId, isSelect);
    }

    public void WINE_BUY_HERO(int seatId)
    {
        // Sends the seat id under opcode 603, with no wait code.
        SendPacketData((Int16)603, seatId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 自动刷新武将
    /// </summary>
    public void WINE_AUTO_REFRESH_HERO()
    {
        // Opcode-only, with no loading, so an automatic refresh does not show loading.
        SendPacketData((Int16)604);
    }

    public void WINE_OPEN_CARD(int seatId)
    {
        // Indexes mWineRefreshList by seatId, which needs that seat to exist there. A seat already
        // open is logged, and nothing is sent.
        if (Singleton<UserDataManager>.Instance.mWineDataManager.mWineRefreshList[seatId].tIsOpen == 1)
        {
            Debuger.LogError("has open this seat");
            return;
        }
        //在这里将这个数据置为open状态
        Singleton<UserDataManager>.Instance.mWineDataManager.mWineRefreshList[seatId].tIsOpen = 1;
        // The local flag is set before sending, so a second call for the same seat returns early
        // even before the server answers.
        SendPacketData((Int16)605, seatId);
    }

    /// <summary>
    /// 进入竞技场
    /// </summary>
    public void ARENA_ENTER()
    {
        // Opcode-only, with the reply tracked as 700.
        SendPacketDataWaitOpCode((Int16)700);
        GlobalModule.Instance.ShowLoading();
    }

    public void ARENA_START_BATTLE(int enemyUserId, int enemyRanking)
    {
        // Your own ranking comes from the cached arena data and is sent ahead of the enemy's id
        // and ranking.
        int myRanking = Singleton<UserDataManager>.Instance.mArenaDataManager.selfArenaShowData.mRanking;
        SendPacketDataWaitOpCode((Int16)701, myRanking, enemyUserId, enemyRanking);
        GlobalModule.Instance.ShowLoading();
    }

    public void ARENA_BATTLE_OVER(int isWin)
    {
        // isWin is an int, sent as a 4-byte value.
        SendPacketDataWaitOpCode((Int16)703, isWin);
        GlobalModule.Instance.ShowLoading();
    }

    public void ARENA_BUY_ATK_NUM()
    {
        // Opcode-only, with the reply tracked as 704.
        SendPacketDataWaitOpCode((Int16)704);
        GlobalModule.Instance.ShowLoading();
    }

    public void ARENA_GET_DAILY_REWARD()
    {
        // Opcode-only, with the reply tracked as 705.
        SendPacketDataWaitOpCode((Int16)705);
        GlobalModule.Instance.ShowLoading();
    }

    public void ARENA_EXCHANGE(int arenaExchangeProId)
    {
        // Sends the exchange entry id under opcode 706.
        SendPacketDataWaitOpCode((Int16)706, arenaExchangeProId);
        GlobalModule.Instance.ShowLoading();
    }

    public void ARENA_ENTER_BATTLE(int enemyUserId, int enemyRanking)
    {
        int myRanking = Singleton<UserDataManager>.Instance.mArenaDataManager.selfArenaShowData.mRanking;
        // Same field order as ARENA_START_BATTLE (own ranking, enemy id, enemy ranking) under
        // opcode 707.
        SendPacketDataWaitOpCode((Int16)707, myRanking, enemyUserId, enemyRanking);
        GlobalModule.Instance.ShowLoading();
    }

    public void ARENA_BATTLE_ENEMY(int enemyUserId)
    {
        // Sends only the enemy id, with the reply tracked as 708.
        SendPacketDataWaitOpCode((Int16)708, enemyUserId);
        GlobalModule.Instance.ShowLoading();
    }

    public void ARENA_ATK_NUM_RECOVER()
    {
        // Shows loading but sets no wait code.
        SendPacketData((Int16)709);
        GlobalModule.Instance.ShowLoading();
    }

    public void KIT_BAG_SEND(ICard card, int num)
    {
        // Gems are sent by their mGemPro.tId; every other card type uses GetId(). Both branches
        // send opcode 809 with the table type as Int32, then the id and the count.
        if (card.GetTableType() == TableType.TABLE_TYPE_GEM)
        {
            // The as-cast gives null for a gem-typed card that is not a GemData, and reading
            // mGemPro would then throw before any send.
            GemData gemData = card as GemData;
            SendPacketDataWaitOpCode((Int16)809, (Int32)card.GetTableType(), gemData.mGemPro.tId, num);
            GlobalModule.Instance.ShowLoading();
        }
        else
        {
            SendPacketDataWaitOpCode((Int16)809, (Int32)card.GetTableType(), card.GetId(), num);
            GlobalModule.Instance.ShowLoading();
        }
    }

    public void KIT_BAG_SEND(TableType tableType, int goodsId, int num)
    {
        // Overload for callers that already have the table type and id, with the same 809 layout.
        SendPacketDataWaitOpCode((Int16)809, (Int32)tableType, goodsId, num);
        GlobalModule.Instance.ShowLoading();
    }

    public void KIT_BAG_ITEM_USE(TableType tableType, int goodsId, int num)
    {
        // For normal items, the expected reward is recorded in the reward data manager and the
        // battle-over reward list is cleared before the request goes out. Other table types skip
        // this step.
        if (tableType == TableType.TABLE_TYPE_NORMA_ITEM)
        {
            RewardGoodPro itemData = Singleton<UserDataManager>.Instance.downLoadDataManager.CreateRewardPro(tableType, goodsId, num, true);
            Singleton<UserDataManager>.Instance.mRewardDataManager.mKitBagUseItem = itemData;
            Singleton<UserDataManager>.Instance.mRewardDataManager.mBattleOverRewardList.Clear();
        }
        // Sends the table type as Int32, then the id and count, with the reply tracked as 811.
        SendPacketDataWaitOpCode((Int16)811, (Int32)tableType, goodsId, num);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 宝石合成
    /// </summary>
    /// <param name="gemProId"></param>
    public void KIT_BAG_GEM_COMPOSE(int gemProId)
    {
        // Sends the gem id under opcode 813.
        SendPacketDataWaitOpCode((Int16)813, gemProId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 合成神器
    /// </summary>
    /// <param name="magicProID"></param>
    public void KIT_BAG_COMPOSE_MAGIC(int magicProID)
    {
        // Builder path with one Int32, 10 bytes. The reply is tracked as KIT_BAG_COMPOSE_MAGIC
        // after the send.
        SendPacketIni(Opcodes.KIT_BAG_COMPOSE_MAGIC);
        PushInt(magicProID);
        SendToServer();
        mWaitOpCode = Opcodes.KIT_BAG_COMPOSE_MAGIC;
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 神器升级
    /// </summary>
    public void KIT_BAG_MAGIC_UPGRADE(int upgradeMagicId, int magicId_1, int magicId_2, int magicId_3, int magicId_4, int magicId_5)
    {
        // Always sends six ids after the opcode, the target first, giving 2 + 4 + 6*4 = 30 bytes.
        SendPacketIni(Opcodes.KIT_BAG_MAGIC_UPGRADE);
        PushInt(upgradeMagicId);
        PushInt(magicId_1);
        PushInt(magicId_2);
        PushInt(magicId_3);
        PushInt(magicId_4);
        PushInt(magicId_5);
        SendToServer();
        mWaitOpCode = Opcodes.KIT_BAG_MAGIC_UPGRADE;
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 神器装备
    /// </summary>
    public void KIT_BAG_MAGIC_WEAR(int seatId, int position, int wearMagicId)
    {
        // Seat, position and magic id as three Int32s.
        SendPacketIni(Opcodes.KIT_BAG_MAGIC_WEAR);
        PushInt(seatId);
        PushInt(position);
        PushInt(wearMagicId);
        SendToServer();
        mWaitOpCode = Opcodes.KIT_BAG_MAGIC_WEAR;
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 神器卸下
    /// </summary>
    public void KIT_BAG_MAGIC_UNWEAR(int seatId, int position, int wearMagicId)
    {
        // Same layout as KIT_BAG_MAGIC_WEAR, differing only in the opcode.
        SendPacketIni(Opcodes.KIT_BAG_MAGIC_UNWEAR);
        PushInt(seatId);
        PushInt(position);
        PushInt(wearMagicId);
        SendToServer();
        mWaitOpCode = Opcodes.KIT_BAG_MAGIC_UNWEAR;
        GlobalModule.Instance.ShowLoading();
    }

    public void KIT_BAG_MAGIC_CHIP_PLUNDER_LIST(int magicProId, int magicChipProId)
    {
        // Two Int32s, the magic id then the chip id.
        SendPacketIni(Opcodes.KIT_BAG_MAGIC_CHIP_PLUNDER_LIST);
        PushInt(magicProId);
        PushInt(magicChipProId);
        SendToServer();
        mWaitOpCode = Opcodes.KIT_BAG_MAGIC_CHIP_PLUNDER_LIST;
        GlobalModule.Instance.ShowLoading();
    }

    public void KIT_BAG_MAGIC_CHIP_PLUNDER_START_BATTLE(int enemyUserId)
    {
        // Sends the enemy id under opcode 827.
        SendPacketDataWaitOpCode((Int16)827, enemyUserId);
        GlobalModule.Instance.ShowLoading();
    }

    public void KIT_BAG_MAGIC_CHIP_PLUNDER_BATTLE_OVER(int isWin)
    {
        // Sends the result under opcode 828.
        SendPacketDataWaitOpCode((Int16)828, isWin);
        GlobalModule.Instance.ShowLoading();
    }

    public void KIT_BAG_MAGIC_CHIP_PLUNDER_BUG_CD()
    {
        // Opcode-only, with the reply tracked as 829.
        SendPacketDataWaitOpCode((Int16)829);
        GlobalModule.Instance.ShowLoading();
    }

    public void KIT_BAG_MAGIC_CHIP_PLUNDER_BUG_TIMES(int bugTimes)
    {
        // Builder path with one Int32; the wait code is assigned afterwards.
        SendPacketIni(Opcodes.KIT_BAG_MAGIC_CHIP_PLUNDER_BUG_TIMES);
        PushInt(bugTimes);
        SendToServer();
        mWaitOpCode = Opcodes.KIT_BAG_MAGIC_CHIP_PLUNDER_BUG_TIMES;
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 自动战斗开关
    /// </summary>
    public void BATTLE_CHANGE_AUTO()
    {
        // Flips the local flag: 1 becomes 0 and any other value becomes 1. The new value is then
        // sent, with no wait code.
        if (Singleton<UserDataManager>.Instance.mUserAttr.tIsOpenAutoBattle == 1)
        {
            Singleton<UserDataManager>.Instance.mUserAttr.tIsOpenAutoBattle = 0;
        }
        else
        {
            Singleton<UserDataManager>.Instance.mUserAttr.tIsOpenAutoBattle = 1;
        }
        SendPacketData((Int16)909, Singleton<UserDataManager>.Instance.mUserAttr.tIsOpenAutoBattle);
    }

    public void BATTLE_CHANGE_SPEED(int speedLv)
    {
        // The local speed is set before sending; speedLv is not range-checked here.
        Singleton<UserDataManager>.Instance.mUserAttr.tBattleSpeedLv = speedLv;
        SendPacketData((Int16)910, speedLv);
    }

    /// <summary>
    /// 战斗特效检查 敌我双方做检查
    /// </summary>
    public void BATTLE_EFFECT_CHECK_START()
    {
        // The own-side sum is taken first and sent before the enemy-side sum.
        int mySideSum = Singleton<UserDataManager>.Instance.troopDataManager.GetSumBattleEffect(true);
        int enemySideSum = Singleton<UserDataManager>.Instance.troopDataManager.GetSumBattleEffect(false);

        SendPacketData((Int16)917, mySideSum, enemySideSum);
    }

    /// <summary>
    /// 碎片使用
    /// </summary>
    /// <param name="itemProId"></param>
    /// <param name="heroColor"></param>
    public void KIT_BAG_CHIP_USE(int itemProId, HeroColorTypeEnum heroColor)
    {
        // heroColor is cast to Int32 after the item id.
        SendPacketDataWaitOpCode((Int16)812, itemProId, (Int32)heroColor);
        GlobalModule.Instance.ShowLoading();
    }

    public void SHOP_BUY(int shopProId, int num)
    {
        // Shop id then quantity, with the reply tracked as 1001.
        SendPacketDataWaitOpCode((Int16)1001, shopProId, num);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 请求快速购买
    /// </summary>
    /// <param name="quickBuyProId"></param>
    /// <param name="num"></param>
    public void SHOP_QUICK_BUY(int quickBuyProId, int num)
    {
        // Same layout as SHOP_BUY under opcode 1003.
        SendPacketDataWaitOpCode((Int16)1003, quickBuyProId, num);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 武将升阶
    /// </summary>
    public void RANKER_INC_HAND()
    {
        // Opcode-only, with loading shown and no wait code.
        SendPacketData((Int16)1101);
        GlobalModule.Instance.ShowLoading();
    }

    public int RANKER_CHANGE_AUTO_INC()
    {
        // Toggles like BATTLE_CHANGE_AUTO. It returns 0 when the stored value was 1 and 1
        // otherwise, after storing and sending that value.
        int isAutoAdd = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ARRT_IS_AUTO_ADD_RANKER);

        if (isAutoAdd == 1)
            isAutoAdd = 0;
        else
            isAutoAdd = 1;

        Singleton<UserDataManager>.Instance.mUserAttr.SetAttr(AttrType.ARRT_IS_AUTO_ADD_RANKER, isAutoAdd);
        SendPacketData((Int16)1102, isAutoAdd);
        return isAutoAdd;
    }

    public void RANKER_BATTLE_COST()
    {
        TroopBattleManager troopDataManager = Singleton<UserDataManager>.Instance.troopDataManager;
        List<TroopSeatData> seatList = new List<TroopSeatData>();
        // Only seats with a hero are gathered; seats whose tHeroId is 0 are left out.
        foreach (TroopSeatData troopSeatData in troopDataManager.mTroopSeatDataList.Values)
        {
            if (troopSeatData.tHeroId != 0)
            {
                seatList.Add(troopSeatData);
            }
        }
        //为OPCODE(1)+num(1) + seatlist.count*(seatid(1)+ranknum(1))
        int packetLength = 1 + 1 + seatList.Count * 2;
        // The array counts slots, not bytes: 1 opcode + 1 count + 2 per seat. Three filled seats
        // give 8 slots and, if both seat fields are Int32, 2 + 4 + 4 + 24 = 34 bytes.
        object[] packetArr = new object[packetLength];
        int index = 0;
        packetArr[index++] = (Int16)1103;
        // The count is an int, boxed as Int32, so it takes 4 bytes.
        packetArr[index++] = seatList.Count;
        foreach (TroopSeatData troopSeat in seatList)
        {
            packetArr[index++] = troopSeat.tSeatId;
            packetArr[index++] = troopSeat.tRankerNum;
        }
        // Sent as a ready-made array through params, with no wait code.
        SendPacketData(packetArr);
    }

    /// <summary>
    /// 武将可以点击训练
    /// </summary>
    /// <param name="rankerType"></param>
    /// <param name="rankerTelent"></param>
    public void RANKER_TRAIN(RankerTypeEnum rankerType, RankerSkillTypeEnum rankerTelent)
    {
        // Both enums are cast to Int32 so that they reach the packet.
        SendPacketData((Int16)1104, (Int32)rankerType, (Int32)rankerTelent);
        GlobalModule.Instance.ShowLoading();
    }

    public void RANKER_RESET_TELENT()
    {
        // Opcode-only, with loading shown.
        SendPacketData((Int16)1106);
        GlobalModule.Instance.ShowLoading();
    }

    public void FIELD_MINE_GAIN(int floorProId)
    {
        // Sends the floor id under opcode 1200, with no wait code.
        SendPacketData((Int16)1200, floorProId);
        GlobalModule.Instance.ShowLoading();
    }

    public void EQUIP_UP_LV(int equipId)
    {
        // One Int32, with the reply tracked as 1400.
        SendPacketDataWaitOpCode((Int16)1400, equipId);
        GlobalModule.Instance.ShowLoading();
    }

    public void EQUIP_LV_UP_QUICK(int equipId)
    {
        // Same shape under opcode 1404.
        SendPacketDataWaitOpCode((Int16)1404, equipId);
        GlobalModule.Instance.ShowLoading();
    }


    public void EQUIP_TURN(int equipId)
    {
        // Same shape under opcode 1401.
        SendPacketDataWaitOpCode((Int16)1401, equipId);
        GlobalModule.Instance.ShowLoading();
    }

    public void EQUIP_ADD_GEM(int equipId, int gemId, int seatId)
    {
        SendPacketDataWaitOpCode((Int16)1402, equipId, seatId);
        GlobalModule.Instance.ShowLoading();
    }

    public void EQUIP_REMOVE_GEM(int equipId, int seatId)
    {
        // Equipment id then seat id, with the reply tracked as 1403.
        SendPacketDataWaitOpCode((Int16)1403, equipId, seatId);
        GlobalModule.Instance.ShowLoading();
    }


    public void SKILL_CHANGE(int heroId, int slotSeatId, int offerHeroId)
    {
        // Three Int32s: hero, slot and the offered hero.
        SendPacketDataWaitOpCode((Int16)1500, heroId, slotSeatId, offerHeroId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 技能装备确认
    /// </summary>
    public void SKILL_CONFIRM()
    {
        // Opcode-only confirmation, with the reply tracked as 1501.
        SendPacketDataWaitOpCode((Int16)1501);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 从技能界面卸下武将
    /// </summary>
    public void SKILL_CHANGE_BY_HEROID(int heroId, int slotSeatId, int offerHeroId)
    {
        // Same field layout as SKILL_CHANGE under opcode 1502.
        SendPacketDataWaitOpCode((Int16)1502, heroId, slotSeatId, offerHeroId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 请求将技能卸下 在技能战斗专用
    /// </summary>
    /// <param name="heroId"></param>
    /// <param name="slotSeatId"></param>
    public void SKILL_DEMOUNT(int heroId, int slotSeatId)
    {
        // Two Int32s under opcode 1503.
        SendPacketDataWaitOpCode((Int16)1503, heroId, slotSeatId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 系统邮件，打开协议，如果返回TRUE则 可以 打开
    /// </summary>
    public bool SYSTEM_MAIL_OPEN(SystemMail p)
    {
        // Sends nothing from here; the result comes from mSystemMailManager.SystemMailOpen alone.
        bool isOpen = Singleton<UserDataManager>.Instance.mSystemMailManager.SystemMailOpen(p);
        return isOpen;
    }

    /// <summary>
    /// 系统邮件 领奖
    /// </summary>
    /// <param name="systemMailProId"></param>
    public void SYSTEM_MAIL_GET_REWARD(int systemMailProId)
    {
        // Sends the mail's template id under opcode 1602.
        SendPacketDataWaitOpCode((Int16)1602, systemMailProId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// gm邮件专用 领奖
    /// </summary>
    /// <param name="p"></param>
    public void SYSTEM_MAIL_GM_GET_REWARD(SystemMail p)
    {
        // Identifies the mail by its tTime value rather than by an id.
        SendPacketDataWaitOpCode((Int16)1606, p.tTime);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 客诉邮件奖励接口
    /// </summary>
    /// <param name="p"></param>
    public void SYSTEM_MAIL_CUSTOM_GET_REWARD(SystemMail p)
    {
        // Also keyed by tTime, under opcode 1610.
        SendPacketDataWaitOpCode((Int16)1610, p.tTime);
        GlobalModule.Instance.ShowLoading();
    }

    public void SYSTEM_MAIL_GM_RESPONSE(SystemMail p, string text)
    {
        // tTime followed by the reply text as a UTF-8 string with a length prefix.
        SendPacketDataWaitOpCode((Int16)1607, p.tTime, text);
        GlobalModule.Instance.ShowLoading();
    }

    public void SYSTEM_MAIL_CUSTOM_RESPONSE(SystemMail p, string text)
    {
        // Same layout as the GM reply under opcode 1611.
        SendPacketDataWaitOpCode((Int16)1611, p.tTime, text);
        GlobalModule.Instance.ShowLoading();
    }

    public void CHAT_ENTER(ChannelTypeEnum chanelType)
    {
        // The channel is cast to Int32, with no wait code and no loading.
        SendPacketData((Int16)1700, (Int32)chanelType);
    }

    /// <summary>
    /// 发送聊天频道消息
    /// </summary>
    /// <param name="channeltypeenum"></param>
    /// <param name="msg"></param>
    public void CHAT_SAY(ChannelTypeEnum channeltypeenum, string msg)
    {
        // Channel then text, with the message's UTF-8 size limited by the Int16 prefix.
        SendPacketData((Int16)1702, (Int32)channeltypeenum, msg);
    } 

    public void CHAT_EXIT()
    {
        // Opcode-only exit notice.
        SendPacketData((Int16)1704);
    }

    public void CHAT_BUY_SPEAK_CARD()
    {
        // Opcode-only, with the reply tracked as 1705.
        SendPacketDataWaitOpCode((Int16)1705);
        GlobalModule.Instance.ShowLoading();
    }

    public void ITEM_BOX_OPEN(int itemBoxProId)
    {
        // Sends the box id under opcode 1800.
        SendPacketDataWaitOpCode((Int16)1800, itemBoxProId);
        GlobalModule.Instance.ShowLoading();
    }

    public void PAY_BUY(int paymentProId)
    {
        // Sends the payment entry id under opcode 2000.
        SendPacketDataWaitOpCode((Int16)2000, paymentProId);
        GlobalModule.Instance.ShowLoading();
    }

    public void PAY_GET_ORDER_ID(int paymentProId)
    {
        // Same shape under opcode 2003.
        SendPacketDataWaitOpCode((Int16)2003, paymentProId);
        GlobalModule.Instance.ShowLoading();
    }

    public void PAY_FINISH_ORDER(int orderId)
    {
        // Sends the order id with no wait code and no loading.
        SendPacketData((Int16)2004, orderId);
    }

    /// <summary>
    /// 领取首冲奖励
    /// </summary>
    public void PAY_FIRST_GET_REWARD()
    {
        // Opcode-only, with the reply tracked as 2005.
        SendPacketDataWaitOpCode((Int16)2005);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 购买月卡
    /// </summary>
    public void PAY_BUY_MONSCARD()
    {
        // Opcode-only, with the reply tracked as 2007.
        SendPacketDataWaitOpCode((Int16)2007);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 领取签到奖励
    /// </summary>
    public void SIGN_IN_GET_REWARD()
    {
        // Opcode-only, with the reply tracked as 2100.
        SendPacketDataWaitOpCode((Int16)2100);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 领取签到Vip奖励
    /// </summary>
    public void SIGN_IN_GET_REWARD_VIP()
    {
        // Opcode-only, with the reply tracked as 2101.
        SendPacketDataWaitOpCode((Int16)2101);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 精英副本进入
    /// </summary>
    public void ELITE_ATK_CD()
    {
        // Nothing is sent once the stored attack count has reached the table maximum. With a
        // maximum of 10 and a count of 10, the method returns silently.
        int maxNum = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ELITE_ATK_MAX_NUM);
        int num = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_ELITE_ATK_NUM);
        if (num >= maxNum)
        {
            return;
        }
        SendPacketDataWaitOpCode((Int16)2202);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 精英开始战斗
    /// </summary>
    /// <param name="eliteProId"></param>
    public void ELITE_START_BATTLE(int eliteProId)
    {
        // Sends the elite stage id under opcode 2203.
        SendPacketDataWaitOpCode((Int16)2203, eliteProId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 精英副本战斗结束
    /// </summary>
    /// <param name="eliteProId"></param>
    /// <param name="isWin"></param>
    public void ELITE_BATTLE_OVER(int eliteProId, int isWin)
    {
        // Stage id then result, 14 bytes.
        SendPacketDataWaitOpCode((Int16)2204, eliteProId, isWin);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 购买精英副本攻击次数
    /// </summary>
    public void ELITE_BUY_ATK_NUM()
    {
        // Opcode-only, with the reply tracked as 2205.
        SendPacketDataWaitOpCode((Int16)2205);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 精英副本扫荡
    /// </summary>
    /// <param name="eliteProId"></param>
    public void ELITE_SWEEP(int eliteProId)
    {
        // Sends one id under opcode 2207.
        SendPacketDataWaitOpCode((Int16)2207, eliteProId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 精英副本挂机
    /// </summary>
    /// <param name="eliteProId"></param>
    /// <param name="sweepNum"></param>
    public void ELITE_GOLD_SWEEP(int eliteProId, int sweepNum)
    {
        // Stage id and sweep count, with the reply tracked as 2208.
        SendPacketDataWaitOpCode((Int16)2208, eliteProId, sweepNum);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 掠夺准备协议
    /// </summary>
    public Errcode PLUNDER_ENTER(ref bool isNeedShowErr)
    {
        // IsCanRefreshEnemy produces the result and may update isNeedShowErr, which is passed back
        // to the caller. Any code other than PROC_CLIENT_SUCCESS returns before sending.
        Errcode errCode = Singleton<UserDataManager>.Instance.mPlunderDataManager.IsCanRefreshEnemy(ref isNeedShowErr);
        if (errCode != Errcode.PROC_CLIENT_SUCCESS)
        {
            return errCode;
        }
        SendPacketDataWaitOpCode((Int16)2300);
        GlobalModule.Instance.ShowLoading();
        return errCode;
    }

    /// <summary>
    /// 购买挑战次数
    /// </summary>
    public void PLUNDER_BUY_ATK_NUM()
    {
        // When gold is below the cost, IsGoldEnough is called with that cost and the method
        // returns without sending. When gold covers it, the request goes out directly.
        int costGold = Singleton<UserDataManager>.Instance.mPlunderDataManager.GetBuyAtkNumCostGold();
        if (Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_GOLD) < costGold)
        {
            GlobalModule.Instance.IsGoldEnough(costGold);
            return;
        }
        SendPacketDataWaitOpCode((Int16)2302);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 刷新敌人
    /// </summary>
    public Errcode PLUNDER_REFRESH_ENEMY(ref bool isNeedShowErr)
    {
        // Same guard as PLUNDER_ENTER, under opcode 2303.
        Errcode errCode = Singleton<UserDataManager>.Instance.mPlunderDataManager.IsCanRefreshEnemy(ref isNeedShowErr);
        if (errCode != Errcode.PROC_CLIENT_SUCCESS)
        {
            return errCode;
        }
        SendPacketDataWaitOpCode((Int16)2303);
        GlobalModule.Instance.ShowLoading();

        return errCode;
    }

    /// <summary>
    /// 掠夺开始战斗
    /// </summary>
    public void PLUNDER_BATTLE_START()
    {
        // Opcode-only, with the reply tracked as 2304.
        SendPacketDataWaitOpCode((Int16)2304);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 购买掠夺cd
    /// </summary>
    public void PLUNDER_BUY_WAR_CD()
    {
        // Opcode-only, with the reply tracked as 2307.
        SendPacketDataWaitOpCode((Int16)2307);
        GlobalModule.Instance.ShowLoading();
    }

    public void GM_NEW_CMD(string gmUser, string msg)
    {
        // Two strings with no wait code.
        SendPacketData((Int16)2401, gmUser, msg);
    }

    /// <summary>
    /// 掠夺结束战斗
    /// </summary>
    /// <param name="isWin">是否胜利1胜利</param>
    /// <param name="rate">玩家结算倍率</param>
    public void PLUNDER_BATTLE_OVER(int isWin, int rate)
    {
        // isWin and rate as two Int32s.
        SendPacketDataWaitOpCode((Int16)2305, isWin, rate);
        GlobalModule.Instance.ShowLoading();
    }

    public void PLUNDER_CLEAR_ATK_CD()
    {
        // Here the result of IsGoldEnough gates the send directly, unlike PLUNDER_BUY_ATK_NUM,
        // which compares gold itself first.
        int costAttr = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.PLUNDER_ATK_CLEAR_COST_GOLD);
        if (!GlobalModule.Instance.IsGoldEnough(costAttr))
        {
            return;
        }
        SendPacketDataWaitOpCode((Int16)2306);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 请求排行榜
    /// </summary>
    public void SORT_INTO()
    {
        // Opcode-only, with the reply tracked as 2500.
        SendPacketDataWaitOpCode((Int16)2500);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 开始战斗
    /// </summary>
    public void ADVANCE_START_BATTLE(int advanceId,int advanceEliteId)
    {
        // Two Int32s under opcode 2702.
        SendPacketDataWaitOpCode((Int16)2702, advanceId, advanceEliteId);
        GlobalModule.Instance.ShowLoading();
    }



    /// <summary>
    /// 战斗结束
    /// </summary>
    /// <param name="advanceId"></param>
    /// <param name="advanceEliteId"></param>
    /// <param name="isWin"></param>
    public void ADVACNE_BATTLE_OVER(int advanceId,int advanceEliteId, int isWin)
    {
        // Three Int32s under opcode 2703.
        SendPacketDataWaitOpCode((Int16)2703, advanceId, advanceEliteId, isWin);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 恶魔地带开始战斗
    /// </summary>
    /// <param name="devilProId"></param>
    public void DEVIL_START_BATTLE(int devilProId,int muliNum)
    {
        // Sends the stage and the multiplier under opcode 2802.
        SendPacketDataWaitOpCode((Int16)2802, devilProId, muliNum);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 恶魔地带战斗结束
    /// </summary>
    public void DEVIL_BATTLE_OVER(int devilId, int isWin ,int muliNum)
    {
        // An unknown devil id is logged, and nothing is sent.
        if (!Singleton<UserDataManager>.Instance.mActivityDataManager.mActivityDevilDataList.ContainsKey(devilId))
        {
            Debuger.LogError("DEVIL_BATTLE_OVER devilData not found, devilId = " + devilId);
            return;
        }
        ActivityDevilData devilData = Singleton<UserDataManager>.Instance.mActivityDataManager.mActivityDevilDataList[devilId];

        SendPacketIni(Opcodes.DEVIL_BATTLE_OVER);
        PushInt(devilId);
        PushInt(isWin);
        // Exactly nine HP values are pushed from mHeroHp, so that array needs at least nine
        // entries. Layout: opcode, devilId, isWin, nine HP values, multiplier, giving 2 + 4 + 12*4
        // = 54 bytes.
        for (int i = 0; i < 9; i++)
        {
            PushInt(devilData.mHeroHp[i]);
        }

        PushInt(muliNum);

        SendToServer();
        // Wait code set after the send, as on every builder path.
        mWaitOpCode = Opcodes.DEVIL_BATTLE_OVER;
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 进入恶魔地带
    /// </summary>
    /// <param name="devilId"></param>
    public void DEVIL_ENTER(int devilId)
    {
        // Sends the devil id under opcode 2804.
        SendPacketDataWaitOpCode((Int16)2804, devilId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 购买恶魔地带的挑战次数
    /// </summary>
    public void DEVIL_BUY_ENERGY()
    {
        // Opcode-only, with the reply tracked as 2805.
        SendPacketDataWaitOpCode((Int16)2805);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 选择神秘藏宝碎片
    /// </summary>
    /// <param name="activityTreasureSliverProId"></param>
    public void TREASURE_SELECT_SLIVER(int activityTreasureSliverProId)
    {
        // Sends the chosen piece id under opcode 2904.
        SendPacketDataWaitOpCode((Int16)2904, activityTreasureSliverProId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 搜索碎片
    /// </summary>
    public void TREASURE_SEARCH(int activityTreasureSliverProId)
    {
        // Same shape under opcode 2905.
        SendPacketDataWaitOpCode((Int16)2905, activityTreasureSliverProId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 神秘藏宝图挑战
    /// </summary>
    public void TREASURE_START_BATTLE(int treasureProId)
    {
        // Sends the map id under opcode 2907.
        SendPacketDataWaitOpCode((Int16)2907, treasureProId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 神秘藏宝图挑战结束
    /// </summary>
    public void TREASURE_BATTLE_OVER(int treasureProId,int isWin)
    {
        // Map id then result.
        SendPacketDataWaitOpCode((Int16)2908, treasureProId, isWin);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 神秘藏宝 领取奖励
    /// </summary>
    public void TREASURE_GET_REWARD(int treasureProId)
    {
        // Sends the map id under opcode 2909.
        SendPacketDataWaitOpCode((Int16)2909, treasureProId);
        GlobalModule.Instance.ShowLoading();
    }

    public void TREASURE_BUY_SEARCH_NUM()
    {
        // Opcode-only, with the reply tracked as 2910.
        SendPacketDataWaitOpCode((Int16)2910);
        GlobalModule.Instance.ShowLoading();
    }
    /// <summary>
    /// 设置
    /// </summary>
    /// <param name="heroProId"></param>
    public void SET_HEAD_IMG(int heroProId)
    {
        // The attribute is updated locally before the request, which waits for nothing.
        Singleton<UserDataManager>.Instance.mUserAttr.SetAttr(AttrType.ATTR_HEAD_IMG_ID, heroProId);
        SendPacketData((Int16)3000, heroProId);
    }


    public void SET_GET_TEACHER_NAME(int teacherUserId)
    {
        // Sends the teacher's user id under opcode 3003.
        SendPacketDataWaitOpCode((Int16)3003, teacherUserId);
        GlobalModule.Instance.ShowLoading();
    }

    public void SET_TEACHER_CONFIRM(int teacherUserId)
    {
        // Same shape under opcode 3004.
        SendPacketDataWaitOpCode((Int16)3004, teacherUserId);
        GlobalModule.Instance.ShowLoading();
    }

    public void SET_GET_STUDENT_REWARD(int studentUserId)
    {
        // Sends the student's user id under opcode 3005.
        SendPacketDataWaitOpCode((Int16)3005, studentUserId);
        GlobalModule.Instance.ShowLoading();
    }

    public void SET_STUDENT_DELETE(int studentUserId)
    {
        // Removes the student locally first, then tells the server without waiting for a reply.
        Singleton<UserDataManager>.Instance.mSetDataManager.DeleteStudent(studentUserId);
        SendPacketData((Int16)3006, studentUserId);
    }

    public void SET_EXCHANGE_CARD_USE_CMD(string cardCode)
    {
        // The card code goes as a single string with a length prefix.
        SendPacketDataWaitOpCode((Int16)3007, cardCode);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 设置当中所有的开关
    /// </summary>
    /// <param name="attrType"></param>
    public void SET_OPEN_CHANGE(AttrType attrType)
    {
        // Switches any attribute between 1 and 0. What is sent is the value GetAttr returns after
        // the set, preceded by the attribute type.
        Int32 isOpen = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(attrType);
        if (isOpen == 1)
        {
            Singleton<UserDataManager>.Instance.mUserAttr.SetAttr(attrType, 0);
        }
        else
            Singleton<UserDataManager>.Instance.mUserAttr.SetAttr(attrType, 1);

        SendPacketData((Int16)3008, (Int32)attrType, Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(attrType));
    }

    /// <summary>
    /// 改名协议
    /// </summary>
    /// <param name="nickName"></param>
    public void SET_CHANGE_NICKNAME(string nickName)
    {
        // The new nickname goes as one string under opcode 3009.
        SendPacketDataWaitOpCode((Int16)3009, nickName);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 主线任务领取奖励
    /// </summary>
    public void TASK_MAIN_GET_REWARD(TaskMainTypeEnum taskMainTypeEnum)
    {
        // The task type is cast to Int32.
        SendPacketDataWaitOpCode((Int16)3102, (Int32)taskMainTypeEnum);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 日常任务发送协议
    /// </summary>
    /// <param name="taskDailyPriId"></param>
    public void TASK_DAILY_GET_REWARD(int taskDailyPriId)
    {
        // Sends the daily task id under opcode 3202.
        SendPacketDataWaitOpCode((Int16)3202, taskDailyPriId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 打开邮件
    /// </summary>
    public int MAIL_OPEN(MailShowTypeEnum showType)
    {
        // The local manager returns a count. The server is told only when that count is above
        // zero, and the count is returned either way.
        int mailNum = Singleton<UserDataManager>.Instance.mMailDataManager.MailOpen(showType);
        if (mailNum > 0)
        {
            SendPacketData((Int16)3302, (Int32)showType);
        }
        return mailNum;
    }

    /// <summary>
    /// 邮件领取奖励
    /// </summary>
    /// <param name="mailData"></param>
    public void MAIL_GET_REWARD(MailData mailData)
    {
        // Sends the mail id with the reply tracked as 3303.
        SendPacketDataWaitOpCode((Int16)3303, mailData.tMailId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 打开一个邮件
    /// </summary>
    /// <param name="mailData"></param>
    public bool MAIL_OPEN_ONE(MailData mailData)
    {
        // Mail already open returns false without sending. Otherwise it is marked open locally,
        // the request waits on 3304 without loading, and true is returned.
        if (mailData.tIsOpen == 1)
        {
            return false;
        }
        mailData.tIsOpen = 1;
        SendPacketDataWaitOpCode((Int16)3304, mailData.tMailId);
        return true;
    }

    public void SECRET_SHOP_ENTER()
    {
        // Opcode-only, with the reply tracked as 3400.
        SendPacketDataWaitOpCode((Int16)3400);
        GlobalModule.Instance.ShowLoading();
    }

    public void SECRET_SHOP_REFRESH_HAND()
    {
        // Opcode-only, with the reply tracked as 3403.
        SendPacketDataWaitOpCode((Int16)3403);
        GlobalModule.Instance.ShowLoading();
    }

    public void SECRET_SHOP_BUY(int secretShopProId)
    {
        // Sends the shop entry id under opcode 3404.
        SendPacketDataWaitOpCode((Int16)3404, secretShopProId);
        GlobalModule.Instance.ShowLoading();
    }

    public void GUIDE_FINISH(GuildeProIdEnum guideProId)
    {
        // The guide id is cast to Int32, with no wait code.
        SendPacketData((Int16)3501, (Int32)guideProId);
    }

    public void GUIDE_CLEAR()
    {
        // Opcode-only, with no reply tracked.
        SendPacketData((Int16)3502);
    }

    public void STAR_SOUL_COMPOSE(int seatId)
    {
        //合成
        SendPacketDataWaitOpCode((Int16)3601, seatId);
        // Loading is shown after the send, with the reply tracked as 3601.
        GlobalModule.Instance.ShowLoading();
    }

    public void PRESTIGE_SHOP_BUY(int prestigeShopProId, int num)
    {
        //购买
        SendPacketDataWaitOpCode((Int16)3802, prestigeShopProId, num);
        // Shop entry id then quantity, with the reply tracked as 3802.
        GlobalModule.Instance.ShowLoading();
    }

    public void ONLINE_REWARD_GET(int onlineRewardProId)
    {
        // Sends the reward entry id under opcode 3902.
        SendPacketDataWaitOpCode((Int16)3902, onlineRewardProId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 领取最新奖励
    /// </summary>
    public void NEW_REWARD_GET()
    {
        // Opcode-only, with the reply tracked as 4001.
        SendPacketDataWaitOpCode((Int16)4001);
        GlobalModule.Instance.ShowLoading();
    }

    public void MONTH_CARD_GET_REWARD()
    {
        // Opcode-only, with the reply tracked as 4101.
        SendPacketDataWaitOpCode((Int16)4101);
        GlobalModule.Instance.ShowLoading();
    }

    public void GOLD_EXCHANGE_BUY(int goldExchangeProId, int num)
    {
        // Entry id then quantity under opcode 4202.
        SendPacketDataWaitOpCode((Int16)4202, goldExchangeProId, num);
        GlobalModule.Instance.ShowLoading();
    }

    public void LUCKY_BOX_GET_REWARD_ONE(int luckyBoxProId)
    {
        // Single draw, with the box id under opcode 4302.
        SendPacketDataWaitOpCode((Int16)4302, luckyBoxProId);
        GlobalModule.Instance.ShowLoading();
    }

    public void LUCKY_BOX_GET_REWARD_TEN(int luckyBoxProId)
    {
        // Ten draws, the same layout under opcode 4303.
        SendPacketDataWaitOpCode((Int16)4303, luckyBoxProId);
        GlobalModule.Instance.ShowLoading();
    }

    public void LUCKY_BOX_SET_IS_SKIP_LUCKY_BOX()
    {
        //再写成反的
        Singleton<UserDataManager>.Instance.mUserAttr.tIsSkipLuckyBox = !Singleton<UserDataManager>.Instance.mUserAttr.tIsSkipLuckyBox;
        // The new setting is not in the packet. Only opcode 4305 is sent, after the local bool has
        // been flipped.
        SendPacketDataWaitOpCode((Int16)4305);
    }

    public void PLAT_INFO_REQ()
    {
        // Opcode-only request, with no wait code.
        SendPacketData((Int16)4700);
    }

    public void PAY_ONE_REWARD_GET(int payOneRewardProId)
    {
        // Sends the reward entry id under opcode 5002.
        SendPacketDataWaitOpCode((Int16)5002, payOneRewardProId);
        GlobalModule.Instance.ShowLoading();
    }

    public void PAY_SUM_GET_REWARD(int paySumRewardProId)
    {
        // Same shape under opcode 6002.
        SendPacketDataWaitOpCode((Int16)6002, paySumRewardProId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 模块进入记录 进入则发送这个协议 这样下次进来就不会再有小红点了
    /// </summary>
    /// <param name="proEnum"></param>
    public void FEATURE_ENTER_FINISH(FeatureEnterProIdEnum proEnum)
    {
        // The dictionary indexer throws KeyNotFoundException for a proEnum with no entry. An entry
        // already marked as entered returns without sending.
        if (Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[proEnum].tIsEnter == 1)
        {
            return;
        }
        Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.mFeatureEnterDataDic[proEnum].tIsEnter = 1;
        // Because the entry is marked as entered first, repeated calls send at most once; no
        // loading is shown.
        SendPacketDataWaitOpCode((Int16)4502, (Int32)proEnum);
    }

    /// <summary>
    /// 军团进入
    /// </summary>
    public void LEAGUE_ENTER()
    {
        // Opcode-only, with the reply tracked as 4802.
        SendPacketDataWaitOpCode((Int16)4802);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 创建军团
    /// </summary>
    /// <param name="createMode"></param>
    /// <param name="name"></param>
    /// <param name="notice"></param>
    /// <param name="leagueEnterConditionEnum"></param>
    /// <param name="lvLimit"></param>
    public void LEAGUE_CREATE(LeagueCreateModeEnum createMode, string name, string notice, LeagueEnterConditionEnum leagueEnterConditionEnum, int lvLimit)
    {
        // Two strings and three Int32s. Both enums are cast so that they are written rather than
        // dropped.
        SendPacketDataWaitOpCode((Int16)4804, (Int32)createMode, name, notice, (Int32)leagueEnterConditionEnum, lvLimit);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 获取自己的军团信息
    /// </summary>
    public void LEAGUE_GET_USER_INFO()
    {
        // Opcode-only, with the reply tracked as 4805.
        SendPacketDataWaitOpCode((Int16)4805);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 刷新军团列表
    /// </summary>
    /// <param name="leagueListGetEnum"></param>
    /// <param name="index"></param>
    public void LEAGUE_GET_LIST(LeagueListGetEnum leagueListGetEnum, int index)
    {
        // List type as Int32 then the page index.
        SendPacketDataWaitOpCode((Int16)4806, (Int32)leagueListGetEnum, index);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 请求进入军团
    /// </summary>
    /// <param name="leagueId"></param>
    public void LEAGUE_REQ_ENTER(int leagueId)
    {
        // Sends the league id under opcode 4807.
        SendPacketDataWaitOpCode((Int16)4807, leagueId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 同意或拒绝某个申请
    /// </summary>
    /// <param name="leagueReqList"></param>
    /// <param name="isAgree"></param>
    public void LEAGUE_AGREE_REQ(List<LeagueReq> leagueReqList, int isAgree)
    {
        SendPacketIni(Opcodes.LEAGUE_AGREE_REQ);
        // isAgree comes before the count here, while HERO_TURN puts its id before the count.
        // Agreeing to two requests sends opcode, 1, 2, then the two user ids.
        PushInt(isAgree);
        PushInt(leagueReqList.Count);
        foreach (LeagueReq leagueReq in leagueReqList)
        {
            PushInt(leagueReq.tUserId);
        }
        SendToServer();
        // The reply is tracked after the send.
        mWaitOpCode = Opcodes.LEAGUE_AGREE_REQ;
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 退出军团
    /// </summary>
    public void LEAGUE_EXIT()
    {
        // Opcode-only, with the reply tracked as 4812.
        SendPacketDataWaitOpCode((Int16)4812);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 设置更改
    /// </summary>
    /// <param name="notice"></param>
    /// <param name="leagueEnterConditionEnum"></param>
    /// <param name="limitLv"></param>
    public void LEAGUE_SET_CHANGE(string notice, LeagueEnterConditionEnum leagueEnterConditionEnum, int limitLv)
    {
        // A string first, then two Int32s.
        SendPacketDataWaitOpCode((Int16)4813, notice, (Int32)leagueEnterConditionEnum, limitLv);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 获取其他军团信息
    /// </summary>
    /// <param name="leagueId"></param>
    public void LEAGUE_GET_OTHER_USER_INFO(int leagueId)
    {
        // Sends the league id under opcode 4814.
        SendPacketDataWaitOpCode((Int16)4814, leagueId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 踢出军团
    /// </summary>
    /// <param name="kickUserId"></param>
    public void LEAGUE_KICK(int kickUserId)
    {
        // Sends the user id to remove under opcode 4815.
        SendPacketDataWaitOpCode((Int16)4815, kickUserId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 搜索军团
    /// </summary>
    /// <param name="leagueId"></param>
    public void LEAGUE_SEARCH_BY_ID(int leagueId)
    {
        // Sends the league id under opcode 4821.
        SendPacketDataWaitOpCode((Int16)4821, leagueId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 查看成员编制
    /// </summary>
    /// <param name="userId"></param>
    public void LEAGUE_USER_TROOP(int userId)
    {
        // Sends a user id under opcode 4816.
        SendPacketDataWaitOpCode((Int16)4816, userId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 成员晋升
    /// </summary>
    /// <param name="userId"></param>
    public void LEAGUE_POSITION_UP(int userId)
    {
        // Sends a user id under opcode 4817.
        SendPacketDataWaitOpCode((Int16)4817, userId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 成员降职
    /// </summary>
    /// <param name="userId"></param>
    public void LEAGUE_POSITION_DOWN(int userId)
    {
        // Sends a user id under opcode 4818.
        SendPacketDataWaitOpCode((Int16)4818, userId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 军团捐赠
    /// </summary>
    /// <param name="attrType"></param>
    /// <param name="donateNum"></param>
    public void LEAGUE_DONATE(AttrType attrType, int donateNum)
    {
        // The attribute type is cast to Int32, followed by the amount.
        SendPacketDataWaitOpCode((Int16)4820, (Int32)attrType, donateNum);
        GlobalModule.Instance.ShowLoading();
    }

    public void RUNES_EXCHANGE()
    {
        // Opcode-only, with the reply tracked as 4900.
        SendPacketDataWaitOpCode((Int16)4900);
        GlobalModule.Instance.ShowLoading();
    }

    public void RUNES_DECOMPOSE(RunesData runesData)
    {
        // Sends the rune's tRunesId under opcode 4905.
        SendPacketDataWaitOpCode((Int16)4905, runesData.tRunesId);
        GlobalModule.Instance.ShowLoading();
    }

    public void RUNES_CHANGE_TROOP(int troopSeatId, int runesSeatId, int desRunesId)
    {
        // Three Int32s: troop seat, rune seat and target rune.
        SendPacketDataWaitOpCode((Int16)4909, troopSeatId, runesSeatId, desRunesId);
        GlobalModule.Instance.ShowLoading();
    }

    public void RUNES_UP_LV(RunesData runesData)
    {
        // Sends tRunesId under opcode 4910.
        SendPacketDataWaitOpCode((Int16)4910, runesData.tRunesId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 军团符文商店购买
    /// </summary>
    /// <param name="runesPro"></param>
    public void RUNES_LEAGUE_BUY(RunesPro runesPro)
    {
        // Sends the catalogue entry's tRunesId under opcode 4911.
        SendPacketDataWaitOpCode((Int16)4911, runesPro.tRunesId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 符文分解设置
    /// </summary>
    /// <param name="commonColorType"></param>
    public void RUNES_AUTO_DECOMPOSE_SET(CommonColorTypeEnum commonColorType)
    {
        // The local setting is stored before the request, which waits on 4912 without loading.
        Singleton<UserDataManager>.Instance.mRunesDataManager.tRuneDecomposeType = commonColorType;
        SendPacketDataWaitOpCode((Int16)4912, (Int32)commonColorType);
    }

    public void RUNES_EXCHANGE_QUICK()
    {
        // Opcode-only, with the reply tracked as 4913.
        SendPacketDataWaitOpCode((Int16)4913);
        GlobalModule.Instance.ShowLoading();
    }

    public void CHIP_EXCHANGE_REFRESH()
    {
        // Opcode-only, with the reply tracked as 5101.
        SendPacketDataWaitOpCode((Int16)5101);
        GlobalModule.Instance.ShowLoading();
    }

    public void CHIP_EXCHANGE(int secretShopProId, List<RewardGoodPro> rewardGoodsList)
    {
        // Same layout as HERO_UP_STAR_2: an id, a count, then a card id and count per entry.
        SendPacketIni(Opcodes.CHIP_EXCHANGE);
        PushInt(secretShopProId);
        PushInt(rewardGoodsList.Count);
        foreach (RewardGoodPro reward in rewardGoodsList)
        {
            PushInt(reward.mCard.GetId());
            PushInt(reward.mRewardNum);
        }
        SendToServer();
        mWaitOpCode = Opcodes.CHIP_EXCHANGE;
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 军团boss挑战
    /// </summary>
    /// <param name="bossProId"></param>
    public void LEAGUE_BOSS_SET(int bossProId)
    {
        // Sends the boss id under opcode 5202.
        SendPacketDataWaitOpCode((Int16)5202, bossProId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 军团boss开始战斗
    /// </summary>
    public void LEAGUE_BOSS_START_BATTLE()
    {
        // Opcode-only, with the reply tracked as 5203.
        SendPacketDataWaitOpCode((Int16)5203);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 军团boss战斗结束
    /// </summary>
    /// <param name="hp"></param>
    public void LEAGUE_BOSS_BATTLE_OVER(int[] hp)
    {
        // Requires exactly nine values. Any other length is logged, and nothing is sent.
        if (hp.Length != 9)
        {
            Debug.LogError("LEAGUE_BOSS_BATTLE_OVER hp.Length err, hp.Length = " + hp.Length);
            return;
        }
        // Start HP is read from the league data and needs at least nine entries. Each pushed value
        // is start minus remaining: a start of 1000 and a remainder of 250 sends 750.
        int[] hpStart = Singleton<UserDataManager>.Instance.mLeagueDataManager.mBossStartHp;
        SendPacketIni(Opcodes.LEAGUE_BOSS_BATTLE_OVER);
        for (int j = 0; j < 9; j++)
        {
            PushInt(hpStart[j] - hp[j]);
        }
        SendToServer();
        mWaitOpCode = Opcodes.LEAGUE_BOSS_BATTLE_OVER;
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 军团boss购买挑战次数
    /// </summary>
    public void LEAGUE_BOSS_BUY_ATK()
    {
        // Opcode-only, with the reply tracked as 5206.
        SendPacketDataWaitOpCode((Int16)5206);
        GlobalModule.Instance.ShowLoading();
    }

    public void LEAGUE_TASK_GET_REWARD(LeagueTaskData leagueTaskData)
    {
        // Sends the task template's tId under opcode 5302.
        SendPacketDataWaitOpCode((Int16)5302, leagueTaskData.mLeagueTaskPro.tId);
        GlobalModule.Instance.ShowLoading();
    }

    public void LEAGUE_WAR_BUY_ATK_NUM()
    {
        // Opcode-only, with the reply tracked as 5400.
        SendPacketDataWaitOpCode((Int16)5400);
        GlobalModule.Instance.ShowLoading();
    }

    public void LEAGUE_WAR_START_BATTLE(int enemyUserId)
    {
        // Sends the enemy id under opcode 5406.
        SendPacketDataWaitOpCode((Int16)5406, enemyUserId);
        GlobalModule.Instance.ShowLoading();
    }

    public void LEAGUE_WAR_BATTLE_OVER(int isWin)
    {
        // Sends the result under opcode 5407.
        SendPacketDataWaitOpCode((Int16)5407, isWin);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 进入组队对战大厅
    /// </summary>
    public void TEAM_BATTLE_ENTER_LOBBY()
    {
        // Opcode-only, with the reply tracked as 5500.
        SendPacketDataWaitOpCode((Int16)5500);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 创建组队对战房间
    /// </summary>
    public void TEAM_BATTLE_CREATE_ROOM(int teamBattleBossProId, string pwd)
    {
        // Boss id then the room password as a string.
        SendPacketDataWaitOpCode((Int16)5503, teamBattleBossProId, pwd);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 加入组队对战房间
    /// </summary>
    public void TEAM_BATTLE_JOIN(int roomId, string pwd)
    {
        // Room id then password.
        SendPacketDataWaitOpCode((Int16)5506, roomId, pwd);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 踢出某个成员
    /// </summary>
    public void TEAM_BATTLE_KICK(int seatId)
    {
        // Sends the seat to remove under opcode 5507.
        SendPacketDataWaitOpCode((Int16)5507, seatId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 退出战斗
    /// </summary>
    public void TEAM_BATTLE_EXIT()
    {
        // Opcode-only, with the reply tracked as 5509.
        SendPacketDataWaitOpCode((Int16)5509);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 设置密码
    /// </summary>
    /// <param name="pwd"></param>
    public void TEAM_BATTLE_SET_PWD(string pwd)
    {
        // A single string under opcode 5511.
        SendPacketDataWaitOpCode((Int16)5511, pwd);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 切换准备状态
    /// </summary>
    public void TEAM_BATTLE_CHANGE_READY_STATUS()
    {
        // Opcode-only; the new state is not sent.
        SendPacketDataWaitOpCode((Int16)5513);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 购买挑战次数
    /// </summary>
    public void TEAM_BATTLE_BUY_ATK_NUM()
    {
        // Opcode-only, with the reply tracked as 5514.
        SendPacketDataWaitOpCode((Int16)5514);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 进入boss
    /// </summary>
    public void TEAM_BATTLE_ENTER_BOOS()
    {
        // Opcode-only, with the reply tracked as 5515.
        SendPacketDataWaitOpCode((Int16)5515);
        GlobalModule.Instance.ShowLoading();
    }

    public void TEAM_BATTLE_DICE()
    {
        // Opcode-only, with the reply tracked as 5517.
        SendPacketDataWaitOpCode((Int16)5517);
        GlobalModule.Instance.ShowLoading();
    }

    public void TEAM_BATTLE_DICE_MOVE()
    {
        // Opcode-only, with the reply tracked as 5518.
        SendPacketDataWaitOpCode((Int16)5518);
        GlobalModule.Instance.ShowLoading();
    }

    public void TEAM_BATTLE_ANSWER(int answerId)
    {
        // Sends the answer id under opcode 5522.
        SendPacketDataWaitOpCode((Int16)5522, answerId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 组队对战怪物战结算
    /// </summary>
    /// <param name="isWin"></param>
    public void TEAM_BATTLE_MONSTER_BATTLE_OVER(int isWin)
    {
        // Sends the result under opcode 5525.
        SendPacketDataWaitOpCode((Int16)5525, isWin);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 组队对战完成选择前进还是后退
    /// </summary>
    public void TEAM_BATTLE_FINISH_FRONT_OR_BACK()
    {
        // Opcode-only, with the reply tracked as 5529.
        SendPacketDataWaitOpCode((Int16)5529);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 完成血量事件
    /// </summary>
    public void TEAM_BATTLE_FINISH_LIFE_CHANGE()
    {
        // Opcode-only, with the reply tracked as 5530.
        SendPacketDataWaitOpCode((Int16)5530);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 完成boss事件
    /// </summary>
    public void TEAM_BATTLE_FINISH_BOSS_CHANGE()
    {
        // Opcode-only, with the reply tracked as 5531.
        SendPacketDataWaitOpCode((Int16)5531);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 完成事件 经验道具
    /// </summary>
    public void TEAM_BATTLE_FINISH_LUCKY_BOX()
    {
        // Opcode-only, with the reply tracked as 5532.
        SendPacketDataWaitOpCode((Int16)5532);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 组队对战BOSS战开始
    /// </summary>
    public void TEAM_BATTLE_BEAT_BOSS_START()
    {
        // Opcode-only, with the reply tracked as 5536.
        SendPacketDataWaitOpCode((Int16)5536);
        GlobalModule.Instance.ShowLoading();
    }

    public void TEAM_BATTLE_BEAT_BOSS_SYN_HP(int[] hp)
    {
        // Also requires exactly nine values, but sends the remaining HP as given rather than
        // differences from a start value.
        if (hp.Length != 9)
        {
            Debug.LogError("TEAM_BATTLE_BEAT_BOSS_SYN_HP hp.Length err, hpLength = "+hp.Length);
            return;
        }
        SendPacketIni(Opcodes.TEAM_BATTLE_BEAT_BOSS_SYN_HP);
        for (int i=0;i<9;i++)
        {
            PushInt(hp[i]);
        }
        // Sets no wait code and shows no loading, so mWaitOpCode is PROC_CLIENT_SUCCESS after this
        // sync.
        SendToServer();
    }

    public void TEAM_BATTLE_FAIL()
    {
        // Opcode-only, with the reply tracked as 5542.
        SendPacketDataWaitOpCode((Int16)5542);
        GlobalModule.Instance.ShowLoading();
    }

    public void TEAM_BATTLE_FINISH_MOVE_NEXT()
    {
        // Opcode-only, with the reply tracked as 5544.
        SendPacketDataWaitOpCode((Int16)5544);
        GlobalModule.Instance.ShowLoading();
    }

    public void SCORE_BOX_EXCHANGE(int boxProId)
    {
        // Sends the box id under opcode 5600.
        SendPacketDataWaitOpCode((Int16)5600, boxProId);
        GlobalModule.Instance.ShowLoading();
    }

    public void FIVE_STAR_REWARD()
    {
        // Opcode-only, with the reply tracked as 5700.
        SendPacketDataWaitOpCode((Int16)5700);
        GlobalModule.Instance.ShowLoading();
    }

    public void FIVE_STAR_CLICK()
    {
        // Opcode-only, with the reply tracked as 5701.
        SendPacketDataWaitOpCode((Int16)5701);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 命运骰子购买
    /// </summary>
    public void FATE_DICE_BUY()
    {
        // Opcode-only, with the reply tracked as 6101.
        SendPacketDataWaitOpCode((Int16)6101);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 命运骰子请求
    /// </summary>
    /// <param name="heroNameProId"></param>
    /// <param name="isBig"></param>
    public void FATE_DICE(int heroNameProId,bool isBig)
    {
        // The bool is turned into 1 or 0 because SendPacketData has no bool case and would drop
        // it.
        int isBigInt = isBig ? 1 : 0;
        SendPacketDataWaitOpCode((Int16)6102, heroNameProId, isBigInt);
        GlobalModule.Instance.ShowLoading();
    }

    public void FATE_GET_REWARD(int heroNameProId)
    {
        // Sends the hero name id under opcode 6103.
        SendPacketDataWaitOpCode((Int16)6103, heroNameProId);
        GlobalModule.Instance.ShowLoading();
    }

    public void FATE_SEND(int heroNameProId, int itemProId, int num)
    {
        // Three Int32s: hero name, item and count.
        SendPacketDataWaitOpCode((Int16)6104, heroNameProId, itemProId, num);
        GlobalModule.Instance.ShowLoading();
    }

    public void CHIP_PLUNDER_GET_LIST(int heroNameProId)
    {
        // Sends the hero name id under opcode 7100.
        SendPacketDataWaitOpCode((Int16)7100, heroNameProId);
        GlobalModule.Instance.ShowLoading();
    }

    public void CHIP_PLUNDER_START_BATTLE(int enemyUserId)
    {
        // Sends the enemy id under opcode 7101.
        SendPacketDataWaitOpCode((Int16)7101, enemyUserId);
        GlobalModule.Instance.ShowLoading();
    }

    public void CHIP_PLUNDER_BATTLE_OVER(int isWin)
    {
        // Sends the result under opcode 7102.
        SendPacketDataWaitOpCode((Int16)7102, isWin);
        GlobalModule.Instance.ShowLoading();
    }

    public void CHIP_PLUNDER_BUY_ATK_NUM()
    {
        // Opcode-only, with the reply tracked as 7103.
        SendPacketDataWaitOpCode((Int16)7103);
        GlobalModule.Instance.ShowLoading();
    }

    public void CHIP_PLUNDER_BUY_CD()
    {
        // Opcode-only, with the reply tracked as 7104.
        SendPacketDataWaitOpCode((Int16)7104);
        GlobalModule.Instance.ShowLoading();
    }

    public void DAILY_GOODS_DISCOUNT_BUY()
    {
        // Opcode-only, with the reply tracked as 7200.
        SendPacketDataWaitOpCode((Int16)7200);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 锻造石系统兑换道具
    /// </summary>
    /// <param name="tId"></param>
    public void FORGING_STONE_GOODS_EXCHANGE(int tId)
    {
        // Sends the exchange entry id under opcode 7300.
        SendPacketDataWaitOpCode((Int16)7300, tId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 设置推送
    /// </summary>
    /// <param name="srcRegisteation"></param>
    public void JPUSH_SET_REGISTEATION(string srcRegisteation)
    {
        Debuger.Log("JPUSH_SET_REGISTEATION srcRegisteation = " + srcRegisteation);

        // Returns before asking JPush anything when the platform data has it turned off.
        if (GlobalModule.Instance.mPlatDataManager.IsUseJPush == false)
        {
            return;
        }

        string nowRegisteation = JPush.JPushBinding.GetRegistrationID();

        Debuger.Log("JPUSH_SET_REGISTEATION srcRegisteation = " + srcRegisteation + " nowRegisteation = " + nowRegisteation);
        // Sends only when the current registration id differs from the one passed in; equal ids
        // send nothing.
        if (srcRegisteation != nowRegisteation)
        {
            SendPacketData((Int16)7401, nowRegisteation);
        }
    }

    /// <summary>
    /// 遗器锻造
    /// </summary>
    /// <param name="tId"></param>
    public void RELIC_FORGE(int tId, int tEquipID)
    {
        // Forge entry id then equipment id.
        SendPacketDataWaitOpCode((Int16)7500, tId, tEquipID);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 遗器进阶
    /// </summary>
    /// <param name="tEquipId"></param>
    public void RELIC_ADVANCED(int tEquipId)
    {
        // Sends the equipment id under opcode 7501.
        SendPacketDataWaitOpCode((Int16)7501, tEquipId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 神秘竞技场开始战斗
    /// </summary>
    /// <param name="practiceTowerProId"></param>
    public void PRACTICE_TOWER_START_BATTLE(int practiceTowerProId)
    {
        // Sends the tower id, 10 bytes in all.
        SendPacketDataWaitOpCode((Int16)7606, practiceTowerProId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 神秘竞技场进入
    /// </summary>
    public void PRACTICE_TOWER_ENTER()
    {
        // Opcode-only, with the reply tracked as 7607.
        SendPacketDataWaitOpCode((Int16)7607);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 神秘竞技场战斗完成
    /// </summary>
    /// <param name="isWin"></param>
    public void PRACTICE_TOWER_BATTLE_OVER(int isWin)
    {
        // Sends the result under opcode 7608.
        SendPacketDataWaitOpCode((Int16)7608, isWin);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 神秘竞技场刷新 
    /// </summary>
    public void PRACTICE_TOWER_REFRESH()
    {
        // Opcode-only, with the reply tracked as 7609.
        SendPacketDataWaitOpCode((Int16)7609);
        GlobalModule.Instance.ShowLoading();
    }

    public void PRACTICE_TOWER_RANK()
    {
        // Opcode-only, with the reply tracked as 7610.
        SendPacketDataWaitOpCode((Int16)7610);
        GlobalModule.Instance.ShowLoading();
    }

    public void PRACTICE_TOWER_GET_LAYER_REWARD()
    {
        // Opcode-only, with the reply tracked as 7611.
        SendPacketDataWaitOpCode((Int16)7611);
        GlobalModule.Instance.ShowLoading();
    }

    public void PRACTICE_TOWER_SWEEP()
    {
        // Opcode-only, with the reply tracked as 7612.
        SendPacketDataWaitOpCode((Int16)7612);
        GlobalModule.Instance.ShowLoading();
    }

    public void PRACTICE_TOWER_SHOP_BUY(int PracticeTowerShopProId, int num)
    {
        // Shop entry then quantity under opcode 7613.
        SendPacketDataWaitOpCode((Int16)7613, PracticeTowerShopProId, num);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 领取任务奖励
    /// </summary>
    /// <param name="taskActvityProId"></param>
    public void TASK_ACTIVITY_GET_REWARD(int taskActvityProId)
    {
        // Sends the task id under opcode 7802.
        SendPacketDataWaitOpCode((Int16)7802, taskActvityProId);
        GlobalModule.Instance.ShowLoading();
    }

    public void BUY_ACTION_TRACT_CLICK(StatShopBuyTypeEnum buyEnum, int goodsId)
    {
        // Sent only when the table value IntProEnumBuyAction is 1; any other value turns this
        // tracking packet off.
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.IntProEnumBuyAction) == 1)
        {
            SendPacketData((Int16)8000, (Int32)buyEnum, goodsId);
        }
    }

    public void FAIR_ARENA_ENTER()
    {
        // Opcode-only, with the reply tracked as 8100.
        SendPacketDataWaitOpCode((Int16)8100);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 公平竞技场英雄脱上阵
    /// </summary>
    /// <param name="tId"></param>
    /// <param name="heroNameProId"></param>
    public void FAIL_ARENA_TROOP_UP_DOWN(int tId, int heroNameProId)
    {
        // Two Int32s under opcode 8105.
        SendPacketDataWaitOpCode((Int16)8105, tId, heroNameProId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// pvp技能装备操作
    /// </summary>
    /// <param name="tId"></param>
    /// <param name="heroNameProId"></param>
    /// <param name="skillSeatId"></param>
    public void FAIL_ARENA_TROOP_SKILL_CHANGE(int tId, int heroNameProId, int skillSeatId)
    {
        Debug.LogError(tId + " " + heroNameProId + " " + skillSeatId);
        // Three Int32s under opcode 8106.
        SendPacketDataWaitOpCode((Int16)8106, tId, heroNameProId, skillSeatId);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 公平竞技场 调整位置
    /// </summary>
    /// <param name="tSeatIdSrc"></param>
    /// <param name="tSeatIdNow"></param>
    public void FAIL_ARENA_TROOP_SEAT_CHANGE(int tSeatIdSrc, int tSeatIdNow)
    {
        // Source seat then target seat under opcode 8107.
        SendPacketDataWaitOpCode((Int16)8107, tSeatIdSrc, tSeatIdNow);
        GlobalModule.Instance.ShowLoading();
    }


    public void FAIR_ARENA_TROOP_TRUST()
    {
        // Opcode-only, with the reply tracked as 8108.
        SendPacketDataWaitOpCode((Int16)8108);
        GlobalModule.Instance.ShowLoading();
    }

    /// <summary>
    /// 一键匹配
    /// </summary>
    public void FAIR_ARENA_MATCH()
    {
        // Waits on 8110 but shows no loading, as FAIR_ARENA_START_BATTLE also does.
        SendPacketDataWaitOpCode((Int16)8110);
    }

    public void FAIR_ARENA_START_BATTLE()
    {
        // Opcode-only, with the reply tracked as 8113 and no loading.
        SendPacketDataWaitOpCode((Int16)8113);
    }

    public void FAIR_ARENA_BATTLE_OVER(int isWin)
    {
        // Sends the result under opcode 8116.
        SendPacketDataWaitOpCode((Int16)8116, isWin);
        GlobalModule.Instance.ShowLoading();
    }

    public void FAIR_ARENA_MATCH_CANCEL()
    {
        // Opcode-only, with the reply tracked as 8118.
        SendPacketDataWaitOpCode((Int16)8118);
        GlobalModule.Instance.ShowLoading();
    }
}
