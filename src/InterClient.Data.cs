/*
 * Holds the client-side tables the tooltip builders read, plus the small builders that turn one
 * definition or item into span markup. Most builders return an empty string when their value is
 * absent or not positive, so callers can keep only the non-empty pieces; make_gem_base_tip does
 * this with Array.FindAll and a "<br>" join. Labels come from PromptString, and styles are class
 * names passed to makespan. Quality adds a bracketed hex tag closed by "[-]". Level checks read
 * mMainCharacter, and gem names are resolved through mItemDesp2.
 */
using System;
using System.Collections.Generic;


namespace InterMsg
{
    /// <summary>
    /// InterClient's data, filled by the caller, and the small tooltip helpers.
    /// </summary>
    public partial class InterClient
    {
        /// <summary>
        /// tip_make_need compares a definition's required level with this character's mLevel,
        /// whatever item the tip is for.
        /// </summary>
        public InterCharacter mMainCharacter = new InterCharacter();
        public InterMap mMap = new InterMap();
        /// <summary>
        /// Definitions keyed by type id. tip_make_gem_star resolves socketed gem ids here, and an
        /// id it cannot find shows as an empty socket.
        /// </summary>
        public Dictionary<int, InterItemDef> mItemDesp2 = new Dictionary<int, InterItemDef>();
        public Dictionary<int, InterEquipWindow> mEquipWindow = new Dictionary<int, InterEquipWindow>();
        // The looked-at target's windows; null until a target is looked at.
        public Dictionary<int, InterEquipWindow> mTargetEquipWindow;
        // Tier tables: slot key, then tier level, then value.
        public Dictionary<int, Dictionary<int,int>> SoldiersStrengthen = new Dictionary<int, Dictionary<int,int>>();
        public Dictionary<int, Dictionary<int,int>> MasterStrengthen = new Dictionary<int, Dictionary<int,int>>();
        public Dictionary<int, Dictionary<int,int>> PriestsStrengthen = new Dictionary<int, Dictionary<int,int>>();
        // Set descriptions: "name", "iSize" and "paramlist", whose entries hold "suitNum", "size",
        // "strAttribs" and "iValue".
        public Dictionary<int, Dictionary<string,object>> mSuitSetDesp = new Dictionary<int, Dictionary<string,object>>();
        public Dictionary<int,string> mSkillSuitName = new Dictionary<int,string>();
        // Enchantment names.
        public string[] ArriteName;
        public int mMaxMagicAnti;

        /// <summary>
        /// Builds the span markup every line uses; the tests rebuild the same string with their
        /// Span helper to compare output exactly.
        /// </summary>
        private string makespan(string style,string text)
        {
            return "<span class=\"" + style + "\">" + text + "</span>";
        }

        /// <summary>
        /// Quality values outside 1 to 5, including the default 0, match no case, leave color empty
        /// and return the bare name. Quality 2, for example, gives "[f100ff]剑[-]" as the tests
        /// expect.
        /// </summary>
        private string tip_make_name(InterItem item, InterItemDef item_define)
        {
            string color = "";
            switch((EQuality)item_define.mQuality)
            {
            case EQuality.QuailtyUnique:
                color = "00b1ff";
                break;
            case EQuality.QuailtySuite:
                color = "f100ff";
                break;
            case EQuality.QuailtySpecial:
                color = "fffa00";
                break;
            case EQuality.QuailtyGod:
                color = "ff8400";
                break;
            case EQuality.QuailtyGodGift:
                color = "ff0000";
                break;
            }
            if(color.Length > 0)
            {
                return "[" + color + "]" + item_define.mName + "[-]";
            }
            return item_define.mName;
        }

        private string tip_make_duration(InterItem item)
        {
            // This is integer division plus one, so 0 to 999 shows 1, 30000 shows 31, and 4500
            // shows 5, as in the potion test's "5/5".
            return makespan("i_duration",PromptString.cItemDura + (item.mDuration/1000+1) + "/" + (item.mDurationMax/1000+1));
        }

        private string tip_make_need(InterItemDef item_define)
        {
            if(item_define.mNeedLevel <= 0)
            {
                return "";
            }
            // Level 40 against a need of 35 picks i_need_ok; a need above the character's level
            // picks i_need_fail.
            string style = mMainCharacter.mLevel >= item_define.mNeedLevel ? "i_need_ok" : "i_need_fail";
            return makespan(style,PromptString.cItemTipNeedLevel + item_define.mNeedLevel);
        }

