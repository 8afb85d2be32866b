/*
 * Builds item tooltip text as markup strings: makespan-styled spans, bracketed colour codes closed
 * by "[-]", and "<br>" line breaks. ItemTipEquipment and ItemTipGem are the entry points. Each one
 * fills a dictionary of named sections by calling the smaller builders, which return an empty
 * string when they have nothing to show. The strengthening builders read per-class tables and the
 * per-slot equip window data. The set and whole-body builders read worn items and upgrade counts
 * from mMainCharacter, or from an entry in mMap.mMiniGhosts when a different target id is given.
 * Locks are taken only around the mEquipWindow copy and the mMiniGhosts lookup in
 * make_equipment_tips.
 */
using System;
using System.Collections.Generic;
using System.Text;


namespace InterMsg
{
    public partial class InterClient
    {
        /// <summary>
        /// Returns the strengthening-bonus lines for a worn item. It works out a table key from the
        /// class and the slot, copies that slot's window entry, picks the class's strengthen table
        /// and builds one line per stat through tip_make_equip_plus_LevelTip. Nonempty lines are
        /// joined with "&lt;br&gt;".
        /// </summary>
        public string tip_make_equip_plus_all_AF(InterItem item, InterItemDef item_define,int Strengthenlevel,int target)
        {
            // Only items whose mPosition is negative are handled. Any other position falls through
            // to the empty string at the end.
            if(item.mPosition < 0)
            {
                // key is the class base plus a slot offset. It is used both to index the equip
                // window and to index the class strengthen table.
                int key=0;
                int job= 0;
                int px = 0;
                // target does two jobs here. When it is zero, the class comes from the main
                // character and the main character's equip window is used. When it is nonzero, its
                // value is taken directly as the class id and the target's equip window is read
                // instead.
                if(target == 0)
                {
                    job = mMainCharacter.mJob;
                }else{
                    job = target;
                }
                // px stays 0 for any class other than the three checked. The switch below then
                // returns "" for such a class, because job still fails to match.
                if(job == (int)EActorTempl.CharacterWarrior){
                    px = 100;
                }else if(job == (int)EActorTempl.CharacterWizard){
                    px = 200;
                }else if(job == (int)EActorTempl.CharacterPriest){
                    px = 300;
                }
                // The slot offsets run 0 to 10, and boots use 12. For example, a wizard's boots
                // give 200 + 12 = 212. A slot that is not listed leaves key at 0.
                if(item.mPosition == (int)EEquipPos.EquipPosWeapon){
                    key = px;
                }else if(item.mPosition == (int)EEquipPos.EquipPosWeapon1){
                    key = px+1;
                }else if(item.mPosition == (int)EEquipPos.EquipPosDress){
                    key = px+2;
                }else if(item.mPosition == (int)EEquipPos.EquipPosHat){
                    key = px+3;
                }else if(item.mPosition == (int)EEquipPos.EquipPosNecklace){
                    key = px+4;
                }else if(item.mPosition == (int)EEquipPos.EquipPosArm){
                    key = px+5;
                }else if(item.mPosition == (int)EEquipPos.EquipPosHand){
                    key = px+6;
                }else if(item.mPosition == (int)EEquipPos.EquipPosRing1){
                    key = px+7;
                }else if(item.mPosition == (int)EEquipPos.EquipPosRing2){
                    key = px+8;
                }else if(item.mPosition == (int)EEquipPos.EquipPosBracelet1){
                    key = px+9;
                }else if(item.mPosition == (int)EEquipPos.EquipPosBracelet2){
                    key = px+10;
                }else if(item.mPosition == (int)EEquipPos.EquipPosBoots){
                    key = px+12;
                }
                // Only the one needed window entry is copied into this local dictionary. Every
                // stat call below then reads equipWindow[key], whichever source it came from.
                Dictionary<int,InterEquipWindow> equipWindow = new Dictionary<int,InterEquipWindow>();
                if(target == 0)
                {
                    if(!mEquipWindow.ContainsKey(key)){
                        return "";
                    }else{
                        // The main character's window is read under a lock on mEquipWindow. The
                        // ContainsKey test just above runs before the lock is taken.
                        lock (mEquipWindow)
                        {
                            equipWindow[key] = mEquipWindow[key];
                        }
                    }
                }else{
                    // The target window can be null, so this path checks for null before it checks
                    // the key.
                    if(mTargetEquipWindow == null)
                    {
                        return "";
                    }
                    if(!mTargetEquipWindow.ContainsKey(key)){
                        return "";
                    }else{

                        equipWindow[key] = mTargetEquipWindow[key];
                    }
                }
                Dictionary<int,int> info;
                // The strengthen table is chosen by the resolved job, not by key. Both must agree
                // on the class because key already carries the class base.
                switch(job){
                case (int)EActorTempl.CharacterWarrior:
                    info = SoldiersStrengthen[key];
                    break;
                case (int)EActorTempl.CharacterWizard:
                    info = MasterStrengthen[key];
                    break;
                case (int)EActorTempl.CharacterPriest:
                    info = PriestsStrengthen[key];
                    break;
                default:
                    return "";
                }
                string kar = "";
                string kask = "";

                // Each stat sends its window minimum and maximum to the line builder. A line is
                // added, preceded by "<br>" when needed, only if the builder returns text.
                kar =tip_make_equip_plus_LevelTip(PromptString.cItemTipAC,equipWindow[key].mAddAC,equipWindow[key].mAddACMax,Strengthenlevel,info);

                if(kar.Length > 0)
                {
                    if(kask.Length > 0)
                    {
                        kask += "<br>";
                    }
                    kask += kar;
                }

                kar =tip_make_equip_plus_LevelTip(PromptString.cItemTipMAC,equipWindow[key].mAddMAC,equipWindow[key].mAddMACMax,Strengthenlevel,info);

                if(kar.Length > 0)
                {
                    if(kask.Length > 0)
                    {
                        kask += "<br>";
                    }
                    kask += kar;
                }

                kar =tip_make_equip_plus_LevelTip(PromptString.cItemTipDC,equipWindow[key].mAddDC,equipWindow[key].mAddDCMax,Strengthenlevel,info);

                if(kar.Length > 0)
                {
                    if(kask.Length > 0)
                    {
                        kask += "<br>";
                    }
                    kask += kar;
                }

                kar =tip_make_equip_plus_LevelTip(PromptString.cItemTipMC,equipWindow[key].mAddMC,equipWindow[key].mAddMCMax,Strengthenlevel,info);

                if(kar.Length > 0)
                {
                    if(kask.Length > 0)
                    {
                        kask += "<br>";
                    }
                    kask += kar;
                }

                kar =tip_make_equip_plus_LevelTip(PromptString.cItemTipSC,equipWindow[key].mAddSC,equipWindow[key].mAddSCMax,Strengthenlevel,info);

                if(kar.Length > 0)
                {
                    if(kask.Length > 0)
                    {
                        kask += "<br>";
                    }
                    kask += kar;
                }

                // The HP and MP lines pass -1 as max. This tells the line builder to use its
                // single-value format, which ends the value with "&".
                kar =tip_make_equip_plus_LevelTip(PromptString.cItemTipMaxHp,equipWindow[key].mAddHp,-1,Strengthenlevel,info);

                if(kar.Length > 0)
                {
                    if(kask.Length > 0)
                    {
                        kask += "<br>";
                    }
                    kask += kar;
                }

                kar =tip_make_equip_plus_LevelTip(PromptString.cItemTipMaxMp,equipWindow[key].mAddMp,-1,Strengthenlevel,info);

                if(kar.Length > 0)
                {
                    if(kask.Length > 0)
                    {
                        kask += "<br>";
                    }
                    kask += kar;
                }
                // The result is empty when every stat builder returned empty text, for example
                // when all window values are zero.
                return kask;
            }
            return "";
        }

