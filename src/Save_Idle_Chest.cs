using UnityEngine;

#region Idle Expchest Seed
/// <summary>
/// Seed used to assign player variable that will impact expchest
/// </summary>
[System.Serializable]
public class IdleExpChestSeed
{
    public float XP;
    public float E_XP;

}
#endregion
#region Idle Currency Chest Seed
/// <summary>
/// Seed used to assign player variable that will impact goldchest
/// </summary>
[System.Serializable]
public class IdleCurrencyChestSeed
{
    public float Gold;
    public int Mut_C;

    public int Chaos_C;
}
#endregion
#region IdleChest Seed
/// <summary>
/// Saves the seed we used to generate our idle chest.
/// </summary>
[System.Serializable]
public class IdleChestSeed
{
    public float Exp;
    public float Gold;
    public int Mut_C;
    public int Chaos_C;

}
#endregion

#region Ascend data
/// <summary>
/// saves the data of our ascension mechanic
/// </summary>
[System.Serializable]
public class AscendSaveInfo
{
    public int ascendedLevel;
}
#endregion
