/*
 * Keeps the client-side state of the team battle mode: the lobby room list, the seats of the
 * current room, the boss HP entries on the map, the active gem effects, the current question and
 * the rewards. Each Init, Sync, Change, Add or Delete method reads one payload from a BinaryReader
 * in a fixed field order, resolves ids against the config tables on
 * UserDataManager.downLoadDataManager and logs ids it cannot find. Seats are reached either by
 * index seatId - 1 or, for the local player, by matching the logged-in user id. The trailing
 * classes hold one boss's HP parts and damage history, the move and question payloads, and
 * per-seat troop equipment, rune and magic bonuses that are summed into an AdditionData.
 */
using System.Collections.Generic;
using System.Text;
using System.IO;
using UnityEngine;
using LitJson;


//////////////////////////////////////////////////////
//组队战
public class TeamBattleDataManager
{
    //房间列表
    public List<TeamRoomInLobby> mTeamRoomInLobbyList;

    //房间内玩家列表
    public List<TeamRoomSeat> mTeamRoomSeatList;

    //自己所在的房间数据
    public SelfRoomData mSelfRoomData;

    //当前触发的事件列表
    public List<TeamBattleEventPro> mTeamBattleEventProList = new List<TeamBattleEventPro>();

    /// <summary>
    /// Starts in the dice phase. InitEnterBoss and MoveToNextLayer set it back to dice, GameOver
    /// sets it to game over, and InitTeamBattleActionTypeEnum sets it straight from the stream.
    /// </summary>
    public TeamBattleActionTypeEnum mTeamBattleActionTypeEnum = TeamBattleActionTypeEnum.TeamBattleActionTypeEnumDice;
    public TeamBattleBossPro mTeamBattleBossPro;

    /// <summary>
    /// Reused across questions: InitQuestion overwrites the text and rebuilds the answer list in
    /// place.
    /// </summary>
    public Question mQuestion = new Question();

    //看骰子后移动都调用
    public TeamBattleMoveEvent mTeamBattleMoveEvent = new TeamBattleMoveEvent();

    //当前骰子点数
    public int tDiceNum;
    /// <summary>
    /// Gem effects for the local player. AddGemEffectProList appends to this list, InitBackBuff
    /// replaces it, and InitEnterBoss, GameOver and ClearData empty it.
    /// </summary>
    public List<GemEffectPro> mGemEffectProList = new List<GemEffectPro>();
    public bool mIsAnswerRight;
    public int mRightAnswerId;
    public LeagueBossPro mLeagueBossPro;
    public int mUnknowMoveStep;
    public int mUnkonwChangeLife;
    public List<RewardGoodPro> mRewardGoodProList = new List<RewardGoodPro>();
    /// <summary>
    /// Boss entries on the map. Lookups match them by layer plus step index (mSeatIndex) or by the
    /// id of their event config.
    /// </summary>
    public List<TeamBossHp> mTeamBossHp = new List<TeamBossHp>();
    /// <summary>
    /// Only its nine HP parts are written here, by SyncHp. Its layer and step fields are not set in
    /// this class.
    /// </summary>
    public TeamMinHpEvent mMinHpEvent = new TeamMinHpEvent();
    /// <summary>
    /// Set by InitEnterBoss and cleared by GameOver and ClearData.
    /// </summary>
    public bool mIsEnterMap = false;
    /// <summary>
    /// Set by InitBackData and cleared by ClearData.
    /// </summary>
    public bool mIsNeedBack = false;
    public bool mIsWin = false;
    public TeamBattleDataManager()
    {
        mTeamRoomInLobbyList = new List<TeamRoomInLobby>();
        mTeamRoomSeatList = new List<TeamRoomSeat>();
        mSelfRoomData = new SelfRoomData();
    }

    /// <summary>
    /// Builds a fresh map keyed by room id. Dictionary.Add throws on a repeated key, so room ids
    /// must be unique in the list; ChangeTeamRoomInLobby keeps them unique by updating an existing
    /// room instead of adding a second one.
    /// </summary>
    public Dictionary<int, TeamRoomInLobby> GetInLobbyDic()
    {
        Dictionary<int, TeamRoomInLobby> dic = new Dictionary<int, TeamRoomInLobby>();
        foreach(TeamRoomInLobby x in mTeamRoomInLobbyList)
        {
            dic.Add(x.tRoomId, x);
        }
        return dic;
    }