        /// <summary>
        /// Returns one strengthening line for a single stat. param maps required strengthen levels
        /// to bonus values. Strengthenlevel decides whether each entry is shown as reached or not.
        /// </summary>
        private string tip_make_equip_plus_LevelTip(string domain,int min,int max,int Strengthenlevel,Dictionary<int,int> param)
        {
            string kas = "";
            StringBuilder jog=new StringBuilder();

            // jog is used only as an emptiness test; its text never reaches the result. With min 0
            // and max 0, or with min 0 and max -1, nothing is appended and the method returns "".
            if(min > 0 || max > 0)
            {
                jog.Append(makespan("i_value_base",min + "-"));
                jog.Append(makespan("i_value_base",max.ToString()));
            }
            if(jog.Length == 0)
            {
                return jog.ToString();
            }
            // The label is rewritten according to whether min is zero. One prefix form is used
            // when min is 0 and the other when min is nonzero. The two literal cases replace the
            // label outright.
            switch(domain){
            case "生命上限":
                if(min == 0)
                {
                    domain = "最大物理防御：";
                }else{
                    domain = "最小物理防御：";
                }
                break;
            case "魔法上限":
                if(min == 0)
                {
                    domain = "最大物理防御：";
                }else{
                    domain = "最小物理防御：";
                }
                break;
            default:
                if(min == 0)
                {
                    domain = "最大"+domain + "：";
                }else{
                    domain = "最小"+domain + "：";
                }
                break;
            }
            // kas is reassigned on every pass, so only the line for the last key enumerated is
            // returned. An empty param returns "".
            foreach(int key in param.Keys)
            {
                // A reached level (Strengthenlevel at or above the key) puts the label in the
                // "i_name" style and leaves the value text outside the span.
                if(Strengthenlevel >= key)
                {
                    // The max == -1 case, used for HP and MP, shows only the table value followed
                    // by "&".
                    if(max == -1)
                    {
                        kas = makespan("i_name","[强化+"+key.ToString()+"] " + domain + ":") + param[key] + "&";
                    }
                    else{
                        // With a nonzero min, the value is shown as table value then min. For
                        // example, param[5] = 3 and min = 2 give "3+2". With min 0, the order
                        // flips to "0+3".
                        if(min != 0)
                        {
                            kas = makespan("i_name","[强化+"+key.ToString()+"] " + domain+ ":") + param[key] + "+" + min;
                        }
                        else
                        {
                            kas = makespan("i_name","[强化+"+key.ToString()+"] " + domain + ":") + min +"+"+ param[key];
                        }
                    }
                }
                else
                {
                    // An unreached level uses the "i_title_plus_fail" style and places the whole
                    // text, including the numbers, inside the span.
                    if(max == -1)
                    {
                        kas = makespan("i_title_plus_fail","[强化+"+key.ToString()+"] " + domain + ":") + param[key] + "&";
                    }
                    else{
                        if(min != 0)
                        {
                            kas = makespan("i_title_plus_fail","[强化+"+key.ToString()+"] " + domain + ":" + param[key] + "+" + min);
                        }
                        else
                        {
                            kas = makespan("i_title_plus_fail","[强化+"+key.ToString()+"] " + domain + ":" + min + "+" + param[key]);
                        }
                    }
                }
            }

            return kas;
        }
        /// <summary>
        /// Concatenates the tips for every plus definition of the item. Activation entries go to
        /// tip_make_upgrade_activate; all others go to tip_make_equip_plus_one.
        /// </summary>
        public string tip_make_equip_plus_all(InterItem item, InterItemDef item_define)
        {
            string str="";
            string kak="";
            // Sort reorders item_define.mPlusA in place. The shared definition's list therefore
            // stays sorted after this call, and the tips come out in sorted order.
            item_define.mPlusA.Sort();
            foreach(InterItemPlusDef ipd in item_define.mPlusA)
            {
                if((int)EStrengthChangeType.SC_ACTIVATION == ipd.mNeedType)
                {
                    kak = tip_make_upgrade_activate(item,item_define,ipd);
                }
                else
                {
                    kak = tip_make_equip_plus_one(item,item_define,ipd);
                }

                // No separator is added between entries. The activation builder starts each of its
                // lines with "<br>" itself.
                if(kak.Length > 0)
                {
                    str += kak;
                }
            }

            return str;
        }

