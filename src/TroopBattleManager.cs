/*
 * Builds and edits the battle troop seat maps for the player and the enemy, each keyed by seat id.
 * Enemy maps are rebuilt from seat-hero arrays in config records (elite, gate, league boss, team
 * boss): array index i becomes seat i+1, a zero entry leaves that seat out, and each hero is a
 * Clone of the config hero data, optionally given saved hp. The player map is filled from a binary
 * stream by TroopSeatInit, then edited in place by HeroChange, ChangeSeat and ChangeEquip, which
 * report rule violations through an Errcode. The enemy builders and ChangeEquip go through
 * Singleton<UserDataManager>.Instance.troopDataManager, so they act on this instance only when it
 * is that shared one. Summary queries such as total hp, battle effect, forage and ranker add up
 * over whichever seats are in the map.
 */
using System;
using System.Collections.Generic;
using System.IO;

public class TroopBattleManager {

    /// <summary>
    /// Wraps a config HeroPro in a new HeroData under the given id, copying the pro id and reading
    /// skill and ranker ids through heroPro, so heroPro must be non-null because its members are
    /// read directly.
    /// </summary>
    private HeroData CreateHeroDataByHeroPro(int heroId, HeroPro heroPro) {
        HeroData tdData = new HeroData();
        tdData.tHeroId = heroId;
        tdData.heroPro = heroPro;
        tdData.tHeroProId = heroPro.tId;
        tdData.tSkillId = tdData.heroPro.mSkillPro.tId;
        tdData.tRankerId = tdData.heroPro.mRankerPro.tId;
        tdData.mRankerPro = tdData.heroPro.mRankerPro;

        return tdData;
    }

    // 斗武队伍
    public Dictionary<int, TroopSeatData> mFairArenaTroopDic = new Dictionary<int, TroopSeatData>();
    /// <summary>
    /// Enemy counterpart of mFairArenaTroopDic; both are keyed by seat id and rebuilt from scratch
    /// by InitFairArenaBattleTroop.
    /// </summary>
    public Dictionary<int, TroopSeatData> mEnemyFairArenaTroopDic = new Dictionary<int, TroopSeatData>();
    /// <summary>
    /// Builds the player map before the enemy map; each call starts its own hero-id counter at 0,
    /// so the two maps reuse the same local ids.
    /// </summary>
    public void InitFairArenaBattleTroop() {
        InitFairArenaBattleTroop(true);
        InitFairArenaBattleTroop(false);
    }

    /// <summary>
    /// Uses the player's map and seat list by default and switches both to the enemy ones when
    /// isSelf is false.
    /// </summary>
    private void InitFairArenaBattleTroop(bool isSelf) {
        Dictionary<int, TroopSeatData> dataList = mFairArenaTroopDic;
        List<FairArenaTroopSeat> troopSeat = Singleton<UserDataManager>.Instance.mFairArenaDataManager.mFairArenaTroopSeatList;

        if (!isSelf) {
            dataList = mEnemyFairArenaTroopDic;
            troopSeat = Singleton<UserDataManager>.Instance.mFairArenaDataManager.mEnemyFairArenaTroopSeatList;
        }

        // Clearing first keeps seats that are missing from the new list from carrying over from an
        // earlier build.
        dataList.Clear();

        // Colour and star level come from one shared config record, so every fair-arena hero on
        // both sides uses the same settings.
        HeroColorTypeEnum heroColor = Singleton<UserDataManager>.Instance.mFairArenaDataManager.mFairArenaProData.tHeroColor;
        int heroLevel = Singleton<UserDataManager>.Instance.mFairArenaDataManager.mFairArenaProData.tHeroLv;
        int starLevel = Singleton<UserDataManager>.Instance.mFairArenaDataManager.mFairArenaProData.tStarLv;

        // Local hero ids are handed out in order: each seat's hero takes the next number, and each
        // skill that carries a hero name takes one more. Example: seat A's hero gets 1, a skill of
        // A with a hero gets 2, then seat B's hero gets 3.
        int totalHeroId = 0;
        foreach (FairArenaTroopSeat fairArenaTroopSeat in troopSeat) {
            totalHeroId++;
            TroopSeatData tdData = new TroopSeatData();
            tdData.tSeatId = fairArenaTroopSeat.tSeatId;
            tdData.tHeroId = totalHeroId;;

            //创建武将实体信息
            tdData.mHeroData = CreateHeroDataByHeroPro(totalHeroId, fairArenaTroopSeat.mHeroNamePro.mHeroProList.Find(o => o.tColorType == heroColor));

            // Star data is attached only when the configured star level exists in the download
            // table; otherwise mOfficerStarPro keeps its default.
            if (Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList.ContainsKey(starLevel)) {
                tdData.mHeroData.mOfficerStarPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mOfficerStarProList[starLevel];
            }

            // The fair skill at position i fills the skill entry keyed i+1, and that entry is
            // linked back to the owning hero.
            for (int i = 0; i < fairArenaTroopSeat.mFairSkillList.Count; i++) {
                int skillLvKey = i + 1;
                tdData.mHeroData.mHeroSkillDataManager.mHeroSkillDataList[skillLvKey].mSkillPro = fairArenaTroopSeat.mFairSkillList[i].mSkillPro;
                tdData.mHeroData.mHeroSkillDataManager.mHeroSkillDataList[skillLvKey].mHeroData = tdData.mHeroData;
                // A skill with its own hero name gets an offered hero built from the first HeroPro
                // of that name, under the next free local id.
                if (fairArenaTroopSeat.mFairSkillList[i].mHeroNamePro != null) {
                    tdData.mHeroData.mHeroSkillDataManager.mHeroSkillDataList[skillLvKey].mOfferHeroData = CreateHeroDataByHeroPro(++totalHeroId, 
                        fairArenaTroopSeat.mFairSkillList[i].mHeroNamePro.mHeroProList[0]);
                }
            }

            // Assigned by indexer rather than Add, so a repeated seat id in the list keeps the
            // seat built last.
            dataList[tdData.tSeatId] = tdData;
        }
    }