    /// <summary>
    /// Finds the boss on the local player's square by matching layer and step index. Returns null
    /// without logging when the player has no seat, and returns null with an error log when no boss
    /// is on that square.
    /// </summary>
    public TeamBossHp GetCurBossHp()
    {
        TeamRoomSeat seat = GetSelfTeamRoomSeat();
        if (seat == null)
        {
            return null;
        }
        TeamBossHp p = mTeamBossHp.Find(o => { return o.mLayer == seat.tInLayer && o.mSeatIndex == seat.tStepIndex; });
        if (p == null)
        {
            Debug.LogError("GetCurBossHp not found, seatId = " + seat.tSeatId + " seat.tStepIndex = " + seat.tStepIndex + " seat.tInLayer = " + seat.tInLayer);
        }
        return p;
    }

    /// <summary>
    /// Merges the rewards of every boss into one list keyed by table type plus id. The first time a
    /// reward is seen, an entry is made through CreateRewardPro with that amount; later matches
    /// only add to its count. For example, if boss A gives 5 of a card and boss B gives 3 of the
    /// same card, the result is one entry of 8.
    /// </summary>
    public List<RewardGoodPro> GetAllBossReward()
    {
        List<RewardGoodPro> rewardList = new List<RewardGoodPro>();
        foreach(TeamBossHp p in mTeamBossHp)
        {
            foreach(RewardGoodPro r in p.mRewardGoodList)
            {
                RewardGoodPro r1 = rewardList.Find(o => { return o.mCard.GetTableType() == r.mCard.GetTableType() && o.mCard.GetId() == r.mCard.GetId(); });
                if (r1 == null)
                {
                    r1 = Singleton<UserDataManager>.Instance.downLoadDataManager.CreateRewardPro(r.mCard.GetTableType(), r.mCard.GetId(), r.mRewardNum,true);
                    rewardList.Add(r1);
                }
                else
                {
                    r1.mRewardNum += r.mRewardNum;
                }
            }
        }
        return rewardList;
    }

    /// <summary>
    /// Requires the local player to have a seat. GetSelfTeamRoomSeat returns null otherwise, and
    /// reading tStepIndex from null throws a NullReferenceException.
    /// </summary>
    public int GetSelfStepIndex()
    {
        return GetSelfTeamRoomSeat().tStepIndex;
    }

    /// <summary>
    /// Seats marked TeamRoomStatusNoUser are skipped, so an emptied seat that still holds the old
    /// user id is never matched.
    /// </summary>
    public TeamRoomSeat GetSelfTeamRoomSeat()
    {

        int userId = Singleton<UserDataManager>.Instance.mUserAttr.tUserId;
        TeamRoomSeat TeamRoomSeat = mTeamRoomSeatList.Find(o => { return o.tUserId == userId && o.tTeamRoomStatus != TeamRoomStatus.TeamRoomStatusNoUser; });
        return TeamRoomSeat;
    }

    //最后计算的效果值
    public AdditionData GetAdditionData()
    {
        AdditionData addData = new AdditionData();
        for (int i = 0; i < mGemEffectProList.Count; i++)
        {
            addData = addData+new AdditionData(mGemEffectProList[i]);
        }
        return addData;
    }

    /// <summary>
    /// Reads a count followed by that many event config ids, replacing the list. Unknown ids are
    /// logged and left out, so the list can end up shorter than the count.
    /// </summary>
    public void InitTeamBattleEventProList(System.IO.BinaryReader br)
    {
        mTeamBattleEventProList.Clear();
        int num = br.ReadInt32();
        for(int i=0;i< num; i++)
        {
            int proId = br.ReadInt32();
            if (!Singleton<UserDataManager>.Instance.downLoadDataManager.mTeamBattleEventProDic.ContainsKey(proId))
            {
                Debug.LogError("InitTeamBattleEventProList TeamBattleEventPro not fuond, proId = " + proId);
                continue;
            }
            mTeamBattleEventProList.Add(Singleton<UserDataManager>.Instance.downLoadDataManager.mTeamBattleEventProDic[proId]);
        }
    }

    /// <summary>
    /// Marks the map as entered, resets the phase to dice and drops the old gem effects. On an
    /// unknown boss id, the previously stored boss config is kept.
    /// </summary>
    public void InitEnterBoss(System.IO.BinaryReader br)
    {
        int proId = br.ReadInt32();
        if(Singleton<UserDataManager>.Instance.downLoadDataManager.mTeamBattleBossProDic.ContainsKey(proId))
        {
            mTeamBattleBossPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mTeamBattleBossProDic[proId];
        }
        else
        {
            Debug.LogError("InitEnterBoss mTeamBattleBossProDic not found Pro proId = " + proId);
        }
        mIsEnterMap = true;
        mTeamBattleActionTypeEnum = TeamBattleActionTypeEnum.TeamBattleActionTypeEnumDice;
        mGemEffectProList.Clear();
    }