        /// <summary>
        /// Builds the activation lines for one plus definition. The requirement in ipd.mNeedParam1
        /// is compared against item.mLevel using fixed bands at 6, 8 and 10. tierLabel carries the
        /// styled requirement, msg carries the styled crit text, and count is 1 only when a success
        /// match occurred.
        /// </summary>
        string tip_make_upgrade_activate(InterItem item, InterItemDef item_define, InterItemPlusDef ipd)
        {
            string kar="";
            int count=0;
            string kak="";
            string tierLabel = "";
            bool res = false;

            string msg="";

            // msg starts unstyled. It gets wrapped again in each matching branch, so the last
            // matching check decides its style.
            msg = "(暴击+"+ipd.mCriteRate+")";

            // kak is the requirement label, built from mNeedParam1. For example, a need of 8 gives
            // the label for "+8".
            kak = "强化+" + ipd.mNeedParam1 + ":";

            // Below level 6, only requirements of 6 or more produce output, always in the fail
            // style. A negative mLevel matches no band, so res stays false and the method returns
            // "".
            if(item.mLevel >= 0 && item.mLevel < 6)
            {
                if(6 <= ipd.mNeedParam1)
                {
                    tierLabel += makespan("i_title_plus_fail",kak);
                    msg = makespan("i_title_plus_fail",msg);
                    res = true;
                }
            }
            else if(item.mLevel >= 6 && item.mLevel < 8)
            {
                // Within a band, both the success and the failure check can match. Both then
                // append to tierLabel, while msg is re-wrapped with whichever style came last.
                if(6 == ipd.mNeedParam1)
                {
                    tierLabel += makespan("i_title_plus_succ",kak);
                    msg = makespan("i_title_plus_succ",msg);
                    count = 1;
                    res = true;
                }
                // A requirement above the current level is shown as not reached. In the 6–7 band,
                // an odd requirement such as 7 produces nothing at level 7, because it neither
                // equals 6 nor exceeds the level.
                if(item.mLevel < ipd.mNeedParam1)
                {
                    tierLabel += makespan("i_title_plus_fail",kak);
                    msg = makespan("i_title_plus_fail",msg);
                    res = true;
                }
            }
            else if(item.mLevel >= 8 && item.mLevel < 10)
            {
                // For levels 8–9, requirements of exactly 6 or 8 show as reached, and any
                // requirement above the level shows as failed.
                if(6 == ipd.mNeedParam1)
                {
                    tierLabel += makespan("i_title_plus_succ",kak);
                    msg = makespan("i_title_plus_succ",msg);
                    count = 1;
                    res = true;
                }
                if(8 == ipd.mNeedParam1)
                {
                    tierLabel += makespan("i_title_plus_succ",kak);
                    msg = makespan("i_title_plus_succ",msg);
                    count = 1;
                    res = true;
                }
                if(item.mLevel < ipd.mNeedParam1)
                {
                    tierLabel += makespan("i_title_plus_fail",kak);
                    msg = makespan("i_title_plus_fail",msg);
                    res = true;
                }
            }
            else if(item.mLevel >= 10)
            {
                // From level 10 up there is no fail check. Requirements of 6, 8 or 10 show as
                // reached, and any other value leaves res false.
                if(6 == ipd.mNeedParam1)
                {
                    tierLabel += makespan("i_title_plus_succ",kak);
                    msg = makespan("i_title_plus_succ",msg);
                    count = 1;
                    res = true;
                }
                if(8 == ipd.mNeedParam1)
                {
                    tierLabel += makespan("i_title_plus_succ",kak);
                    msg = makespan("i_title_plus_succ",msg);
                    count = 1;
                    res = true;
                }
                if(10 == ipd.mNeedParam1)
                {
                    tierLabel += makespan("i_title_plus_succ",kak);
                    msg = makespan("i_title_plus_succ",msg);
                    count = 1;
                    res = true;
                }
            }

            // When no band check matched, the method returns "" without building any attribute
            // lines.
            if(res)
            {
                // Each attribute line is "<br>" + tierLabel + value + msg. count, which is 1 after
                // a success match and 0 otherwise, is passed through to the attribute helpers. The
                // last argument is a suffix, either "" or "%".
                string blk=tip_make_equip_plus_attr2(PromptString.cItemTipActivateAC,ipd.mAC,ipd.mACMax,count,"");
                if(blk.Length > 0)
                {
                    kar += "<br>" + tierLabel+blk+msg;
                }
                blk=tip_make_equip_plus_attr2(PromptString.cItemTipActivateMAC,ipd.mMAC,ipd.mMACMax,count,"");
                if(blk.Length > 0)
                {
                    kar += "<br>" + tierLabel+blk+msg;
                }
                blk=tip_make_equip_plus_attr2(PromptString.cItemTipActivateDC,ipd.mDC,ipd.mDCMax,count,"");
                if(blk.Length > 0)
                {
                    kar += "<br>" + tierLabel+blk+msg;
                }
                blk=tip_make_equip_plus_attr2(PromptString.cItemTipActivateMC,ipd.mMC,ipd.mMCMax,count,"");
                if(blk.Length > 0)
                {
                    kar += "<br>" + tierLabel+blk+msg;
                }
                blk=tip_make_equip_plus_attr2(PromptString.cItemTipActivateSC,ipd.mSC,ipd.mSCMax,count,"");
                if(blk.Length > 0)
                {
                    kar += "<br>" + tierLabel+blk+msg;
                }
                blk=tip_make_equip_plus_attr(PromptString.cItemTipLuck,ipd.mLuck,count,"");
                if(blk.Length > 0)
                {
                    kar += "<br>" + tierLabel+blk+msg;
                }
                blk=tip_make_equip_plus_attr(PromptString.cItemTipUnluck,ipd.mCurse,count,"");
                if(blk.Length > 0)
                {
                    kar += "<br>" + tierLabel+blk+msg;
                }
                blk=tip_make_equip_plus_attr(PromptString.cItemTipAcc,ipd.Accuracy,count,"");
                if(blk.Length > 0)
                {
                    kar += "<br>" + tierLabel+blk+msg;
                }
                blk=tip_make_equip_plus_attr(PromptString.cItemTipDodge,ipd.Dodge,count,"");
                if(blk.Length > 0)
                {
                    kar += "<br>" + tierLabel+blk+msg;
                }
                // Magic resistance is shown as a percentage of mMaxMagicAnti, truncated to an int.
                // For example, 30 out of 200 gives 30 / 200 * 100 = 15, shown as 15%.
                blk=tip_make_equip_plus_attr(PromptString.cItemTipMDodge,(int)((float)ipd.AntiMagic/mMaxMagicAnti*100),count,"%");
                if(blk.Length > 0)
                {
                    kar += "<br>" + tierLabel+blk+msg;
                }
                // Poison resistance is scaled by ten for display, so 3 shows as 30%.
                blk=tip_make_equip_plus_attr(PromptString.cItemTipPosionDodge,ipd.AntiPosion*10,count,"%");
                if(blk.Length > 0)
                {
                    kar += "<br>" + tierLabel+blk+msg;
                }
                blk=tip_make_equip_plus_attr(PromptString.cItemTipMaxHp,ipd.MaxHP,count,"");
                if(blk.Length > 0)
                {
                    kar += "<br>" + tierLabel+blk+msg;
                }
                blk=tip_make_equip_plus_attr(PromptString.cItemTipMaxMp,ipd.MaxMP,count,"");
                if(blk.Length > 0)
                {
                    kar += "<br>" + tierLabel+blk+msg;
                }

                // The percentage HP and MP bonuses reuse the flat HP and MP labels. They differ
                // from the flat lines only by the "%" suffix.
                blk=tip_make_equip_plus_attr(PromptString.cItemTipMaxHp,ipd.MaxHPPres,count,"%");
                if(blk.Length > 0)
                {
                    kar += "<br>" + tierLabel+blk+msg;
                }
                blk=tip_make_equip_plus_attr(PromptString.cItemTipMaxMp,ipd.MaxMPPres,count,"%");
                if(blk.Length > 0)
                {
                    kar += "<br>" + tierLabel+blk+msg;
                }
            }

            return kar;
        }