        private string tip_make_equip_ComatEffectiveness(InterItem item, InterItemDef item_define
                                                         , InterItem item_Icontrast, InterItemDef item_contrast, bool ChangeColor)
        {
            if(item_define.mComatEffectiveness <= 0)
            {
                return "";
            }
            string str = makespan("i_power",PromptString.cItemTipPower+":" + item_define.mComatEffectiveness);
            // A difference is appended only when ChangeColor is set and a contrast definition is
            // given; equal values append nothing.
            if(ChangeColor && item_contrast != null)
            {
                int diff = item_define.mComatEffectiveness - item_contrast.mComatEffectiveness;
                if(diff > 0)
                {
                    str += makespan("i_need_ok","(+" + diff + ")");
                }else if(diff < 0){
                    // A negative diff carries its own minus sign, so 300 against 350 prints
                    // "(-50)". Positive ones get an explicit plus, so 350 against 300 prints
                    // "(+50)".
                    str += makespan("i_need_fail","(" + diff + ")");
                }
            }
            return str;
        }

        private string tip_make_equip_base(InterItem item, InterItemDef item_define
                                           , InterItem item_Icontrast, InterItemDef item_contrast, bool ChangeColor, int targetID)
        {
            return make_gem_base_tip(item_define);
        }

        private string make_gem_base_tip(InterItemDef item_define)
        {
            // Add amounts are passed as zero, so no "(+…)" part appears. With mDC 30 and mDCMax 60
            // the attack line reads "攻击：30-60".
            string[] lines = new string[]{
                tip_make_equipment_base_base(PromptString.cItemTipAC,item_define.mAC,0,item_define.mACMax,0),
                tip_make_equipment_base_base(PromptString.cItemTipMAC,item_define.mMAC,0,item_define.mMACMax,0),
                tip_make_equipment_base_base(PromptString.cItemTipDC,item_define.mDC,0,item_define.mDCMax,0),
                tip_make_equipment_base_base(PromptString.cItemTipMC,item_define.mMC,0,item_define.mMCMax,0),
                tip_make_equipment_base_base(PromptString.cItemTipSC,item_define.mSC,0,item_define.mSCMax,0),
                tip_make_equipment_base_adv(PromptString.cItemTipMaxHp,item_define.mMaxHp,0,"",0,0),
                tip_make_equipment_base_adv(PromptString.cItemTipMaxMp,item_define.mMaxMp,0,"",0,0)};
            // Empty entries are dropped before joining, so absent attributes leave no blank lines;
            // if all seven are empty the result is "".
            return string.Join("<br>",Array.FindAll(lines,s => s.Length > 0));
        }

        private string tip_make_equipment_base_base(string domain,int min,int addMin,int max,int addMax)
        {
            // Skipped only when both ends are non-positive, so min 0 with max 7 still prints
            // "0-7".
            if(min <= 0 && max <= 0)
            {
                return "";
            }
            string str = makespan("i_value_base",domain + "：" + min + "-" + max);
            // If either add is above zero both are shown, so adds of 1 and 0 print "(+1-0)".
            if(addMin > 0 || addMax > 0)
            {
                str += makespan("i_title_plus_succ","(+" + addMin + "-" + addMax + ")");
            }
            return str;
        }

        private string tip_make_equipment_base_adv(string domain,int value,int add,string domain2,int value2,int add2)
        {
            string str = "";
            if(value > 0)
            {
                str = makespan("i_value_base",domain + "：" + value);
                if(add > 0)
                {
                    str += makespan("i_title_plus_succ","(+" + add + ")");
                }
            }
            // The second pair is rendered by a recursive call with an empty domain2, so recursion
            // stops after one level. "<br>" separates the parts only when both are non-empty.
            if(domain2.Length > 0)
            {
                string kar = tip_make_equipment_base_adv(domain2,value2,add2,"",0,0);
                if(kar.Length > 0)
                {
                    if(str.Length > 0)
                    {
                        str += "<br>";
                    }
                    str += kar;
                }
            }
            return str;
        }

        private string tip_make_equip_ShenQi(InterItemDef item_define)
        {
            return string.IsNullOrEmpty(item_define.mShenQi) ? "" : makespan("i_shenqi",item_define.mShenQi);
        }

        private string tip_make_desp(InterItemDef item_define)
        {
            return string.IsNullOrEmpty(item_define.mDesp) ? "" : makespan("i_desp",item_define.mDesp);
        }

        private string tip_make_sell_price(InterItem item, InterItemDef item_define)
        {
            return item_define.mPrice <= 0 ? "" : makespan("i_price",PromptString.cItemTipSellPrice + item_define.mPrice);
        }

