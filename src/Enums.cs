/*
 * Numeric codes shared by items, definitions and the character: negative slot positions used as
 * item dictionary keys, quality levels 1 to 5 that pick the name's tag, job values, and the
 * enhancement tier type.
 */
namespace InterMsg
{
    public enum EEquipPos
    {
        EquipPosWeapon = -4,
        EquipPosWeapon1 = -6,
        EquipPosDress = -8,
        EquipPosHat = -10,
        EquipPosNecklace = -11,
        EquipPosArm = -12,
        EquipPosHand = -13,
        EquipPosRing1 = -14,
        EquipPosRing2 = -18,
        EquipPosBracelet1 = -20,
        EquipPosBracelet2 = -22,
        EquipPosBoots = -30,
    }

    public enum EQuality
    {
        QuailtyUnique = 1,
        QuailtySuite = 2,
        QuailtySpecial = 3,
        QuailtyGod = 4,
        QuailtyGodGift = 5,
    }

    public enum EActorTempl
    {
        CharacterWarrior = 100,
        CharacterWizard = 101,
        CharacterPriest = 102,
    }

    public enum EStrengthChangeType
    {
        SC_ACTIVATION = 1,
    }

}