        /// <summary>
        /// Lists the item's upgrade bonuses for the five max stats from the mUpd fields, joined
        /// with "&lt;br&gt;".
        /// </summary>
        public string tip_make_equip_upgrade(InterItem item, InterItemDef item_define)
        {
            string str="";
            string kar="";
            kar = tip_make_equip_upgrade_base(PromptString.cItemTipMaxAC,item.mUpdAC);
            if(kar.Length > 0)
            {
                if(str.Length > 0)
                {
                    str += "<br>";
                }
                str += kar;
            }

            kar = tip_make_equip_upgrade_base(PromptString.cItemTipMaxMAC,item.mUpdMAC);
            if(kar.Length > 0)
            {
                if(str.Length > 0)
                {
                    str += "<br>";
                }
                str += kar;
            }

            kar = tip_make_equip_upgrade_base(PromptString.cItemTipMaxDC,item.mUpdDC);
            if(kar.Length > 0)
            {
                if(str.Length > 0)
                {
                    str += "<br>";
                }
                str += kar;
            }

            kar = tip_make_equip_upgrade_base(PromptString.cItemTipMaxMC,item.mUpdMC);
            if(kar.Length > 0)
            {
                if(str.Length > 0)
                {
                    str += "<br>";
                }
                str += kar;
            }

            kar = tip_make_equip_upgrade_base(PromptString.cItemTipMaxSC,item.mUpdSC);
            if(kar.Length > 0)
            {
                if(str.Length > 0)
                {
                    str += "<br>";
                }
                str += kar;
            }

            // The header, including the remaining count 10 - mUpgradeCount (for example, 3
            // upgrades leave 7), is prepended only when at least one stat line exists.
            if(str.Length > 0)
            {
                str = makespan("i_title_upgrade",PromptString.cItemTipUpdProp)
                    +makespan("i_desp", "(剩余强化次数" + (10 - item.mUpgradeCount) + ")")
                    +"<br>" + str;
            }
            return str;
        }

        /// <summary>
        /// Returns the crit-rate line only for a positive mCritRate, otherwise "".
        /// </summary>
        public string tip_make_crite(InterItem item)
        {
            string str="";

            if(item.mCritRate > 0)
            {
                str = makespan("i_title_upgrade",PromptString.cItemCriteRate + item.mCritRate);
            }
            return str;
        }

