/*
 * Checks InterClient's tooltip output as exact strings, rebuilding span markup with Span so each
 * expectation reads like the rendered text. Every test starts from MakeClient and adds only the
 * tables it needs, such as strengthen tables, equip windows or set entries, before calling one
 * builder. The cases cover the section keys and order of an equipment tip, another player's item,
 * gem and consumable tips, and enhancement tier order and level bands. They also cover full-body
 * bonuses by level, set piece counting, job-limited set skills, enchantment lines, upgrade
 * bonuses, crit text and IsItemFuMo.
 */
using System.Collections.Generic;
using InterMsg;
using Xunit;

public class InterClientTests
{
    /// <summary>
    /// Mirrors makespan so expected strings match the output character for character.
    /// </summary>
    static string Span(string style, string text) => "<span class=\"" + style + "\">" + text + "</span>";

    // A warrior wearing two pieces of set 1 and a ring of another set; player 2 wears one piece.
    static InterClient MakeClient()
    {
        var c = new InterClient();
        c.mMainCharacter.mID = 1;
        c.mMainCharacter.mJob = (int)EActorTempl.CharacterWarrior;
        c.mMainCharacter.mLevel = 40;
        c.ArriteName = new[] { "攻击", "魔法", "道术" };
        c.mItemDesp2[1001] = new InterItemDef { mTypeID = 1001, mName = "剑", mQuality = 2, SubType = 100001, mDC = 10, mDCMax = 30, mGemSlot = 1, mPrice = 100, mDesp = "武器" };
        c.mItemDesp2[1002] = new InterItemDef { mTypeID = 1002, mName = "盔", SubType = 100001, mAC = 4, mACMax = 7 };
        c.mItemDesp2[1003] = new InterItemDef { mTypeID = 1003, mName = "戒指", SubType = 100002 };
        // Type ids 12006 and 12007 hold full-body rates for levels 6 and 7. There is no 12005,
        // which the level-five case relies on.
        c.mItemDesp2[12006] = new InterItemDef { mDurationMax = 501 };
        c.mItemDesp2[12007] = new InterItemDef { mDurationMax = 2001 };
        c.mMainCharacter.mItems[-4] = new InterItem { mTypeID = 1001, mPosition = -4, mStrongDc = 10, mStrongDcMax = 30 };
        c.mMainCharacter.mItems[-10] = new InterItem { mTypeID = 1002, mPosition = -10 };
        c.mMainCharacter.mItems[-14] = new InterItem { mTypeID = 1003, mPosition = -14 };
        var ghost = new InterMiniGhost { mUpgradeCount = 6 };
        ghost.mInfoItems[-10] = new InterItem { mTypeID = 1002, mPosition = -10, mStrongAc = 4, mStrongAcMax = 7 };
        c.mMap.mMiniGhosts[2] = ghost;
        c.mSuitSetDesp[1] = new Dictionary<string, object> { { "name", "套装" }, { "iSize", 2 }, { "paramlist", new List<Dictionary<string, object>> {
            new Dictionary<string, object> { { "suitNum", 2 }, { "size", 1 }, { "strAttribs", "dc" }, { "iValue", new List<int> { 5 } } },
            new Dictionary<string, object> { { "suitNum", 3 }, { "size", 1 }, { "strAttribs", "mdc" }, { "iValue", new List<int> { 9 } } } } } };
        return c;
    }

    /// <summary>
    /// Builds an activation tier worth attack 1-2 and crit 1 at the given level, used to check
    /// which tiers light up.
    /// </summary>
    static InterItemPlusDef Activation(int level) =>
        new InterItemPlusDef { mNeedType = (int)EStrengthChangeType.SC_ACTIVATION, mNeedParam1 = level, mCriteRate = 1, mDC = 1, mDCMax = 2 };

