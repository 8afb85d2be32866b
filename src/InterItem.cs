using System.Collections.Generic;


namespace InterMsg
{
    /// <summary>
    /// One item a player holds. A negative mPosition is the EEquipPos slot it is worn in.
    /// </summary>
    public class InterItem
    {
        public int mTypeID;
        public int mPosition;
        public int mLevel;
        public int mUpgradeCount;
        public int mCritRate;
        public int mDuration;
        public int mDurationMax;
        public int mUpdAC;
        public int mUpdMAC;
        public int mUpdDC;
        public int mUpdMC;
        public int mUpdSC;
        public int mStrongAc;
        public int mStrongAcMax;
        public int mStrongMac;
        public int mStrongMacMax;
        public int mStrongDc;
        public int mStrongDcMax;
        public int mStrongMc;
        public int mStrongMcMax;
        public int mStrongSc;
        public int mStrongScMax;
        public int mStrongHp;
        public int mStrongMp;
        public int magicflag1;
        public int magicflag2;
        public int magicflag3;
        public int magicflag4;
        public int magicflag5;
        public int magicflag6;
        public int magicAttach1;
        public int magicAttach2;
        public int magicAttach3;
        public int magicAttach4;
        public int magicAttach5;
        public int magicAttach6;
        // Gem type ids in socket order; 0 is an empty socket.
        public List<int> mGems = new List<int>();
    }

}
