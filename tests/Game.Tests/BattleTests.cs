using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// A gate battle as FightingManager and HeroFighting run it — buffs, crit and block in the
/// damage, and the end of the battle.
/// </summary>
public class BattleTests
{
    // Init packets: CampaignTests' gates and troop. Gate 1002 sets Zhang Liao (gate hero
    // 10003) in seat 1 and Zhou Tai (10004, no skill) in seat 4 against Zhao Yun.

    static UserDataManager Data { get { return Singleton<UserDataManager>.Instance; } }

    /// <summary>The Lobby with the init packets above, plus extra reply-script entries.</summary>
    static void EnterLobby(string extra = "")
    {
        Client.EnterLobby("on 402\n402 0\n" + extra, CampaignTests.Gates + "\n" + CampaignTests.Troop);
    }

    /// <summary>
    /// The battle's rolls made certain through the heroes' stats (per mille): every hit lands and
    /// none is dodged or countered; crit and block as given, for Zhao Yun and for both enemies.
    /// </summary>
    static void Rates(int selfCrit, int selfBlock, int enemyCrit, int enemyBlock)
    {
        HeroPro self = Data.downLoadDataManager.heroProList[201];
        self.tHitRate = 1000;
        self.tAvoidRate = self.tTurnAtkRate = 0;
        self.tCritRate = selfCrit;
        self.tBlockRateRate = selfBlock;
        foreach (int id in new[] { 10003, 10004 })
        {
            HeroData enemy = Data.downLoadDataManager.gateHeroProData[id];
            enemy.tHitRate = 1000;
            enemy.tAvoidRate = enemy.tTurnAtkRate = 0;
            enemy.tCritRate = enemyCrit;
            enemy.tBlockRateRate = enemyBlock;
        }
    }

    /// <summary>From the Lobby's campaign button to the gate's battle: main line, chapter 5001, the gate, fight (GATE_START_BATTLE).</summary>
    static FightingManager FightGate(int gateId)
    {
        Client.Click("LobbyManager/gateSelectBtn");
        Client.Click("UIRoot/SelectLevelPop/GateInPanel/MainLineBtn");
        Client.Click("UIRoot/SelectLevelPop/GateInPanel/GatePanel/chapterListManger/grid/5001");
        Client.Click(GateManager.Instance.levelListManager.grid.GetComponentsInChildren<GateBtn>().First(b => b.isNeededGate(gateId)).gameObject);
        Client.Click("UIRoot/EnsureFightingPop/ensureFightingBtn");
        Client.SetUpBattle();
        return FightingManager.Instance;
    }

    /// <summary>Runs the battle until the attacker's next hit on the target lands; returns the HP it took.</summary>
    static int NextHit(HeroFighting attacker, HeroFighting target)
    {
        AttackInfo last = target.rankerLeader.attackInfo;
        int hp = target.HeroHp, lost = 0;
        Client.Until(() =>
        {
            AttackInfo hit = target.rankerLeader.attackInfo;
            if (hit != last && hit.attacker == attacker) { lost = hp - target.HeroHp; return true; }
            last = hit;
            hp = target.HeroHp;
            return false;
        }, attacker.heroData.GetName() + " hitting " + target.heroData.GetName(), 60);
        return lost;
    }

    /// <summary>The number the hit (or buff) floated over its hero last.</summary>
    static string LastNumber()
    {
        return ShowNumberManager.instance.GetComponentsInChildren<UILabel>().Last(l => l.name == "Number").text;
    }

    /// <summary>BeAttacked's formula: atk * (1 - def / (def + atk)) - minHurt.</summary>
    static int Damage(int atk, int def, int minHurt)
    {
        return (int)((1 - ((float)def / (float)(def + atk))) * atk) - minHurt;
    }

    /// <summary>
    /// The battle as the Fighting scene row builds it, no test code touching its objects: each squad
    /// takes its three soldiers from the troop's prefab (the flag on the third), the portraits are cut
    /// from theirs, and the battle plays to its end and sends GATE_WIN.
    /// </summary>
    [Fact]
    public void BattleFromTheSceneRowPlaysToItsEnd()
    {
        EnterLobby();
        FightingManager battle = FightGate(1002);
        RankerLeader zhaoYun = battle.selfHeroDic[1].rankerLeader;
        RankerAnimManager[] soldiers = zhaoYun.rankerRoot.GetComponentsInChildren<RankerAnimManager>();
        Assert.Equal(3, soldiers.Length);
        Assert.Equal(soldiers[2].transform, zhaoYun.flag.transform.parent.parent);
        Assert.Null(GameObject.Find("FightingManager/" + zhaoYun.name + "/rankerLeader")); // the squad's own leader, no bare duplicate
        Assert.Empty(Client.Find("UIRoot/LeadTalkPop").GetComponentsInChildren<UIWidget>()); // gate 1002 has no dialogue: no bar, line, hand or story
        // a portrait's two ghost copies; no skill name before a skill plays
        Assert.DoesNotContain(battle.heroTexManager.GetComponentsInChildren<UIWidget>(), w => w.name == "ghostTex_2" || w.name.EndsWith("SkillName"));

        Assert.Equal(1002, Client.BattleResult(Opcodes.GATE_WIN).ReadInt32());
        Assert.NotEmpty(battle.heroTexManager.selfHeroTexShow.Concat(battle.heroTexManager.enemyHeroTexShow).SelectMany(s => s.mutiTexManager.heroTexList));
    }