    // 活动试炼巷战队
    public bool IsHeroFull() {
        // Counts player seats that hold hero data; the result is true only when exactly five are
        // filled.
        int num = 0;
        foreach (TroopSeatData item in mTroopSeatDataList.Values) {
            if (item.mHeroData != null) {
                num++;
            }
        }

        return num == 5;
    }

    // 敌人头像
    public HeroPro mEnemyImg;
    /// <summary>
    /// Reads one Int32 hero pro id from the stream and resolves it to the HeroPro shown as the
    /// enemy portrait.
    /// </summary>
    public void InitBattleEnemyInfo(BinaryReader br) {
        int tEnemyImgId = br.ReadInt32();
        mEnemyImg = Singleton<UserDataManager>.Instance.downLoadDataManager.GetHeroPro(tEnemyImgId);
    }

    public ArenaShowData mWaitShowArenaShowData;
    public int tWaitShowSeatId;

    /// <summary>
    /// Adds up Hp over occupied seats of the chosen side; seats with null hero data add nothing, so
    /// an empty map gives 0.
    /// </summary>
    public int GetTroopTotalHp(bool isSelf) {
        int num = 0;
        Dictionary<int, TroopSeatData> dictionary = new Dictionary<int, TroopSeatData>();
        dictionary = ((!isSelf) ? mEnemyTroopSeatDataList : mTroopSeatDataList);
        foreach (TroopSeatData value in dictionary.Values) {
            if (value.mHeroData != null) {
                num += value.mHeroData.Hp;
            }
        }

        return num;
    }

    /// <summary>
    /// Counts occupied player seats whose hero's country is not countryId; empty seats are skipped
    /// rather than counted.
    /// </summary>
    public int GetNotThisCountryNum(CountryTypeEnum countryId) {
        int num = 0;
        foreach (TroopSeatData value in mTroopSeatDataList.Values) {
            if (value.mHeroData == null) {
                continue;
            }

            if (value.mHeroData.heroPro.mCountryPro.tId != countryId) {
                num++;
            }
        }

        return num;
    }

    // 主角队伍
    public TroopUser selfTroop;
    /// <summary>
    /// Player troop keyed by seat id; a seat may exist with tHeroId 0 and null mHeroData, and most
    /// queries here skip such seats.
    /// </summary>
    public Dictionary<int, TroopSeatData> mTroopSeatDataList = new Dictionary<int, TroopSeatData>();

    // 敌人队伍
    public TroopUser enemyTroop;
    /// <summary>
    /// Enemy troop keyed by seat id, filled either from the stream by TroopSeatInit or from config
    /// by the InitEnemyTroopBy methods.
    /// </summary>
    public Dictionary<int, TroopSeatData> mEnemyTroopSeatDataList = new Dictionary<int, TroopSeatData>();

    /// <summary>
    /// Builds the enemy from the devil's elite config and then, only when isFighting, overwrites hp
    /// from the saved list, where entry k maps to seat k+1; entries whose seat has no hero are
    /// skipped.
    /// </summary>
    public void InitEnemyTroopByDevilData(ActivityDevilShowData showData, bool isFighting) {
        InitEnemyTroopByElitePro(showData.mActivityDevilPro.mElitePro);

        int indexNum = 0;
        foreach (int tHeroHp in showData.mActivityDevilData.mHeroHp) {
            if (mEnemyTroopSeatDataList.ContainsKey(indexNum + 1) && isFighting) {
                mEnemyTroopSeatDataList[indexNum + 1].mHeroData.tHp = tHeroHp;
            }
            indexNum++;
        }
    }