    /// <summary>
    /// A new event object is created each time, so any reference to an earlier move event keeps its
    /// old values. The seat is moved in place: a seat on step 4 that rolls 3 ends on step 7. Seat
    /// ids are 1-based indexes into the seat list.
    /// </summary>
    public void InitTeamBattleMoveEvent(System.IO.BinaryReader br)
    {
        mTeamBattleMoveEvent = new TeamBattleMoveEvent();
        //id + 步数
        int seatId = br.ReadInt32();
        int moveStep = br.ReadInt32();

        mTeamBattleMoveEvent.mSeat = mTeamRoomSeatList[seatId - 1];
        //移动
        mTeamBattleMoveEvent.mSeat.tStepIndex += moveStep;
        mTeamBattleMoveEvent.moveStep = moveStep;

        //判断座位是不是自己。
        mTeamBattleMoveEvent.mIsSelf = (GetSelfTeamRoomSeat().tSeatId == seatId ? true : false);
        if (mTeamBattleMoveEvent.mIsSelf)
        {
            Singleton<UserDataManager>.Instance.mRewardDataManager.mBattleOverRewardList.Clear();
        }
    }

    public void InitDiceNum(System.IO.BinaryReader br)
    {
        tDiceNum = br.ReadInt32();
    }

    /// <summary>
    /// Expects exactly three answer strings after the question text.
    /// </summary>
    public void InitQuestion(System.IO.BinaryReader br)
    {
        mQuestion.tQuestion = Singleton<PacketManager>.Instance.GetString(br);
        mQuestion.tAnswer.Clear();
        for (int i=0;i<3;i++)
        {
            mQuestion.tAnswer.Add(Singleton<PacketManager>.Instance.GetString(br));
        }
    }

    public void InitTeamBattleActionTypeEnum(System.IO.BinaryReader br)
    {
        mTeamBattleActionTypeEnum = (TeamBattleActionTypeEnum)br.ReadInt32();
    }