        /// <summary>
        /// Builds the equipment tooltip as named sections. It always adds Name, Power, Attribute,
        /// ShenQi, Stone and Desp. It adds UpgradeCount, FuMo, Strengthen and SellPrice only when
        /// their conditions hold. A targetID of -1 means the main character.
        /// </summary>
        public Dictionary<string, string> ItemTipEquipment(InterItem item, InterItemDef item_define
                                              , InterItem item_Icontrast, InterItemDef item_contrast
                                              , bool ChangeColor, bool sell_price, bool strong,int targetID=-1)
        {
            // Each key is added exactly once, because Dictionary.Add would throw on a repeated
            // key. str is cleared after every section so the next section starts empty.
            Dictionary<string, string> mlog=new Dictionary<string, string>();
            string str="";
            string kar="";

            str += tip_make_name(item, item_define);

            kar = tip_make_duration(item);
            if(kar.Length > 0)
            {
                str += "<br>" + kar;
            }

            kar = tip_make_need(item_define);
            if (kar.Length > 0)
            {
                str += "<br>" + kar;
            }

            // The Name section joins the name, the durability and the requirement text with
            // "<br>", skipping any part that came back empty.
            mlog.Add("Name",str);

            str = "";
            kar = tip_make_equip_ComatEffectiveness(item, item_define,item_Icontrast, item_contrast, ChangeColor);
            if(kar.Length > 0)
            {
                str = str+kar;
            }
            mlog.Add("Power",str);

            str = "";
            // UpgradeCount appears only when the item has been upgraded at least once. str is
            // cleared inside the branch so Attribute does not inherit it.
            if( item.mUpgradeCount > 0 )
            {
                str += makespan("i_desp","强化:                                                    +" + item.mUpgradeCount);
                mlog.Add("UpgradeCount",str);
                str = "";
            }

            // targetID is passed so the base attribute builder can read the right character.
            kar = tip_make_equip_base(item,item_define,item_Icontrast,item_contrast,ChangeColor,targetID);
            if(kar.Length > 0)
            {
                str += PromptString.cTipBaseAttribute + kar;
            }
            mlog.Add("Attribute",str);

            str = "";

            // IsItemFuMo returns true when no attach value is positive. This block therefore runs
            // only when at least one of the six attach values is above zero, and it always lists
            // all six rows.
            if (!IsItemFuMo(item))
            {
                str += PromptString.cTipFuMoAttribute;
                // Each flag packs a name index in its hundreds and a star count in its low digits.
                // For example, flag 305 uses ArriteName[2] with 5 stars, and any flag below 100
                // uses index 0. The value drops its last three digits when shown, so 12345 shows
                // "12", and a value of three characters or fewer shows no digits.
                str = str + "[87ba55][" + AddSpace(GetStarNum(item.magicflag1)) + "星] " + ArriteName[item.magicflag1 < 100 ? 0 : item.magicflag1 / 100-1] + "      +" + item.magicAttach1.ToString().Substring(0, Math.Max(0, item.magicAttach1.ToString().Length - 3)) + "<br>";
                // Flags 2 to 6 use the same row format as flag 1. The colour opened by "[87ba55]"
                // in the first row stays open across all of them.
                str = str + "[" + AddSpace(GetStarNum(item.magicflag2)) + "星] " + ArriteName[item.magicflag2 < 100 ? 0 : item.magicflag2 / 100 - 1] + "      +" + item.magicAttach2.ToString().Substring(0, Math.Max(0, item.magicAttach2.ToString().Length - 3)) + "<br>";
                str = str + "[" + AddSpace(GetStarNum(item.magicflag3)) + "星] " + ArriteName[item.magicflag3 < 100 ? 0 : item.magicflag3 / 100 - 1] + "      +" + item.magicAttach3.ToString().Substring(0, Math.Max(0, item.magicAttach3.ToString().Length - 3)) + "<br>";
                str = str + "[" + AddSpace(GetStarNum(item.magicflag4)) + "星] " + ArriteName[item.magicflag4 < 100 ? 0 : item.magicflag4 / 100 - 1] + "      +" + item.magicAttach4.ToString().Substring(0, Math.Max(0, item.magicAttach4.ToString().Length - 3)) + "<br>";
                str = str + "[" + AddSpace(GetStarNum(item.magicflag5)) + "星] " + ArriteName[item.magicflag5 < 100 ? 0 : item.magicflag5 / 100 - 1] + "      +" + item.magicAttach5.ToString().Substring(0, Math.Max(0, item.magicAttach5.ToString().Length - 3)) + "<br>";
                // The sixth row closes the FuMo colour with "[-]" before its line break.
                str = str + "[" + AddSpace(GetStarNum(item.magicflag6)) + "星] " + ArriteName[item.magicflag6 < 100 ? 0 : item.magicflag6 / 100 - 1] + "      +" + item.magicAttach6.ToString().Substring(0, Math.Max(0, item.magicAttach6.ToString().Length - 3)) + "[-]<br>";
                mlog.Add("FuMo",str);
                str = "";
            }

            // The set text and the ShenQi text share the ShenQi key. The set part comes first.
            kar = tip_make_equip_suit(item_define,targetID);
            if(kar.Length > 0)
            {
                str = str + kar;
            }

            kar = tip_make_equip_ShenQi(item_define);
            if(kar.Length > 0)
            {
               str += kar;
            }
            mlog.Add("ShenQi",str);
            str = "";

            // The whole-body strengthening section is built only when strong is set.
            if(strong)
            {
                kar = make_equipment_tips(item,item_define,targetID);
                if(kar.Length > 0)
                {
                    str += PromptString.cTipEquipMent + kar;
                }
                mlog.Add("Strengthen",str);
                str = "";
            }

            // The gem inlay section is filled only for ordinary equipment, meaning not magic
            // equipment, a gem stone or YuanShen equipment. The Stone key is still added with an
            // empty value otherwise.
            if(InterItemDef.IsEquipment(item.mTypeID)
               && !InterItemDef.IsMagicEquipment(item.mTypeID)
               && !InterItemDef.IsGemStone(item.mTypeID)
               && !InterItemDef.IsYuanShenEquip(item.mTypeID) )
            {
                kar = tip_make_gem_star(item,item_define);
                if(kar.Length > 0)
                {
                    str += PromptString.cTipGemInaly + kar;
                }
            }
            mlog.Add("Stone",str);
            str = "";
            // The SellPrice key exists only when sell_price is requested.
            if(sell_price)
            {

                kar = tip_make_sell_price(item,item_define);

                if(kar.Length > 0)
                {
                    str += kar;
                }

                mlog.Add("SellPrice",str);
                str = "";
            }
            // The description keeps its header only when there is description text.
            kar = tip_make_desp(item_define);
            if(kar.Length > 0)
            {
                str += PromptString.cTipItemDescription + kar;
            }
            mlog.Add("Desp",str);

            return mlog;
        }