    /// <summary>
    /// Buffs: +20 attack (Add) on Zhou Tai and x2 defence (Proportion) on Zhao Yun, both ending at
    /// round 2, are in the attack value and the damage of Zhou Tai's round-1 hit; round 2 drops them
    /// and his next hit is back to the plain values.
    /// </summary>
    [Fact]
    public void BuffsChangeAttackAndDefenceUntilTheirEndRound()
    {
        EnterLobby();
        Rates(0, 0, 0, 0);
        FightingManager battle = FightGate(1002);
        HeroFighting zhaoYun = battle.selfHeroDic[1], zhouTai = battle.enemyHeroDic[4];
        int atk = zhouTai.heroAdditionData.atk, def = zhaoYun.heroAdditionData.defend, minHurt = zhaoYun.heroAdditionData.minHurt;
        Addition attackUp = new Addition(20, AddWay.Add, 2, AdditionType.AddAtk);
        Addition defenceUp = new Addition(2, AddWay.Proportion, 2, AdditionType.AddDefend);
        zhouTai.BeAddBuff(attackUp);
        zhaoYun.BeAddBuff(defenceUp);
        Assert.Equal(new[] { "AddDefend_add" }, zhaoYun.rankerLeader.stateIconGrid.GetComponentsInChildren<UISprite>().Select(s => s.spriteName));
        Assert.Null(GameObject.Find("FightingManager/" + zhaoYun.name + "/stateIconGrid/iconPrefab")); // the buff's icon, no bare icon template

        int lost = NextHit(zhouTai, zhaoYun);
        Assert.Equal(1, battle.Round);
        Assert.Equal(atk + 20, zhaoYun.rankerLeader.attackInfo.AttackValue);
        Assert.Equal(Damage(atk + 20, def * 2, minHurt), lost);
        Assert.Equal(lost.ToString(), LastNumber());

        lost = NextHit(zhouTai, zhaoYun);
        Assert.Equal(2, battle.Round);
        Assert.DoesNotContain(attackUp, zhouTai.buffAdditionList);
        Assert.DoesNotContain(defenceUp, zhaoYun.buffAdditionList);
        Assert.Equal(atk, zhaoYun.rankerLeader.attackInfo.AttackValue);
        Assert.Equal(Damage(atk, def, minHurt), lost);
    }

    /// <summary>
    /// Crit and block from the heroes' stats: Zhao Yun always crits, the enemies always block, so his
    /// hit takes half the formula's damage and floats "/gd/bj"; Zhang Liao's hit back (no crit, no
    /// block) takes the formula's damage. A crit only marks the number: the code has no crit factor.
    /// </summary>
    [Fact]
    public void CritAndBlockChangeTheHitAsTheFormulaSays()
    {
        EnterLobby();
        Rates(1000, 0, 0, 1000);
        FightingManager battle = FightGate(1002);
        HeroFighting zhaoYun = battle.selfHeroDic[1], zhangLiao = battle.enemyHeroDic[1];

        int lost = NextHit(zhaoYun, zhangLiao);
        Assert.True(zhangLiao.rankerLeader.attackInfo.isCrit);
        int half = Damage(zhaoYun.heroAdditionData.atk, zhangLiao.heroAdditionData.defend, zhangLiao.heroAdditionData.minHurt) / 2;
        Assert.Equal(half, lost);
        Assert.Equal("/gd/bj" + half, LastNumber());

        lost = NextHit(zhangLiao, zhaoYun);
        Assert.False(zhaoYun.rankerLeader.attackInfo.isCrit);
        Assert.Equal(Damage(zhangLiao.heroAdditionData.atk, zhaoYun.heroAdditionData.defend, zhaoYun.heroAdditionData.minHurt), lost);
        Assert.Equal(lost.ToString(), LastNumber());
    }

    /// <summary>
    /// A wiped side ends the battle: Zhang Liao (attack 5000) kills Zhao Yun with his first hit, so
    /// WinOrLose gives a loss, the battle sends GATE_WIN (gate, 0, 0 stars: the one hero died), no
    /// other turn starts, and GATE_WIN's reply opens the result popup with the defeat title.
    /// </summary>
    [Fact]
    public void WipedSideEndsTheBattleWithItsResult()
    {
        EnterLobby("on 401\n401 0 i:1002 i:0 i:1002 i:0");
        Rates(0, 0, 0, 0);
        Data.downLoadDataManager.gateHeroProData[10003].tAtk = 5000;
        FightingManager battle = FightGate(1002);
        HeroFighting zhouTai = battle.enemyHeroDic[4];

        Client.Until(() => Client.Sent().Contains((short)Opcodes.GATE_WIN), "the battle's result", 60);
        Assert.False(battle.selfHeroDic[1].alive);
        Assert.False(battle.IsWin);
        BinaryReader result = Client.Request(Opcodes.GATE_WIN);
        Assert.Equal(1002, result.ReadInt32());
        Assert.Equal(0, result.ReadInt32());
        Assert.Equal(0, result.ReadInt32());
        Assert.False(zhouTai.isPassed);

        Client.Until(() => GameObject.Find("UIRoot/WinOfLosePanel") != null, "the result popup");
        Engine.Frame();
        Assert.Equal("shibai01", Client.Find("UIRoot/WinOfLosePanel").GetComponent<WinOrLoseManager>().titleSprite.spriteName);
        Assert.Equal(1, Client.Sent().Count(s => s == (short)Opcodes.GATE_WIN));
    }
}
