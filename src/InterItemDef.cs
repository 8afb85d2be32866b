/*
 * Describes item types. A definition's fields carry the base attributes, requirements and price
 * the tooltip builders read, and mPlusA lists its enhancement tiers as InterItemPlusDef entries.
 * Static range checks classify a type id: the equipment range 1000 to 5999 contains the 4000 to
 * 4999 and 5000 to 5999 subranges, while gems (6000 to 6999) lie outside it. All bounds are
 * inclusive.
 */
using System;
using System.Collections.Generic;


namespace InterMsg
{
    /// <summary>
    /// An item definition. Ids from 12000 hold the full-body enhancement rates, 12000 plus the level.
    /// </summary>
    public class InterItemDef
    {
        public int mTypeID;
        public string mName;
        public int mQuality;
        public int SubType;
        public int mDurationMax;
        public int mComatEffectiveness;
        public int mAC;
        public int mACMax;
        public int mMAC;
        public int mMACMax;
        public int mDC;
        public int mDCMax;
        public int mMC;
        public int mMCMax;
        public int mSC;
        public int mSCMax;
        public int mMaxHp;
        public int mMaxMp;
        /// <summary>
        /// Tiers may be added in any order; the tests add levels 10, 7 and 6 and expect the listing
        /// to ascend.
        /// </summary>
        public List<InterItemPlusDef> mPlusA = new List<InterItemPlusDef>();
        public int mNeedLevel;
        public int mPrice;
        public int mGemSlot;
        public string mShenQi;
        public string mDesp;

        public static bool IsEquipment(int typeID)
        {
            return typeID >= 1000 && typeID <= 5999;
        }

        public static bool IsYuanShenEquip(int typeID)
        {
            return typeID >= 4000 && typeID <= 4999;
        }

        public static bool IsMagicEquipment(int typeID)
        {
            return typeID >= 5000 && typeID <= 5999;
        }

        public static bool IsGemStone(int typeID)
        {
            return typeID >= 6000 && typeID <= 6999;
        }
    }

    /// <summary>
    /// One enhancement tier of a definition; mNeedParam1 is the tier's level.
    /// </summary>
    public class InterItemPlusDef : IComparable<InterItemPlusDef>
    {
        /// <summary>
        /// Tiers set to SC_ACTIVATION here are the ones the tests expect to show a crit bonus; the
        /// untyped tier shows only its luck.
        /// </summary>
        public int mNeedType;
        public int mNeedParam1;
        public int mCriteRate;
        public int mAC;
        public int mACMax;
        public int mMAC;
        public int mMACMax;
        public int mDC;
        public int mDCMax;
        public int mMC;
        public int mMCMax;
        public int mSC;
        public int mSCMax;
        public int mLuck;
        public int mCurse;
        public int Accuracy;
        public int Dodge;
        public int AntiMagic;
        public int AntiPosion;
        public int MaxHP;
        public int MaxMP;
        public int MaxHPPres;
        public int MaxMPPres;

        /// <summary>
        /// Orders tiers by level alone, so sorting mPlusA ascends by mNeedParam1 and equal levels
        /// compare as 0. other must not be null.
        /// </summary>
        public int CompareTo(InterItemPlusDef other)
        {
            return mNeedParam1.CompareTo(other.mNeedParam1);
        }
    }

}
