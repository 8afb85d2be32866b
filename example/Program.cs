/*
 * Fills one InterClient by hand and prints the tooltips it builds. Definitions go into mItemDesp2
 * by type id, worn items into mMainCharacter.mItems by their negative slot, and another player's
 * helmet into a ghost stored under key 2. All tables are filled before the Print calls, which only
 * read them. Each tip is a dictionary of section name to markup, printed in the dictionary's own
 * order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using InterMsg;

// Plays the game client's part: fills InterClient's data as after logging in, then prints each tooltip.
Console.OutputEncoding = Encoding.UTF8;
var client = new InterClient();

// Level 40 is what tip_make_need compares against, so the weapon's mNeedLevel of 35 gets the
// i_need_ok style.
client.mMainCharacter.mID = 1;
client.mMainCharacter.mJob = (int)EActorTempl.CharacterWarrior;
client.mMainCharacter.mLevel = 40;
// This count is passed to tip_make_equip_plus_all_AF below. It also matches the id 12008
// definition added with the others, since full-body rate ids are 12000 plus the level.
client.mMainCharacter.mUpgradeCount = 8;

var weaponDef = new InterItemDef { mTypeID = 1001, mName = "裁决之杖", mQuality = (int)EQuality.QuailtySuite, SubType = 100001,
    mDurationMax = 32000, mComatEffectiveness = 350, mDC = 30, mDCMax = 60, mMaxHp = 50, mNeedLevel = 35, mPrice = 8000,
    mGemSlot = 2, mShenQi = "神器：裁决", mDesp = "沉重的战士武器" };
// Tiers go in out of level order: 10, 6, 8, then an untyped tier at 3. A tier counts as reached
// when the item level is at least its mNeedParam1, so with the weapon's mLevel of 8, tiers 3, 6
// and 8 are reached and tier 10 is not.
weaponDef.mPlusA.Add(new InterItemPlusDef { mNeedType = (int)EStrengthChangeType.SC_ACTIVATION, mNeedParam1 = 10, mCriteRate = 3, mDC = 3, mDCMax = 6 });
weaponDef.mPlusA.Add(new InterItemPlusDef { mNeedType = (int)EStrengthChangeType.SC_ACTIVATION, mNeedParam1 = 6, mCriteRate = 1, mDC = 1, mDCMax = 2 });
weaponDef.mPlusA.Add(new InterItemPlusDef { mNeedType = (int)EStrengthChangeType.SC_ACTIVATION, mNeedParam1 = 8, mCriteRate = 2, AntiMagic = 5, MaxHP = 30 });
weaponDef.mPlusA.Add(new InterItemPlusDef { mNeedParam1 = 3, mLuck = 1, Accuracy = 2 });
var helmetDef = new InterItemDef { mTypeID = 1002, mName = "战神头盔", mQuality = (int)EQuality.QuailtySuite, SubType = 100001,
    mDurationMax = 18000, mAC = 4, mACMax = 7, mGemSlot = 1 };
var gemDef = new InterItemDef { mTypeID = 6001, mName = "红宝石", mQuality = (int)EQuality.QuailtyUnique, mDC = 2, mDCMax = 3, mPrice = 500, mDesp = "镶嵌在装备上" };
var potionDef = new InterItemDef { mTypeID = 7001, mName = "强效金创药", mMaxHp = 100, mPrice = 20, mDesp = "恢复生命值" };
foreach (var def in new[] { weaponDef, helmetDef, gemDef, potionDef, new InterItemDef { mTypeID = 12008, mDurationMax = 501 } })
    client.mItemDesp2[def.mTypeID] = def;

// tip_make_duration shows thousands plus one, so 30000 of 32000 reads 31/33.
var weapon = new InterItem { mTypeID = 1001, mPosition = (int)EEquipPos.EquipPosWeapon, mLevel = 8, mUpgradeCount = 3, mCritRate = 5,
    mDuration = 30000, mDurationMax = 32000, mUpdDC = 2, mUpdSC = 1, mStrongDc = 32, mStrongDcMax = 62, mStrongHp = 50,
    magicflag1 = 103, magicAttach1 = 12345, magicflag2 = 205, magicAttach2 = 8000, magicflag3 = 301, magicAttach3 = 1500,
    magicflag4 = 110, magicAttach4 = 2000, magicflag5 = 202, magicAttach5 = 3000, magicflag6 = 307, magicAttach6 = 1500 };
// This is one gem in a two-slot weapon: tip_make_gem_star lists the gem's name for the first
// socket and the empty-socket text for the second.
weapon.mGems.Add(6001);
client.mMainCharacter.mItems[weapon.mPosition] = weapon;
client.mMainCharacter.mItems[(int)EEquipPos.EquipPosHat] = new InterItem { mTypeID = 1002, mPosition = (int)EEquipPos.EquipPosHat };

client.mSuitSetDesp[1] = new Dictionary<string, object> { { "name", "战神套装" }, { "iSize", 2 }, { "paramlist", new List<Dictionary<string, object>> {
    new Dictionary<string, object> { { "suitNum", 2 }, { "size", 2 }, { "strAttribs", "dc:hp" }, { "iValue", new List<int> { 5, 80 } } },
    new Dictionary<string, object> { { "suitNum", 3 }, { "size", 2 }, { "strAttribs", "zs:cr" }, { "iValue", new List<int> { 1, 2 } } } } } };
client.mSkillSuitName[1] = "烈火剑法伤害提升";
client.ArriteName = new[] { "攻击", "魔法", "道术" };
client.mMaxMagicAnti = 20;
// Both tables use key 100, the same key the tests pair with a warrior's weapon for
// tip_make_equip_plus_all_AF.
client.SoldiersStrengthen[100] = new Dictionary<int, int> { { 6, 10 }, { 8, 20 }, { 10, 30 } };
client.mEquipWindow[100] = new InterEquipWindow { mAddDC = 2, mAddDCMax = 5, mAddHp = 20 };

var other = new InterMiniGhost { mUpgradeCount = 8 };
var otherHelmet = new InterItem { mTypeID = 1002, mPosition = (int)EEquipPos.EquipPosHat, mDuration = 9000, mDurationMax = 18000, mStrongAc = 4, mStrongAcMax = 7 };
other.mInfoItems[otherHelmet.mPosition] = otherHelmet;
client.mMap.mMiniGhosts[2] = other;

void Print(string title, Dictionary<string, string> tip)
{
    Console.WriteLine("== " + title);
    foreach (var section in tip)
        Console.WriteLine(section.Key + ": " + section.Value);
}

Print("ItemTipEquipment 武器", client.ItemTipEquipment(weapon, weaponDef, null, null, false, true, true));
// The trailing 2 matches the key under which the ghost was stored above.
Print("ItemTipEquipment 其他玩家的头盔", client.ItemTipEquipment(otherHelmet, helmetDef, null, null, false, false, true, 2));
Print("ItemTipGem 宝石", client.ItemTipGem(gemDef, true));
Print("ItemTipGem 药水", client.ItemTipGem(potionDef, true));
Console.WriteLine("== tip_make_equip_plus_all\n" + client.tip_make_equip_plus_all(weapon, weaponDef));
Console.WriteLine("== tip_make_equip_plus_all_AF\n" + client.tip_make_equip_plus_all_AF(weapon, weaponDef, client.mMainCharacter.mUpgradeCount, 0));
Console.WriteLine("== tip_make_equip_upgrade\n" + client.tip_make_equip_upgrade(weapon, weaponDef));
Console.WriteLine("== tip_make_crite\n" + client.tip_make_crite(weapon));
Console.WriteLine("== IsItemFuMo 武器: " + client.IsItemFuMo(weapon) + ", 头盔: " + client.IsItemFuMo(otherHelmet));