    /// <summary>
    /// Adds up each occupied seat's battle effect from its total addition data for the chosen side
    /// and logs the sum; the player side is the default.
    /// </summary>
    public int GetSumBattleEffect(bool isSelf = true) {
        Dictionary<int, TroopSeatData> troopSeatDataList = null;
        if (isSelf) {
            troopSeatDataList = mTroopSeatDataList;
        }
        else {
            troopSeatDataList = mEnemyTroopSeatDataList;
        }

        int allEffect = 0;

        foreach (TroopSeatData seatData in troopSeatDataList.Values) {
            if (seatData.mHeroData == null) {
                continue;
            }

            int tempEffect = seatData.mHeroData.totalAdditionData.GetBattleEffect();
            allEffect += tempEffect;
        }
        Debuger.Log("allEffect = " + allEffect);
        return allEffect;
    }

    /// <summary>
    /// Rebuilds the enemy map from an elite config: entry i of mSeatHeroList is the gate hero id
    /// for seat i+1, and 0 leaves that seat out of the map. Example: {0, 1201, 0, 1305} yields
    /// seats 2 and 4 only. Each seat gets an empty equipment map and a clone of the config hero
    /// data.
    /// </summary>
    public void InitEnemyTroopByElitePro(ElitePro elitePro) {
        //初始化敌人信息
        Dictionary<int, TroopSeatData> tdMap = Singleton<UserDataManager>.Instance.troopDataManager.mEnemyTroopSeatDataList;
        // Cleared before the loop because Dictionary.Add throws on a seat id that is already
        // present.
        tdMap.Clear();

        for (int i = 0; i < elitePro.mSeatHeroList.Length; i++) {
            int tempHeroNum = elitePro.mSeatHeroList[i];
            if (tempHeroNum != 0) {
                HeroData heroData = new HeroData();
                heroData = Singleton<UserDataManager>.Instance.downLoadDataManager.gateHeroProData[tempHeroNum].Clone() as HeroData;
                TroopSeatData troopSeatData = new TroopSeatData();
                troopSeatData.tSeatId = i + 1;
                troopSeatData.tHeroId = tempHeroNum;
                troopSeatData.mTroopEquipData = new Dictionary<EquipType, TroopEquipData>();
                troopSeatData.mHeroData = heroData;
                tdMap.Add(i + 1, troopSeatData);
            }
        }
    }

    /// <summary>
    /// Same seat layout as the elite version, but while the gate cooldown has not passed, saved
    /// per-seat hp from the player's gate data replaces the config hp.
    /// </summary>
    public void InitEnemyTroopByGatePro(GatePro gatePro) {
        //初始化敌人信息
        Dictionary<int, TroopSeatData> tdMap = Singleton<UserDataManager>.Instance.troopDataManager.mEnemyTroopSeatDataList;
        tdMap.Clear();

        int enemyIndex = 0; //敌人索引
        GateData tGateData = Singleton<UserDataManager>.Instance.mGateDataManager.mGateData;

        for (int i = 0; i < gatePro.mSeatHeroList.Length; i++) {
            int tempHeroNum = gatePro.mSeatHeroList[i];
            if (tempHeroNum != 0) {
                HeroData heroData = new HeroData();
                // The cooldown counts as active unless tCd is strictly earlier than the synced
                // epoch time; when the two are equal, saved hp still applies.
                bool isHasCD = true;
                if (tGateData.tCd < TimeManager.GetEpochSyn()) {
                    isHasCD = false;
                }

                heroData = Singleton<UserDataManager>.Instance.downLoadDataManager.gateHeroProData[tempHeroNum].Clone() as HeroData;
                if (isHasCD) {
                    // mGateHeroHp is indexed by the same array position i as the seat list, not by
                    // seat id.
                    heroData.tHp = tGateData.mGateHeroHp[i];
                }

                TroopSeatData troopSeatData = new TroopSeatData();
                troopSeatData.tSeatId = i + 1;
                troopSeatData.tHeroId = tempHeroNum;
                troopSeatData.mTroopEquipData = new Dictionary<EquipType, TroopEquipData>();
                troopSeatData.mHeroData = heroData;
                tdMap.Add(i + 1, troopSeatData);
                enemyIndex ++;
            }
        }
    }

