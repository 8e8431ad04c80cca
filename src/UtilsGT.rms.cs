using System;

public partial class RMScript : RandomMap 
{
    private int _gtPlayerLevel;

    /// <summary>
    /// Reads the player's level from PlayerLevel, the starting level when unset, capped at the top level.
    /// </summary>
    public void UtilsGT_PreInit()
    {
        _gtPlayerLevel = Math.Min(VariableGet("PlayerLevel", _gtStartingPlayerLevel), _gtMaxPlayerLevel);
    }

    /// <summary>
    /// Creates a trigger that sets the quest variable GT_PlayerTier to the player's tier.
    /// </summary>
    public void UtilsGT_Init()
    {
        CreateTrigger("GT_" + _gtCurrentTrackingIndex++);
        TriggerEffect_QuestVarSet(_gtPlayerTier, _gtPlayerLevel / _gtLevelsPerTier);
    }
}