    [Fact]
    public void EquipmentTipOfWornItem()
    {
        var c = MakeClient();
        var tip = c.ItemTipEquipment(c.mMainCharacter.mItems[-4], c.mItemDesp2[1001], null, null, false, true, true);
        // Assert.Equal over Keys checks the order of the sections as well as their presence.
        Assert.Equal(new[] { "Name", "Power", "Attribute", "ShenQi", "Strengthen", "Stone", "SellPrice", "Desp" }, tip.Keys);
        Assert.StartsWith("[f100ff]剑[-]<br>", tip["Name"]);
        Assert.Equal(PromptString.cTipBaseAttribute + Span("i_value_base", "攻击：10-30"), tip["Attribute"]);
        Assert.Equal(PromptString.cTipGemInaly + Span("i_gray", "未镶嵌"), tip["Stone"]);
        Assert.Equal(Span("i_price", "出售价格：100"), tip["SellPrice"]);
        Assert.Equal(PromptString.cTipItemDescription + Span("i_desp", "武器"), tip["Desp"]);
    }

    [Fact]
    public void EquipmentTipOfOtherPlayersItem()
    {
        var c = MakeClient();
        // The trailing 2 selects the ghost stored under 2, whose mUpgradeCount of 6 yields the
        // 12006 bonus "(+1-1)" and the level-6 activation line.
        var tip = c.ItemTipEquipment(c.mMap.mMiniGhosts[2].mInfoItems[-10], c.mItemDesp2[1002], null, null, false, false, true, 2);
        // The set line is expected in gray because player 2 wears only one piece.
        Assert.Contains(Span("i_gray", "(2件)攻击：+5<br>"), tip["ShenQi"]);
        Assert.Equal(PromptString.cTipEquipMent + Span("i_value_base", "物理防御：4-7") + Span("i_title_plus_succ", "(+1-1)")
            + "<br>[f29e0e]全身强化6级已激活[-]", tip["Strengthen"]);
    }

    [Fact]
    public void GemTipAndConsumableTip()
    {
        var c = MakeClient();
        var gem = c.ItemTipGem(new InterItemDef { mTypeID = 6001, mName = "红宝石", mQuality = 1, mComatEffectiveness = 20 }, false);
        Assert.Equal("[00b1ff]红宝石[-]", gem["Name"]);
        // A gem id (6001) gets no consumable line, while 7001 below does.
        Assert.Equal("", gem["Dissipative"]);
        Assert.Equal(Span("i_power", "战斗力:20"), gem["Power"]);
        var potion = c.ItemTipGem(new InterItemDef { mTypeID = 7001, mName = "药", mDurationMax = 4500, mMaxHp = 100 }, false);
        Assert.Equal("药<br>" + Span("i_duration", "持久：5/5"), potion["Name"]);
        Assert.Equal(Span("i_desp", "消耗品：使用后消失"), potion["Dissipative"]);
        Assert.Equal(PromptString.cTipBaseAttribute + Span("i_value_base", "生命上限：100"), potion["Attribute"]);
        // Power is absent, not empty, when mComatEffectiveness is zero.
        Assert.False(potion.ContainsKey("Power"));
    }

    [Fact]
    public void PlusAllListsTiersByLevel()
    {
        var c = MakeClient();
        var def = c.mItemDesp2[1001];
        def.mPlusA.Add(Activation(10));
        def.mPlusA.Add(new InterItemPlusDef { mNeedParam1 = 7, mLuck = 1 });
        def.mPlusA.Add(Activation(6));
        // Level 7 reaches tiers 6 and 7 but not 10, and the untyped tier shows no crit part.
        var text = c.tip_make_equip_plus_all(new InterItem { mLevel = 7 }, def);
        Assert.Equal("<br>" + Span("i_title_plus_succ", "强化+6:") + Span("i_title_plus_succ", "攻击：1-2") + Span("i_title_plus_succ", "(暴击+1)")
            + "<br>" + Span("i_title_plus_succ", "强化+7:") + Span("i_title_plus_succ", "幸运：+1")
            + "<br>" + Span("i_title_plus_fail", "强化+10:") + Span("i_title_plus_fail", "攻击：1-2") + Span("i_title_plus_fail", "(暴击+1)"), text);
    }