        /// <summary>
        /// Builds the set-bonus text for the item's set. It counts matching worn pieces in the
        /// slots listed in suitPositions, for the main character or for a visible target. A tier is
        /// coloured "i_need_ok" once its suitNum is no greater than that count.
        /// </summary>
        string tip_make_equip_suit(InterItemDef interItemDef,int targetId = -1)
        {
            string str="";
            bool isSkillSuit = false;
            bool isPercent=false;
            bool jobSuit=false;

            int wornCount=0;
            int[] suitPositions = new int[]{
                -4, -6, -8, -10, -11, -12, -13, -14, -18, -20, -22
                ,-30, -32, -33, -36, -38, -39, -40, -41, -42, -44, -46, -48};
            string keys = "";

            // The set id is the SubType minus 100000. For example, SubType 100023 looks up set 23.
            // An unknown set returns "" before any worn items are examined.
            int suitKey = interItemDef.SubType-100000;
            if(!mSuitSetDesp.ContainsKey(suitKey))
            {
                return str;
            }
            Dictionary<string,object> suitDesp = mSuitSetDesp[suitKey];

            // The count covers only the listed slot ids. A slot that is missing from the item map
            // is skipped.
            for(int i=0;i<suitPositions.Length;i++)
            {
                // targetId -1 or the main character's own id counts the main character's items.
                // Any other id counts the items of that entry in mMap.mMiniGhosts.
                if((mMainCharacter.mID == targetId) || (targetId == -1))
                {
                    if(mMainCharacter.mItems.ContainsKey(suitPositions[i]))
                    {
                        if(mItemDesp2[mMainCharacter.mItems[suitPositions[i]].mTypeID].SubType == interItemDef.SubType)
                        {
                            wornCount++;
                        }
                    }
                }else{
                    // If the target is not present in mMiniGhosts, the whole set tip is "". This
                    // happens on the first slot checked.
                    if(mMap.mMiniGhosts.ContainsKey((uint)targetId))
                    {
                        if(mMap.mMiniGhosts[(uint)targetId].mInfoItems.ContainsKey(suitPositions[i]))
                        {
                            if(mItemDesp2[mMap.mMiniGhosts[(uint)targetId].mInfoItems[suitPositions[i]].mTypeID].SubType == interItemDef.SubType)
                            {
                                wornCount++;
                            }
                        }
                    }else{
                        return "";
                    }
                }
            }

            // The set name comes first on its own line, followed by one line per tier attribute.
            str +=suitDesp["name"]+"<br>";

            // iSize gives how many tier entries to read from paramlist. Within each entry, size
            // gives how many attribute keys and values to read.
            for(int k=0;k<(int)suitDesp["iSize"];k++)
            {
                Dictionary<string,object> suitParam = ((List<Dictionary<string,object>>)suitDesp["paramlist"])[k];
                List<int> values = (List<int>)suitParam["iValue"];
                // strAttribs is a colon-separated key list that lines up with iValue by index. For
                // example, "dc:hp" with values [5, 100] yields two lines, DC +5 and HP +100.
                string[] attribKeys = ((string)suitParam["strAttribs"]).Split(new char[]{':'}, StringSplitOptions.RemoveEmptyEntries);
                // A tier is styled "i_need_ok" once enough pieces are worn. For example, suitNum 3
                // with 2 worn pieces shows in "i_gray".
                string style = (int)suitParam["suitNum"] <= wornCount?"i_need_ok":"i_gray";
                for(int l=0;l<(int)suitParam["size"];l++)
                {
                    // Each short attribute key maps to its display label. The three skill keys set
                    // no label and mark the attribute as a skill-set entry instead.
                    switch(attribKeys[l])
                    {
                    case "dc":
                        keys = PromptString.cItemTipDC;
                        break;
                    case "mdc":
                        keys = PromptString.cItemTipMaxDC;
                        break;
                    case "mc":
                        keys = PromptString.cItemTipMC;
                        break;
                    case "mmc":
                        keys = PromptString.cItemTipMaxMC;
                        break;
                    case "sc":
                        keys = PromptString.cItemTipSC;
                        break;
                    case "msc":
                        keys = PromptString.cItemTipMaxSC;
                        break;
                    case "hp":
                        keys = PromptString.cItemTipMaxHp;
                        break;
                    case "mp":
                        keys = PromptString.cItemTipMaxMp;
                        break;
                    case "ac":
                        keys = PromptString.cItemTipAC;
                        break;
                    case "acm":
                        keys = PromptString.cItemTipMaxAC;
                        break;
                    case "mac":
                        keys = PromptString.cItemTipMAC;
                        break;
                    case "macm":
                        keys = PromptString.cItemTipMaxMAC;
                        break;
                    case "luck":
                        keys = PromptString.cItemTipLuck;
                        break;
                    case "cr":
                        keys = PromptString.cItemCriteRate;
                        break;
                    case "acc":
                        keys = PromptString.cItemTipAcc;
                        break;
                    case "dod":
                        keys = PromptString.cItemTipDodge;
                        break;
                    // For the skill keys, the class check always uses the main character's job,
                    // even when another target's set is being shown.
                    case "zs":
                        isSkillSuit = true;
                        if (mMainCharacter.mJob == (int)EActorTempl.CharacterWarrior)
                        {
                            jobSuit = true;
                        }
                        keys = "";
                        break;
                    case "fs":
                        isSkillSuit = true;
                        if(mMainCharacter.mJob == (int)EActorTempl.CharacterWizard)
                        {
                            jobSuit = true;
                        }
                        keys = "";
                        break;
                    case "ds":
                        isSkillSuit = true;
                        if(mMainCharacter.mJob == (int)EActorTempl.CharacterPriest)
                        {
                            jobSuit = true;
                        }
                        keys = "";
                        break;
                    }
                    // isSkillSuit and jobSuit are reset after use because they are declared outside
                    // the loops. Otherwise they would carry over into the next attribute.
                    if(isSkillSuit){
                        isSkillSuit = false;
                        if(jobSuit)
                        {
                            jobSuit=false;
                            if(isPercent){
                                // A skill entry is shown only when the class matches, and its text
                                // is the skill-set name found by the attribute value. A
                                // non-matching skill entry adds no line.
                                str += makespan(style,"(" + suitParam["suitNum"] + "件)" + mSkillSuitName[values[l]] + "%<br>");
                            }else{
                                str += makespan(style,"(" + suitParam["suitNum"] + "件)" + mSkillSuitName[values[l]] + "<br>");
                            }
                        }
                    }else{
                        if(isPercent){
                            // A normal attribute line is the tier size, the label and "+value".
                            // For example, a 2-piece tier with DC 5 shows "(2件)" followed by the
                            // DC label and "：+5".
                            str += makespan(style,"(" + suitParam["suitNum"] + "件)" + keys + "：+" + values[l] + "%<br>");
                        }else{
                            str += makespan(style,"(" + suitParam["suitNum"] + "件)" + keys + "：+" + values[l] + "<br>");
                        }
                    }
                }
            }
            return str;
        }

