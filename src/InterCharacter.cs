using System.Collections.Generic;


namespace InterMsg
{
    /// <summary>
    /// The main character, with its worn and carried items by position.
    /// </summary>
    public class InterCharacter
    {
        public int mID;
        public int mJob;
        public int mLevel;
        public int mUpgradeCount;
        public Dictionary<int, InterItem> mItems = new Dictionary<int, InterItem>();
    }

    public class InterMap
    {
        public Dictionary<uint, InterMiniGhost> mMiniGhosts = new Dictionary<uint, InterMiniGhost>();
    }

    /// <summary>
    /// Another player seen on the map, with the items of theirs that the client has been sent.
    /// </summary>
    public class InterMiniGhost
    {
        public int mUpgradeCount;
        public Dictionary<int, InterItem> mInfoItems = new Dictionary<int, InterItem>();
    }

    /// <summary>
    /// The full-body enhancement bonus of one slot.
    /// </summary>
    public class InterEquipWindow
    {
        public int mAddAC;
        public int mAddACMax;
        public int mAddMAC;
        public int mAddMACMax;
        public int mAddDC;
        public int mAddDCMax;
        public int mAddMC;
        public int mAddMCMax;
        public int mAddSC;
        public int mAddSCMax;
        public int mAddHp;
        public int mAddMp;
    }

}