        private string tip_make_dissipative(InterItemDef item_define)
        {
            // The equipment and gem ranges together cover 1000 to 6999, so only ids below 1000 or
            // above 6999, such as 7001, get the consumable line.
            if(InterItemDef.IsEquipment(item_define.mTypeID) || InterItemDef.IsGemStone(item_define.mTypeID))
            {
                return "";
            }
            return makespan("i_desp",PromptString.cItemTipDissipative);
        }

        /// <summary>
        /// One line a socket: the set gem's name, or the empty-socket text. item may be null.
        /// </summary>
        private string tip_make_gem_star(InterItem item, InterItemDef item_define)
        {
            string str = "";
            for(int i=0;i<item_define.mGemSlot;i++)
            {
                if(str.Length > 0)
                {
                    str += "<br>";
                }
                InterItemDef gem;
                // A socket is empty when item is null, when there are fewer gem ids than slots, or
                // when the id has no definition in mItemDesp2. Gems beyond mGemSlot are never
                // shown, and a zero or negative mGemSlot gives "".
                if(item != null && i < item.mGems.Count && mItemDesp2.TryGetValue(item.mGems[i],out gem))
                {
                    str += makespan("i_gem",gem.mName);
                }else{
                    str += makespan("i_gray",PromptString.cTipGemEmpty);
                }
            }
            return str;
        }

        /// <summary>
        /// The lines of one per-tier entry, reached once the item's level is the tier's level.
        /// </summary>
        private string tip_make_equip_plus_one(InterItem item, InterItemDef item_define, InterItemPlusDef ipd)
        {
            // Reaching is inclusive: item level 8 reaches tiers 6 and 8 but not 10. The resulting
            // count of 1 or 0 then styles every line of the tier alike.
            bool reached = item.mLevel >= ipd.mNeedParam1;
            int count = reached ? 1 : 0;
            string kak = makespan(reached ? "i_title_plus_succ" : "i_title_plus_fail","强化+" + ipd.mNeedParam1 + ":");
            string[] lines = new string[]{
                tip_make_equip_plus_attr2(PromptString.cItemTipActivateAC,ipd.mAC,ipd.mACMax,count,""),
                tip_make_equip_plus_attr2(PromptString.cItemTipActivateMAC,ipd.mMAC,ipd.mMACMax,count,""),
                tip_make_equip_plus_attr2(PromptString.cItemTipActivateDC,ipd.mDC,ipd.mDCMax,count,""),
                tip_make_equip_plus_attr2(PromptString.cItemTipActivateMC,ipd.mMC,ipd.mMCMax,count,""),
                tip_make_equip_plus_attr2(PromptString.cItemTipActivateSC,ipd.mSC,ipd.mSCMax,count,""),
                tip_make_equip_plus_attr(PromptString.cItemTipLuck,ipd.mLuck,count,""),
                tip_make_equip_plus_attr(PromptString.cItemTipUnluck,ipd.mCurse,count,""),
                tip_make_equip_plus_attr(PromptString.cItemTipAcc,ipd.Accuracy,count,""),
                tip_make_equip_plus_attr(PromptString.cItemTipDodge,ipd.Dodge,count,""),
                tip_make_equip_plus_attr(PromptString.cItemTipMaxHp,ipd.MaxHP,count,""),
                tip_make_equip_plus_attr(PromptString.cItemTipMaxMp,ipd.MaxMP,count,"")};
            string str = "";
            foreach(string blk in lines)
            {
                if(blk.Length > 0)
                {
                    // Each non-empty line repeats the tier prefix and starts with "<br>". A tier
                    // with any value therefore yields a string beginning with "<br>", and one with
                    // none yields "".
                    str += "<br>" + kak + blk;
                }
            }
            return str;
        }

        private string tip_make_equip_plus_attr2(string domain,int min,int max,int count,string suffix)
        {
            if(min <= 0 && max <= 0)
            {
                return "";
            }
            // Ranges print as min-max with no plus sign, unlike tip_make_equip_plus_attr.
            return makespan(count > 0 ? "i_title_plus_succ" : "i_title_plus_fail",domain + "：" + min + "-" + max + suffix);
        }

        private string tip_make_equip_plus_attr(string domain,int value,int count,string suffix)
        {
            if(value <= 0)
            {
                return "";
            }
            return makespan(count > 0 ? "i_title_plus_succ" : "i_title_plus_fail",domain + "：+" + value + suffix);
        }

        private string tip_make_equip_upgrade_base(string domain,int value)
        {
            // Non-positive values give "". A value of 3 under the label 最大物理防御 reads "最大物理防御：+3",
            // as the upgrade test expects.
            return value <= 0 ? "" : makespan("i_value_base",domain + "：+" + value);
        }
    }

}