        /// <summary>
        /// Builds the whole-body strengthening lines. power is a character's total upgrade count.
        /// From 6 upward it turns into a fraction that scales each stat of the item definition.
        /// </summary>
        string make_equipment_tips(InterItem item, InterItemDef item_define,int targetID)
        {
            string kar="";
            string kak="";
            float num = 0;
            int power=0;
            // For the main character, power is read only when the item is worn, meaning its
            // mPosition is negative. For another target it is read whatever the position, and it
            // stays 0 when the target is not in mMiniGhosts.
            if((mMainCharacter.mID == targetID) || (targetID == -1))
            {
                if(item.mPosition < 0)
                {
                    power = mMainCharacter.mUpgradeCount;
                }
            }else{
                // The ghost lookup is made under a lock on mMap.mMiniGhosts.
                lock (mMap.mMiniGhosts)
                {
                    if(mMap.mMiniGhosts.ContainsKey((uint)targetID))
                    {
                        power = mMap.mMiniGhosts[(uint)targetID].mUpgradeCount;
                    }
                }
            }

            // The fraction comes from the definition at 12000 + power, read as (mDurationMax - 1)
            // / 10000. For example, power 8 with mDurationMax 501 gives 0.05. Below 6, num stays 0
            // and every added value is 0.
            if(power >= 6)
            {
                num = (mItemDesp2[12000+power].mDurationMax-1)/10000f;
            }

            // Each stat passes the item's strong min and max plus the scaled definition min and
            // max. For example, mAC 30 at 0.05 adds 1.
            kar = tip_make_equipment_base_base(PromptString.cItemTipAC,item.mStrongAc,make_equipment_add(item_define.mAC,num),item.mStrongAcMax,make_equipment_add(item_define.mACMax,num));
            if(kar.Length > 0)
            {
                if(kak.Length > 0)
                {
                    kak += "<br>";
                }
                kak += kar;
            }
            kar = tip_make_equipment_base_base(PromptString.cItemTipMAC,item.mStrongMac,make_equipment_add(item_define.mMAC,num),item.mStrongMacMax,make_equipment_add(item_define.mMACMax,num));
            if(kar.Length > 0)
            {
                if(kak.Length > 0)
                {
                    kak += "<br>";
                }
                kak += kar;
            }
            kar = tip_make_equipment_base_base(PromptString.cItemTipDC,item.mStrongDc,make_equipment_add(item_define.mDC,num),item.mStrongDcMax,make_equipment_add(item_define.mDCMax,num));
            if(kar.Length > 0)
            {
                if(kak.Length > 0)
                {
                    kak += "<br>";
                }
                kak += kar;
            }
            kar = tip_make_equipment_base_base(PromptString.cItemTipMC,item.mStrongMc,make_equipment_add(item_define.mMC,num),item.mStrongMcMax,make_equipment_add(item_define.mMCMax,num));
            if(kar.Length > 0)
            {
                if(kak.Length > 0)
                {
                    kak += "<br>";
                }
                kak += kar;
            }
            kar = tip_make_equipment_base_base(PromptString.cItemTipSC,item.mStrongSc,make_equipment_add(item_define.mSC,num),item.mStrongScMax,make_equipment_add(item_define.mSCMax,num));
            if(kar.Length > 0)
            {
                if(kak.Length > 0)
                {
                    kak += "<br>";
                }
                kak += kar;
            }
            // HP and MP use the adv builder with no suffix and both trailing arguments set to 0.
            kar = tip_make_equipment_base_adv(PromptString.cItemTipMaxHp,item.mStrongHp,make_equipment_add(item_define.mMaxHp,num),"",0,0);
            if(kar.Length > 0)
            {
                if(kak.Length > 0)
                {
                    kak += "<br>";
                }
                kak += kar;
            }
            kar = tip_make_equipment_base_adv(PromptString.cItemTipMaxMp,item.mStrongMp,make_equipment_add(item_define.mMaxMp,num),"",0,0);
            if(kar.Length > 0)
            {
                if(kak.Length > 0)
                {
                    kak += "<br>";
                }
                kak += kar;
            }

            // The activation note is appended with "<br>" even when no stat line came before it.
            if(power >= 6)
            {
                kak = kak + "<br>[f29e0e]全身强化" + power + "级已激活[-]";
            }

            return kak;
        }