    [Theory]
    [InlineData(5, "")]
    [InlineData(7, "6")]
    [InlineData(9, "68")]
    [InlineData(10, "6810")]
    public void ActivationLevelBands(int level, string lit)
    {
        var c = MakeClient();
        var def = new InterItemDef();
        def.mPlusA.AddRange(new[] { Activation(6), Activation(8), Activation(10) });
        var text = c.tip_make_equip_plus_all(new InterItem { mLevel = level }, def);
        foreach (var tier in new[] { "6", "8", "10" })
        {
            Assert.Contains(Span(lit.Contains(tier) ? "i_title_plus_succ" : "i_title_plus_fail", "强化+" + tier + ":"), text);
            Assert.DoesNotContain(Span(lit.Contains(tier) ? "i_title_plus_fail" : "i_title_plus_succ", "强化+" + tier + ":"), text);
        }
    }

    [Fact]
    public void PlusAllAFListsTheSlotTier()
    {
        var c = MakeClient();
        c.mEquipWindow[100] = new InterEquipWindow { mAddDC = 2, mAddDCMax = 5, mAddHp = 20 };
        c.SoldiersStrengthen[100] = new Dictionary<int, int> { { 6, 30 } };
        // Upgrade count 8 with a table holding only tier 6 lists that tier alone: the attack line
        // with window bonus 2 and the defence line.
        var text = c.tip_make_equip_plus_all_AF(c.mMainCharacter.mItems[-4], c.mItemDesp2[1001], 8, 0);
        Assert.Equal(Span("i_name", "[强化+6] 最小攻击：:") + "30+2<br>" + Span("i_name", "[强化+6] 最小物理防御：:") + "30&", text);
    }

    [Fact]
    public void PlusAllAFKeyFromJobAndSlot()
    {
        var c = MakeClient();
        var necklace = new InterItem { mPosition = (int)EEquipPos.EquipPosNecklace };
        var boots = new InterItem { mPosition = (int)EEquipPos.EquipPosBoots };
        // With mTargetEquipWindow still null, job 101 gets "".
        Assert.Equal("", c.tip_make_equip_plus_all_AF(necklace, null, 6, 101));
        var window = new InterEquipWindow { mAddMC = 1 };
        // The tests expect job 101's necklace to be looked up under key 204 and job 102's boots
        // under 312. Job 103 has no table and stays empty.
        c.mTargetEquipWindow = new Dictionary<int, InterEquipWindow> { { 204, window }, { 312, window }, { 4, window } };
        c.MasterStrengthen[204] = new Dictionary<int, int> { { 6, 1 } };
        c.PriestsStrengthen[312] = new Dictionary<int, int> { { 6, 2 } };
        Assert.Equal(Span("i_name", "[强化+6] 最小魔法：:") + "1+1", c.tip_make_equip_plus_all_AF(necklace, null, 6, 101));
        Assert.Equal(Span("i_name", "[强化+6] 最小魔法：:") + "2+1", c.tip_make_equip_plus_all_AF(boots, null, 6, 102));
        Assert.Equal("", c.tip_make_equip_plus_all_AF(necklace, null, 6, 103));
    }

    [Theory]
    [InlineData(5, "")]
    [InlineData(6, "(+1-1)")]
    [InlineData(7, "(+2-6)")]
    public void FullBodyRateFromLevelSix(int level, string bonus)
    {
        var c = MakeClient();
        c.mMainCharacter.mUpgradeCount = level;
        var tip = c.ItemTipEquipment(c.mMainCharacter.mItems[-4], c.mItemDesp2[1001], null, null, false, false, true);
        var expected = PromptString.cTipEquipMent + Span("i_value_base", "攻击：10-30");
        if (bonus.Length > 0)
            expected += Span("i_title_plus_succ", bonus) + "<br>[f29e0e]全身强化" + level + "级已激活[-]";
        Assert.Equal(expected, tip["Strengthen"]);
    }