    /// <summary>
    /// Builds the enemy from the currently selected league boss; when isFighting, each seat's hp
    /// comes from the selection's mHp at the same array position, otherwise the cloned config hp
    /// stays.
    /// </summary>
    public void InitEnemyTroopByLeagueBoss(bool isFighting) {
        //初始化敌人信息
        Dictionary<int, TroopSeatData> tdMap = Singleton<UserDataManager>.Instance.troopDataManager.mEnemyTroopSeatDataList;
        tdMap.Clear();

        int enemyIndex = 0; //敌人索引
        LeagueSelectBossData tLeagueSelectBossData = Singleton<UserDataManager>.Instance.mLeagueDataManager.mLeagueSelectBossData;

        for (int i = 0; i < tLeagueSelectBossData.mLeagueBossPro.mSeatHeroList.Length; i++) {
            int tempHeroNum = tLeagueSelectBossData.mLeagueBossPro.mSeatHeroList[i];
            if (tempHeroNum != 0) {
                HeroData heroData = new HeroData();

                heroData = Singleton<UserDataManager>.Instance.downLoadDataManager.gateHeroProData[tempHeroNum].Clone() as HeroData;
                heroData.tHp = isFighting ? tLeagueSelectBossData.mHp[i] : heroData.tHp;

                TroopSeatData troopSeatData = new TroopSeatData();
                troopSeatData.tSeatId = i + 1;
                troopSeatData.tHeroId = tempHeroNum;
                troopSeatData.mTroopEquipData = new Dictionary<EquipType, TroopEquipData>();
                troopSeatData.mHeroData = heroData;
                tdMap.Add(i + 1, troopSeatData);
                enemyIndex++;
            }
        }
    }

    /// <summary>
    /// Same seat mapping from a given league boss config, with the config hp kept unchanged.
    /// </summary>
    public void InitEnemyTroopByLeagueBossPro(LeagueBossPro leagueBossPro) {
        //初始化敌人信息
        Dictionary<int, TroopSeatData> tdMap = Singleton<UserDataManager>.Instance.troopDataManager.mEnemyTroopSeatDataList;
        tdMap.Clear();

        int enemyIndex = 0; //敌人索引
        for (int i = 0; i < leagueBossPro.mSeatHeroList.Length; i++) {
            int tempHeroNum = leagueBossPro.mSeatHeroList[i];
            if (tempHeroNum != 0) {
                HeroData heroData = new HeroData();

                heroData = Singleton<UserDataManager>.Instance.downLoadDataManager.gateHeroProData[tempHeroNum].Clone() as HeroData;
                TroopSeatData troopSeatData = new TroopSeatData();
                troopSeatData.tSeatId = i + 1;
                troopSeatData.tHeroId = tempHeroNum;
                troopSeatData.mTroopEquipData = new Dictionary<EquipType, TroopEquipData>();
                troopSeatData.mHeroData = heroData;
                tdMap.Add(i + 1, troopSeatData);
                enemyIndex++;
            }
        }
    }

    /// <summary>
    /// Builds the enemy from the boss config carried by teamBossHp; when isFighting, the hp at
    /// array position i of teamBossHp.mHp overrides seat i+1.
    /// </summary>
    public void InitEnemyTroopByTeamBossHp(TeamBossHp teamBossHp, bool isFighting) {
        //初始化敌人信息
        Dictionary<int, TroopSeatData> tdMap = Singleton<UserDataManager>.Instance.troopDataManager.mEnemyTroopSeatDataList;
        tdMap.Clear();

        LeagueBossPro tLeagueSelectBossData = teamBossHp.mLeagueBossPro;
        for (int i = 0; i < tLeagueSelectBossData.mSeatHeroList.Length; i++) {
            int tempHeroNum = tLeagueSelectBossData.mSeatHeroList[i];
            if (tempHeroNum != 0) {
                HeroData heroData = new HeroData();

                heroData = Singleton<UserDataManager>.Instance.downLoadDataManager.gateHeroProData[tempHeroNum].Clone() as HeroData;
                if (isFighting) {
                    heroData.tHp = teamBossHp.mHp[i];
                }

                TroopSeatData troopSeatData = new TroopSeatData();
                troopSeatData.tSeatId = i + 1;
                troopSeatData.tHeroId = tempHeroNum;
                troopSeatData.mTroopEquipData = new Dictionary<EquipType, TroopEquipData>();
                troopSeatData.mHeroData = heroData;
                tdMap.Add(i + 1, troopSeatData);
            }

        }
    }