    public void AddGemEffectProList(System.IO.BinaryReader br)
    {
        int gemEffectProId = br.ReadInt32();
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mGemEffectProList.ContainsKey(gemEffectProId))
        {
            mGemEffectProList.Add(Singleton<UserDataManager>.Instance.downLoadDataManager.mGemEffectProList[gemEffectProId]);
        }
        else
        {
            Debug.LogError("AddGemEffectProList gemEffectPro not found, effectId = " + gemEffectProId);
        }
    }

    public void InitAnswerMsg(System.IO.BinaryReader br)
    {
        // Only the value 1 counts as a right answer; any other value is read as false.
        mIsAnswerRight = br.ReadInt32()==1?true:false;
        mRightAnswerId = br.ReadInt32();
    }

    public void InitMonster(System.IO.BinaryReader br)
    {
        int bossId = br.ReadInt32();
        
        // Linear search over every league boss config. The stored boss becomes null when the id is
        // not found.
        mLeagueBossPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mLeagueBossProAllList.Find(o => { return o.tLeagueBossProId == bossId; });
        if (mLeagueBossPro == null)
        {
            Debug.LogError("InitMonster mLeagueBossPro not found, bossId = " + bossId);
        }
    }

    /// <summary>
    /// Overwrites the life of the seat at index seatId - 1. It does not check whether that seat
    /// currently has a user.
    /// </summary>
    public void SyncLife(System.IO.BinaryReader br)
    {
        int seatId = br.ReadInt32();
        int life = br.ReadInt32();
        mTeamRoomSeatList[seatId - 1].tLife = life;
    }

    public void InitUnknowMoveStep(System.IO.BinaryReader br)
    {
        mUnknowMoveStep = br.ReadInt32();
    }

    public void InitUnkonwChangeLife(System.IO.BinaryReader br)
    {
        mUnkonwChangeLife = br.ReadInt32();
    }

    /// <summary>
    /// Each entry is table type, id and count. Entries for which CreateRewardPro returns null are
    /// dropped, though their fields have already been read, so the stream stays aligned.
    /// </summary>
    public void InitBattleOverRewardList(System.IO.BinaryReader br)
    {
        mRewardGoodProList.Clear();
        int p = br.ReadInt32();
        for (int i = 0; i < p; i++)
        {
            TableType tableType = (TableType)br.ReadInt32();
            int id = br.ReadInt32();
            int num = br.ReadInt32();

            RewardGoodPro r = Singleton<UserDataManager>.Instance.downLoadDataManager.CreateRewardPro(tableType, id, num, true);
            if (r != null)
            {
                mRewardGoodProList.Add(r);
            }
        }
    }

    /// <summary>
    /// Rebuilds the boss list from scratch. Each record starts with event id and boss id; if the
    /// same event id appears twice in one message, both records update the same entry. A missing
    /// event config leaves mTeamBattleEventPro null, which the event-id lookups in this class would
    /// then dereference.
    /// </summary>
    public void InitTeamBossHp(System.IO.BinaryReader br)
    {
        mTeamBossHp.Clear();
        int num = br.ReadInt32();
        for (int i = 0; i < num; i++)
        {
            int eventId = br.ReadInt32();
            int bossProId = br.ReadInt32();
            TeamBossHp p = mTeamBossHp.Find(o => { return o.mTeamBattleEventPro.tId == eventId; });
            if (p == null)
            {
                p = new TeamBossHp();
                if (!Singleton<UserDataManager>.Instance.downLoadDataManager.mTeamBattleEventProDic.ContainsKey(eventId))
                {
                    Debug.LogError("InitTeamBossHp EventPro not found, eventProId = " + eventId);
                }
                else
                {
                    p.mTeamBattleEventPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mTeamBattleEventProDic[eventId];
                }
                p.mLeagueBossPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mLeagueBossProAllList.Find(o => { return o.tLeagueBossProId == bossProId; });
                if (p.mLeagueBossPro == null)
                {
                    Debug.LogError("InitTeamBossHp p.mLeagueBossPro is null, id = " + bossProId);
                }
                mTeamBossHp.Add(p);
            }
            // These fields and the nine HP parts are read even when the config lookups failed,
            // which keeps the reader aligned for the next record.
            p.mSeatIndex = br.ReadInt32();
            p.mLayer = br.ReadInt32();
            p.mIsFinish = (br.ReadInt32() == 1 ? true : false);
            p.mIsEndBoss = (br.ReadInt32() == 1 ? true : false);
            for (int j = 0; j < 9; j++)
            {
                p.mHp[j] = br.ReadInt32();
            }
            // Damage history entries are appended to the entry's list: user id, nickname, total
            // damage.
            int childNum = br.ReadInt32();
            for (int j = 0; j < childNum; j++)
            {
                TeamBossBeatHistory t = new TeamBossBeatHistory();
                t.tUserId = br.ReadInt32();
                t.tNickName = Singleton<PacketManager>.Instance.GetString(br);
                t.mHpTotal = br.ReadInt32();
                p.mTeamBossBeatHistory.Add(t);
            }
        }
    }

    /// <summary>
    /// Updates one player's damage total on the boss at the given layer and step. A new history row
    /// is added the first time the user appears; later messages only overwrite the total. The
    /// nickname is always read so the total that follows is read from the right place.
    /// </summary>
    public void InitTeamBossBeatHistory(System.IO.BinaryReader br)
    {
        int layer = br.ReadInt32();
        int stepIndex = br.ReadInt32();
        TeamBossHp p = mTeamBossHp.Find(o => { return o.mLayer == layer && o.mSeatIndex == stepIndex; });
        if(p==null)
        {
            Debug.LogError("InitTeamBossBeatHistory TeamBossHp not found, layer = " + layer + "  stepIndex = " + stepIndex);
            return;
        }
        int tUserId = br.ReadInt32();
        TeamBossBeatHistory t = p.mTeamBossBeatHistory.Find(o => o.tUserId == tUserId);
        string tNickName = Singleton<PacketManager>.Instance.GetString(br);
        if(t==null)
        {
            t = new TeamBossBeatHistory();
            t.tUserId = tUserId;
            t.tNickName = tNickName;
            p.mTeamBossBeatHistory.Add(t);
        }
        t.mHpTotal = br.ReadInt32();
    }

    /// <summary>
    /// Replaces the nine HP parts of the boss at the given layer and step, then reads nine more
    /// values into mMinHpEvent. The view is told only when the local player stands on that same
    /// square and someone else caused the change. Requires the local player to have a seat.
    /// </summary>
    public void SyncHp(System.IO.BinaryReader br)
    {
        int layer = br.ReadInt32();
        int stepIndex = br.ReadInt32();
        TeamBossHp p = mTeamBossHp.Find(o => { return o.mLayer == layer && o.mSeatIndex == stepIndex; });
        if(p==null)
        {
            Debug.LogError("InitTeamBossBeatHistory TeamBossHp not found, layer = " + layer + "  stepIndex = " + stepIndex);
            return;
        }
        int userId = br.ReadInt32();
        
        //一个boss有几部分
        for (int i = 0; i < 9; i++)
        {
            p.mHp[i] = br.ReadInt32();
        }

        for (int i = 0; i < 9; i++)
        {
            mMinHpEvent.mHp[i] = br.ReadInt32();
        }

        TeamRoomSeat seat = GetSelfTeamRoomSeat();
        if (seat.tInLayer == layer && seat.tStepIndex == stepIndex)
        {
            if (Singleton<UserDataManager>.Instance.mUserAttr.tUserId != userId)
            {
                Singleton<PacketManager>.Instance.SendMssgToView(Opcodes.TEAM_BATTLE_BATTLE_SYN_HP_EVENT, true);
            }
        }
        Debuger.Log("p.GetSumHp() = " + p.GetSumHp());
    }

    public void GameOver(System.IO.BinaryReader br)
    {
        // Only the value 1 counts as a win.
        mIsWin = br.ReadInt32() == 1 ? true : false;
        mGemEffectProList.Clear();
        mTeamBattleActionTypeEnum = TeamBattleActionTypeEnum.TeamBattleActionTypeEnumGameOver;
        mIsEnterMap = false;
    }

    /// <summary>
    /// Moves the local player's seat and returns to the dice phase. The field order here is step
    /// index first, then layer.
    /// </summary>
    public void MoveToNextLayer(System.IO.BinaryReader br)
    {
        TeamRoomSeat seat = GetSelfTeamRoomSeat();
        seat.tStepIndex = br.ReadInt32();
        seat.tInLayer = br.ReadInt32();
        mTeamBattleActionTypeEnum = TeamBattleActionTypeEnum.TeamBattleActionTypeEnumDice;
    }

    /// <summary>
    /// Moves any seat by its 1-based id without changing the phase. Same field order as
    /// MoveToNextLayer: step, then layer.
    /// </summary>
    public void UserMoveToNextLayer(System.IO.BinaryReader br)
    {
        int seatId = br.ReadInt32();
        TeamRoomSeat seat = mTeamRoomSeatList[seatId - 1];
        seat.tStepIndex = br.ReadInt32();
        seat.tInLayer = br.ReadInt32();
    }

    /// <summary>
    /// Resets the state held across a battle. It leaves the room, lobby and boss lists untouched.
    /// </summary>
    public void ClearData()
    {
        Singleton<UserDataManager>.Instance.mRewardDataManager.mBattleOverRewardList.Clear();
        mGemEffectProList.Clear();
        mIsEnterMap = false;
        mIsNeedBack = false;
    }

    /// <summary>
    /// Restores positions when returning to a battle. The field order here is layer first, then
    /// step, which is the reverse of the move-to-next-layer messages.
    /// </summary>
    public void InitBackData(System.IO.BinaryReader br)
    {
        mIsNeedBack = true;
        int num = br.ReadInt32();
        for(int i=0;i<num;i++)
        {
            int seatId = br.ReadInt32();
            mTeamRoomSeatList[seatId - 1].tInLayer = br.ReadInt32();
            mTeamRoomSeatList[seatId - 1].tStepIndex = br.ReadInt32();
        }
    }

    /// <summary>
    /// Replaces the local gem effect list. Unknown ids are logged and left out.
    /// </summary>
    public void InitBackBuff(System.IO.BinaryReader br)
    {
        int num = br.ReadInt32();
        mGemEffectProList.Clear();
        for (int i = 0; i < num; i++)
        {
            int gemEffectProId = br.ReadInt32();
            if (Singleton<UserDataManager>.Instance.downLoadDataManager.mGemEffectProList.ContainsKey(gemEffectProId))
            {
                mGemEffectProList.Add(Singleton<UserDataManager>.Instance.downLoadDataManager.mGemEffectProList[gemEffectProId]);
            }
            else
            {
                Debug.LogError("InitBackBuff gemEffectPro not found, gemEffectPro Id = " + gemEffectProId);
            }
        }
    }

    /// <summary>
    /// For each boss, identified by event id, replaces its reward list with the entries that
    /// follow. When a boss is not found, the loop stops and the rest of the payload is not read by
    /// this method.
    /// </summary>
    public void InitTeamBattleReward(System.IO.BinaryReader br)
    {
        int num1 = br.ReadInt32();
        for (int l = 0; l < num1; l++)
        {

            int eventId = br.ReadInt32();
            TeamBossHp p = mTeamBossHp.Find(o=>o.mTeamBattleEventPro.tId == eventId);
            if (p == null)
            {
                Debug.LogError("InitTeamBattleReward teamBossHp is null, eventId = " + eventId);
                break;
            }
            p.mRewardGoodList.Clear();
            int num = br.ReadInt32();
            for (int i = 0; i < num; i++)
            {

                TableType tableType = (TableType)br.ReadInt32();
                int cardId = br.ReadInt32();
                int rewardNum = br.ReadInt32();
                // Read so that the next reward's fields line up; the value is not kept.
                int isFirst = br.ReadInt32();
                RewardGoodPro r = Singleton<UserDataManager>.Instance.downLoadDataManager.CreateRewardPro(tableType, cardId, rewardNum, true);
                if (r != null)
                {
                    p.mRewardGoodList.Add(r);
                }
            }
        }
    }

    /// <summary>
    /// Appends one gem effect to the seat at index seatId - 1. Unknown ids are logged and nothing
    /// is added.
    /// </summary>
    public void AddGemEffect(System.IO.BinaryReader br)
    {
        int seatId = br.ReadInt32();
        int gemEffectProId = br.ReadInt32();
        if(!Singleton<UserDataManager>.Instance.downLoadDataManager.mGemEffectProList.ContainsKey(gemEffectProId))
        {
            Debug.LogError("teambattle add gemEffect not found, gemEffectId = " + gemEffectProId);
            return;
        }
        mTeamRoomSeatList[seatId - 1].mGemEffectProList.Add(Singleton<UserDataManager>.Instance.downLoadDataManager.mGemEffectProList[gemEffectProId]);
    }

    /// <summary>
    /// Appends gem effects to each listed seat without clearing what the seat already has; unknown
    /// effect ids are skipped without a log. A boss config id follows the seat section. On a miss,
    /// the previous boss config is kept.
    /// </summary>
    public void BackAddGem(System.IO.BinaryReader br)
    {
        int num = br.ReadInt32();
        for (int i = 0; i < num; i++)
        {
            int seatId = br.ReadInt32();
            TeamRoomSeat seat = mTeamRoomSeatList[seatId-1];
            int childNum = br.ReadInt32();
            for (int j = 0; j < childNum; j++)
            {

                int gemEffectProId = br.ReadInt32();
                if (Singleton<UserDataManager>.Instance.downLoadDataManager.mGemEffectProList.ContainsKey(gemEffectProId))
                {
                    seat.mGemEffectProList.Add(Singleton<UserDataManager>.Instance.downLoadDataManager.mGemEffectProList[gemEffectProId]);
                }
            }
        }

        int id = br.ReadInt32();
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.mTeamBattleBossProDic.ContainsKey(id))
        {
            mTeamBattleBossPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mTeamBattleBossProDic[id];
        }
        else
        {
            Debug.LogError("BackAddGem TeamBattleBossPro not found, TeamBattleBossProId = " + id);
        }
    }

    //大厅
    public void InitTeamRoomInLobby(System.IO.BinaryReader br)
    {
        mTeamRoomInLobbyList.Clear();
        ChangeTeamRoomInLobby(br);
    }

    /// <summary>
    /// Updates a room if its id is already listed, otherwise adds it. Here any nonzero value means
    /// a password is needed. The leader nickname comes last in each record, so it must be read even
    /// when the boss config lookup fails.
    /// </summary>
    public void ChangeTeamRoomInLobby(System.IO.BinaryReader br)
    {
        int num = br.ReadInt32();
        for (int i = 0; i < num; i++)
        {
            int roomId = br.ReadInt32();
            int tUserNum = br.ReadInt32();
            int proId = br.ReadInt32();
            bool tIsNeedPwd = br.ReadInt32() == 0 ? false : true;
            TeamRoomInLobby t = mTeamRoomInLobbyList.Find(o => { return o.tRoomId == roomId; });
            if (t==null)
            {
                t = new TeamRoomInLobby();
                t.tRoomId = roomId;
                mTeamRoomInLobbyList.Add(t);
            }
            t.tUserNum = tUserNum;
            if(Singleton<UserDataManager>.Instance.downLoadDataManager.mTeamBattleBossProDic.ContainsKey(proId))
            {
                t.mTeamBattleBossPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mTeamBattleBossProDic[proId];
            }
            else
            {
                Debug.LogError("ChangeTeamRoomInLobby mTeamBattleBossPro is null, proId = " + proId);
            }
            t.tIsNeedPwd = tIsNeedPwd;

            t.mLeaderNickName = Singleton<PacketManager>.Instance.GetString(br);
        }
    }

    /// <summary>
    /// Removes the room with that id, if listed; unknown ids are ignored.
    /// </summary>
    public void DeleteTeamRoomInLobby(System.IO.BinaryReader br)
    {
        int roomId = br.ReadInt32();
        TeamRoomInLobby t = mTeamRoomInLobbyList.Find(o => { return o.tRoomId == roomId; });
        if (t!=null)
        {
            mTeamRoomInLobbyList.Remove(t);
        }
    }

    /// <summary>
    /// Same pattern as the lobby list: clear, then parse as an update.
    /// </summary>
    public void InitTeamRoomSeat(System.IO.BinaryReader br)
    {
        mTeamRoomSeatList.Clear();
        ChangeTeamRoomSeat(br);
    }

    /// <summary>
    /// Updates a seat if its id is known, otherwise adds it. For an empty seat the record holds
    /// only id and status, so the loop must continue before reading the user fields or the stream
    /// would go out of step.
    /// </summary>
    public void ChangeTeamRoomSeat(System.IO.BinaryReader br)
    {
        int num = br.ReadInt32();
        for (int i=0;i< num; i++)
        {
            int seatId = br.ReadInt32();
            TeamRoomStatus tTeamRoomStatus = (TeamRoomStatus)br.ReadInt32();
            TeamRoomSeat p = mTeamRoomSeatList.Find(o => { return o.tSeatId == seatId; });
            if (p == null)
            {
                p = new TeamRoomSeat();
                p.tSeatId = seatId;
                mTeamRoomSeatList.Add(p);
            }
            p.tTeamRoomStatus = tTeamRoomStatus;
            if (tTeamRoomStatus == TeamRoomStatus.TeamRoomStatusNoUser)
            {
                continue;
            }
            p.tUserId = br.ReadInt32();
            p.tNickName = Singleton<PacketManager>.Instance.GetString(br);
            p.tBattleEffect = br.ReadInt32();
            p.tIsLeader = br.ReadInt32()==1?true:false;
            p.tLeagueId = br.ReadInt32();
            p.tLeagueName = Singleton<PacketManager>.Instance.GetString(br);
            p.tUserLv = br.ReadInt32();
            p.mImgPro = Singleton<UserDataManager>.Instance.downLoadDataManager.GetHeroPro(br.ReadInt32());
            p.mIsLeave = br.ReadInt32() == 1 ? true : false;
            p.mTreamMapLeaveStatus = (TreamMapLeaveStatus)br.ReadInt32();

            p.tLife = br.ReadInt32();
            // A teammate-exit notice goes to the view only for other players' seats flagged as
            // leaving, and only once the local player's own seat is known.
            if (p.mIsLeave&& GetSelfTeamRoomSeat()!=null && GetSelfTeamRoomSeat().tSeatId!=seatId)
            {
                Singleton<PacketManager>.Instance.SendMssgToView(Opcodes.TEAM_BATTLE_TEAM_MATE_EXIT, false);
                Debuger.Log("TEAM_BATTLE_TEAM_MATE_EXIT seatId = " + seatId + " nickName = " + p.tNickName);
            }
        }
    }
    /// <summary>
    /// Stores the id and password of the room the local player is in.
    /// </summary>
    public void InitSelfRoomData(System.IO.BinaryReader br)
    {
        mSelfRoomData.tRoomId = br.ReadInt32();
        mSelfRoomData.tPwd = Singleton<PacketManager>.Instance.GetString(br);
    }
}