        /// <summary>
        /// Scales a definition value by flag. A product strictly between 0 and 1 is rounded up to
        /// 1, and any other product is truncated toward zero. For example, 10 * 0.05 = 0.5 gives 1,
        /// and 30 * 0.05 = 1.5 gives 1.
        /// </summary>
        int make_equipment_add(int define,float flag)
        {
            int result=0;
            float size = define*flag;
            if(size < 1 && size > 0)
            {
                result = (int)Math.Ceiling(size);
            }else{
                result = (int)size;
            }
            return result;
        }

        /// <summary>
        /// Builds a tooltip for an item definition alone, with no item instance. It uses a section
        /// layout similar to ItemTipEquipment, plus a Dissipative section and a Power section that
        /// appears only when the value is positive.
        /// </summary>
        public Dictionary<string, string> ItemTipGem(
            InterItemDef item_define, bool sell_price)
        {
            Dictionary<string, string> mlog=new Dictionary<string, string>();
            string str="";
            string kar="";

            str += item_define.mName;

            // The name is coloured according to the quality tiers listed. Any other quality leaves
            // it uncoloured.
            switch((EQuality)item_define.mQuality)
            {
            case EQuality.QuailtyUnique:
                str = "[00b1ff]" + str + "[-]";
                break;
            case EQuality.QuailtySuite:
                str = "[f100ff]" + str + "[-]";
                break;
            case EQuality.QuailtySpecial:
                str = "[fffa00]" + str + "[-]";
                break;
            case EQuality.QuailtyGod:
                str = "[ff8400]" + str + "[-]";
                break;
            case EQuality.QuailtyGodGift:
                str = "[ff0000]" + str + "[-]";
                break;
            }

            // Items that are not gem stones show durability as mDurationMax / 1000 + 1, both as
            // current and as maximum. For example, 5000 gives "6/6" and 999 gives "1/1".
            if(!InterItemDef.IsGemStone(item_define.mTypeID))
            {
                kar = makespan("i_duration",PromptString.cItemDura + (item_define.mDurationMax/1000+1) + "/" + (item_define.mDurationMax/1000+1));
                if(kar.Length > 0)
                {
                    str = str + "<br>" + kar;
                }

            }
            kar = tip_make_need(item_define);
            if(kar.Length > 0)
            {
                str = str + "<br>" + kar;
            }
            mlog.Add("Name",str);
            str = "";

            kar = tip_make_dissipative(item_define);
            if(kar.Length > 0)
            {
                str = str+kar;
            }
            mlog.Add("Dissipative",str);
            str = "";

            // The Power key is added only when mComatEffectiveness is positive.
            if(item_define.mComatEffectiveness > 0)
            {
                kar = makespan("i_power",PromptString.cItemTipPower+":" + item_define.mComatEffectiveness);
                if(kar.Length > 0)
                {
                    str += kar;
                }
                mlog.Add("Power",str);
                str = "";
            }

            kar = make_gem_base_tip(item_define);
            if(kar.Length > 0)
            {
                str += PromptString.cTipBaseAttribute + kar;
            }
            mlog.Add("Attribute",str);

            str = "";
            // No target id is passed, so the set count uses the main character's worn items.
            kar = tip_make_equip_suit(item_define);
            if(kar.Length > 0)
            {
                str = str+kar;
            }

            kar = tip_make_equip_ShenQi(item_define);
            if(kar.Length > 0)
            {
                str += kar;
            }
            mlog.Add("ShenQi",str);
            str = "";

            if(InterItemDef.IsEquipment(item_define.mTypeID) &&
               !InterItemDef.IsMagicEquipment(item_define.mTypeID) &&
               !InterItemDef.IsGemStone(item_define.mTypeID) &&
               !InterItemDef.IsYuanShenEquip(item_define.mTypeID) )
            {
                // No item instance exists here, so the gem-star builder gets null and works from
                // the definition alone.
                kar = tip_make_gem_star(null,item_define);
                if(kar.Length > 0)
                {
                    str += PromptString.cTipGemInaly + kar;
                }
            }
            mlog.Add("Stone",str);
            str = "";

            kar = tip_make_desp(item_define);
            if(kar.Length > 0)
            {
                str += PromptString.cTipItemDescription + kar + "  ";
            }
            // Desp always ends with "<br>", even when there is no description text.
            str += "<br>";
            mlog.Add("Desp",str);
            return mlog;
        }

        /// <summary>
        /// Returns true when all six attach values are zero or negative, and false as soon as any
        /// one of them is positive.
        /// </summary>
        public bool IsItemFuMo(InterItem it)
        {
            if (it.magicAttach1 <= 0 && it.magicAttach2 <= 0 && it.magicAttach3 <= 0 && it.magicAttach4 <= 0 && it.magicAttach5 <= 0 && it.magicAttach6 <= 0) 
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Takes the last two digits of a flag with three or more characters, and the last digit
        /// otherwise. For example, 305 gives 5, 1234 gives 34 and 47 gives 7.
        /// </summary>
        private int GetStarNum(int FlagNum) 
        {
            return FlagNum % (FlagNum.ToString().Length > 2 ? 100 : 10);
        }

        /// <summary>
        /// Pads a value of 9 or less with a space on each side, so 5 becomes " 5 ". This gives it
        /// the same width as two-digit values, which are returned unpadded, so 12 becomes "12".
        /// </summary>
        private string AddSpace(int index) 
        {
            if (index <= 9) 
            {
                return " " + index + " ";
            }
            return "" + index;
        }
    }

}