    /// <summary>
    /// Searches the player seats for the hero id one by one; passing 0 matches any seat whose
    /// tHeroId is 0.
    /// </summary>
    public bool IsHeroInTroop(int heroId) {
        foreach (TroopSeatData item in mTroopSeatDataList.Values) {
            if (item.tHeroId == heroId) {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Adds up the forage needed by occupied player seats; a seat counts as occupied by its
    /// tHeroId, so mHeroData must be set whenever tHeroId is nonzero.
    /// </summary>
    public int RequireTotalForage {
        get {
            int num = 0;
            foreach (TroopSeatData value in mTroopSeatDataList.Values) {
                if (value.tHeroId != 0) {
                    num += value.mHeroData.RequireForage;
                }
            }

            return num;
        }
    }

    /// <summary>
    /// Same adding rule as RequireTotalForage, applied to each hero's ranker requirement.
    /// </summary>
    public int RequireTotalRanker {
        get {
            int num = 0;
            foreach (TroopSeatData value in mTroopSeatDataList.Values) {
                if (value.tHeroId != 0) {
                    num += value.mHeroData.RequireRanker;
                }
            }

            return num;
        }
    }
 
    /// <summary>
    /// True when any equipment slot of any player seat holds equipment with this id; empty slots
    /// are skipped.
    /// </summary>
    public bool IsEquipInTroop(int equipId) {
        foreach (TroopSeatData value in mTroopSeatDataList.Values) {
            foreach (TroopEquipData value2 in value.mTroopEquipData.Values) {
                if (value2.mEquipData == null) {
                    continue;
                }

                if (value2.mEquipData.tEquipId == equipId) {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Equips equipId into one slot of a player seat, or empties the slot when equipId is 0. Checks
    /// run in order: the seat exists, the slot exists, then bag space for removal, or bag
    /// ownership, type match and no repeat for equipping. The slot changes only after every check
    /// passes; each failure returns its own Errcode and changes nothing.
    /// </summary>
    public Errcode ChangeEquip(int seatId, EquipType equipType, int equipId) {
        // Works on the shared troop manager's player map, not necessarily on this instance's map.
        TroopBattleManager troopDataManager = Singleton<UserDataManager>.Instance.troopDataManager;
        if (!troopDataManager.mTroopSeatDataList.ContainsKey(seatId)) {
            return Errcode.ERR_TROOP_SEAT_ID_ERR;
        }

        TroopSeatData troopSeatData = troopDataManager.mTroopSeatDataList[seatId];
        // A seat whose equipment map lacks this type, such as one built with an empty map, rejects
        // the change.
        if (!troopSeatData.mTroopEquipData.ContainsKey(equipType)) {
            return Errcode.ERR_TROOP_EQUIP_TYPE_ERR;
        }

        TroopEquipData troopEquipData2 = troopSeatData.mTroopEquipData[equipType];
        if (equipId == 0) {
            // 卸下装备时背包必须有空位
            KitBagDataManager kitBagDataManager2 = Singleton<UserDataManager>.Instance.mKitBagDataManager;
            // A bag count equal to the maximum already counts as full.
            if (kitBagDataManager2.GetNowKitBagNum() >= kitBagDataManager2.GetMaxKitBagNum()) {
                return Errcode.ERR_KIT_BAG_FULL;
            }

            troopEquipData2.mEquipData = null;
            troopEquipData2.mIsHaveEquip = false;
        }
        else {
            if (!Singleton<UserDataManager>.Instance.mKitBagDataManager.mEquipDataList.ContainsKey(equipId))
            {
                return Errcode.ERR_KIT_BAG_EQUIP_NOT_FOUND;
            }

            EquipData tdData = Singleton<UserDataManager>.Instance.mKitBagDataManager.mEquipDataList[equipId];
   
            // The bag item's configured type must equal the slot type; for example, a weapon
            // cannot go into the hp slot.
            if (tdData.mEquipPro.tType != equipType) {
                return Errcode.ERR_TROOP_EQUIP_TYPE_MATCH;
            }

            // Equipping the item that is already in this slot is rejected rather than treated as a
            // success.
            if (troopEquipData2.mEquipData != null && troopEquipData2.mEquipData.tEquipId == equipId) {
                return Errcode.ERR_TROOP_EQUIP_REPEAT_IN;
            }

            troopEquipData2.mEquipData = tdData;
            troopEquipData2.mIsHaveEquip = true;
        }

        return Errcode.PROC_CLIENT_SUCCESS;
    }

    /// <summary>
    /// Sets the hero of one player seat, or clears it when heroId is 0; tHeroId is written last,
    /// only after all checks pass.
    /// </summary>
    public Errcode HeroChange(int seatId, int heroId) {
        if (!mTroopSeatDataList.ContainsKey(seatId)) {
            return Errcode.ERR_TROOP_SEAT_ID_ERR;
        }

        TroopSeatData troopSeatData = mTroopSeatDataList[seatId];
        if (heroId == 0) {
            // Clearing is allowed only while some other seat still has a hero, so this call never
            // empties the troop. Example: with heroes only in seats 2 and 5, clearing seat 2
            // succeeds, and then clearing seat 5 fails.
            bool flag = false;
            foreach (TroopSeatData value in mTroopSeatDataList.Values) {
                if (value.tHeroId != 0 && value.tSeatId != seatId) {
                    flag = true;

                    break;
                }
            }

            if (!flag) {
                return Errcode.ERR_TROOP_HERO_EMERTY;
            }

            troopSeatData.mHeroData = null;
        }
        else {
            if (!Singleton<UserDataManager>.Instance.heroDataManager.heroDataList.ContainsKey(heroId)) {
                return Errcode.ERR_HERO_ID_NOT_EXIST;
            }

            HeroData heroData = Singleton<UserDataManager>.Instance.heroDataManager.heroDataList[heroId];
            // Rejects the hero if it already sits in any seat, this one included, or if another
            // seat holds a different hero with the same hero name id.
            foreach (TroopSeatData value2 in mTroopSeatDataList.Values) {
                if (value2.tHeroId == 0) {
                    continue;
                }

                if (value2.tHeroId == heroId) {
                    return Errcode.ERR_TROOP_HERO_NAME_REPEAT;
                }

                HeroData heroData2 = Singleton<UserDataManager>.Instance.heroDataManager.heroDataList[value2.tHeroId];
                if (heroData2.heroPro.tHeroNameProId == heroData.heroPro.tHeroNameProId && value2.tSeatId != seatId) {
                    return Errcode.ERR_TROOP_HERO_NAME_REPEAT;
                }
            }

            troopSeatData.mHeroData = Singleton<UserDataManager>.Instance.heroDataManager.heroDataList[heroId];
        }

        troopSeatData.tHeroId = heroId;
        return Errcode.PROC_CLIENT_SUCCESS;
    }

    /// <summary>
    /// Moves the hero in srcSeatId to desSeatId, or swaps the two seats' data when desSeatId is
    /// already a key in the map; each failure is logged and returns ERR_UNKNOW.
    /// </summary>
    public Errcode ChangeSeat(int srcSeatId, int desSeatId) {
        if (!mTroopSeatDataList.ContainsKey(srcSeatId)) {
            Debuger.LogError("ChangeSeat srcSeatId not found srcSeatId = " + srcSeatId);
            return Errcode.ERR_UNKNOW;
        }

        TroopSeatData troopSeatData = mTroopSeatDataList[srcSeatId];
        if (troopSeatData.tHeroId == 0) {
            Debuger.LogError("ChangeSeat srcSeatId has not hero, srcSeatId = " + srcSeatId);
            return Errcode.ERR_UNKNOW;
        }

        // Valid destination seats are 1 through 9; 0, negative numbers and 10 or more are
        // rejected.
        if (desSeatId <= 0 || desSeatId > 9) {
            Debuger.LogError("ChangeSeat desSeatId err, desSeatId = " + desSeatId);
            return Errcode.ERR_UNKNOW;
        }

        // When the destination key is absent, the same object is re-keyed: its tSeatId changes and
        // the source key is removed, so srcSeatId is no longer in the map.
        if (!mTroopSeatDataList.ContainsKey(desSeatId)) {
            TroopSeatData troopSeatData2 = troopSeatData;
            troopSeatData2.tSeatId = desSeatId;
            mTroopSeatDataList.Remove(srcSeatId);
            mTroopSeatDataList[troopSeatData2.tSeatId] = troopSeatData2;

            return Errcode.PROC_CLIENT_SUCCESS;
        }

        // Both objects swap tSeatId first, and both keys are removed before reinsertion, so each
        // entry's key matches its tSeatId. Example: seat 1 with hero A and seat 4 with hero B end
        // as key 4 holding A and key 1 holding B, even if seat 4 had no hero.
        TroopSeatData troopSeatData3 = mTroopSeatDataList[desSeatId];
        troopSeatData3.tSeatId = srcSeatId;
        troopSeatData.tSeatId = desSeatId;
        mTroopSeatDataList.Remove(srcSeatId);
        mTroopSeatDataList.Remove(desSeatId);
        mTroopSeatDataList[troopSeatData3.tSeatId] = troopSeatData3;
        mTroopSeatDataList[troopSeatData.tSeatId] = troopSeatData;

        return Errcode.PROC_CLIENT_SUCCESS;
    }

    /// <summary>
    /// Reads a troop from the stream: an Int32 count, then seven Int32 values per seat in this
    /// order: seat id, hero id, the weapon, defend, hp and ranker equipment ids, and the ranker
    /// count. selfOrEnemy chooses both the seat map and the hero list used to resolve hero ids, and
    /// is passed on to the equipment setup.
    /// </summary>
    public void TroopSeatInit(BinaryReader br, bool selfOrEnemy, bool isNeedClear = false) {
        Dictionary<int, TroopSeatData> dictionary;
        Dictionary<int, HeroData> dictionary2;
        if (selfOrEnemy) {
            dictionary = mTroopSeatDataList;
            dictionary2 = Singleton<UserDataManager>.Instance.heroDataManager.heroDataList;
        } else {
            dictionary = mEnemyTroopSeatDataList;
            dictionary2 = Singleton<UserDataManager>.Instance.heroDataManager.mEmeryHeroDataList;
        }

        // Without isNeedClear, seats absent from the stream keep their old data, and listed seats
        // that already exist are updated in place on the same object.
        if (isNeedClear) {
            dictionary.Clear();
        }

        int num = br.ReadInt32();
        for (int i = 0; i < num; i++) {
            TroopSeatData troopSeatData;
            int num2 = br.ReadInt32();
            if (dictionary.ContainsKey(num2)) {
                troopSeatData = dictionary[num2];
            } else {
                troopSeatData = new TroopSeatData();
                troopSeatData.tSeatId = num2;
            }

            troopSeatData.tHeroId = br.ReadInt32();   //编码后的武将ID
            troopSeatData.mHeroData = null;
            // mHeroData is assigned only when the hero id is found in the matching hero list; a
            // missing id leaves it empty and is logged.
            if (troopSeatData.tHeroId != 0) {
                if (dictionary2.ContainsKey(troopSeatData.tHeroId)) {
                    troopSeatData.mHeroData = dictionary2[troopSeatData.tHeroId];
                } else {
                    Debuger.LogError("TroopSeatInit heroData not fond, heroId = " + troopSeatData.tHeroId);
                }
            }

            // The four equipment ids must be read in exactly this order to stay in step with the
            // stream layout.
            troopSeatData.AddTroopEquipData(EquipType.EQUIP_TYPE_WEAPON, br.ReadInt32(), selfOrEnemy);
            troopSeatData.AddTroopEquipData(EquipType.EQUIP_TYPE_DEFEND, br.ReadInt32(), selfOrEnemy);
            troopSeatData.AddTroopEquipData(EquipType.EQUIP_TYPE_HP, br.ReadInt32(), selfOrEnemy);
            troopSeatData.AddTroopEquipData(EquipType.EQUIP_TYPE_RANKER, br.ReadInt32(), selfOrEnemy);
            troopSeatData.tRankerNum = br.ReadInt32();
            // The indexer adds new seats and overwrites the entry for reused ones.
            dictionary[troopSeatData.tSeatId] = troopSeatData;
        }
    }

    /// <summary>
    /// Returns the first seat on the chosen side whose tHeroId matches, or null; if the id repeats,
    /// dictionary enumeration order decides which seat comes first.
    /// </summary>
    public TroopSeatData GetTroopSeatDataByHeroId(int heroId, bool isSelf) {
        Dictionary<int, TroopSeatData> dictionary;
        if (isSelf) {
            dictionary = mTroopSeatDataList;
        } else {
            dictionary = mEnemyTroopSeatDataList;
        }

        foreach (TroopSeatData value in dictionary.Values) {
            if (value.tHeroId == heroId) {
                return value;
            }
        }

        return null;
    }

    /// <summary>
    /// Replaces both TroopUser objects and leaves the seat maps as they are.
    /// </summary>
    public void ResetTroopDataManager() {
        selfTroop = new TroopUser();
        enemyTroop = new TroopUser();
    }

    /// <summary>
    /// Returns false as soon as an occupied player seat has fewer rankers than its hero's Leader
    /// value; an empty troop counts as full.
    /// </summary>
    public bool IsTroopRankerFull() {
        foreach (TroopSeatData value in mTroopSeatDataList.Values) {
            if (value.tHeroId != 0 && value.tRankerNum < value.mHeroData.Leader) {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Collects the runes of every player seat, empty seats included, in the map's enumeration
    /// order.
    /// </summary>
    public List<RunesTroopData> GetSeatRunesList() {
        List<RunesTroopData> list = new List<RunesTroopData>();
        foreach (KeyValuePair<int, TroopSeatData> mTroopSeatData in mTroopSeatDataList) {
            list.AddRange(mTroopSeatData.Value.mRunesTroopDataList);
        }

        return list;
    }

    /// <summary>
    /// Troop for a custom gate, keyed by seat id and rebuilt by SetCustomTroopSeatData.
    /// </summary>
    public Dictionary<int, TroopSeatData> mCustomGateTroopSeatDataList = new Dictionary<int, TroopSeatData>();

    /// <summary>
    /// Builds the custom-gate troop from config, then places the player's own heroes onto the
    /// config's self seats; an id of 0 means this is not a custom battle, so it only logs and
    /// returns.
    /// </summary>
    public void SetCustomTroopSeatData(int customGateProId) {
        if (customGateProId == 0) {
            Debuger.Log("不是定制战斗！");
            return;
        }

        CustomGatePro tempCustom = Singleton<UserDataManager>.Instance.downLoadDataManager.mCustomGateProList[customGateProId];
        Dictionary<int, TroopSeatData> tdMap = Singleton<UserDataManager>.Instance.troopDataManager.mCustomGateTroopSeatDataList;
        tdMap.Clear();
        for (int i = 0; i < tempCustom.mSeatHeroList.Length; i++) {
            int tempHeroNum = tempCustom.mSeatHeroList[i];
            if (tempHeroNum != 0) {
                // A seat hero missing from gateHeroProData is logged and stops the build, so later
                // seats stay empty while earlier seats remain.
                if (Singleton<UserDataManager>.Instance.downLoadDataManager.gateHeroProData.ContainsKey(tempHeroNum)) {
                    HeroData heroData = Singleton<UserDataManager>.Instance.downLoadDataManager.gateHeroProData[tempHeroNum].Clone() as HeroData;
                    // Heroes of this troop are flagged as the player's side even though they come
                    // from config.
                    heroData.mIsSelf = true;
                    TroopSeatData troopSeatData = new TroopSeatData();
                    troopSeatData.tSeatId = i + 1;
                    troopSeatData.tHeroId = tempHeroNum;
                    troopSeatData.mTroopEquipData = new Dictionary<EquipType, TroopEquipData>();
                    troopSeatData.mHeroData = heroData;
                    tdMap.Add(i + 1, troopSeatData);
                } else {
                    Debuger.LogError("GateHeroProData 不存在武将 id：" + tempHeroNum);
                    break;
                }
            }
        }
        
        // Player heroes are taken from occupied player seats in dictionary enumeration order, and
        // that order decides which player hero lands on which self seat.
        List<HeroData> tempHeroDataList = new List<HeroData>();
        foreach (TroopSeatData troopSeatDataItem in mTroopSeatDataList.Values) {
            if (troopSeatDataItem.mHeroData != null && troopSeatDataItem.tHeroId != 0) {
                tempHeroDataList.Add(troopSeatDataItem.mHeroData);
            }
        }

        int selfHeroIndex = 0;

        // Each nonzero entry of mSelfSeatList takes the next player hero, whose pro, ranker id,
        // ranker pro and ranker data replace the config ones while the config's other stats stay.
        // Example: self seats {3, 5} with two player heroes put the first on seat 3 and the second
        // on seat 5; with one player hero, seat 5 keeps its config hero and the method returns.
        foreach (int tempSeat in tempCustom.mSelfSeatList) {
            if (tempSeat != 0) {
                if (tdMap.ContainsKey(tempSeat)) {
                    if (selfHeroIndex >= tempHeroDataList.Count) {
                        return;
                    }

                    tdMap[tempSeat].mHeroData.tHeroProId = tempHeroDataList[selfHeroIndex].tHeroProId;
                    tdMap[tempSeat].mHeroData.heroPro = tempHeroDataList[selfHeroIndex].heroPro;

                    tdMap[tempSeat].mHeroData.tRankerId = tempHeroDataList[selfHeroIndex].tRankerId;
                    tdMap[tempSeat].mHeroData.mRankerPro = tempHeroDataList[selfHeroIndex].mRankerPro;
                    tdMap[tempSeat].mHeroData.mRankerData = tempHeroDataList[selfHeroIndex].mRankerData;
                    tdMap[tempSeat].mHeroData.isShowFlag = true;
                    selfHeroIndex ++;
                } else {
                    Debuger.LogError("customGatePro Error heroSeatId has no data + tid = " + tempCustom.tId + "seatid = " + tempSeat);
                }
            }
        }
    }

    /// <summary>
    /// Returns whether the player's muscle attribute covers needMuscle; when it falls short, shows
    /// a tip that offers to buy muscle with the buy request as its callback, reports the click with
    /// the next buy count, and returns false.
    /// </summary>
    public bool IsUserCanFighting(int needMuscle) {
        int attr = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_MUSCLE);
        if (attr < needMuscle) {
            int needGoldNum = Singleton<UserDataManager>.Instance.mUserAttr.RecoverMuscleNeedGold();
            int maxNum = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_MUSCLE_BUY_NUM);
            string StrTips = LabelDescManager.GetStr("GateInManager_EnterBuyMuscle");
            // The tip format receives a colour tag, the gold cost and the maximum purchase count
            // as arguments 0 to 2.
            string str = string.Format(StrTips, "[FF0000]", needGoldNum, maxNum);
            GlobalModule.Instance.ShowTips(str, Singleton<SendPacket>.Instance.USER_MUSCLE_BUY);
            //ReportSDK
            Singleton<SendPacket>.Instance.BUY_ACTION_TRACT_CLICK(StatShopBuyTypeEnum.StatShopBuyTypeEnumMuscle, Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_MUSCLE_BUY_NUM) + 1);

            return false;
        }

        return true;
    }

    /// <summary>
    /// Asks GlobalModule whether there is enough forage for the whole troop, passing this method as
    /// the callback, and sends the ranker increase request only when the check reports enough.
    /// </summary>
    void EnsureAddRanker() {
        if (GlobalModule.Instance.IsRequestEnough(AttrType.ATTR_FORAGE, RequireTotalForage, EnsureAddRanker)) {
            Singleton<SendPacket>.Instance.RANKER_INC_HAND();
        }
    }
}
