public partial class RMScript : RandomMap 
{
    /// <summary>
    /// The villager protounit of the player's civ, such as No_Civ_Villager.
    /// </summary>
    public string UtilsCH_GetVillager(int playerID)
    {
        return GetPlayerCiv(playerID) + "_Civ_Villager";
    }

    public string UtilsCH_GetUtilityBoat(int playerID)
    {
        return GetPlayerCiv(playerID) + "_Civ_UtilityBoat";
    }

    /// <summary>
    /// Forbids the player's civ's unit with the given suffix, such as Gr_Bldg_GuardTower for
    /// "Bldg_GuardTower". The effect goes into the current trigger.
    /// </summary>
    public void UtilsCH_ForbidUnitTypeBySuffix(int playerID, string suffix)
    {
        TriggerEffect_ForbidAndDisableUnit(playerID, GetPlayerCiv(playerID) + "_" + suffix);
    }
}
