/*
 * Holds the game's configuration tables as public collections on a Unity component, each stored
 * either as a dictionary keyed by an int id or an enum, or as an ordered list. The loaders shown
 * take a whole table as one string and split it on '\n'. They build one record from each non-empty
 * row by passing the row to that record type's string constructor. Each loader clears its target
 * first, so calling it again replaces the table instead of appending to it. Dictionary tables keep
 * the first record for a repeated id and log the rest, while list tables keep every row in source
 * order.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LitJson;

public partial class DownLoadDataManger : MonoBehaviour
{
    #region MagicEquipPro

    /// <summary>
    /// Keyed by each record's tId and filled by LoadMagicEquipPro, which keeps only the first
    /// record seen for any id.
    /// </summary>
    public Dictionary<int, MagicEquipPro> mMagicEquipProList = new Dictionary<int, MagicEquipPro>();

    /// <summary>
    /// 加载MagicEquipPro
    /// </summary>
    private void LoadMagicEquipPro(string text)
    {
        // Clearing first makes each load a full replacement of the table. The same dictionary
        // instance is reused, so any code already holding a reference to mMagicEquipProList sees
        // the new contents rather than a stale copy.
        mMagicEquipProList.Clear();
        // Splitting on '\n' alone has two effects. A text ending in a newline yields a final empty
        // row, and a '\r' before each '\n' stays at the end of the row string given to the
        // constructor. For example, "a\nb\n" splits into three rows: "a", "b" and "".
        string[] rows = text.Split('\n');
        for (int i = 0; i < rows.Length; i++)
        {
            // Empty rows, including the trailing one produced by a final newline, are logged as
            // errors and skipped. A row holding only spaces is not empty by this test and still
            // reaches the constructor.
            if (string.IsNullOrEmpty(rows[i]))
            {
                Debuger.LogError(" LoadMagicEquipPro Error data was Empty! ");
                continue;
            }
            // All field parsing happens inside the record's constructor. If it throws, the loop
            // stops and the dictionary keeps only the rows added so far, because it was already
            // cleared.
            MagicEquipPro tData = new MagicEquipPro(rows[i]);
            // For duplicate ids, the first row wins. For example, rows with tId 5, 7 and 5 leave
            // two entries (5 from the first row, and 7) and log one error for the third row.
            if (!mMagicEquipProList.ContainsKey(tData.tId))
            {
                mMagicEquipProList.Add(tData.tId, tData);
            }
            else
            {
                Debuger.LogError(" Load MagicEquipPro Error id alread exists ,tid : " + tData.tId);
            }
        }
        // Logged once after the loop, whether or not any rows were skipped or rejected.
        Debuger.Log("Load MagicEquipPro over");
    }
    #endregion

    #region RuleRelicForgePro

    /// <summary>
    /// Stored as a list, so records keep insertion order and repeated ids are allowed; finding one
    /// by id means scanning the list.
    /// </summary>
    public List<RuleRelicForgePro> mRuleRelicForgeProList = new List<RuleRelicForgePro>();
    #endregion


    #region MagicEquipExpPro

    /// <summary>
    /// Unlike the dictionary tables, this list does no id check. Every parsed row is kept in source
    /// order, and duplicates all stay.
    /// </summary>
    public List<MagicEquipExpPro> mMagicEquipExpProList = new List<MagicEquipExpPro>();

    /// <summary>
    /// 加载MagicEquipExpPro
    /// </summary>
    private void LoadMagicEquipExpPro(string text)
    {
        // Cleared first for the same reason as in LoadMagicEquipPro: reloading replaces the list
        // instead of appending a second copy of every row.
        mMagicEquipExpProList.Clear();
        string[] rows = text.Split('\n');
        for (int i = 0; i < rows.Length; i++)
        {
            // The empty-row rule matches LoadMagicEquipPro: empty rows are logged and skipped, and
            // they leave no gap in the list.
            if (string.IsNullOrEmpty(rows[i]))
            {
                Debuger.LogError(" LoadMagicEquipExpPro Error data was Empty! ");
                continue;
            }
            MagicEquipExpPro tData = new MagicEquipExpPro(rows[i]);

            // Each non-empty row is appended, so a record's index equals the number of non-empty
            // rows before it. For example, rows "x", "", "y" give "x" at index 0 and "y" at index
            // 1.
            mMagicEquipExpProList.Add(tData);

        }

        // Logged once after all rows are processed, regardless of how many empty rows were
        // skipped.
        Debuger.Log("Load MagicEquipExpPro over");
    }
    #endregion
    #region MagicChipPro

    /// <summary>
    /// Keyed by int id; it starts empty because of the initializer.
    /// </summary>
    public Dictionary<int, MagicChipPro> mMagicChipProList = new Dictionary<int, MagicChipPro>();
    #endregion

    /// <summary>
    /// Most tables below are dictionaries keyed by an int id or an enum, which gives constant-time
    /// lookup. Their initializers make each start empty rather than null, so readers can check
    /// Count or ContainsKey before anything is loaded without a null check.
    /// </summary>
    public Dictionary<int, HeroPro> heroProList = new Dictionary<int, HeroPro>();
    public Dictionary<int, RankerPro> rankerProList = new Dictionary<int, RankerPro>();
    public Dictionary<int, SkillPro> skillProList = new Dictionary<int, SkillPro>();
    public Dictionary<int, CustomGatePro> mCustomGateProList = new Dictionary<int, CustomGatePro>();
    public Dictionary<int, GatePro> gateProList = new Dictionary<int, GatePro>();
    public Dictionary<int, GateChapterPro> gateChapterProList = new Dictionary<int, GateChapterPro>();
    /// <summary>
    /// Holds the same record type as gateChapterProList above, but as a list. The list keeps an
    /// order, while a dictionary's enumeration order is not guaranteed.
    /// </summary>
    public List<GateChapterPro> mGateChapterProListArr = new List<GateChapterPro>();
    public Dictionary<int, SkillEffectPro> mSkillEffectProList = new Dictionary<int, SkillEffectPro>();
    public Dictionary<int, HeroData> gateHeroProData = new Dictionary<int, HeroData>();
    public Dictionary<int, LevelInfoPro> mLevelInfoProList = new Dictionary<int, LevelInfoPro>();
    /// <summary>
    /// Enum-keyed table: lookups use BuildProIdEnum values directly, so a value with no loaded
    /// record is simply absent from the dictionary.
    /// </summary>
    public Dictionary<BuildProIdEnum, BuildPro> mBuildProList = new Dictionary<BuildProIdEnum, BuildPro>();
    public Dictionary<int, RoleSelectPro> mRoleSelectProList = new Dictionary<int, RoleSelectPro>();
    public Dictionary<int, OfficerPro> mOfficerProList = new Dictionary<int, OfficerPro>();
    public Dictionary<int, OfficerStarPro> mOfficerStarProList = new Dictionary<int, OfficerStarPro>();
    public Dictionary<int, BanneretPro> mBanneretProList = new Dictionary<int, BanneretPro>();
    public Dictionary<Errcode, ErrCodePro> mErrCodeProList = new Dictionary<Errcode, ErrCodePro>();
    public Dictionary<int, EquipPro> mEquipProList = new Dictionary<int, EquipPro>();
    public Dictionary<int, ItemPro> mItemProList = new Dictionary<int, ItemPro>();
    public Dictionary<int, GemEffectPro> mGemEffectProList = new Dictionary<int, GemEffectPro>();
    public Dictionary<int, GemPro> mGemProList = new Dictionary<int, GemPro>();
    public Dictionary<int, ShopPro> mShopProList = new Dictionary<int, ShopPro>();
    public Dictionary<int, BuildCdPricePro> mBuildCdPriceProList = new Dictionary<int, BuildCdPricePro>();
    /// <summary>
    /// Two-level table: the outer int key selects an inner dictionary of VipShopPro keyed by int. A
    /// lookup needs both keys, and an inner dictionary must exist under an outer key before records
    /// can be added to it.
    /// </summary>
    public Dictionary<int, Dictionary<int, VipShopPro>> mVipShopProList = new Dictionary<int, Dictionary<int, VipShopPro>>();
    public Dictionary<IntProEnum, IntPro> mIntProList = new Dictionary<IntProEnum, IntPro>();
    public Dictionary<int, WineLevelInfoPro> mWineLevelInfoPro = new Dictionary<int, WineLevelInfoPro>();
    public Dictionary<HeroColorTypeEnum, HeroColorPro> mHeroColorProList = new Dictionary<HeroColorTypeEnum, HeroColorPro>();
    public Dictionary<RankerSkillTypeEnum, RankerTelentProListByType> mRankerTelentProList = new Dictionary<RankerSkillTypeEnum, RankerTelentProListByType>();
    public Dictionary<RankerTypeEnum, RankerTelentTypeList> mRankerTelentTypeProList = new Dictionary<RankerTypeEnum, RankerTelentTypeList>();
    public Dictionary<RankerTypeEnum, RankerTypeByLvPro> mRankerTypeProList = new Dictionary<RankerTypeEnum, RankerTypeByLvPro>();
    public Dictionary<AttrType, UserAttrPro> mUserAttrProList = new Dictionary<AttrType, UserAttrPro>();
    public Dictionary<int, SystemMailPro> mSystemMailProList = new Dictionary<int, SystemMailPro>();
    public Dictionary<GemColorType, GemColorTypePro> mGemColorTypeProList = new Dictionary<GemColorType, GemColorTypePro>();
    public Dictionary<int, ItemBoxPro> mItemBoxProList = new Dictionary<int, ItemBoxPro>();
    public Dictionary<ColorEnum, ColorPro> mColorProList = new Dictionary<ColorEnum, ColorPro>();
    public Dictionary<int, ArenaExchangePro> mArenaExchangeProList = new Dictionary<int, ArenaExchangePro>();
    public Dictionary<int, VipLvPro> mVipLvProList = new Dictionary<int, VipLvPro>();
    public Dictionary<StrProEnum, StrPro> mStrProList = new Dictionary<StrProEnum, StrPro>();
    public Dictionary<int, PaymentPro> mPaymentProList = new Dictionary<int, PaymentPro>();
    public Dictionary<int, SignInPro> mSignInProList = new Dictionary<int, SignInPro>();
    public Dictionary<int, RuleOneToOnePro> mRuleOneToOneProList = new Dictionary<int, RuleOneToOnePro>();
    /// <summary>
    /// A separate list of the same record type as mRuleOneToOneProList. Records in it stay in
    /// insertion order and may also appear in the dictionary.
    /// </summary>
    public List<RuleOneToOnePro> mNeedCreateRuleOneToOneProList = new List<RuleOneToOnePro>();
    public Dictionary<int, RuleRewardPro> mRuleRewardProList = new Dictionary<int, RuleRewardPro>();
    /// <summary>
    /// A separate list of the same record type as mRuleRewardProList, kept alongside the dictionary
    /// rather than replacing it.
    /// </summary>
    public List<RuleRewardPro> mNeedCreateRewardProList = new List<RuleRewardPro>();
    public Dictionary<int, RuleMuliToOnePro> mRuleMuliToOneProDic = new Dictionary<int, RuleMuliToOnePro>();
    public Dictionary<int, EliteChapterPro> mEliteChapterPro = new Dictionary<int, EliteChapterPro>();
    public Dictionary<FightingTimeTypeEnum, FightingTimePro> mFightingTimePro = new Dictionary<FightingTimeTypeEnum, FightingTimePro>();
    public Dictionary<CommonColorTypeEnum, CommonColorTypePro> mCommonColorTypeList = new Dictionary<CommonColorTypeEnum, CommonColorTypePro>();
    public Dictionary<NoticeMsgTypeEnum, NoticeMsgTypePro> mNoticeMsgTypeProList = new Dictionary<NoticeMsgTypeEnum, NoticeMsgTypePro>();
    public Dictionary<int, NumPro> mNumProList = new Dictionary<int, NumPro>();
    public Dictionary<int, ActivityPro> mActivityProList = new Dictionary<int, ActivityPro>();
    public Dictionary<int, HeroSpeakPro> mHeroSpeakProList = new Dictionary<int, HeroSpeakPro>();
    public List<QuickBuyPro> mQuickBuyProList = new List<QuickBuyPro>();
    public Dictionary<int, FloorPro> mFloorProList = new Dictionary<int, FloorPro>();
    public Dictionary<CountryTypeEnum, CountryPro> mCountryProList = new Dictionary<CountryTypeEnum, CountryPro>();
    public Dictionary<int, RunesPro> mRunesProDic = new Dictionary<int, RunesPro>();
    /// <summary>
    /// Paired with mRunesProDic: the dictionary gives lookup by id, and the list keeps order for
    /// iteration.
    /// </summary>
    public List<RunesPro> mRunesProList = new List<RunesPro>();
    public Dictionary<int, VipSignPro> mVipSignProDic = new Dictionary<int, VipSignPro>();
    public Dictionary<int, DailyGoodsDiscountPro> mDailyGoodsDiscountProDic = new Dictionary<int, DailyGoodsDiscountPro>();
    public Dictionary<int, CostOfferPro> mCostOfferProDic = new Dictionary<int, CostOfferPro>();
    public Dictionary<int, GoodsExchangePro> mGoodsExchangeProDic = new Dictionary<int, GoodsExchangePro>();
    /// <summary>
    /// This int and the two below have no initializer, so each stays 0 until assigned. A reader
    /// seeing 0 cannot tell an unset value from a real zero.
    /// </summary>
    public int mMaxPaySumGold;
    public int mMaxGateId;
    public int mUserMaxLv;
    public Dictionary<int, ElitePro> mEliteProList = new Dictionary<int, ElitePro>();
    /// <summary>
    /// A single reference with no initializer, so it is null until assigned; readers must check for
    /// null before using it.
    /// </summary>
    public GatePro mFirstEliteOpenGate;
    public Dictionary<int, ElitePro> mAllEliteProList = new Dictionary<int, ElitePro>();
    public Dictionary<int, ActivityAdvanceElitePro> mActivityAdvanceEliteProList = new Dictionary<int, ActivityAdvanceElitePro>();
    public Dictionary<int, ActivityAdvancePro> mActivityAdvanceProList = new Dictionary<int, ActivityAdvancePro>();
    /// <summary>
    /// Nested like mVipShopProList: the outer int key maps to an inner dictionary of
    /// ActivityDevilPro keyed by int.
    /// </summary>
    public Dictionary<int, Dictionary<int, ActivityDevilPro>> mActivityDevilProList = new Dictionary<int, Dictionary<int, ActivityDevilPro>>();
    public Dictionary<int, ActivityTreasurePro> mActivityTreasureProList = new Dictionary<int, ActivityTreasurePro>();
    public Dictionary<int, ActivityTreasureSliverPro> mActivityTreasureSliverProList = new Dictionary<int, ActivityTreasureSliverPro>();
    public Dictionary<int, ActivityTreasureEventPro> mActivityTreasureEventProList = new Dictionary<int, ActivityTreasureEventPro>();
    public Dictionary<int, StudentRewardPro> mStudentRewardProList = new Dictionary<int, StudentRewardPro>();
    public Dictionary<TaskMainTypeEnum, TaskMainTypePro> mTaskMainTypeProList = new Dictionary<TaskMainTypeEnum, TaskMainTypePro>();
    public Dictionary<int, TaskMainPro> mTaskMainProList = new Dictionary<int, TaskMainPro>();
    public Dictionary<TaskDailyTypeEnum, TaskDailyTypePro> mTaskDailyTypeProList = new Dictionary<TaskDailyTypeEnum, TaskDailyTypePro>();
    public Dictionary<int, TaskDailyPro> mTaskDailyProList = new Dictionary<int, TaskDailyPro>();
    public Dictionary<int, MailPro> mMailProList = new Dictionary<int, MailPro>();
    public Dictionary<int, RoleSelectHeroPro> mRoleSelectHeroProList = new Dictionary<int, RoleSelectHeroPro>();
    public Dictionary<int, SecretShopPro> mSecretShopProList = new Dictionary<int, SecretShopPro>();
    public Dictionary<int, HeroNamePro> mHeroNameProList = new Dictionary<int, HeroNamePro>();
    public Dictionary<int, SecretShopRefreshPro> mSecretShopRefreshPro = new Dictionary<int, SecretShopRefreshPro>();
    /// <summary>
    /// A single record rather than a table; it is null until assigned.
    /// </summary>
    public PayFirstRewardPro mPayFirstRewardPro;
    public List<GuidePro> mGuideProList = new List<GuidePro>();
    public List<GuideTriggerPro> mGuideTriggerProList = new List<GuideTriggerPro>();
    /// <summary>
    /// Three dictionaries of the same GuideTriggerPro type sit beside the list above, each keyed by
    /// its own int. The same record may appear in more than one of them.
    /// </summary>
    public Dictionary<int, GuideTriggerPro> mGuideTriggerProLvList = new Dictionary<int, GuideTriggerPro>();
    public Dictionary<int, GuideTriggerPro> mGuideTriggerProGateList = new Dictionary<int, GuideTriggerPro>();
    public Dictionary<int, GuideTriggerPro> mGuideTriggerProTaskMainList = new Dictionary<int, GuideTriggerPro>();
    public Dictionary<int, ExchangeCardPro> mExchangeCardProList = new Dictionary<int, ExchangeCardPro>();
    public Dictionary<AdditionType, SkillAdditionDescPro> mSkillAdditionDescProDic = new Dictionary<AdditionType, SkillAdditionDescPro>();
    public Dictionary<int, PrestigeShopPro> mPrestigeShopProDic = new Dictionary<int, PrestigeShopPro>();
    public List<PrestigeShopPro> mPrestigeShopProList = new List<PrestigeShopPro>();
    public Dictionary<int, PayOneRewardPro> mPayOneRewardProDic = new Dictionary<int, PayOneRewardPro>();
    public Dictionary<int, PaySumRewardPro> mPaySumRewardProDic = new Dictionary<int, PaySumRewardPro>();
    public List<FightingScorePro> mFightingScoreProList = new List<FightingScorePro>();
    public List<GoldExchangeNumPro> mGoldExchangeNumProList = new List<GoldExchangeNumPro>();
    public Dictionary<int, GoldExchangePro> mGoldExchangeProDic = new Dictionary<int, GoldExchangePro>();
    public Dictionary<int, LuckyBoxPro> mLuckyBoxProDic = new Dictionary<int, LuckyBoxPro>();
    public Dictionary<FightingValuePowerEnum, FightingValuePowerPro> mFightingValuePowerDic = new Dictionary<FightingValuePowerEnum, FightingValuePowerPro>();
    /// <summary>
    /// Keyed by string with the default comparer, so lookups are ordinal and case-sensitive:
    /// "Title" and "title" are different keys.
    /// </summary>
    public Dictionary<string, SceneStrPro> mSceneLanguageProDic = new Dictionary<string, SceneStrPro>();
    public List<LoadingShowHeroPro> mLoadingShowHeroProList = new List<LoadingShowHeroPro>();
    public List<LoadingShowTipsPro> mLoadingShowTipsProList = new List<LoadingShowTipsPro>();
    public Dictionary<int, RunesBasePro> mRunesBaseProDic = new Dictionary<int, RunesBasePro>();
    public Dictionary<int, RunesSeatPro> mRunesSeatProDic = new Dictionary<int, RunesSeatPro>();
    /// <summary>
    /// Private and never initialized, so it is false unless set inside the class.
    /// </summary>
    private bool isTest;
    public GuildeProIdEnum mMaxGuideProId;
    public Dictionary<int, LeaguePositionPro> mLeaguePositionProDic = new Dictionary<int, LeaguePositionPro>();
    public Dictionary<int, LeagueLvPro> mLeagueLvProDic = new Dictionary<int, LeagueLvPro>();
    public List<LeagueBossPro> mLeagueBossProList = new List<LeagueBossPro>();
    /// <summary>
    /// Holds the same LeagueBossPro type as the list above and the dictionary below. The three
    /// collections are separate, so adding to one does not change the others.
    /// </summary>
    public List<LeagueBossPro> mLeagueBossProAllList = new List<LeagueBossPro>();
    public Dictionary<int, LeagueBossPro> mPracticeTowerBossProDic = new Dictionary<int, LeagueBossPro>();
    public Dictionary<int, BossHeroPro> mBossHeroProDic = new Dictionary<int, BossHeroPro>();
    public Dictionary<int, ChipExchangeNumPro> mChipExchangeNumProDic = new Dictionary<int, ChipExchangeNumPro>();
    public Dictionary<int, LeagueTaskPro> mLeagueTaskProDic = new Dictionary<int, LeagueTaskPro>();
    public Dictionary<DateActionProIdEnum, DateActionPro> mDateActionProDic = new Dictionary<DateActionProIdEnum, DateActionPro>();
    public List<LeagueWarLvGap> mLeagueWarLvGapList = new List<LeagueWarLvGap>();
    public Dictionary<int, TeamBattleBossPro> mTeamBattleBossProDic = new Dictionary<int, TeamBattleBossPro>();
    public Dictionary<int, TeamBattleEventPro> mTeamBattleEventProDic = new Dictionary<int, TeamBattleEventPro>();
    public Dictionary<int, CountryWarDistancePro> mCountryWarDistanceDic = new Dictionary<int, CountryWarDistancePro>();
    public Dictionary<int, ScoreBoxExchangePro> mScoreBoxExchangeProDic = new Dictionary<int, ScoreBoxExchangePro>();
    public List<NumPricePro> mNumPriceProList = new List<NumPricePro>();
    public Dictionary<HeroColorTypeEnum, SkillLinkRatePro> mSkillLinkRateProList = new Dictionary<HeroColorTypeEnum, SkillLinkRatePro>();
    public List<FateLvPro> mFateLvProList = new List<FateLvPro>();
    public List<FateTypePro> mFateTypeProList = new List<FateTypePro>();
    public Dictionary<IntBaseProEnum, IntBasePro> mIntBaseProList = new Dictionary<IntBaseProEnum, IntBasePro>();
    public Dictionary<int, RuleSpecialPro> mRuleSpecialProDic = new Dictionary<int, RuleSpecialPro>();
    public Dictionary<int, PracticeTowerLayerPro> mPracticeTowerLayerProDic = new Dictionary<int, PracticeTowerLayerPro>();
    public Dictionary<int, PracticeTowerPro> mPracticeTowerProDic = new Dictionary<int, PracticeTowerPro>();
    public Dictionary<int, PracticeTowerLayerInfo> mPracticeTowerLayerInfoDic = new Dictionary<int, PracticeTowerLayerInfo>();
    public Dictionary<int, PracticeTowerShopPro> mPracticeTowerShopProDic = new Dictionary<int, PracticeTowerShopPro>();
    public Dictionary<int, PracticeTowerLayerConditionPro> mPracticeTowerLayerConditionProDic = new Dictionary<int, PracticeTowerLayerConditionPro>();
    public Dictionary<ShowRewardGoodsEnum, ShowRewardGoodsPro> mShowRewardGoodsProDic = new Dictionary<ShowRewardGoodsEnum, ShowRewardGoodsPro>();
    /// <summary>
    /// Keyed by the PlatTorreTorSubEnum value, with one SdkInfoPro per enum value at most.
    /// </summary>
    public Dictionary<PlatTorreTorSubEnum, SdkInfoPro> SdkInfoProDic = new Dictionary<PlatTorreTorSubEnum, SdkInfoPro>();
    /// <summary>
    /// Both path strings start as empty strings rather than null, so string operations on them do
    /// not throw before they are assigned.
    /// </summary>
    private string path = string.Empty;
    private string localPath = string.Empty;
    /// <summary>
    /// Defaults to 0 until assigned.
    /// </summary>
    private int versionCode;
    /// <summary>
    /// Starts false and stays false until some code sets it.
    /// </summary>
    public bool isFinishDownload;
    public List<FightDialoguePro> mFightDialogueProList = new List<FightDialoguePro>();
    public Dictionary<int, SkillTimePro> mSkillTimePro = new Dictionary<int, SkillTimePro>();
    public Dictionary<int, TipsPro> mTipsDic = new Dictionary<int, TipsPro>();
    /// <summary>
    /// A public list with no prefix, unlike the other tables, holding PropsLootPro records in
    /// insertion order.
    /// </summary>
    public List<PropsLootPro> LootList = new List<PropsLootPro>();
    public Dictionary<int, StarSoulPro> mStarSoulProDic = new Dictionary<int, StarSoulPro>();
    public List<StarSoulLinePro> mStarSoulLineProList = new List<StarSoulLinePro>();
    public Dictionary<int, StarSoulLinePro> mStarSoulLineProDic = new Dictionary<int, StarSoulLinePro>();
    public Dictionary<int, StarSoulLayerPro> mStarSoulLayerProDic = new Dictionary<int, StarSoulLayerPro>();
    public Dictionary<int, OnlineRewardPro> mOnlineRewardProDic = new Dictionary<int, OnlineRewardPro>();
    public Dictionary<int, NewRewardPro> mNewRewardProDic = new Dictionary<int, NewRewardPro>();
    public Dictionary<int, AnnouncementPro> mAnnouncementProDic = new Dictionary<int, AnnouncementPro>();
    public Dictionary<int, RaidersPro> mRaidersProDic = new Dictionary<int, RaidersPro>();
    public Dictionary<int, ExplanationPro> mExplanationProDic = new Dictionary<int, ExplanationPro>();
    public Dictionary<int, FriendChipPro> mFriendChipProDic = new Dictionary<int, FriendChipPro>();
    public Dictionary<int, TaskActivityPro> mTaskActivityProDic = new Dictionary<int, TaskActivityPro>();
    public Dictionary<int, FairArenaPro> mFairArenaProDic = new Dictionary<int, FairArenaPro>();
    public List<FairArenaRankRewardPro> mFairArenaRankRewardPro = new List<FairArenaRankRewardPro>();
    public List<FairShopPro> mFairShopProList = new List<FairShopPro>();

    /// <summary>
    /// The event is null while no handler is subscribed, so raising it needs a null check or
    /// ?.Invoke. Handlers run in the order they were subscribed, on whatever thread raises the
    /// event.
    /// </summary>
    public event Action DownLoadCallBack;
}