/// <summary>
/// Question text plus its answer strings; InitQuestion fills three answers.
/// </summary>
public class Question
{
    public string tQuestion;
    public List<string> tAnswer = new List<string>();
}

/// <summary>
/// Last move read by InitTeamBattleMoveEvent: the moved seat, whether it belongs to the local
/// player, and the step count added to its position.
/// </summary>
public class TeamBattleMoveEvent
{
    public TeamRoomSeat mSeat;
    public bool mIsSelf;
    public int moveStep;
}

/// <summary>
/// One player's damage row for a boss; mHpTotal is overwritten on each update, not added to.
/// </summary>
public class TeamBossBeatHistory
{
    public int tUserId;
    public string tNickName;
    public int mHpTotal;
}
/// <summary>
/// One boss on the map, placed by layer and step index and split into nine HP parts.
/// </summary>
public class TeamBossHp
{
    public TeamBattleEventPro mTeamBattleEventPro;
    public LeagueBossPro mLeagueBossPro;
    public int mSeatIndex;
    public int mLayer;
    public bool mIsFinish;
    public bool mIsEndBoss;
    public int[] mHp = new int[9];
    public List<TeamBossBeatHistory> mTeamBossBeatHistory = new List<TeamBossBeatHistory>();
    public List<RewardGoodPro> mRewardGoodList = new List<RewardGoodPro>();
    /// <summary>
    /// Sums all nine parts, for example parts of 100, 50 and seven zeros give 150.
    /// </summary>
    public int GetSumHp()
    {
        int sum = 0;
        for(int i=0;i<9;i++)
        {
            sum += mHp[i];
        }
        return sum;
    }
}
/// <summary>
/// Holds nine HP values written by SyncHp.
/// </summary>
public class TeamMinHpEvent
{
    public int mLayer;
    public int mStepIndex;
    public int[] mHp = new int[9];
}
/// <summary>
/// Links a seat id to a HeroData.
/// </summary>
public class TroopSeat
{
    public int seatId;
    public HeroData heroData;
}

