/*
 * Decodes packets that the server sends and routes each one to the client's data managers and UI.
 * OnRecive first reads a fixed header: an Int32 length, an Int16 opcode and an Int32 result code.
 * It closes the loading indicator when the awaited reply arrives. A failing result code leads to a
 * tip, a reconnect or the ErrOnReceiveEvent callback. A successful one goes through a switch on
 * the opcode to a handler that reads the rest of the body in wire order. Most handlers pass the
 * same BinaryReader straight to a manager on Singleton<UserDataManager>, and a few parse fields
 * themselves with GetString and ReadInt32. After each successful packet, SendMssgToView raises
 * OnReceiveEvent with the opcode, so views react only after the handler has written the state they
 * read.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using LitJson;
using JPush;

/// <summary>
/// Reached through Singleton&lt;PacketManager&gt;.Instance; the constructor is protected, so
/// outside code cannot create an instance with new. Each call of OnRecive shares one reader across
/// the header and the chosen handler, so every field must be consumed in exactly the order the
/// server wrote it, or every later read in that packet shifts.
/// </summary>
public class PacketManager : Singleton<PacketManager>
{
    /// <summary>
    /// Raised only on the generic failure path, after ShowErrCode has shown its tip, and only for
    /// codes not handled by the special branches. Silent codes, kick-off and server text or window
    /// messages never raise it. It is static, so a subscriber stays attached across scenes until it
    /// removes itself.
    /// </summary>
    public static Action<Opcodes> ErrOnReceiveEvent;
    /// <summary>
    /// Raised by SendMssgToView after every successful packet, even when the switch has no case for
    /// the opcode. UnPackAttrData also raises it with USER_UP_LV when it parses a level increase.
    /// It is never raised for a packet whose result code is a failure.
    /// </summary>
    public static Action<Opcodes> OnReceiveEvent;

    /// <summary>
    /// Holds the TimeManager.GetEpoch value of the most recent packet. The constructor seeds it, so
    /// it holds a real time before the first packet arrives. OnRecive refreshes it before reading
    /// anything else.
    /// </summary>
    public int connectControl = 0;

    protected PacketManager()
    {
        connectControl = TimeManager.GetEpoch();
    }

    /// <summary>
    /// Reads a length-prefixed UTF-8 string: a signed little-endian Int16 byte count, then that
    /// many bytes. Example: bytes 03 00 61 62 63 give a count of 3 and the text "abc". The count is
    /// in bytes, not characters, so a two-character CJK name has a prefix of 6, and one string can
    /// be at most 32767 bytes. A count of zero returns an empty string. A negative count makes
    /// ReadBytes throw ArgumentOutOfRangeException. A stream that ends early returns fewer bytes,
    /// and so a shorter string, rather than an error.
    /// </summary>
    public string GetString(BinaryReader br)
    {
        int strLen = (int)br.ReadInt16();
        string str = System.Text.Encoding.UTF8.GetString(br.ReadBytes(strLen));
        return str;
    }

    /// <summary>
    /// Turns a failing result code into a floating tip. Loading is closed first. The text comes
    /// from the downloaded error table when that table has an entry for the code, and otherwise
    /// from a generic localized label, so an unknown code still shows something. It then plays
    /// audio id 1004, the same id the server-text branch of OnRecive uses.
    /// </summary>
    public void ShowErrCode(Errcode result)
    {
        Debuger.Log("errcode = " + result);
        GlobalModule.Instance.CloseLoading();

        string errStr = string.Empty;

        // The ContainsKey check comes before indexing, so a code missing from the table falls
        // through to the generic label instead of being looked up.
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mErrCodeProList.ContainsKey(result))
        {
            ErrCodePro pro = Singleton<UserDataManager>.Instance.downLoadDataManager.mErrCodeProList[result];
            errStr = pro.mErrCodeStr;
        }
        else
        {
            errStr = LabelDescManager.GetStr("PacketManager_ShowErrCode_error");
        }

        GlobalModule.Instance.ShowTextTips(errStr, Color.white);
        AudioManager.Instance.PlayAudio(1004);
    }
    //接收消息 
    public void OnRecive(BinaryReader br)
    {
        // The activity time is stamped before any parsing, so a packet that later takes the
        // failure path or throws still counts as traffic.
        connectControl = TimeManager.GetEpoch();

        // The header is read in a fixed order: Int32 length, Int16 opcode and, a few steps below,
        // Int32 result code. The reader must be at the start of a packet. The length is only
        // logged, and dispatch depends on the opcode alone.
        int len = br.ReadInt32();
        Opcodes opCode = (Opcodes)br.ReadInt16();

        Debuger.Log("packetmanager len = " + len + " protocal = " + opCode + " " + (Int16)opCode);

        // Loading control. When mWaitOpCode is ND, any incoming packet closes the indicator.
        // Otherwise only a packet with the matching opcode closes it, so unrelated pushes leave it
        // open. Example: while SHOP_BUY is awaited, a CHAT_MSG_ADD_ONE that arrives first keeps
        // loading visible until the SHOP_BUY reply comes. The failure path below closes loading
        // regardless of the opcode.
        if (Singleton<SendPacket>.Instance.mWaitOpCode == Opcodes.ND)
        {
            GlobalModule.Instance.CloseLoading();
        }
        else if (Singleton<SendPacket>.Instance.mWaitOpCode == opCode)
        {
            GlobalModule.Instance.CloseLoading();
        }

        // Any result other than PROC_CLIENT_SUCCESS takes the failure branch. That branch always
        // closes loading and always returns before the opcode switch, so no handler reads the body
        // of a failed packet and OnReceiveEvent is not raised.
        Errcode result = (Errcode)br.ReadInt32();
        if (result != Errcode.PROC_CLIENT_SUCCESS)
        {
            GlobalModule.Instance.CloseLoading();

            // These two codes end processing silently, with no tip, no sound and no callback of
            // either kind.
            if (result == Errcode.ERR_USER_91_NOT_REGISTER || result == Errcode.ERR_CONTROL_SERVER_CLOSE_LOADING)
            {
                return;
            }
            else if (result == Errcode.ERR_USER_KICK_OFF_LINE)
            {
                // Kicked offline: the socket is closed before the reconnect prompt is shown, and
                // the method returns without ShowErrCode or ErrOnReceiveEvent.
                GlobalModule.Instance.CloseSocket();
                GlobalModule.Instance.RepeatConnectShow();

                return;
            }
            else if (result == Errcode.ERR_CONTROL_SERVER_TEXT)
            {
                // For a server text message, the body is a single GetString text, shown as a white
                // floating tip with audio id 1004. The window variant below reads the same layout
                // but shows the text through ShowTips, with no sound.
                string str = this.GetString(br);// 读取字符串
                GlobalModule.Instance.ShowTextTips(str, Color.white);
                AudioManager.Instance.PlayAudio(1004);

                return;
            }
            else if (result == Errcode.ERR_CONTROL_SERVER_WINDOW)
            {
                string str = this.GetString(br);// 读取字符串
                GlobalModule.Instance.ShowTips(str);
                return;
            }

            // For any other failure, the tip comes from the error table. ErrOnReceiveEvent follows
            // with the opcode of the failed packet, and only if something has subscribed.
            ShowErrCode(result);

            if (ErrOnReceiveEvent != null)
            {
                ErrOnReceiveEvent((Opcodes)(int)opCode);
            }

            return;
        }

        // Success path. The reader now sits at the start of the body, and each case hands it to a
        // handler that must consume fields in wire order. An opcode with no case reads nothing but
        // still reaches SendMssgToView after the switch. Several opcodes share one handler, so
        // their bodies must share a layout. A few cases read one or two fields inline instead of
        // calling a wrapper.
        switch (opCode)
        {
            // Login-phase replies. LOGIN stores server and table settings. ENTER_GAME connects to
            // the scene server. USER_NEED_CREATE_ROLE and USER_ENTER_LOBBY choose the next scene.
            case Opcodes.LOGIN:
                LOGIN(br);
                break;
            case Opcodes.GET_RECOMMEND_SERVER:
                GET_RECOMMEND_SERVER(br);
                break;
            case Opcodes.ENTER_GAME:
                ENTER_GAME(br);
                break;
            case Opcodes.TIME_SYNC:
                TIME_SYNC(br);
                break;
            case Opcodes.TIME_DATE_LAST:
                TIME_DATE_LAST(br);
                break;
            case Opcodes.LOGIN_SESSION:
                LOGIN_SESSION(br);
                break;
            case Opcodes.USER_NEED_CREATE_ROLE:
                USER_NEED_CREATE_ROLE(br);
                break;
            case Opcodes.USER_ENTER_LOBBY:
                USER_ENTER_LOBBY(br);
                break;
            case Opcodes.USER_GET_RECOMMEND_NICK_NAME:
                USER_GET_RECOMMEND_NICK_NAME(br);
                break;
            // Attribute packets both go through UnPackAttrData. INIT resets and refills the whole
            // set without level-up detection. CHANGE applies a delta and can broadcast USER_UP_LV.
            case Opcodes.USER_ATTR_INIT:
                USER_ATTR_INIT(br);
                break;
            case Opcodes.USER_ATTR_CHANGE:
                USER_ATTR_CHANGE(br);
                break;
            case Opcodes.USER_INFO:
                USER_INFO(br);
                break;
            case Opcodes.USER_BEEN_KILL:
                USER_BEEN_KILL(br);
                break;
            case Opcodes.USER_BASE_INFO:
                USER_BASE_INFO(br);
                break;
            case Opcodes.USER_MUSCLE_RECOVER:
                USER_MUSCLE_RECOVER(br);
                break;
            case Opcodes.USER_DEVICE_INFO:
                USER_DEVICE_INFO(br);
                break;
            case Opcodes.USER_ENERGY_RECOVER:
                USER_ENERGY_RECOVER(br);
                break;
            case Opcodes.USER_SEARCH_NUM_RECOVER:
                USER_SEARCH_NUM_RECOVER(br);
                break;
            // Hero packets. HERO_UP_LV and HERO_LV_UP_QUICK have separate wrappers, but both write
            // the same mHeroUpLvMsg.tHeroId field.
            case Opcodes.HERO_INIT:
                HERO_INIT(br);
                break;
            case Opcodes.HERO_ADD:
                HERO_ADD(br);
                break;
            case Opcodes.HERO_UP_LV:
                HERO_UP_LV(br);
                break;
            case Opcodes.HERO_TURN:
                HERO_TURN(br);
                break;
            case Opcodes.HERO_DELETE:
                HERO_DELETE(br);
                break;
            case Opcodes.HERO_UP_STAR:
                HERO_UP_STAR(br);
                break;
            case Opcodes.HERO_LV_UP_QUICK:
                HERO_LV_UP_QUICK(br);
                break;
            case Opcodes.HERO_SCORE:
                // Inline body: one Int32 stored as the hero score on the sort manager.
                Singleton<UserDataManager>.Instance.mSortDataManager.tHeroScore = br.ReadInt32();
                break;

            // All troop seat packets, including the enemy list further down, are parsed by
            // TroopSeatInit and differ only in the flags passed.
            case Opcodes.TROOP_SEAT_INIT:
                TROOP_SEAT_INIT(br);
                break;
            case Opcodes.TROOP_SEAT_CHANGE:
                TROOP_SEAT_CHANGE(br);
                break;

            // Gate packets. GATE_START_BATTLE routes to a handler that reads no body, so that
            // opcode only reaches views through the broadcast.
            case Opcodes.GATE_INIT:
                GATE_INIT(br);
                break;
            case Opcodes.GATE_WIN:
                GATE_WIN(br);
                break;
            case Opcodes.GATE_START_BATTLE:
                GATE_START_BATTLE(br);
                break;
            case Opcodes.GATE_SWEEP_REWARD_DATA:
                GATE_SWEEP_REWARD_DATA(br);
                break;
            case Opcodes.GATE_CHANGE:
                GATE_CHANGE(br);
                break;
            case Opcodes.GATE_CHAPTER_INIT:
                GATE_CHAPTER_INIT(br);
                break;

            // Floor packets. Several of them store a single Int32 id on a message object that
            // views read after the broadcast.
            case Opcodes.FLOOR_INIT:
                FLOOR_INIT(br);
                break;
            case Opcodes.FLOOR_BUILD_UP_LV:
                FLOOR_BUILD_UP_LV(br);
                break;
            case Opcodes.FLOOR_CD_INIT:
                FLOOR_CD_INIT(br);
                break;
            case Opcodes.FLOOR_FIHISH_UP_LV:
                FLOOR_FIHISH_UP_LV(br);
                break;
            case Opcodes.FLOOR_CD_CHANGE:
                FLOOR_CD_CHANGE(br);
                break;
            case Opcodes.FLOOR_CHANGE:
                FLOOR_CHANGE(br);
                break;
            case Opcodes.FLOOR_BUILD_CREATE:
                FLOOR_BUILD_CREATE(br);
                break;
            case Opcodes.FLOOR_BUILD_DELETE:
                FLOOR_BUILD_DELETE(br);
                break;
            case Opcodes.FLOOR_MAIN_CITY_GAIN:
                FLOOR_MAIN_CITY_GAIN(br);
                break;
            case Opcodes.FLOOR_BUILD_GOLD_SPEED:
                FLOOR_BUILD_GOLD_SPEED(br);
                break;
            case Opcodes.FLOOR_BUILD_GAIN:
                FLOOR_BUILD_GAIN(br);
                break;
            case Opcodes.FLOOR_OEPN:
                FLOOR_OEPN(br);
                break;

            // WINE_REFRESH_HERO, WINE_INIT and WINE_AUTO_REFRESH_HERO all end in
            // InitWineRefreshList, so their three bodies share one layout.
            case Opcodes.WINE_REFRESH_HERO:
                WINE_REFRESH_HERO(br);
                break;
            case Opcodes.WINE_INIT:
                WINE_INIT(br);
                break;
            case Opcodes.WINE_SELECT_HERO:
                WINE_SELECT_HERO(br);
                break;
            case Opcodes.WINE_BUY_HERO:
                WINE_BUY_HERO(br);
                break;
            case Opcodes.WINE_AUTO_REFRESH_HERO:
                WINE_AUTO_REFRESH_HERO(br);
                break;

            // Arena packets. ARENA_START_BATTLE reads no body but resets the troop manager, and
            // ARENA_BUY_ATK_NUM routes to a handler with no body to read.
            case Opcodes.ARENA_ENTER:
                ARENA_ENTER(br);
                break;
            case Opcodes.ARENA_START_BATTLE:
                ARENA_START_BATTLE(br);
                break;
            case Opcodes.ARENA_CD_DATA:
                ARENA_CD_DATA(br);
                break;
            case Opcodes.ARENA_BUY_ATK_NUM:
                ARENA_BUY_ATK_NUM(br);
                break;
            case Opcodes.ARENA_GET_DAILY_REWARD:
                ARENA_GET_DAILY_REWARD(br);
                break;
            case Opcodes.ARENA_EXCHANGE:
                ARENA_EXCHANGE(br);
                break;

            // KIT_BAG_INIT routes to a handler that reads nothing. Items, gems, equipment and
            // magic items each have their own INIT, CHANGE and DELETE opcodes. The magic ones are
            // parsed by mMagicDataManager rather than the kit bag manager.
            case Opcodes.KIT_BAG_INIT:
                KIT_BAG_INIT(br);
                break;
            case Opcodes.KIT_BAG_ITEM_INIT:
                KIT_BAG_ITEM_INIT(br);
                break;
            case Opcodes.KIT_BAG_GEM_INIT:
                KIT_BAG_GEM_INIT(br);
                break;
            case Opcodes.KIT_BAG_EQUIP_INIT:
                KIT_BAG_EQUIP_INIT(br);
                break;
            case Opcodes.KIT_BAG_ITEM_CHANGE:
                KIT_BAG_ITEM_CHANGE(br);
                break;
            case Opcodes.KIT_BAG_EQUIP_CHANGE:
                KIT_BAG_EQUIP_CHANGE(br);
                break;
            case Opcodes.KIT_BAG_GEM_CHANGE:
                KIT_BAG_GEM_CHANGE(br);
                break;
            case Opcodes.KIT_BAG_ITEM_DELETE:
                KIT_BAG_ITEM_DELETE(br);
                break;
            case Opcodes.KIT_BAG_GEM_DELETE:
                KIT_BAG_GEM_DELETE(br);
                break;
            case Opcodes.KIT_BAG_EQUIP_DELETE:
                KIT_BAG_EQUIP_DELETE(br);
                break;
            case Opcodes.KIT_BAG_CHIP_USE:
                KIT_BAG_CHIP_USE(br);
                break;
            case Opcodes.KIT_BAG_GEM_COMPOSE:
                KIT_BAG_GEM_COMPOSE(br);
                break;
            case Opcodes.KIT_BAG_MAGIC_INIT:
                KIT_BAG_MAGIC_INIT(br);
                break;
            case Opcodes.KIT_BAG_MAGIC_CHANGE:
                KIT_BAG_MAGIC_CHANGE(br);
                break;
            case Opcodes.KIT_BAG_MAGIC_CHIP_INIT:
                KIT_BAG_MAGIC_CHIP_INIT(br);
                break;
            case Opcodes.KIT_BAG_MAGIC_CHIP_CHANGE:
                KIT_BAG_MAGIC_CHIP_CHANGE(br);
                break;
            case Opcodes.KIT_BAG_MAGIC_CHIP_DELETE:
                KIT_BAG_MAGIC_CHIP_DELETE(br);
                break;
            case Opcodes.KIT_BAG_MAGIC_DELETE:
                KIT_BAG_MAGIC_DELETE(br);
                break;
            case Opcodes.KIT_BAG_MAGIC_WEAR_INIT:
                KIT_BAG_MAGIC_WEAR_INIT(br);
                break;
            case Opcodes.KIT_BAG_MAGIC_CHIP_PLUNDER_LIST:
                KIT_BAG_MAGIC_CHIP_PLUNDER_LIST(br);
                break;


            // Enemy-side battle data arrives as separate packets for heroes, seats, equipment,
            // rankers, gems, runes, star soul, magic ware and friend chips. BATTLE_ENEMY_LIST and
            // BATTLE_ENEMY_HERO_LIST call the same hero parser.
            case Opcodes.BATTLE_ENEMY_LIST:
                BATTLE_ENEMY_LIST(br);
                break;
            case Opcodes.BATTLE_ENEMY_TROOP_SEAT_LIST:
                BATTLE_ENEMY_TROOP_SEAT_LIST(br);
                break;
            case Opcodes.BATTLE_ENEMY_HERO_LIST:
                BATTLE_ENEMY_HERO_LIST(br);
                break;
            case Opcodes.BATTLE_ENEMY_EQUIP_LIST:
                BATTLE_ENEMY_EQUIP_LIST(br);
                break;
            case Opcodes.BATTLE_ENEYM_RANKER_LIST:
                BATTLE_ENEYM_RANKER_LIST(br);
                break;
            case Opcodes.BATTLE_ENEMY_INFO:
                BATTLE_ENEMY_INFO(br);
                break;
            case Opcodes.BATTLE_ENEMY_GEM_LIST:
                BATTLE_ENEMY_GEM_LIST(br);
                break;
            case Opcodes.BATTLE_REWARD_DATA:
                BATTLE_REWARD_DATA(br);
                break;
            case Opcodes.BATTLE_ENEMY_STAR_SOUL:
                BATTLE_ENEMY_STAR_SOUL(br);
                break;
            case Opcodes.BATTLE_ENEMY_RUNES_LIST:
                BATTLE_ENEMY_RUNES_LIST(br);
                break;
            case Opcodes.BATTLE_ENEMY_MAGIC_WARE_INIT:
                BATTLE_ENEMY_MAGIC_WARE_INIT(br);
                break;

            case Opcodes.BATTLE_ENEMY_FRIEND_CHIP_INIT:
                BATTLE_ENEMY_FRIEND_CHIP_INIT(br);
                break;

            // Shop packets. SHOP_BUY only stores the bought goods id, and the other three are
            // parsed by the shop manager.
            case Opcodes.SHOP_INIT:
                SHOP_INIT(br);
                break;
            case Opcodes.SHOP_BUY:
                SHOP_BUY(br);
                break;
            case Opcodes.SHOP_QUICK_BUY:
                SHOP_QUICK_BUY(br);
                break;
            case Opcodes.SHOP_CHANGE:
                SHOP_CHANGE(br);
                break;

            // RANKER_INC_HAND reads its two Int32 fields inside its own handler. INIT and CHANGE
            // are parsed by the ranker manager.
            case Opcodes.RANKER_INIT:
                RANKER_INIT(br);
                break;
            case Opcodes.RANKER_INC_HAND:
                RANKER_INC_HAND(br);
                break;
            case Opcodes.RANKER_CHANGE:
                RANKER_CHANGE(br);
                break;

            case Opcodes.FIELD_WINE_GAIN:
                FIELD_WINE_GAIN(br);
                break;

            case Opcodes.EQUIP_UP_LV:
                EQUIP_UP_LV(br);
                break;

            case Opcodes.SKILL_CHANGE:
                SKILL_CHANGE(br);
                break;

            case Opcodes.SYSTEM_MAIL_INIT:
                SYSTEM_MAIL_INIT(br);
                break;
            case Opcodes.SYSTEM_MAIL_GET_REWARD:
                SYSTEM_MAIL_GET_REWARD(br);
                break;
            case Opcodes.SYSTEM_MAIL_PRO_CHANGE:
                SYSTEM_MAIL_PRO_CHANGE(br);
                break;
            case Opcodes.SYSTEM_MAIL_GM_INIT:
                SYSTEM_MAIL_GM_INIT(br);
                break;
            // The GM mail look and remove replies both go to SYSTEM_MAIL_GM_RESPONSE, which calls
            // SystemGmRemove for either one.
            case Opcodes.SYSTEM_MAIL_GM_LOOK:
                SYSTEM_MAIL_GM_RESPONSE(br);
                break;
            case Opcodes.SYSTEM_MAIL_GM_REMOVE:
                SYSTEM_MAIL_GM_RESPONSE(br);
                break;
            case Opcodes.SYSTEM_MAIL_GM_REWARD:
                SYSTEM_MAIL_GM_REWARD(br);
                break;
            case Opcodes.SYSTEM_MAIL_CUSTOM_GET_REWARD:
                SYSTEM_MAIL_CUSTOM_GET_REWARD(br);
                break;
            // Both custom-mail reward opcodes go to SYSTEM_MAIL_CUSTOM_GET_REWARD, so they share
            // one body layout.
            case Opcodes.SYSTEM_MAIL_CUSTOM_REWARD:
                SYSTEM_MAIL_CUSTOM_GET_REWARD(br);
                break;

            case Opcodes.CHAT_ENTER:
                CHAT_ENTER(br);
                break;
            case Opcodes.CHAT_MSG_ADD_ONE:
                CHAT_MSG_ADD_ONE(br);
                break;
            case Opcodes.ITEM_BOX_OPEN:
                ITEM_BOX_OPEN(br);
                break;
            case Opcodes.PAY_BUY:
                PAY_BUY(br);
                break;
            case Opcodes.PAY_INIT:
                PAY_INIT(br);
                break;
            case Opcodes.PAY_CHANGE:
                PAY_CHANGE(br);
                break;
            case Opcodes.PAY_GET_ORDER_ID:
                PAY_GET_ORDER_ID(br);
                break;
            case Opcodes.PAY_FIRST_GET_REWARD:
                PAY_FIRST_GET_REWARD(br);
                break;
            case Opcodes.PAY_TODAY_PAY_TOTAL:
                // Inline body: one Int32 stored as tPayCntNotMonth on the payment manager.
                Singleton<UserDataManager>.Instance.mPaymentDataManager.tPayCntNotMonth = br.ReadInt32();
                break;
            case Opcodes.SIGN_IN_GET_REWARD:
                SIGN_IN_GET_REWARD(br);
                break;
            case Opcodes.SIGN_IN_OPEN_PANEL_VIP:
                SIGN_IN_OPEN_PANEL_VIP(br);
                break;
            case Opcodes.ELITE_INIT:
                ELITE_INIT(br);
                break;
            case Opcodes.ELITE_CHANGE:
                ELITE_CHANGE(br);
                break;
            case Opcodes.ELITE_BATTLE_OVER:
                ELITE_BATTLE_OVER(br);
                break;
            case Opcodes.ELITE_ATK_CD:
                ELITE_ATK_CD(br);
                break;
            case Opcodes.ELITE_REWARD_GOODS:
                ELITE_REWARD_GOODS(br);
                break;
            case Opcodes.PLUNDER_ENTER:
                PLUNDER_ENTER(br);
                break;
            case Opcodes.PLUNDER_REWARD_INFO:
                PLUNDER_REWARD_INFO(br);
                break;
            case Opcodes.PLUNDER_BATTLE_OVER:
                PLUNDER_BATTLE_OVER(br);
                break;
            // Both GM command opcodes carry a single string that is shown in a tip window.
            case Opcodes.GM_COMMAND:
            case Opcodes.GM_COMMAND_RESULT:
                GM_COMMAND(br);
                break;
            case Opcodes.GM_RELOAD_TABLE:
                GM_RELOAD_TABLE(br);
                break;
            case Opcodes.SORT_INTO:
                SORT_INTO(br);
                break;

            // From here on, several cases call a manager method directly, with no wrapper method
            // on this class.
            case Opcodes.SORT_FAIR_ARENA:
                Singleton<UserDataManager>.Instance.mSortDataManager.InitSortArena(br);
                break;

            case Opcodes.ACTIVITY_OPEN_INFO:
                ACTIVITY_OPEN_INFO(br);
                break;

            case Opcodes.ADVANCE_INIT:
                ADVANCE_INIT(br);
                break;
            case Opcodes.ADVANCE_CHANGE:
                ADVANCE_CHANGE(br);
                break;

            case Opcodes.DEVIL_INIT:
                DEVIL_INIT(br);
                break;
            case Opcodes.DEVIL_CHANGE:
                DEVIL_CHANGE(br);
                break;
            case Opcodes.TREASURE_INIT:
                TREASURE_INIT(br);
                break;
            case Opcodes.TREASURE_CHANGE:
                TREASURE_CHANGE(br);
                break;
            case Opcodes.TREASURE_REWARD_INIT:
                TREASURE_REWARD_INIT(br);
                break;
            case Opcodes.TREASURE_REWARD_CHANGE:
                TREASURE_REWARD_CHANGE(br);
                break;

            // The opcode spelled TREASURE_ENEVT_MSG is routed to the handler named
            // TREASURE_EVENT_MSG.
            case Opcodes.TREASURE_ENEVT_MSG:
                TREASURE_EVENT_MSG(br);
                break;
            case Opcodes.SET_STUDENT_INIT:
                SET_STUDENT_INIT(br);
                break;
            case Opcodes.SET_STUDENT_CHANGE:
                SET_STUDENT_CHANGE(br);
                break;
            case Opcodes.SET_GET_TEACHER_NAME:
                SET_GET_TEACHER_NAME(br);
                break;
            case Opcodes.SET_EXCHANGE_CARD_USE_CMD:
                SET_EXCHANGE_CARD_USE_CMD(br);
                break;
            case Opcodes.TASK_MAIN_INIT:
                TASK_MAIN_INIT(br);
                break;
            case Opcodes.TASK_MAIN_CHANGE:
                TASK_MAIN_CHANGE(br);
                break;
            case Opcodes.TASK_MAIN_GET_REWARD:
                TASK_MAIN_GET_REWARD(br);
                break;
            case Opcodes.TASK_DAILY_INIT:
                TASK_DAILY_INIT(br);
                break;
            case Opcodes.TASK_DAILY_CHANGE:
                TASK_DAILY_CHANGE(br);
                break;
            case Opcodes.TASK_DAILY_ITEM_USE_INIT:
                TASK_DAILY_ITEM_USE_INIT(br);
                break;
            case Opcodes.TASK_DAILY_ITEM_USE_CHANGE:
                TASK_DAILY_ITEM_USE_CHANGE(br);
                break;
            case Opcodes.MAIL_INIT:
                MAIL_INIT(br);
                break;
            case Opcodes.MAIL_CHANGE:
                MAIL_CHANGE(br);
                break;
            case Opcodes.MAIL_GET_REWARD:
                MAIL_GET_REWARD(br);
                break;

            case Opcodes.SECRET_SHOP_ENTER:
                SECRET_SHOP_ENTER(br);
                break;
            case Opcodes.SECRET_SHOP_INIT:
                SECRET_SHOP_INIT(br);
                break;
            case Opcodes.SECRET_SHOP_CHANGE:
                SECRET_SHOP_CHANGE(br);
                break;
            case Opcodes.SECRET_SHOP_BUY:
                SECRET_SHOP_BUY(br);
                break;
            case Opcodes.GUIDE_INIT:
                GUIDE_INIT(br);
                break;

            case Opcodes.STAR_SOUL_INIT:
                STAR_SOUL_INIT(br);
                break;

            case Opcodes.PRESTIGE_SHOP_INIT:
                PRESTIGE_SHOP_INIT(br);
                break;
            case Opcodes.PRESTIGE_SHOP_CHAGE:
                PRESTIGE_SHOP_CHAGE(br);
                break;
            case Opcodes.PRESTIGE_SHOP_BUY:
                PRESTIGE_SHOP_BUY(br);
                break;
            case Opcodes.ONLINE_REWARD_INIT:
                ONLINE_REWARD_INIT(br);
                break;
            case Opcodes.ONLINE_REWARD_CHANGE:
                ONLINE_REWARD_CHANGE(br);
                break;

            case Opcodes.NEW_REWARD_INIT:
                NEW_REWARD_INIT(br);
                break;

            case Opcodes.MONTH_CARD_INIT:
                MONTH_CARD_INIT(br);
                break;

            case Opcodes.GOLD_EXCHANGE_INTI:
                GOLD_EXCHANGE_INTI(br);
                break;
            case Opcodes.GOLD_EXCHANGE_CHANGE:
                GOLD_EXCHANGE_CHANGE(br);
                break;
            case Opcodes.GOLD_EXCHANGE_REWARD:
                GOLD_EXCHANGE_REWARD(br);
                break;

            case Opcodes.LUCKY_BOX_INIT:
                LUCKY_BOX_INIT(br);
                break;
            case Opcodes.LUCKY_BOX_CHANGE:
                LUCKY_BOX_CHANGE(br);
                break;
            case Opcodes.LUCKY_BOX_REWARD_DATA:
                LUCKY_BOX_REWARD_DATA(br);
                break;

            case Opcodes.ILLUSTRACTIONS_INIT:
                ILLUSTRACTIONS_INIT(br);
                break;
            case Opcodes.ILLUSTRACTIONS_CHANGE:
                ILLUSTRACTIONS_CHANGE(br);
                break;

            case Opcodes.ILLUSTRACTIONS_FATE_CHANGE:
                ILLUSTRACTIONS_FATE_CHANGE(br);
                break;

            case Opcodes.FEATURE_ENTER_INIT:
                FEATURE_ENTER_INIT(br);
                break;

            case Opcodes.FEATURE_ENTER_CHANGE:
                FEATURE_ENTER_CHANGE(br);
                break;

            // Analytics packets. Each handler checks IsUseTalkData first and returns before
            // reading the body when that flag is off.
            case Opcodes.TDGA_ON_REWARD_GOLD:
                TDGA_ON_REWARD_GOLD(br);
                break;
            case Opcodes.TDGA_GOLD_USE:
                TDGA_GOLD_USE(br);
                break;
            case Opcodes.TDGA_CHARGE_REQUEST:
                TDGA_CHARGE_REQUEST(br);
                break;
            case Opcodes.TDGA_CHARGE_FINISH:
                TDGA_CHARGE_FINISH(br);
                break;

            case Opcodes.TDGA_TASK_BEGEGIN:
                TDGA_TASK_BEGEGIN(br);
                break;
            case Opcodes.TDGA_TASK_FINISH:
                TDGA_TASK_FINISH(br);
                break;

            case Opcodes.TDGA_TASK_FAIL:
                TDGA_TASK_FAIL(br);
                break;

            // PLAT_INFO_REQ reads a platform enum first, and that value decides how many strings
            // follow.
            case Opcodes.PLAT_INFO_REQ:
                PLAT_INFO_REQ(br);
                break;
            case Opcodes.PLAT_VERSION_INFO:
                PLAT_VERSION_INFO(br);
                break;

            // League packets. LEAGUE_INFO and LEAGUE_GET_LIST share InitLeague with different
            // second arguments. LEAGUE_ENTER routes to a handler that reads no body.
            case Opcodes.LEAGUE_INFO:
                LEAGUE_INFO(br);
                break;
            case Opcodes.LEAGUE_ENTER:
                LEAGUE_ENTER(br);
                break;
            case Opcodes.LEAGUE_SELF_INIT:
                LEAGUE_SELF_INIT(br);
                break;
            case Opcodes.LEAGUE_GET_USER_INFO:
                LEAGUE_GET_USER_INFO(br);
                break;
            case Opcodes.LEAGUE_GET_LIST:
                LEAGUE_GET_LIST(br);
                break;
            case Opcodes.LEAGUE_REQ_LIST:
                LEAGUE_REQ_LIST(br);
                break;
            case Opcodes.LEAGUE_REQ_ENTER:
                LEAGUE_REQ_ENTER(br);
                break;
            case Opcodes.LEAGUE_SELF_REQ_INIT:
                LEAGUE_SELF_REQ_INIT(br);
                break;
            case Opcodes.LEAGUE_SELF_REQ_CHANGE:
                LEAGUE_SELF_REQ_CHANGE(br);
                break;
            case Opcodes.LEAGUE_GET_OTHER_USER_INFO:
                LEAGUE_GET_OTHER_USER_INFO(br);
                break;
            case Opcodes.LEAGUE_SEARCH_BY_ID:
                LEAGUE_SEARCH_BY_ID(br);
                break;
            case Opcodes.LEAGUE_EXIT_LEAGUE_TIME:
                LEAGUE_EXIT_LEAGUE_TIME(br);
                break;
            case Opcodes.PAY_ONE_REWARD_INIT:
                PAY_ONE_REWARD_INIT(br);
                break;
            case Opcodes.PAY_ONE_REWARD_CHANGE:
                PAY_ONE_REWARD_CHANGE(br);
                break;
            case Opcodes.PAY_SUM_REWARD_INIT:
                PAY_SUM_REWARD_INIT(br);
                break;
            case Opcodes.PAY_SUM_REWARD_CHANGE:
                PAY_SUM_REWARD_CHANGE(br);
                break;
            case Opcodes.LEAGUE_USER_CHANGE:
                LEAGUE_USER_CHANGE(br);
                break;
            case Opcodes.RUNES_REWARD_DATA_INIT:
                RUNES_REWARD_DATA_INIT(br);
                break;
            case Opcodes.RUNES_DATA_INIT:
                RUNES_DATA_INIT(br);
                break;
            case Opcodes.RUNES_DATA_CHANGE:
                RUNES_DATA_CHANGE(br);
                break;
            case Opcodes.RUNES_BASE_REWARD_INIT:
                RUNES_BASE_REWARD_INIT(br);
                break;
            case Opcodes.RUNES_DELETE:
                RUNES_DELETE(br);
                break;
            case Opcodes.RUNES_TROOP_CHANGE:
                RUNES_TROOP_CHANGE(br);
                break;
            case Opcodes.RUNES_TROOP_ENEMY_CHANGE:
                RUNES_TROOP_ENEMY_CHANGE(br);
                break;

            case Opcodes.RUNES_EXCHANGE_QUICK_REWARD:
                RUNES_EXCHANGE_QUICK_REWARD(br);
                break;
            case Opcodes.CHIP_EXCHANGE_INIT:
                CHIP_EXCHANGE_INIT(br);
                break;
            case Opcodes.CHIP_EXCHANGE: //遗物噬别
                CHIP_EXCHANGE(br);
                break;

            // BOSS_INIT is routed to LEAGUE_BOSS_TIME_INIT and BOSS_CHANGE to LEAGUE_BOSS_INIT.
            // Trace these packets by case label, because handler names do not match opcode names
            // one to one.
            case Opcodes.BOSS_INIT:
                LEAGUE_BOSS_TIME_INIT(br);
                break;
            case Opcodes.BOSS_CHANGE:
                LEAGUE_BOSS_INIT(br);
                break;
            case Opcodes.BOSS_START_BATTLE:
                LEAGUE_BOSS_START_BATTLE(br);
                break;
            case Opcodes.LEAGUE_BOSS_ATK_HP_INIT:
                LEAGUE_BOSS_ATK_HP_INIT(br);
                break;
            case Opcodes.LEAGUE_TASK_INIT:
                LEAGUE_TASK_INIT(br);
                break;
            case Opcodes.LEAGUE_TASK_CHANGE:
                LEAGUE_TASK_CHANGE(br);
                break;

            case Opcodes.LEAGUE_WAR_ATK_USER_INIT:
                LEAGUE_WAR_ATK_USER_INIT(br);
                break;

            case Opcodes.LEAGUE_WAR_INIT:
                LEAGUE_WAR_INIT(br);
                break;
            case Opcodes.LEAGUE_WAR_USER_INIT:
                LEAGUE_WAR_USER_INIT(br);
                break;
            case Opcodes.LEAGUE_WAR_ENEMY_INIT:
                LEAGUE_WAR_ENEMY_INIT(br);
                break;
            case Opcodes.LEAGUE_WAR_BATTLE_REPORT_INIT:
                LEAGUE_WAR_BATTLE_REPORT_INIT(br);
                break;

            // Team battle packets all go to mTeamBattleDataManager, except that TEAM_BATTLE_CLEAR
            // also resets fight routing on GlobalModule.
            case Opcodes.TEAM_BATTLE_ENTER_LOBBY:
                TEAM_BATTLE_ENTER_LOBBY(br);
                break;
            case Opcodes.TEAM_BATTLE_ROOM_LOBBY_CHANGE:
                TEAM_BATTLE_ROOM_LOBBY_CHANGE(br);
                break;
            case Opcodes.TEAM_BATTLE_ROOM_DELETE:
                TEAM_BATTLE_ROOM_DELETE(br);
                break;
            case Opcodes.TEAM_BATTLE_ROOM_SEAT_INIT:
                TEAM_BATTLE_ROOM_SEAT_INIT(br);
                break;
            case Opcodes.TEAM_BATTLE_ROOM_SEAT_CHANGE:
                TEAM_BATTLE_ROOM_SEAT_CHANGE(br);
                break;
            case Opcodes.TEAM_BATTLE_EXIT:
                TEAM_BATTLE_EXIT(br);
                break;
            // Both self-room opcodes go to InitSelfRoomData, so a change packet is parsed with the
            // same layout as the first room packet.
            case Opcodes.TEAM_BATTLE_SELF_ROOM:
            case Opcodes.TEAM_BATTLE_CHANGE_SELF_ROOM:
                TEAM_BATTLE_SELF_ROOM(br);
                break;
            case Opcodes.TEAM_BATTLE_ENTER_BOOS:
                TEAM_BATTLE_ENTER_BOOS(br);
                break;
            case Opcodes.TEAM_BATTLE_MAP_INFO:
                TEAM_BATTLE_MAP_INFO(br);
                break;
            case Opcodes.TEAM_BATTLE_DICE:
                TEAM_BATTLE_DICE(br);
                break;
            case Opcodes.TEAM_BATTLE_MOVE_EVENT:
                TEAM_BATTLE_MOVE_EVENT(br);
                break;
            case Opcodes.TEAM_BATTLE_QUESTION:
                TEAM_BATTLE_QUESTION(br);
                break;
            case Opcodes.TEAM_BATTLE_ACTION_EVENT:
                TEAM_BATTLE_ACTION_EVENT(br);
                break;
            case Opcodes.TEAM_BATTLE_ANSWER:
                TEAM_BATTLE_ANSWER(br);
                break;
            case Opcodes.TEAM_BATTLE_ADD_BUFF:
                TEAM_BATTLE_ADD_BUFF(br);
                break;
            case Opcodes.TEAM_BATTLE_INIT_MONSTER:
                TEAM_BATTLE_INIT_MONSTER(br);
                break;
            case Opcodes.TEAM_BATTLE_SYNC_LIFE:
                TEAM_BATTLE_SYNC_LIFE(br);
                break;
            case Opcodes.TEAM_BATTLE_FRONT_OR_BACK:
                TEAM_BATTLE_FRONT_OR_BACK(br);
                break;
            case Opcodes.TEAM_BATTLE_LIFE_CHANGE:
                TEAM_BATTLE_LIFE_CHANGE(br);
                break;
            case Opcodes.TEAM_BATTLE_LUCKY_BOX_REWARD:
                TEAM_BATTLE_LUCKY_BOX_REWARD(br);
                break;
            case Opcodes.TEAM_BATTLE_BOSS_HP:
                TEAM_BATTLE_BOSS_HP(br);
                break;
            case Opcodes.TEAM_BATTLE_BEAT_BOSS_SYN_HP:
                TEAM_BATTLE_BEAT_BOSS_SYN_HP(br);
                break;
            case Opcodes.TEAM_BATTLE_BEAT_HISTORY:
                TEAM_BATTLE_BEAT_HISTORY(br);
                break;
            case Opcodes.TEAM_BATTLE_GAME_OVER:
                TEAM_BATTLE_GAME_OVER(br);
                break;
            case Opcodes.TEAM_BATTLE_FINISH_MOVE_NEXT:
                TEAM_BATTLE_FINISH_MOVE_NEXT(br);
                break;
            case Opcodes.TEAM_BATTLE_MOVE_NEXT:
                TEAM_BATTLE_MOVE_NEXT(br);
                break;
            case Opcodes.TEAM_BATTLE_CLEAR:
                TEAM_BATTLE_CLEAR(br);
                break;
            case Opcodes.TRAM_BATTLE_BACK_MATE_DATA_INIT:
                TRAM_BATTLE_BACK_MATE_DATA_INIT(br);
                break;
            case Opcodes.TEAM_BATTLE_BACK_BUFF_INIT:
                TEAM_BATTLE_BACK_BUFF_INIT(br);
                break;
            case Opcodes.TEAM_BATTLE_REWARD_CHANGE:
                TEAM_BATTLE_REWARD_CHANGE(br);
                break;
            case Opcodes.TEAM_BATTLE_TEAM_USER_BUFF:
                TEAM_BATTLE_TEAM_USER_BUFF(br);
                break;
            case Opcodes.TEAM_BATTLE_BACK_TEAM_USER_BACK:
                TEAM_BATTLE_BACK_TEAM_USER_BACK(br);
                break;

            // Both five-star opcodes carry only the reward cooldown Int32.
            case Opcodes.FIVE_STAR_REMIND:
            case Opcodes.FIVE_STAR_REWARD:
                FIVE_STAR_REWARD(br);
                break;
            case Opcodes.APPS_FLYER_PAY:
                APPS_FLYER_PAY(br);//appFlyer支付统计
                break;

            case Opcodes.FATE_CHANGE:
                FATE_CHANGE(br);
                break;

            case Opcodes.FATE_DICE:
                FATE_DICE(br);
                break;

            case Opcodes.FATE_SEND:
                FATE_SEND(br);
                break;

            case Opcodes.CHIP_PLUNDER_GET_LIST:
                CHIP_PLUNDER_GET_LIST(br);
                break;

            case Opcodes.CHIP_PLUNDER_START_BATTLE:
                CHIP_PLUNDER_START_BATTLE(br);
                break;

            case Opcodes.DAILY_GOODS_DISCOUNT_INIT:
                DAILY_GOODS_DISCOUNT_INIT(br);
                break;
            case Opcodes.FORGING_STONE_GOODS_EXCHANGE_INIT:
                FORGING_STONE_GOODS_EXCHANGE_INIT(br);
                break;
            case Opcodes.FORGING_STONE_GOODS_EXCHANGE_CHANGE:
                FORGING_STONE_GOODS_EXCHANGE_CHANGE(br);
                break;
            // Push-service packets. Three of them parse their whole body before checking
            // IsUseJPush, while JPUSH_SET_REGISTEATION never checks that flag.
            case Opcodes.JPUSH_SET_TAG:
                JPUSH_SET_TAG(br);
                break;
            case Opcodes.JPUSH_SET_REGISTEATION:
                JPUSH_SET_REGISTEATION(br);
                break;
            case Opcodes.JPUSH_SET_ALIAS:
                JPUSH_SET_ALIAS(br);
                break;
            case Opcodes.JPUSH_SET_TAG_WITH_ALIAS:
                JPUSH_SET_TAG_WITH_ALIAS(br);
                break;
            case Opcodes.PRACTICE_TOWER_HISTORY_INIT:
                PRACTICE_TOWER_HISTORY_INIT(br);
                break;
            case Opcodes.PRACTICE_TOWER_HISTORY_CHANGE:
                PRACTICE_TOWER_HISTORY_CHANGE(br);
                break;
            case Opcodes.PRACTICE_TOWER_TODAY_INIT:
                PRACTICE_TOWER_TODAY_INIT(br);
                break;
            case Opcodes.PRACTICE_TOWER_TODAY_CHANGE:
                PRACTICE_TOWER_TODAY_CHANGE(br);
                break;
            case Opcodes.PRACTICE_TOWER_USER_INFO:
                PRACTICE_TOWER_USER_INFO(br);
                break;
            case Opcodes.PRACTICE_TOWER_RANK:
                PRACTICE_TOWER_RANK(br);
                break;
            case Opcodes.PRACTICE_TOWER_GET_LAYER_REWARD:
                PRACTICE_TOWER_GET_LAYER_REWARD(br);
                break;

            case Opcodes.PRACTICE_TOWER_SWEEP_REWARD:
                PRACTICE_TOWER_SWEEP_REWARD(br);
                break;
            case Opcodes.FRIEND_CHIP_INIT:
                FRIEND_CHIP_INIT(br);
                break;

            case Opcodes.FRIEND_CHIP_ENEMY_INIT:
                FRIEND_CHIP_ENEMY_INIT(br);
                break;

            // Task activity packets are parsed directly by the task activity manager.
            case Opcodes.TASK_ACTIVITY_INIT:
                Singleton<UserDataManager>.Instance.mTaskActivityDataManager.TaskActivityDataInit(br);
                break;

            case Opcodes.TASK_ACTIVITY_CHANGE:
                Singleton<UserDataManager>.Instance.mTaskActivityDataManager.TaskActivityDataChange(br);
                break;

            // Inline two-field body: the open status, then the view status, each an Int32 cast to
            // its enum. Both are plain Int32s on the wire, so swapping the reads would swap the
            // values without any error.
            case Opcodes.NEW_FAIR_ARENA_PRE_INIT:

                Singleton<UserDataManager>.Instance.mFairArenaDataManager.fairArenaOpenStatus = (FairArenaOpenStatus)br.ReadInt32();
                Singleton<UserDataManager>.Instance.mFairArenaDataManager.mFairArenaViewStatusEnum = (FairArenaViewStatusEnum)br.ReadInt32();

                Debug.LogError(Singleton<UserDataManager>.Instance.mFairArenaDataManager.fairArenaOpenStatus + " " + Singleton<UserDataManager>.Instance.mFairArenaDataManager.mFairArenaViewStatusEnum);

                break;

            // The NEW_FAIR_ARENA cases go straight to the fair-arena, fair-shop or troop managers,
            // with no wrapper methods on this class.
            case Opcodes.NEW_FAIR_ARENA_ENTER:
                Singleton<UserDataManager>.Instance.mFairArenaDataManager.InitFairArenaEnterData(br);
                break;

            case Opcodes.NEW_FAIR_ARENA_TROOP_SEAT_INIT:
                Singleton<UserDataManager>.Instance.mFairArenaDataManager.InitFairArenaTroopSeat(br);
                break;

            case Opcodes.NEW_FAIR_ARENA_TROOP_SEAT_CHANGE:
                Singleton<UserDataManager>.Instance.mFairArenaDataManager.ChangeFairArenaTroopSeat(br);
                break;

            case Opcodes.FAIR_ARENA_ENTER:
                FAIR_ARENA_ENTER(br);
                break;
            case Opcodes.FAIR_ARENA_USER_DATA_INIT:
                FAIR_ARENA_USER_DATA_INIT(br);
                break;

            // Battle begin reuses the troop seat parser with false as its second argument, while
            // NEW_FAIR_ARENA_TROOP_SEAT_INIT calls it with only the reader.
            case Opcodes.NEW_FAIR_ARENA_BATTLE_BEGIN:
                Singleton<UserDataManager>.Instance.mFairArenaDataManager.InitFairArenaTroopSeat(br, false);
                break;
            case Opcodes.NEW_FAIR_ARENA_USER_DATA_INIT:
                Singleton<UserDataManager>.Instance.mFairArenaDataManager.InitEnemyFairArenaUserData(br);
                break;

            case Opcodes.NEW_FAIR_ARENA_ROAD_CHANGE:
                Singleton<UserDataManager>.Instance.mFairArenaDataManager.InitProData(br);
                break;

            // Reads nothing from the body and builds the battle troop from fair-arena data that
            // earlier packets stored.
            case Opcodes.NEW_FAIR_ARENA_BATTLE_READY:
                Singleton<UserDataManager>.Instance.troopDataManager.InitFairArenaBattleTroop();
                break;

            case Opcodes.NEW_FAIR_ARENA_START_BATTLE_COUNT_DOWN:
                // Inline body: one Int32 countdown stored on the fair-arena manager.
                Singleton<UserDataManager>.Instance.mFairArenaDataManager.tStartBattleCountDown = br.ReadInt32();
                Debug.LogError("tStartBattleCountDown = " + Singleton<UserDataManager>.Instance.mFairArenaDataManager.tStartBattleCountDown);
                break;

            case Opcodes.NEW_FAIR_ARENA_BATTLE_OVER:
                Singleton<UserDataManager>.Instance.mFairArenaDataManager.InitFairArenaBattleOverMsg(br);
                break;

            case Opcodes.NEW_FAIR_ARENA_LUCKY_BOX_REWARD_INIT:
                Singleton<UserDataManager>.Instance.mFairArenaDataManager.InitFairArenaTodayRankd(br);
                break;

            case Opcodes.NEW_FAIR_ARENA_HALL_INIT:
                Singleton<UserDataManager>.Instance.mFairArenaDataManager.InitHallRank(br);
                break;

            case Opcodes.NEW_FAIR_ARENA_SHOP_LOG_INIT:
                Singleton<UserDataManager>.Instance.mFairShopDataManager.InitFairShopLog(br);
                break;

            case Opcodes.NEW_FAIR_ARENA_SHOP_BUY:
                Singleton<UserDataManager>.Instance.mFairShopDataManager.FairShopBuyGoods(br);
                break;
        }
        // This runs for every successful packet, including opcodes with no case, and always after
        // the handler. A view that handles OnReceiveEvent therefore reads data that has already
        // been updated.
        SendMssgToView(opCode, false);
    }

    /// <summary>
    /// Broadcasts an opcode to views through OnReceiveEvent. It does nothing when no view has
    /// subscribed, and then isNeedDebug has no effect either. OnRecive passes false after each
    /// packet. UnPackAttrData passes USER_UP_LV with true, so its level-up broadcast is logged.
    /// </summary>
    public void SendMssgToView(Opcodes opCode, bool isNeedDebug = false)
    {
        if (OnReceiveEvent != null)
        {
            OnReceiveEvent(opCode);

            if (isNeedDebug)
            {
                Debuger.Log("SendMssgToView " + opCode);
            }
        }
    }

    //登录成功后游戏的相关信息
    void LOGIN(BinaryReader br)
    {
        // The login reply is read strictly in wire order: account, token, server id, ip, port,
        // server name, table version, status text, table url, stop flag, stop text, log table
        // version, callback url, server version, new table url, notify url, then the open-time
        // fields, server time, alias and bind flag. Fields held only in locals must still be read,
        // because skipping one would misalign every later field.
        RecommendServerManager rs = Singleton<UserDataManager>.Instance.recommendServerManager;

        string account = GetString(br);
        string loginToken = GetString(br);
        int serverId = br.ReadInt32();
        string ip = GetString(br);
        int port = br.ReadInt32();
        string serverName = GetString(br);

        // The table and server-status values go straight onto the recommend-server manager.
        // USER_ENTER_LOBBY later writes tTableVersionId to the VersionCode pref.
        rs.tTableVersionId = br.ReadInt32();
        rs.tServerStatusStr = GetString(br);
        rs.tTableUrl = GetString(br);
        // The stop flag is kept in a local until after the prefs are saved, and only the value 1
        // takes the stop branch.
        int isServerStop = br.ReadInt32();
        rs.tStopDesc = GetString(br);

        rs.tServerLogTableVersionId = br.ReadInt32();
        rs.tTorreTorCallBackUrl = GetString(br);
        rs.tServerVersionId = br.ReadInt32();
        rs.tNewTableUrl = GetString(br);

        UCConfig.notifyUrl = GetString(br);

        // Only 1 counts as true, so 0, 2 or any other value gives false.
        rs.tIsNeedShowNextServerOpenTime = (br.ReadInt32() == 1) ? true : false;
        rs.tNextOpenZoneTime = br.ReadInt32();
        rs.tBeforeOpenZoneFormat = GetString(br);
        rs.tAfterOpenZoneFormat = GetString(br);

        int timeServerTime = br.ReadInt32();
        // The server time seeds TimeManager here, and TIME_SYNC later calls the same setter with
        // fresh values.
        TimeManager.SetTimeSynServer(timeServerTime);

        string aliasAccountName = GetString(br);

        // As with the other flags in this reply, only 1 means the account is bound.
        bool isBind = br.ReadInt32() == 1;//是否绑定
        Singleton<UserDataManager>.Instance.mLoginDataManager.tIsBind = isBind;

        MyPlayerPrefs.SetAccountAlias(aliasAccountName);
        Debuger.Log("aliasAccountName = " + aliasAccountName + "rs.tServerLogTableVersionId = " + rs.tServerLogTableVersionId + " tTorreTorCallBackUrl = " + rs.tTorreTorCallBackUrl + " rs.tServerVersionId = " + rs.tServerVersionId + " rs.tNewTableUrl = " + rs.tNewTableUrl + " UCConfig.notifyUrl = " + UCConfig.notifyUrl + " rs.tIsNeedShowNextServerOpenTime = " + rs.tIsNeedShowNextServerOpenTime
            + "  rs.tNextOpenZoneTime = " + rs.tNextOpenZoneTime + " rs.tBeforeOpenZoneFormat = " + rs.tBeforeOpenZoneFormat + " rs.tAfterOpenZoneFormat = " + rs.tAfterOpenZoneFormat);

        Debuger.Log(serverId + " " + ip + " " + port + " " + serverName + " " + rs.tTableVersionId + " " + rs.tServerStatusStr + " " + rs.tTableUrl);

        // The connection details and account history are saved before the stop check. A stopped
        // server is therefore still remembered as the last server used.
        PlayerPrefs.SetString("Account", account);
        PlayerPrefs.SetString("lastServerIpAddr", ip);
        PlayerPrefs.SetInt("lastServerPort", port);
        PlayerPrefs.SetInt("serverId", serverId);
        PlayerPrefs.SetString("serverName", serverName);

        AccountListDataManager.WriteHistory();

        if (isServerStop == 1)
        {
            // On a stopped server, tTableUrl is cleared and the stop description is shown in a
            // window. The return skips LoginCallBack and the server label, so login goes no
            // further.
            rs.tTableUrl = string.Empty;//强制下载数据表
            GlobalModule.Instance.ShowTips(rs.tStopDesc);
            return;
        }


        // On the normal path, LoginCallBack runs first, then the login screen's server label shows
        // the name from this reply.
        LoginManager.Instance.LoginCallBack();

        LoginManager.Instance.serverNameLabel.text = serverName;
    }

    void GET_RECOMMEND_SERVER(BinaryReader br)
    {
        // The manager parses the whole body. Loading is closed here even when OnRecive has already
        // closed it, and then LoginManager is told the server list is ready.
        Singleton<UserDataManager>.Instance.recommendServerManager.InitServerList(br);
        GlobalModule.Instance.CloseLoading();

        LoginManager.Instance.GetServerListCallBack();
    }

    void ENTER_GAME(BinaryReader br)
    {
        // Reads no body. If ConnectSecneSvr reports failure, nothing else happens. Otherwise the
        // lobby-entry request is sent with the account stored in MyPlayerPrefs.
        if (!GlobalModule.Instance.ConnectSecneSvr())
        {
            return;
        }
        Singleton<SendPacket>.Instance.USER_ENTER_LOBBY_WITH_LANGUAGE(MyPlayerPrefs.GetAccount());
    }

    void TIME_SYNC(BinaryReader br)
    {
        // The body is one Int32 server time. This handler also marks login info as initialized,
        // and USER_ENTER_LOBBY clears the same flag at its end.
        int now = br.ReadInt32();

        TimeManager.SetTimeSynServer(now);

        Singleton<UserDataManager>.Instance.mUserAttr.mIsInitLoginInfo = true;
    }

    void TIME_DATE_LAST(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mDailyRefreshManager.InitTimeRefresh(br);
    }

    //登录成功session后，初始化downdata数据
    void LOGIN_SESSION(BinaryReader br)
    {
        // The body is one string, the session URL, stored on mPlatDataManager. The download
        // manager's SessionCheck is called only after that URL is stored.
        GlobalModule.Instance.mPlatDataManager.sessionUrl = GetString(br);
        Debuger.Log("GlobalModule.Instance.mPlatDataManager.sessionUrl = " + GlobalModule.Instance.mPlatDataManager.sessionUrl);
        Singleton<UserDataManager>.Instance.downLoadDataManager.SessionCheck();
    }

    //需要创建角色
    void USER_NEED_CREATE_ROLE(BinaryReader br)
    {
        // Closes the scene loading screen, stores the server's suggested name for role selection,
        // then requests the RoleSelect scene. The name is set before the scene load is requested.
        GlobalModule.Instance.CloseSceneLoading();

        string name = GetString(br);

        RoleSelectionManager.recommentName = name;
        GlobalModule.Instance.LoadLevel("RoleSelect");
    }

    //进入游戏
    void USER_ENTER_LOBBY(BinaryReader br)
    {

        // Reads no body. It sends USER_LANGUAGE and then resets UserDataManager. The guide check
        // and all attribute reads further down happen after this reset.
        Singleton<SendPacket>.Instance.USER_LANGUAGE();
        Singleton<UserDataManager>.Instance.Reset();

        // A test server stores VersionCode 0. Any other server stores the table version received
        // in LOGIN.
        if (Singleton<ServerConfig>.Instance.mIsTest)
        {
            PlayerPrefs.SetInt("VersionCode", 0);
        }
        else
        {
            int verSionCode = Singleton<UserDataManager>.Instance.recommendServerManager.tTableVersionId;

            PlayerPrefs.SetInt("VersionCode", verSionCode);
        }

        // When the guide step is GUIDE_PRO_ID_1001, the player goes straight into the scripted
        // guide battle instead of the Lobby scene.
        if (Singleton<UserDataManager>.Instance.mGuideDataManager.mGuideData.mGuildeProIdEnum == GuildeProIdEnum.GUIDE_PRO_ID_1001)
        {
            EnterGuideFighting();
        }
        else
        {
            GlobalModule.Instance.LoadLevel("Lobby");
        }

        int tServerid = MyPlayerPrefs.GetServerId();
        string tServerName = MyPlayerPrefs.GetServerName();
        // Only one platform branch runs. Each reports the role using the user id, nickname and
        // level from mUserAttr and the server id and name read back from MyPlayerPrefs. Platforms
        // outside these four report nothing here.
        if (GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum == PlatEnum.PlatEnumTorreTor)
        {
            LJSDK.Instance.setExtData(LJExtDataID.createRole);
            LJSDK.Instance.setExtData(LJExtDataID.enterServer);
            LJSDK.Instance.setExtData(LJExtDataID.levelUp);
        }
        else if (GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum == PlatEnum.PlatEnumUC)
        {
            // The role data is sent as a LitJson object. roleId, roleName and roleLevel are
            // strings, while zoneId is stored as an int value.
            JsonData data = new JsonData();
            data["roleId"] = Singleton<UserDataManager>.Instance.mUserAttr.tUserId.ToString();
            data["roleName"] = Singleton<UserDataManager>.Instance.mUserAttr.tNickName;
            data["roleLevel"] = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV).ToString();
            data["zoneId"] = tServerid;
            data["zoneName"] = tServerName;
            UCGameSdk.SubmitGameExtendData("loginGameRole", data.ToJson());
        }
        else if (GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum == PlatEnum.PlatEnum1SDK)
        {
            OneSdkBridge.Instance.SetRoleData(
                Singleton<UserDataManager>.Instance.mUserAttr.tUserId.ToString(),
                Singleton<UserDataManager>.Instance.mUserAttr.tNickName,
                Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV).ToString(),
                tServerid.ToString(),
                tServerName);
        }
        else if (GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum == PlatEnum.PlatEnumQihoo360)
        {
            QihooBridge.PlayerInfo(Singleton<UserDataManager>.Instance.mUserAttr.tUserId.ToString(),
                0, 1, "360", Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV).ToString(), tServerName,String.Empty);
            QihooBridge.SetRole(Singleton<UserDataManager>.Instance.mUserAttr.tNickName);
            QihooBridge.UploadScore(Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV));
        }
        // Analytics account setup depends only on IsUseTalkData, so it runs on any platform, after
        // whichever branch above applied.
        if (GlobalModule.Instance.mPlatDataManager.IsUseTalkData)
        {
            TDGAAccount account = MyTdgaWrap.SetAccount();
            account.SetGameServer(MyPlayerPrefs.GetServerId().ToString());
            account.SetLevel(Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV));
            account.SetAccountType(AccountType.REGISTERED);
            account.SetAccountName(Singleton<UserDataManager>.Instance.mUserAttr.tNickName);
        }
        // Final flags: the lobby is entered, chat is closed, the login-info flag set by TIME_SYNC
        // is cleared, and the table-version check is switched off.
        GlobalModule.Instance.isEnterLobby = true;
        Singleton<UserDataManager>.Instance.mChatDataManager.mIsOpen = false;
        Singleton<UserDataManager>.Instance.mUserAttr.mIsInitLoginInfo = false;
        GlobalModule.Instance.mIsCheckTableVesion = false;
    }

    void EnterGuideFighting()
    {
        AudioManager.Instance.SetBool();
        // Builds the guide battle locally. It sets the fight type, takes gate 400001 from the
        // downloaded gate table, builds the enemy troop and the chosen seat layout from that gate,
        // records it as the current gate, and loads the Fighting scene. The gate id is fixed, so
        // the table must contain it.
        GlobalModule.Instance.playerFightingWith = FightingWith.GuideFighting;

        TroopBattleManager troopDataManager = Singleton<UserDataManager>.Instance.troopDataManager;

        GatePro gatePro = Singleton<UserDataManager>.Instance.downLoadDataManager.gateProList[400001];

        troopDataManager.InitEnemyTroopByGatePro(gatePro);

        troopDataManager.SetCustomTroopSeatData(gatePro.tCustomGateProId);//设置选择中的阵容

        GlobalModule.Instance.currentGate = gatePro.tId;//假象关卡标识

        GlobalModule.Instance.LoadLevel("Fighting");
    }

    void USER_GET_RECOMMEND_NICK_NAME(BinaryReader br)
    {
        // Stores the server's suggested nickname for role selection. Unlike USER_NEED_CREATE_ROLE,
        // it does not change scene.
        string name = GetString(br);

        RoleSelectionManager.recommentName = name;
    }

    //封装更新属性解包方法
    void UnPackAttrData(UserAttr userAttr, BinaryReader br, bool isChange)
    {

        // The body is an Int32 count, then that many pairs of Int32 attribute type and Int32
        // value. A count of zero or less changes nothing. The old value is read before SetAttr,
        // which lets a level change be detected.
        int count = br.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            AttrType type = (AttrType)br.ReadInt32();
            int val = br.ReadInt32();
            int srcLv = userAttr.GetAttr(type);
            userAttr.SetAttr(type, val);

            // A level-up counts only when all four hold: the attribute is level, the old value was
            // nonzero, the new value is higher, and this is a change packet. The nonzero rule
            // excludes the first level set after ResetAttr. Example: level 9 to 10 through
            // USER_ATTR_CHANGE stores mSrcLv 9, broadcasts USER_UP_LV, updates the analytics level
            // and calls GuideTriggerLv(9, 10). The same pair through USER_ATTR_INIT triggers none
            // of this.
            if (type == AttrType.ATTR_LV && srcLv != 0 && val > srcLv && isChange)
            {
                userAttr.mSrcLv = srcLv;

                Debuger.Log("User lv up, srcLv = " + srcLv + " nowLv = " + val);

                // The broadcast happens inside the loop, so views see only the attributes applied
                // so far. Pairs later in the same packet are not set yet.
                SendMssgToView(Opcodes.USER_UP_LV, true);

                if (GlobalModule.Instance.mPlatDataManager.IsUseTalkData)
                {
                    TDGAAccount account = MyTdgaWrap.SetAccount();
                    account.SetLevel(val);
                }
                Singleton<UserDataManager>.Instance.mGuideDataManager.GuideTriggerLv(srcLv, val);
            }
        }
    }


    void USER_ATTR_INIT(BinaryReader br)
    {
        UserAttr userAttr = Singleton<UserDataManager>.Instance.mUserAttr;
        
        // This is a full snapshot: ResetAttr runs first, then the pairs are applied with level-up
        // detection off.
        userAttr.ResetAttr();//重置
        UnPackAttrData(userAttr, br, false);
    }

    void USER_ATTR_CHANGE(BinaryReader br)
    {
        UserAttr userAttr = Singleton<UserDataManager>.Instance.mUserAttr;
        
        // This is a delta: only the listed attributes change, and level-up detection is on.
        UnPackAttrData(userAttr, br, true);
    }
    void USER_INFO(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mUserAttr.InitUserInfo(br);
    }

    void USER_BEEN_KILL(BinaryReader br)
    {
        // The body is one Int32 time value. TimeManager.GetFitureSyn converts it, it is formatted
        // with a localized day label and HH:mm:ss, and the result fills a localized format string
        // for a tip window. The client then reconnects to the login server.
        int tUnknow = br.ReadInt32();

        GlobalModule.Instance.CloseLoading();

        string signStr = LabelDescManager.GetStr("PacketManager_USER_BEEN_KILL_killuid");
        int an = TimeManager.GetFitureSyn(tUnknow);
        string yearStr = TimeManager.GetTimeString(an, LabelDescManager.GetStr("PacketManager_USER_BEEN_KILL_day"), "HH:mm:ss");

        string pStr = string.Format(signStr, yearStr);

        GlobalModule.Instance.ShowTips(pStr);

        GlobalModule.Instance.ConnectLoginServer();
    }

    void USER_BASE_INFO(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mUserAttr.InitBaseUserInfo(br);
    }


    void USER_MUSCLE_RECOVER(BinaryReader br)
    {
        int cd = br.ReadInt32();
        Singleton<UserDataManager>.Instance.mUserAttr.tMuscleCd = cd;
    }


    void USER_DEVICE_INFO(BinaryReader br)
    {
        // The server sends the device id it holds. When that id differs from
        // UserDeviceInfo.DeviceId, the client sends its own device info again; when they match,
        // nothing is sent.
        string deviceId = GetString(br);

        if (deviceId != UserDeviceInfo.DeviceId)
        {
            Singleton<SendPacket>.Instance.USER_DEVICE_INFO();
        }
    }

    //精力恢复
    void USER_ENERGY_RECOVER(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mUserAttr.tEnergyCd = br.ReadInt32();
    }

    //招募次数恢复
    void USER_SEARCH_NUM_RECOVER(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mUserAttr.tSearchCd = br.ReadInt32();
    }

    void HERO_INIT(BinaryReader br)
    {

        Singleton<UserDataManager>.Instance.heroDataManager.InitHeroData(br);
    }

    void HERO_ADD(BinaryReader br)
    {

        Singleton<UserDataManager>.Instance.heroDataManager.HeroAddMuli(br, true);
    }

    /// <summary>
    /// The body is one hero id. HERO_LV_UP_QUICK writes the same field, so views read the same
    /// state after either reply.
    /// </summary>
    void HERO_UP_LV(BinaryReader br)
    {

        Singleton<UserDataManager>.Instance.heroDataManager.mHeroUpLvMsg.tHeroId = br.ReadInt32();
    }

    void HERO_TURN(BinaryReader br)
    {

        // The hero id is written first, then InitAfterHeroTurnShowMsg is called without arguments,
        // so the id is in place before it runs.
        Singleton<UserDataManager>.Instance.mHeroTurnDataManager.mHeroTurnMsg.mHeroId = br.ReadInt32();
        Singleton<UserDataManager>.Instance.mHeroTurnDataManager.InitAfterHeroTurnShowMsg();
    }

    void HERO_DELETE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.heroDataManager.DeleteHero(br);
    }

    void HERO_UP_STAR(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.heroDataManager.InitHeroUpStarMsg(br);
    } 

    void HERO_LV_UP_QUICK(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.heroDataManager.mHeroUpLvMsg.tHeroId = br.ReadInt32();
    }

    /// <summary>
    /// Own seat init passes (true, true), a seat change passes only true, and the enemy seat list
    /// passes (false, true). All three share TroopSeatInit's body layout.
    /// </summary>
    void TROOP_SEAT_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.troopDataManager.TroopSeatInit(br, true, true);
    }

    void TROOP_SEAT_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.troopDataManager.TroopSeatInit(br, true);
    }

    //关卡系统
    void GATE_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mGateDataManager.InitGateData(br);
    }
    //通关后触发
    void GATE_WIN(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mGateDataManager.InitGateWinMsg(br);
    }
    /// <summary>
    /// Reads no body, so this opcode reaches views only through SendMssgToView.
    /// </summary>
    void GATE_START_BATTLE(BinaryReader br)
    {

    }

    void GATE_SWEEP_REWARD_DATA(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mRewardDataManager.InitSweepData(br);
    }

    void GATE_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mGateDataManager.ChangeGateData(br);
    }

    void GATE_CHAPTER_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mGateDataManager.InitGateChapterReward(br);
    }

    //土地系统
    void FLOOR_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mFloorDataManager.InitFloorDataList(br);
    }

    void FLOOR_BUILD_UP_LV(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mFloorDataManager.mFloorUpLvMsg.cdId = br.ReadInt32();
    }

    void FLOOR_CD_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mFloorDataManager.FloorCdInit(br);
    }

    void FLOOR_FIHISH_UP_LV(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mFloorDataManager.InitFloorFinishUpLvMsg(br);
    }

    void FLOOR_CD_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mFloorDataManager.FloorCdChange(br);
    }

    void FLOOR_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mFloorDataManager.ChangeFloorData(br, Opcodes.FLOOR_CHANGE);
    }

    void FLOOR_BUILD_CREATE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mFloorDataManager.mFloorBuildCreatMsg.tFloorProId = br.ReadInt32();
    }

    void FLOOR_BUILD_DELETE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mFloorDataManager.mFloorBuildDeleteMsg.tFloorProId = br.ReadInt32();
    }

    /// <summary>
    /// Two Int32s in order: mIncSliver, then mIncForage.
    /// </summary>
    void FLOOR_MAIN_CITY_GAIN(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mFloorDataManager.mFloorMainCityGainMsg.mIncSliver = br.ReadInt32();
        Singleton<UserDataManager>.Instance.mFloorDataManager.mFloorMainCityGainMsg.mIncForage = br.ReadInt32();
    }

    void FLOOR_BUILD_GOLD_SPEED(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mFloorDataManager.mFloorBuildGoldSpeedMsg.mCdId = br.ReadInt32();
    }

    void FLOOR_BUILD_GAIN(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mFloorDataManager.InitFloorBuildGainMsg(br);
    }

    void FLOOR_OEPN(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mFloorDataManager.InitFloorOpenMsg(br);
    }

    //客栈系统
    void WINE_REFRESH_HERO(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mWineDataManager.InitWineRefreshList(br);
    }

    void WINE_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mWineDataManager.InitWineRefreshList(br);
    }

    void WINE_SELECT_HERO(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mWineDataManager.ChangeSelectHero(br);
    }

    void WINE_BUY_HERO(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mWineDataManager.InitWineBuyMsg(br);
    }

    void WINE_AUTO_REFRESH_HERO(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mWineDataManager.InitWineRefreshList(br);
    }

    //竞技场
    void ARENA_ENTER(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mArenaDataManager.InitArenaShowData(br);
    }

    //竞技场：挑选结束，开始战斗初始化
    public void ARENA_START_BATTLE(BinaryReader br)
    {
        // Public. It reads no body and only resets troopDataManager.
        Singleton<UserDataManager>.Instance.troopDataManager.ResetTroopDataManager();
    }

    void ARENA_CD_DATA(BinaryReader br)
    {
        // The body is one Int32 cooldown, stored on the arena manager.
        int arenaAtkNumCd = br.ReadInt32();
        int atkNum = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_ARENA_ATK_NUM);

        Singleton<UserDataManager>.Instance.mArenaDataManager.mArenaAtkNumCd = arenaAtkNumCd;
    }

    void ARENA_BUY_ATK_NUM(BinaryReader br)
    {
    }

    void ARENA_GET_DAILY_REWARD(BinaryReader br)
    {
        // The cooldown is read before the null check, so the body is consumed either way. It is
        // applied, with audio id 1000, only when the player's own arena data has been loaded.
        int rewardCd = br.ReadInt32();
        if (Singleton<UserDataManager>.Instance.mArenaDataManager.selfArenaShowData != null)
        {
            Singleton<UserDataManager>.Instance.mArenaDataManager.selfArenaShowData.mRewardCd = rewardCd;
            AudioManager.Instance.PlayAudio(1000);
        }

    }

    void ARENA_EXCHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mArenaDataManager.SetArenaExchangeMsg(br);
    }

    void KIT_BAG_INIT(BinaryReader br)
    {

    }

    void KIT_BAG_ITEM_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mKitBagDataManager.ItemInit(br);
    }

    void KIT_BAG_GEM_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mKitBagDataManager.GemInit(br);
    }

    void KIT_BAG_EQUIP_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mKitBagDataManager.EquipInit(br);
    }

    void KIT_BAG_ITEM_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mKitBagDataManager.ItemChange(br);
    }

    void KIT_BAG_EQUIP_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mKitBagDataManager.EquipChange(br, true);
    }

    void KIT_BAG_GEM_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mKitBagDataManager.GemChange(br, true);
    }

    void KIT_BAG_ITEM_DELETE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mKitBagDataManager.ItemDelete(br);
    }

    void KIT_BAG_GEM_DELETE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mKitBagDataManager.GemDelete(br);
    }

    void KIT_BAG_EQUIP_DELETE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mKitBagDataManager.EquipDelete(br);
    }

    void KIT_BAG_CHIP_USE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mKitBagDataManager.InitKitBagChipUseMsg(br);
    }

    void KIT_BAG_GEM_COMPOSE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mKitBagDataManager.InitKitBagGemComposeMsg(br);
    }

    void KIT_BAG_MAGIC_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mMagicDataManager.MagicDataInit(br);
    }

    void KIT_BAG_MAGIC_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mMagicDataManager.MagicDataChange(br);
    }

    void KIT_BAG_MAGIC_CHIP_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mMagicDataManager.MagicChipDataInit(br);
    }

    void KIT_BAG_MAGIC_CHIP_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mMagicDataManager.MagicChipDataChange(br);
    }

    void KIT_BAG_MAGIC_CHIP_DELETE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mMagicDataManager.MagicChipDateDel(br);
    }

    void KIT_BAG_MAGIC_DELETE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mMagicDataManager.MagicDateDel(br);
    }
    /// <summary>
    /// The player's own worn magic items use TroopMagicDataChange with true, and
    /// BATTLE_ENEMY_MAGIC_WARE_INIT uses the same parser with false.
    /// </summary>
    void KIT_BAG_MAGIC_WEAR_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mMagicDataManager.TroopMagicDataChange(br, true);
    }

    /// <summary>
    /// The plunder list is parsed by mMagicDataManager.InitArenaShowData. CHIP_PLUNDER_GET_LIST
    /// calls a method of the same name on mChipPlunderDataManager.
    /// </summary>
    void KIT_BAG_MAGIC_CHIP_PLUNDER_LIST(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mMagicDataManager.InitArenaShowData(br);
    }

    void BATTLE_ENEMY_LIST(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.heroDataManager.InitEnemyHeroData(br);
    }

    void BATTLE_ENEMY_TROOP_SEAT_LIST(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.troopDataManager.TroopSeatInit(br, false, true);
    }

    void BATTLE_ENEMY_HERO_LIST(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.heroDataManager.InitEnemyHeroData(br);
    }

    void BATTLE_ENEMY_EQUIP_LIST(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mKitBagDataManager.EquipEnemyInit(br);
    }

    void BATTLE_ENEYM_RANKER_LIST(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mRankerDataManager.InitEnemyRankerData(br);
    }

    void BATTLE_ENEMY_INFO(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.troopDataManager.InitBattleEnemyInfo(br);

    }

    void BATTLE_ENEMY_GEM_LIST(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mKitBagDataManager.GemEnemyInit(br);
    }

    void BATTLE_REWARD_DATA(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mRewardDataManager.InitBattleOverRewardList(br);
    }

    /// <summary>
    /// Enemy star soul uses the same parser as STAR_SOUL_INIT, with false in place of true.
    /// </summary>
    void BATTLE_ENEMY_STAR_SOUL(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mStarSoulDataManager.InitStarSoulLayerData(br, false);
    }

    void BATTLE_ENEMY_RUNES_LIST(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mRunesDataManager.InitEnemyRunesDataList(br);
    }

    void BATTLE_ENEMY_MAGIC_WARE_INIT(BinaryReader br)
    {
        // Enemy magic ware uses the own-side parser with false.
        Singleton<UserDataManager>.Instance.mMagicDataManager.TroopMagicDataChange(br, false);

    }

    void BATTLE_ENEMY_FRIEND_CHIP_INIT(BinaryReader br)
    {
        // Friend chips use the parser with false. FRIEND_CHIP_ENEMY_INIT makes the identical call,
        // and FRIEND_CHIP_INIT passes true.
        Singleton<UserDataManager>.Instance.mFriendChipDataManager.FriendChipDataInit(br, false);
    }

    void SHOP_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mShopDataManager.ShopDataInit(br);
    }

    void SHOP_BUY(BinaryReader br)
    {
        // The body is one Int32, the bought goods id, stored on the buy message.
        Singleton<UserDataManager>.Instance.mShopDataManager.mShoopBuyMsg.goodProId = br.ReadInt32();
    }

    void SHOP_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mShopDataManager.ShopDataChange(br);
    }

    void SHOP_QUICK_BUY(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mShopDataManager.InitShopQuickBuyMsg(br);
    }

    void RANKER_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mRankerDataManager.InitRankerData(br);
    }

    void RANKER_INC_HAND(BinaryReader br)
    {
        int rankerProId = br.ReadInt32();
        int handLv = br.ReadInt32();
    }

    void RANKER_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mRankerDataManager.ChangeRankerData(br, true);
    }

    void FIELD_WINE_GAIN(BinaryReader br)
    {
        // Two Int32s in order, the floor id and then the gain amount, written into the shared
        // mFieldGain object.
        FieldGain fieldGain = Singleton<UserDataManager>.Instance.mFloorDataManager.mFieldGain;
        fieldGain.tFloorProId = br.ReadInt32();
        fieldGain.mGainNum = br.ReadInt32();
    }

    void EQUIP_UP_LV(BinaryReader br)
    {
    }

    void SKILL_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.heroDataManager.InitSkillChangeMsg(br);
    }

    void SYSTEM_MAIL_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mSystemMailManager.SystemMailInit(br);
    }

    void SYSTEM_MAIL_GET_REWARD(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mSystemMailManager.SystemMailGetReward(br);
    }

    void SYSTEM_MAIL_PRO_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mSystemMailManager.SystemMailChangePro(br);
    }

    void SYSTEM_MAIL_GM_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mSystemMailManager.GmSystemMailInit(br);
    }

    void SYSTEM_MAIL_GM_RESPONSE(BinaryReader br)
    {
        // Handles both the GM mail look reply and the remove reply with SystemGmRemove.
        Singleton<UserDataManager>.Instance.mSystemMailManager.SystemGmRemove(br);
    }

    void SYSTEM_MAIL_GM_REWARD(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mSystemMailManager.InitGmRewardList(br);
    }

    void SYSTEM_MAIL_CUSTOM_GET_REWARD(BinaryReader br)
    {
        // Handles both custom-mail reward opcodes with the same manager method.
        Singleton<UserDataManager>.Instance.mSystemMailManager.SystemCustomRewardMailRemove(br);
    }

    void CHAT_ENTER(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mChatDataManager.InitChatMsg(br);
    }

    void CHAT_MSG_ADD_ONE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mChatDataManager.AddOneMsg(br);
    }

    void ITEM_BOX_OPEN(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mItemBoxDataManager.SetItemBoxOpenMsg(br);
    }

    void PAY_BUY(BinaryReader br)
    {
        // Stores the purchased payment id, then shows a localized success window.
        Singleton<UserDataManager>.Instance.mPaymentDataManager.mPayBuyMsg.mPaymentProId = br.ReadInt32();
        GlobalModule.Instance.ShowTips(LabelDescManager.GetStr("PacketManager_PAY_BUY_payok"));//充值成功！
    }

    void PAY_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mPaymentDataManager.InitUserPay(br);
    }

    void PAY_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mPaymentDataManager.ChangeUserPay(br);
    }

    void PAY_GET_ORDER_ID(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mPaymentDataManager.PayGetOrderIdMsgInit(br);
    }

    void PAY_FIRST_GET_REWARD(BinaryReader br)
    {
        // Reads no body and records the first-pay reward as taken by setting 1.
        Singleton<UserDataManager>.Instance.mUserAttr.tIsGetPayFirstReward = 1;
    }

    void SIGN_IN_GET_REWARD(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mSignInDataManager.SetSignInGetRewardMsg(br);
    }

    void SIGN_IN_OPEN_PANEL_VIP(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mSignInDataManager.InitVipSignStatus(br);
    }

    void ELITE_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mEliteDataManager.EliteInit(br);
    }

    void ELITE_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mEliteDataManager.EliteChange(br);
    }

    void ELITE_BATTLE_OVER(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mEliteDataManager.EliteBattleOverMsgInit(br);
    }

    void ELITE_ATK_CD(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mEliteDataManager.EliteCdInit(br);
    }

    void ELITE_REWARD_GOODS(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mEliteDataManager.InitRewardGoodMsg(br);
    }

    void PLUNDER_ENTER(BinaryReader br)
    {
    }

    void PLUNDER_REWARD_INFO(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mPlunderDataManager.InitPlunderData(br);
    }

    void PLUNDER_BATTLE_OVER(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mPlunderDataManager.PlunderBattleOverMsgInit(br);
    }

    void GM_COMMAND(BinaryReader br)
    {
        // The body is one string, shown in a tip window.
        string msg = GetString(br);
        GlobalModule.Instance.ShowTips(msg);
    }

    void GM_RELOAD_TABLE(BinaryReader br)
    {
        // Reads no body. It shows a localized notice whose callback loads the Login scene once the
        // notice is dismissed, and passes false as the third argument.
        GlobalModule.Instance.ShowTips(LabelDescManager.GetStr("PacketManager_LoadTableStr"), delegate
        {
            GlobalModule.Instance.LoadLevel("Login");
        }, false);
    }

    void SORT_INTO(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mSortDataManager.InitSortData(br);
    }

    void ACTIVITY_ENTER(BinaryReader br)
    {
    }

    void ACTIVITY_OPEN_INFO(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mActivityDataManager.InitActivityData(br);
    }

    void ADVANCE_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mActivityDataManager.InitActivityAdvanceData(br);
    }

    void ADVANCE_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mActivityDataManager.ChangeActivityAdvanceData(br);
    }

    void DEVIL_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mActivityDataManager.DevilInit(br);
    }

    void DEVIL_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mActivityDataManager.DevilChange(br);
    }

    void TREASURE_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mActivityDataManager.TreasureInit(br);
    }

    void TREASURE_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mActivityDataManager.TreasureChange(br);
    }

    void TREASURE_REWARD_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mActivityDataManager.TreasureRewardInit(br);
    }

    void TREASURE_REWARD_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mActivityDataManager.TreasureRewardChange(br);

    }

    void TREASURE_EVENT_MSG(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mActivityDataManager.InitTreasureEventMsg(br);
    }

    void SET_STUDENT_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mSetDataManager.StudentInit(br);
    }

    void SET_STUDENT_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mSetDataManager.StudentChange(br);
    }

    void SET_GET_TEACHER_NAME(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mSetDataManager.InitGetTeacherNameMsg(br);
    }

    void SET_EXCHANGE_CARD_USE_CMD(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mSetDataManager.InitGetExchangeCardUseMsg(br);
    }

    void TASK_MAIN_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mTaskDataManager.InitTaskMainData(br);
    }

    void TASK_MAIN_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mTaskDataManager.ChangeTaskMainData(br);
    }

    void TASK_MAIN_GET_REWARD(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mTaskDataManager.InitTaskMainGetRewardMsg(br);
    }

    void TASK_DAILY_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mTaskDataManager.InitTaskDailyData(br);
    }

    void TASK_DAILY_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mTaskDataManager.ChangeTaskDailyData(br);
    }

    void TASK_DAILY_ITEM_USE_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mTaskDataManager.InitItemUseNumData(br);
    }

    void TASK_DAILY_ITEM_USE_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mTaskDataManager.ChangeItemUseNumData(br);
    }

    void MAIL_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mMailDataManager.InitMailData(br);
    }

    void MAIL_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mMailDataManager.ChangeMailData(br);
    }
    void MAIL_GET_REWARD(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mMailDataManager.MailGetRewardMsg(br);
    }

    void SECRET_SHOP_ENTER(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mSecretShopManager.InitSecretShopEnterMsg(br);
    }

    void SECRET_SHOP_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mSecretShopManager.InitSecretShopDataList(br);
    }

    void SECRET_SHOP_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mSecretShopManager.ChangeSecretShopDataList(br);

    }

    void SECRET_SHOP_BUY(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mSecretShopManager.InitSecretShopBuyMsg(br);
    }

    void GUIDE_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mGuideDataManager.InitGuideData(br);
    }

    //星魂系统
    void STAR_SOUL_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mStarSoulDataManager.InitStarSoulLayerData(br, true);
    }

    void PRESTIGE_SHOP_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mPrestigeShopManager.InitPrestigeShopData(br);
    }

    void PRESTIGE_SHOP_CHAGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mPrestigeShopManager.ChangePrestigeShopData(br);
    }

    void PRESTIGE_SHOP_BUY(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mPrestigeShopManager.InitPrestigeShopBuyMsg(br);
    }


    void ONLINE_REWARD_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mOnlineRewardDataManager.InitOnlineRewardData(br);
    }

    void ONLINE_REWARD_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mOnlineRewardDataManager.ChangeOnlineRewardData(br);
    }

    void NEW_REWARD_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mNewRewardDataManager.InitNewRewardMsg(br);
    }

    void MONTH_CARD_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mMonthCardDataManager.InitMonthCardData(br);
    }

    void GOLD_EXCHANGE_INTI(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mGoldExchangeDataManager.InitGoldExchangeData(br);
    }

    void GOLD_EXCHANGE_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mGoldExchangeDataManager.ChangeGoldExchangeData(br);

    }

    void GOLD_EXCHANGE_REWARD(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mGoldExchangeDataManager.InitGoldRewardData(br);
    }

    void LUCKY_BOX_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mLuckyBoxDataManager.InitLuckyBoxData(br);
    }

    void LUCKY_BOX_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mLuckyBoxDataManager.ChangeLuckyBoxData(br);
    }

    void LUCKY_BOX_REWARD_DATA(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mLuckyBoxDataManager.InitRewardGoodProList(br);
    }

    void ILLUSTRACTIONS_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mIllustrationsDataManager.InitIllustrationsData(br);
    }

    void ILLUSTRACTIONS_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mIllustrationsDataManager.ChangeIllustrationsData(br);
    }

    void ILLUSTRACTIONS_FATE_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mIllustrationsDataManager.IlluFateChange(br);
    }

    void FEATURE_ENTER_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.InitFeatureEnterData(br);
    }

    void FEATURE_ENTER_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mFeatureEnterDataManager.ChangeFeatureEnterData(br);
    }

    void TDGA_ON_REWARD_GOLD(BinaryReader br)
    {
        // With analytics off, the method returns before reading. With it on, the body is a reason
        // string then an Int32 gold amount, reported as a virtual-currency reward.
        if (!GlobalModule.Instance.mPlatDataManager.IsUseTalkData)
        {
            return;
        }
        string tReason = GetString(br);
        int tIncGold = br.ReadInt32();

        Debuger.Log("TDGA_ON_REWARD_GOLD reason = " + tReason + " incGold = " + tIncGold);
        TDGAVirtualCurrency.OnReward(tIncGold, tReason);
    }

    void TDGA_GOLD_USE(BinaryReader br)
    {
        if (!GlobalModule.Instance.mPlatDataManager.IsUseTalkData)
        {
            return;
        }
        // The reason string comes first, then the item count, then the gold cost, all reported
        // together as one purchase.
        string tReason = GetString(br);
        int tItemNum = br.ReadInt32();
        int tCostGold = br.ReadInt32();

        Debuger.Log("TDGA_GOLD_USE reason = " + tReason + " itemNum = " + tItemNum + " costGold = " + tCostGold);
        TDGAItem.OnPurchase(tReason, tItemNum, tCostGold);
    }

    void TDGA_CHARGE_REQUEST(BinaryReader br)
    {
        // The body is order id, product name, Single amount, currency type, Int32 gold and payment
        // type, all read in that order before the charge request is reported.
        bool tIsTest = true;
        if (!GlobalModule.Instance.mPlatDataManager.IsUseTalkData)
        {
            return;
        }

        string tOrderStr = GetString(br);
        string tProductName = GetString(br);
        float tRMB = br.ReadSingle();
        string tRMBType = GetString(br);
        int tAddGold = br.ReadInt32();
        string tPaymentType = GetString(br);

        Debuger.Log("TDGA_CHARGE_REQUEST  orderStr = " + tOrderStr + " productName = " + tProductName + " rmb = " + tRMB + " rmbType = " + tRMBType + " addGold = " + tAddGold + " paymentType = " + tPaymentType);
        TDGAVirtualCurrency.OnChargeRequest(tOrderStr, tProductName, tRMB, tRMBType, tAddGold, tPaymentType);

        // On a test server (ServerConfig.mIsTest), the charge is also reported as successful right
        // away, with the same order id.
        if (tIsTest && Singleton<ServerConfig>.Instance.mIsTest)
        {
            TDGAVirtualCurrency.OnChargeSuccess(tOrderStr);
        }
    }

    void TDGA_CHARGE_FINISH(BinaryReader br)
    {
        if (!GlobalModule.Instance.mPlatDataManager.IsUseTalkData)
        {
            return;
        }
        // The body is one order-id string, reported as a successful charge. It matches the id
        // reported in TDGA_CHARGE_REQUEST.
        string tOrderStr = GetString(br);

        Debuger.Log("TDGA_CHARGE_FINISH orderStr = " + tOrderStr);
        TDGAVirtualCurrency.OnChargeSuccess(tOrderStr);
    }

    void TDGA_TASK_BEGEGIN(BinaryReader br)
    {
        if (!GlobalModule.Instance.mPlatDataManager.IsUseTalkData)
        {
            return;
        }
        // The mission handlers each read a task id string. The fail handler also reads a reason
        // string after it.
        string tTaskIdStr = GetString(br);

        Debuger.Log("TDGA_TASK_BEGEGIN taskIdStr = " + tTaskIdStr);
        TDGAMission.OnBegin(tTaskIdStr);

    }

    void TDGA_TASK_FINISH(BinaryReader br)
    {
        if (!GlobalModule.Instance.mPlatDataManager.IsUseTalkData)
        {
            return;
        }

        string tTaskIdStr = GetString(br);

        Debuger.Log("TDGA_TASK_FINISH taskIdStr = " + tTaskIdStr);
        TDGAMission.OnCompleted(tTaskIdStr);
    }

    void TDGA_TASK_FAIL(BinaryReader br)
    {
        if (!GlobalModule.Instance.mPlatDataManager.IsUseTalkData)
        {
            return;
        }
        string tTaskIdStr = GetString(br);
        string tReason = GetString(br);

        Debuger.Log("TDGA_TASK_FAIL taskIdStr = " + tTaskIdStr + " reason = " + tReason);
        TDGAMission.OnFailed(tTaskIdStr, tReason);
    }

    void PLAT_INFO_REQ(BinaryReader br)
    {
        // An Int32 platform enum selects the rest of the layout. Kaiying sends one pay URL, TStore
        // a pay URL then an app id, Google Play one pay URL, and iOS one callback URL.
        PlatEnum platEnum = (PlatEnum)br.ReadInt32();

        Debuger.Log("PLAT_INFO_REQ platEnum = " + platEnum);
        switch (platEnum)
        {
            case PlatEnum.PlatEnumKaiying:
                GlobalModule.Instance.mPlatDataManager.mKyPayUrl = GetString(br);
                Debuger.Log("KyPayUrl = " + GlobalModule.Instance.mPlatDataManager.mKyPayUrl);
                break;

            case PlatEnum.PlatEnumTStore:
                TStoreBridge.mPayUrl = GetString(br);
                TStoreBridge.appid = GetString(br);
                Debuger.Log("PLAT_INFO_REQ mPayUrl = " + TStoreBridge.mPayUrl + " TStoreBridge.appid = " + TStoreBridge.appid);
                break;
            case PlatEnum.PlatEnumHGGooglePlay:
                GooglePlayBilling.mPayUrl = GetString(br);
                Debuger.Log("PLAT_INFO_REQ hgGooglePlayer mPayUrl = " + GooglePlayBilling.mPayUrl);
                break;
            case PlatEnum.PlatEnumHGIOS:
                AppStorePurchase.Instance.payCallURL = GetString(br);
                Debuger.Log("PLAT_INFO_REQ PlatEnumHGIOS payCallURL = " + AppStorePurchase.Instance.payCallURL);
                break;

            // Any other platform value logs an error and reads nothing more.
            default:
                Debug.LogError("PLAT_INFO_REQ platEnum Err, platEnum = " + platEnum);
                break;
        }
    }

    void PLAT_VERSION_INFO(BinaryReader br)
    {
        GlobalModule.Instance.mPlatDataManager.mPlatVersionCodeManager.ChangePlatVersionCode(br);
        
    }

    void LEAGUE_INFO(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mLeagueDataManager.InitLeague(br);
    }

    void LEAGUE_ENTER(BinaryReader br)
    {
    }

    void LEAGUE_SELF_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mLeagueDataManager.SelfInit(br);
    }

    void LEAGUE_GET_LIST(BinaryReader br)
    {
        // Uses the same parser as LEAGUE_INFO, with false as the second argument.
        Singleton<UserDataManager>.Instance.mLeagueDataManager.InitLeague(br, false);
    }

    void LEAGUE_GET_USER_INFO(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mLeagueDataManager.InitLeagueUser(br);
    }

    void LEAGUE_REQ_LIST(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mLeagueDataManager.InitLeagueReq(br);
    }

    void LEAGUE_REQ_ENTER(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mLeagueDataManager.InitLeagueReqEnterMsg(br);
    }

    void LEAGUE_SELF_REQ_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mLeagueDataManager.InitLeagueSelfReq(br);
    }

    void LEAGUE_SELF_REQ_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mLeagueDataManager.ChangeLeagueSelfReq(br);
    }

    void LEAGUE_GET_OTHER_USER_INFO(BinaryReader br)
    {
        // The other-user list is cleared first, then parsed with ChangeLeagueUser(false).
        // LEAGUE_USER_CHANGE uses the same parser with true and does not clear the list.
        Singleton<UserDataManager>.Instance.mLeagueDataManager.mOtherLeagueUserList.Clear();
        Singleton<UserDataManager>.Instance.mLeagueDataManager.ChangeLeagueUser(br, false);
    }

    void LEAGUE_SEARCH_BY_ID(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mLeagueDataManager.SearchByIdInit(br);
    }

    void LEAGUE_EXIT_LEAGUE_TIME(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mLeagueDataManager.tExitLeagueTime = br.ReadInt32();
    }

    void PAY_ONE_REWARD_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mPayOneRewardDataManager.InitPayOneReward(br);
    }

    void PAY_ONE_REWARD_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mPayOneRewardDataManager.ChangePayOneReward(br);
    }

    void PAY_SUM_REWARD_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mPayOneRewardDataManager.InitPaySumRewardData(br);
    }

    void PAY_SUM_REWARD_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mPayOneRewardDataManager.ChangePaySumRewardData(br);
    }
    void LEAGUE_USER_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mLeagueDataManager.ChangeLeagueUser(br, true);
    }

    void RUNES_REWARD_DATA_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mRunesDataManager.InitRewardRunesDataoList(br);
    }

    void RUNES_BASE_REWARD_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mRunesDataManager.InitRewardRunesBaseProList(br);
    }

    void RUNES_DATA_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mRunesDataManager.InitRunesDataList(br);
    }

    void RUNES_DATA_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mRunesDataManager.ChanteRunesDataList(br);
    }


    void RUNES_DELETE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mRunesDataManager.DeleteRunesData(br);
    }

    void RUNES_TROOP_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mRunesDataManager.ChangeRunesTroopData(br);
    }

    void RUNES_TROOP_ENEMY_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mRunesDataManager.ChangeRunesTroopData(br, false);
    }

    void RUNES_EXCHANGE_QUICK_REWARD(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mRunesDataManager.InitRunesQuickRewardData(br);
    }

    void CHIP_EXCHANGE_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mChipExchangeDataManager.InitChipExchangeData(br);
    }

    //遗物噬别
    void CHIP_EXCHANGE(BinaryReader br)
    {
        // The body is one Int32 contribution, always read so the body is consumed.
        int contribute = br.ReadInt32();
        LeagueUser user = Singleton<UserDataManager>.Instance.mLeagueDataManager.GetSelfLeagueUser();

        // The value is applied only when GetSelfLeagueUser finds the player's own member record;
        // otherwise it is dropped.
        if (user != null)
        {
            user.tContribute = contribute;
        }
    }

    void LEAGUE_BOSS_TIME_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mLeagueDataManager.InitDateActionDataList(br);
    }

    void LEAGUE_BOSS_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mLeagueDataManager.InitLeagueSelectBossData(br);
    }

    void LEAGUE_BOSS_START_BATTLE(BinaryReader br)
    {
        // Reads no body and restores the boss's starting HP on the league manager.
        Singleton<UserDataManager>.Instance.mLeagueDataManager.RestoreBossStartHp();
    }

    void LEAGUE_BOSS_ATK_HP_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mLeagueDataManager.InitBossBattleHistoryList(br);
    }

    void LEAGUE_TASK_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mLeagueTaskDataManager.InitLeagueTaskData(br);
    }

    void LEAGUE_TASK_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mLeagueTaskDataManager.ChangeLeagueTaskData(br);
    }

    void LEAGUE_WAR_ATK_USER_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mLeagueWarDataManager.LeagueWarAtkUserInit(br);
    }

    void LEAGUE_WAR_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mLeagueWarDataManager.InitLeagueWarData(br);
    }

    void LEAGUE_WAR_USER_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mLeagueWarDataManager.InitLeagueWarUserData(br);
    }

    void LEAGUE_WAR_ENEMY_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mLeagueWarDataManager.InitEnemyLeagueUserData(br);
    }

    void LEAGUE_WAR_BATTLE_REPORT_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mLeagueWarDataManager.InitLeagueWarBattleReport(br);
    }

    void TEAM_BATTLE_ENTER_LOBBY(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mTeamBattleDataManager.InitTeamRoomInLobby(br);
    }

    void TEAM_BATTLE_ROOM_LOBBY_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mTeamBattleDataManager.ChangeTeamRoomInLobby(br);
    }

    void TEAM_BATTLE_ROOM_DELETE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mTeamBattleDataManager.DeleteTeamRoomInLobby(br);
    }

    void TEAM_BATTLE_ROOM_SEAT_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mTeamBattleDataManager.InitTeamRoomSeat(br);
    }

    void TEAM_BATTLE_ROOM_SEAT_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mTeamBattleDataManager.ChangeTeamRoomSeat(br);
    }

    void TEAM_BATTLE_EXIT(BinaryReader br)
    {
        // Reads no body and clears the team battle's gem effect list.
        Singleton<UserDataManager>.Instance.mTeamBattleDataManager.mGemEffectProList.Clear();
    }

    void TEAM_BATTLE_SELF_ROOM(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mTeamBattleDataManager.InitSelfRoomData(br);

    }

    void TEAM_BATTLE_ENTER_BOOS(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mTeamBattleDataManager.InitEnterBoss(br);
    }

    void TEAM_BATTLE_MAP_INFO(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mTeamBattleDataManager.InitTeamBattleEventProList(br);
    }

    void TEAM_BATTLE_DICE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mTeamBattleDataManager.InitDiceNum(br);
    }
    void TEAM_BATTLE_MOVE_EVENT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mTeamBattleDataManager.InitTeamBattleMoveEvent(br);
    }
    void TEAM_BATTLE_QUESTION(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mTeamBattleDataManager.InitQuestion(br);
    }
    void TEAM_BATTLE_ACTION_EVENT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mTeamBattleDataManager.InitTeamBattleActionTypeEnum(br);
    }
    void TEAM_BATTLE_ANSWER(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mTeamBattleDataManager.InitAnswerMsg(br);

    }
    void TEAM_BATTLE_ADD_BUFF(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mTeamBattleDataManager.AddGemEffectProList(br);

    }
    void TEAM_BATTLE_INIT_MONSTER(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mTeamBattleDataManager.InitMonster(br);

    }
    void TEAM_BATTLE_SYNC_LIFE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mTeamBattleDataManager.SyncLife(br);

    }
    void TEAM_BATTLE_FRONT_OR_BACK(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mTeamBattleDataManager.InitUnknowMoveStep(br);

    }
    void TEAM_BATTLE_LIFE_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mTeamBattleDataManager.InitUnkonwChangeLife(br);

    }
    void TEAM_BATTLE_LUCKY_BOX_REWARD(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mTeamBattleDataManager.InitBattleOverRewardList(br);

    }
    void TEAM_BATTLE_BOSS_HP(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mTeamBattleDataManager.InitTeamBossHp(br);

    }
    void TEAM_BATTLE_BEAT_BOSS_SYN_HP(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mTeamBattleDataManager.SyncHp(br);

    }
    void TEAM_BATTLE_BEAT_HISTORY(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mTeamBattleDataManager.InitTeamBossBeatHistory(br);

    }
    void TEAM_BATTLE_GAME_OVER(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mTeamBattleDataManager.GameOver(br);

    }
    void TEAM_BATTLE_FINISH_MOVE_NEXT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mTeamBattleDataManager.MoveToNextLayer(br);

    }
    void TEAM_BATTLE_MOVE_NEXT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mTeamBattleDataManager.UserMoveToNextLayer(br);

    }
    void TEAM_BATTLE_CLEAR(BinaryReader br)
    {
        // Reads no body. It sets the after-fight target to the lobby and the fight type to None,
        // then clears the team battle data.
        GlobalModule.Instance.fightingJumpTo = FightingJumpTo.JumpToLobby;
        GlobalModule.Instance.playerFightingWith = FightingWith.None;
        Singleton<UserDataManager>.Instance.mTeamBattleDataManager.ClearData();

    }
    void TRAM_BATTLE_BACK_MATE_DATA_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mTeamBattleDataManager.InitBackData(br);
    }
    void TEAM_BATTLE_BACK_BUFF_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mTeamBattleDataManager.InitBackBuff(br);
    }
    void TEAM_BATTLE_REWARD_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mTeamBattleDataManager.InitTeamBattleReward(br);

    }

    void TEAM_BATTLE_TEAM_USER_BUFF(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mTeamBattleDataManager.AddGemEffect(br);
    }

    void TEAM_BATTLE_BACK_TEAM_USER_BACK(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mTeamBattleDataManager.BackAddGem(br);
    }

    //免费领取状态
    void FIVE_STAR_REWARD(BinaryReader br)
    {
        // The body is one Int32 cooldown. Both FIVE_STAR_REMIND and FIVE_STAR_REWARD end up here.
        Singleton<UserDataManager>.Instance.mFiveStarRewardDataManager.tFiveStarGetRewardCd = br.ReadInt32();
    }

    //appFlyer支付统计
    void APPS_FLYER_PAY(BinaryReader br)
    {
        // The body is one Single payment amount, passed to MyAppflyerWrap as its ToString() text.
        float tMoney = br.ReadSingle();
        MyAppflyerWrap.SetPurchase(tMoney.ToString());
    }
    void FATE_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mIllustrationsDataManager.FateChange(br);
    }

    void FATE_DICE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mIllustrationsDataManager.InitFateDiceBackMsg(br);
    }

    void FATE_SEND(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mIllustrationsDataManager.mSendBackExp = br.ReadInt32();
    }

    void CHIP_PLUNDER_GET_LIST(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mChipPlunderDataManager.InitArenaShowData(br);
    }

    void CHIP_PLUNDER_START_BATTLE(BinaryReader br)
    {

    }

    void DAILY_GOODS_DISCOUNT_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mDailyDiscountDataManager.InitDailyDiscountData(br);
    }

    void FORGING_STONE_GOODS_EXCHANGE_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mGoodsExchangeDataManager.GoodsTodayExchangeDataInit(br);
    }

    void FORGING_STONE_GOODS_EXCHANGE_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mGoodsExchangeDataManager.GoodsTodayExchangeDataChange(br);
    }

    void JPUSH_SET_TAG(BinaryReader br)
    {
        // The body is an Int32 count, then that many strings joined with commas in order. Example:
        // a count of 3 with a, b and c gives "a,b,c"; a count of 0 gives an empty string.
        int cnt = br.ReadInt32();

        Debuger.Log("JPUSH_SET_TAG cnt = " + cnt);

        string tTagStr = string.Empty;
        for (int i = 0; i < cnt; i++)
        {
            string tLabelStr = GetString(br);
            if (i != 0)
            {
                tTagStr += ",";

            }
            tTagStr += tLabelStr;
        }

        Debuger.Log(" JPUSH_SET_TAG tags = " + tTagStr);

        // The tags are read and logged before this check, so the body is consumed even when push
        // is off. setTags is called only when IsUseJPush is set.
        if (!GlobalModule.Instance.mPlatDataManager.IsUseJPush)
        {
            return;
        }
        JPushBinding.setTags(tTagStr);
    }

    void JPUSH_SET_REGISTEATION(BinaryReader br)
    {
        // Sends the registration id back to the server through SendPacket, without the IsUseJPush
        // check the other push handlers make.
        string registrationId = GetString(br);
        Singleton<SendPacket>.Instance.JPUSH_SET_REGISTEATION(registrationId);
    }

    void JPUSH_SET_ALIAS(BinaryReader br)
    {
        // One alias string, read and logged before the flag check and applied only when IsUseJPush
        // is set.
        string str = GetString(br);

        Debuger.Log("JPUSH_SET_ALIAS alias = " + str);

        if (!GlobalModule.Instance.mPlatDataManager.IsUseJPush)
        {
            return;
        }
        JPushBinding.setAlias(str);
    }

    void JPUSH_SET_TAG_WITH_ALIAS(BinaryReader br)
    {
        // The alias string comes first, then count-prefixed tags joined with commas as in
        // JPUSH_SET_TAG. Both are read before the flag check.
        string tAlias = GetString(br);

        int cnt = br.ReadInt32();
        string tTagStr = string.Empty;
        for (int i = 0; i < cnt; i++)
        {
            if (i != 0)
            {
                tTagStr += ",";
            }
            tTagStr += GetString(br);
        }

        Debuger.Log("JPUSH_SET_TAG_WITH_ALIAS alias = " + tAlias + " tags = " + tTagStr);

        if (!GlobalModule.Instance.mPlatDataManager.IsUseJPush)
        {
            return;
        }

        JPushBinding.setTagsWithAlias(tTagStr, tAlias);
    }

    //爬塔

    void PRACTICE_TOWER_HISTORY_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mPracticeDataManager.PracticeTowerInit(br);
    }

    void PRACTICE_TOWER_HISTORY_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mPracticeDataManager.PracticeTowerChange(br);
    }

    void PRACTICE_TOWER_TODAY_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mPracticeDataManager.PracticeTowerTodayInit(br);
    }

    void PRACTICE_TOWER_TODAY_CHANGE(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mPracticeDataManager.PracticeTowerTodayChange(br);
    }

    void PRACTICE_TOWER_USER_INFO(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mPracticeDataManager.PracticeTowerUserInfoInit(br);
    }

    void PRACTICE_TOWER_RANK(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mPracticeDataManager.PracticeTowerRankDataInit(br);
    }

    void PRACTICE_TOWER_GET_LAYER_REWARD(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mPracticeDataManager.LayerRewardProMsgInit(br);
    }

    void PRACTICE_TOWER_SWEEP_REWARD(BinaryReader br)
    {
        // Uses the lucky-box overload that takes a target list, filling
        // mPracticeDataManager.mRewardGoodProList from this body.
        Singleton<UserDataManager>.Instance.mLuckyBoxDataManager.InitRewardGoodProList(Singleton<UserDataManager>.Instance.mPracticeDataManager.mRewardGoodProList, br);
    }

    void FRIEND_CHIP_INIT(BinaryReader br)
    {
        // The player's own friend chips are parsed with true, while both enemy friend-chip packets
        // use false.
        Singleton<UserDataManager>.Instance.mFriendChipDataManager.FriendChipDataInit(br, true);
    }

    void FRIEND_CHIP_ENEMY_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mFriendChipDataManager.FriendChipDataInit(br, false);
    }

    void FAIR_ARENA_ENTER(BinaryReader br)
    {
    }

    void FAIR_ARENA_USER_DATA_INIT(BinaryReader br)
    {
        Singleton<UserDataManager>.Instance.mFairArenaDataManager.InitFairArenaUserData(br);
    }
}
