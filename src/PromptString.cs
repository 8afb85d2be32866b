/*
 * Holds the Chinese labels and section headers the tooltip code concatenates. Value labels such as
 * cItemTipDC carry no colon, so the builders append a full-width "：". cItemTipPower is instead
 * followed by an ASCII ":" in tip_make_equip_ComatEffectiveness.
 */
namespace InterMsg
{
    /// <summary>
    /// The tooltip's labels and section headers.
    /// </summary>
    public static class PromptString
    {
        public const string cItemTipAC = "物理防御";
        public const string cItemTipMAC = "魔法防御";
        public const string cItemTipDC = "攻击";
        public const string cItemTipMC = "魔法";
        public const string cItemTipSC = "道术";
        public const string cItemTipMaxAC = "最大物理防御";
        public const string cItemTipMaxMAC = "最大魔法防御";
        public const string cItemTipMaxDC = "最大攻击";
        public const string cItemTipMaxMC = "最大魔法";
        public const string cItemTipMaxSC = "最大道术";
        public const string cItemTipMaxHp = "生命上限";
        public const string cItemTipMaxMp = "魔法上限";
        /// <summary>
        /// Shorter labels used for the tier lines in tip_make_equip_plus_one.
        /// </summary>
        public const string cItemTipActivateAC = "物防";
        public const string cItemTipActivateMAC = "魔防";
        public const string cItemTipActivateDC = "攻击";
        public const string cItemTipActivateMC = "魔法";
        public const string cItemTipActivateSC = "道术";
        public const string cItemTipLuck = "幸运";
        public const string cItemTipUnluck = "诅咒";
        public const string cItemTipAcc = "准确";
        public const string cItemTipDodge = "敏捷";
        public const string cItemTipMDodge = "魔法躲避";
        public const string cItemTipPosionDodge = "毒物躲避";
        public const string cItemCriteRate = "暴击";
        public const string cItemTipUpdProp = "升级属性";
        /// <summary>
        /// This label and the need-level and sell-price labels include their own full-width colon,
        /// so callers append the number directly, as in "需要等级：35".
        /// </summary>
        public const string cItemDura = "持久：";
        public const string cItemTipPower = "战斗力";
        public const string cItemTipNeedLevel = "需要等级：";
        public const string cItemTipSellPrice = "出售价格：";
        public const string cItemTipDissipative = "消耗品：使用后消失";
        public const string cTipGemEmpty = "未镶嵌";

        /// <summary>
        /// Each header ends in "&lt;br&gt;" and is put in front of a section's body as is; the
        /// tests show this with cTipBaseAttribute before the attribute span.
        /// </summary>
        public const string cTipBaseAttribute = "基础属性<br>";
        public const string cTipFuMoAttribute = "附魔属性<br>";
        public const string cTipEquipMent = "全身强化<br>";
        public const string cTipGemInaly = "宝石镶嵌<br>";
        public const string cTipItemDescription = "物品描述<br>";
    }

}