    [Fact]
    public void SetCountsMainCharactersPiecesOfTheSameSet()
    {
        var c = MakeClient();
        var weapon = c.mMainCharacter.mItems[-4];
        // The weapon and helmet are the two set pieces, so the 2-piece entry is met and the
        // 3-piece entry is gray.
        Assert.Equal("套装<br>" + Span("i_need_ok", "(2件)攻击：+5<br>") + Span("i_gray", "(3件)最大攻击：+9<br>"),
            c.ItemTipEquipment(weapon, c.mItemDesp2[1001], null, null, false, false, false)["ShenQi"]);
        // A target id with no ghost (99) gives an empty set section.
        Assert.Equal("", c.ItemTipEquipment(weapon, c.mItemDesp2[1001], null, null, false, false, false, 99)["ShenQi"]);
    }

    [Fact]
    public void SetSkillEntriesOnlyForTheMainCharactersJob()
    {
        var c = MakeClient();
        c.mSkillSuitName[1] = "烈火";
        c.mSuitSetDesp[1]["iSize"] = 1;
        c.mSuitSetDesp[1]["paramlist"] = new List<Dictionary<string, object>> {
            new Dictionary<string, object> { { "suitNum", 2 }, { "size", 3 }, { "strAttribs", "zs:fs:ds" }, { "iValue", new List<int> { 1, 2, 3 } } } };
        Assert.Equal("套装<br>" + Span("i_need_ok", "(2件)烈火<br>"),
            c.ItemTipEquipment(c.mMainCharacter.mItems[-4], c.mItemDesp2[1001], null, null, false, false, false)["ShenQi"]);
    }

    [Fact]
    public void EnchantmentLines()
    {
        var c = MakeClient();
        var item = new InterItem { mTypeID = 1001, magicflag1 = 305, magicAttach1 = 12345, magicflag2 = 57, magicAttach2 = 1000,
            magicflag3 = 210, magicAttach3 = 2000, magicflag4 = 101, magicAttach4 = 100, magicflag5 = 101, magicflag6 = 101, magicAttach6 = 100 };
        var fumo = c.ItemTipEquipment(item, c.mItemDesp2[1001], null, null, false, false, false)["FuMo"];
        // The expected text pads star counts below 10 with a leading space, as in "[ 5 星]" against
        // "[10星]".
        Assert.StartsWith(PromptString.cTipFuMoAttribute + "[87ba55][ 5 星] 道术      +12<br>[ 7 星] 攻击      +1<br>[10星] 魔法      +2<br>", fumo);
        Assert.EndsWith("[ 1 星] 攻击      +[-]<br>", fumo);
    }

    [Fact]
    public void UpgradeBonuses()
    {
        var c = MakeClient();
        // The remaining count is expected as 7 for mUpgradeCount 3, and only non-zero upgrade
        // values get lines.
        Assert.Equal(Span("i_title_upgrade", "升级属性") + Span("i_desp", "(剩余强化次数7)") + "<br>"
            + Span("i_value_base", "最大物理防御：+3") + "<br>" + Span("i_value_base", "最大道术：+2"),
            c.tip_make_equip_upgrade(new InterItem { mUpgradeCount = 3, mUpdAC = 3, mUpdSC = 2 }, null));
        Assert.Equal("", c.tip_make_equip_upgrade(new InterItem { mUpgradeCount = 3 }, null));
    }

    [Fact]
    public void CritLine()
    {
        var c = MakeClient();
        Assert.Equal(Span("i_title_upgrade", "暴击5"), c.tip_make_crite(new InterItem { mCritRate = 5 }));
        // A default item with zero crit yields "".
        Assert.Equal("", c.tip_make_crite(new InterItem()));
    }

    [Fact]
    public void IsItemFuMoOnlyWithoutEnchantment()
    {
        var c = MakeClient();
        // The asserts expect true for an item with magicAttach1 set to -1, and false once
        // magicAttach6 is 1000.
        Assert.True(c.IsItemFuMo(new InterItem { magicAttach1 = -1 }));
        Assert.False(c.IsItemFuMo(new InterItem { magicAttach6 = 1000 }));
    }
}