/// <summary>
/// Map of TroopSeat entries, created empty by the constructor.
/// </summary>
public class TroopUser
{
    public Dictionary<int, TroopSeat> troopSeat;

    public TroopUser()
    {
        troopSeat = new Dictionary<int, TroopSeat>();
    }
}

//阵容座位数据
public class TroopSeatData
{
    public int tSeatId;
    public int tHeroId;
    public HeroData mHeroData;
    public int tRankerNum;

    public Dictionary<EquipType, TroopEquipData> mTroopEquipData = new Dictionary<EquipType, TroopEquipData>();
    public List<RunesTroopData> mRunesTroopDataList = new List<RunesTroopData>();
    public Dictionary<MagicType, MagicData> mTroopMagicData = new Dictionary<MagicType, MagicData>();

    /// <summary>
    /// Adds up the bonuses of filled equipment slots only; slots without equipment or with null
    /// equipment data are skipped.
    /// </summary>
    public AdditionData GetEquipAdditionData()
    {
        AdditionData addData = new AdditionData();
        foreach (TroopEquipData t in mTroopEquipData.Values)
        {
            if (!t.mIsHaveEquip)
            {
                continue;
            }
            if (t.mEquipData == null)
            {
                continue;
            }
            addData += t.mEquipData.GetAdditionData();
        }
        return addData;
    }
    /// <summary>
    /// Each rune contributes one AdditionData per gem effect in its config, scaled by the rune
    /// level and that effect's growth rate through SetEquipCal before summing. Runes with no data
    /// are skipped.
    /// </summary>
    public AdditionData GetRunesAdditionData()
    {
        AdditionData addData = new AdditionData();
        foreach (RunesTroopData r in mRunesTroopDataList)
        {
            if (r.mRunesData == null)
            {
                continue;
            }
            foreach (GemEffectPro a in r.mRunesData.mRunesPro.gemEffectProList)
            {
                AdditionData addData1 = new AdditionData(a);
                //神罚需要计算成长率
                addData1.SetEquipCal(r.mRunesData.tLv, a.tGrowUpRate);
                addData = addData + addData1;
            }
        }
        return addData;
    }
    /// <summary>
    /// Sums the bonuses of all non-null magic entries.
    /// </summary>
    public AdditionData GetMagicAddition()
    {
        AdditionData addData = new AdditionData();
        foreach (MagicData t in mTroopMagicData.Values)
        {
            if (t == null)
            {
                continue;
            }
            addData += t.GetAdditionData();
        }
        return addData;
    }

    /// <summary>
    /// Always replaces the slot with a new empty entry first, so an equipId of 0 or an unknown id
    /// leaves the slot empty. selfOrEnemy chooses between the player's own equipment list (true)
    /// and the enemy equipment list (false).
    /// </summary>
    public void AddTroopEquipData(EquipType equipType, int equipId, bool selfOrEnemy)
    {
        TroopEquipData t = new TroopEquipData(equipType);
        t.mIsHaveEquip = false;
        mTroopEquipData[equipType] = t;
        if (equipId == 0)
        {
            return;
        }
        Dictionary<int, EquipData> equipDataList;
        if (selfOrEnemy)
        {
            equipDataList = Singleton<UserDataManager>.Instance.mKitBagDataManager.mEquipDataList;
        }
        else
        {
            equipDataList = Singleton<UserDataManager>.Instance.mKitBagDataManager.mEnemyEquipDataList;
        }
        if (!equipDataList.ContainsKey(equipId))
        {
            Debuger.LogError("AddTroopEquipData equipData not found, equipId = " + equipId);
            return;
        }
        EquipData e = equipDataList[equipId];
        t.mEquipData = e;
        t.mIsHaveEquip = true;
    }
}

/// <summary>
/// One equipment slot. mIsHaveEquip is set to true only after mEquipData has been filled in by
/// AddTroopEquipData.
/// </summary>
public class TroopEquipData
{
    public EquipType mEquipType;
    public bool mIsHaveEquip;
    public EquipData mEquipData;
    public TroopEquipData(EquipType equipType)
    {
        this.mEquipType = equipType;
    }
}
