/*
 * Builds a map from a scenario file and scripts its opening events with game triggers. Main reads
 * the scenario name from a variable and stops early if it is absent; otherwise it loads the
 * scenario, places quest targets and three nuggets, then runs PostInitSetup. PostInitSetup places
 * starting villagers, sets up the ally-failure quest trigger and sends three enemy transports.
 * Most methods here are thin wrappers: each appends one named effect or condition to the trigger
 * that is current and sets its parameters by name, so a trigger must be created or switched to
 * before they are called. SpawnAndMoveBoat links three triggers through event ids, so that a boat
 * moves, unloads, returns and is then destroyed.
 */
using System.Collections.Generic;

public partial class RMScript : RandomMap 
{
    /// <summary>
    /// The army is identified by the pair of its owning player and army id. strPos is passed on
    /// unchanged, so it must already be a location string of the kind GetTriggerLocationString
    /// builds.
    /// </summary>
    public void TriggerEffect_AICreateDefendPlan(int armyPlayerID, int armyID, string strPlanName, string strPos, float engageRange, int evaluationFrequency, float gatherDist)
    {
        AddTriggerEffect("AI Create Defend Plan");
        SetTriggerEffectParamArmy("SrcArmy", armyPlayerID, armyID);
        SetTriggerEffectParam("PlanName", strPlanName);
        SetTriggerEffectParam("Area", strPos);
        SetTriggerEffectParamFloat("EngageRange", engageRange);
        SetTriggerEffectParamInt("EvaluationFrequency", evaluationFrequency);
        SetTriggerEffectParamFloat("GatherDistance", gatherDist);
    }

    public void TriggerEffect_QuestVarEcho(string strQuestVar)
    {
        AddTriggerEffect("Quest Var Echo");
        SetTriggerEffectParam("QVName", strQuestVar);
    }
    
    /// <summary>
    /// strOp is passed as text without any check, so an operator the engine does not accept is not
    /// caught here. The same holds for the check condition below.
    /// </summary>
    public void TriggerEffect_QuestVarModify(string strQuestVar, string strOp, int val)
    {
        AddTriggerEffect("Quest Var Modify");
        SetTriggerEffectParam("QVName", strQuestVar);
        SetTriggerEffectParam("Oper", strOp);
        SetTriggerEffectParamInt("Value", val);
    }

    public void TriggerEffect_QuestVarSet(string strQuestVar, int val)
    {
        AddTriggerEffect("Quest Var Set");
        SetTriggerEffectParam("QVName", strQuestVar);
        SetTriggerEffectParamInt("Value", val);
    }
    
    /// <summary>
    /// The objective is identified by its name within the quest given by questID. PostInitSetup
    /// uses this with "B04_Islands_Ally".
    /// </summary>
    public void TriggerEffect_QuestObjectiveFail(int questID, string strObjectiveName)
    {
        AddTriggerEffect("Quest Objective : Fail");
        SetTriggerEffectParamInt("QuestID", questID);
        SetTriggerEffectParam("ObjectiveName", strObjectiveName);
    }
    
    public void TriggerEffect_QuestObjectiveComplete(int questID, string strObjectiveName)
    {
        AddTriggerEffect("Quest Objective : Complete");
        SetTriggerEffectParamInt("QuestID", questID);
        SetTriggerEffectParam("ObjectiveName", strObjectiveName);
    }
    
    /// <summary>
    /// This is the reverse of TriggerEffect_UnforbidAndEnableUnit. Both take the player and the
    /// proto-unit name and nothing else.
    /// </summary>
    public void TriggerEffect_ForbidAndDisableUnit(int playerID, string strUnit)
    {
        AddTriggerEffect("Forbid and Disable Unit");
        SetTriggerEffectParamInt("PlayerID", playerID);
        SetTriggerEffectParam("ProtoUnit", strUnit);
    }
    
    /// <summary>
    /// Unlike every other wrapper in this class, this one sets no parameters on the effect it adds.
    /// </summary>
    public void TriggerEffect_ModifyUnit()
    {
        AddTriggerEffect("Modify Unit");
    }

    /// <summary>
    /// Forwards to the full overload with the relativity fixed to "Absolute".
    /// </summary>
    public void TriggerEffect_ModifyProtounit(int playerID, string strUnit, ModifyProtoUnitFields field, float delta)
    {
        TriggerEffect_ModifyProtounit(playerID, strUnit, field, delta, "Absolute");
    }

    public void TriggerEffect_ModifyProtounit(int playerID, string strUnit, ModifyProtoUnitFields field, float delta, string strRelativity)
    {
        AddTriggerEffect("Modify ProtoUnit");
        SetTriggerEffectParamInt("PlayerID", playerID);
        SetTriggerEffectParam("ProtoUnit", strUnit);
        // The field is sent as its numeric enum value. Reordering or renumbering
        // ModifyProtoUnitFields therefore changes which stat the effect targets.
        SetTriggerEffectParamInt("Field", (int)field);
        SetTriggerEffectParamFloat("Delta", delta);
        SetTriggerEffectParam("Relativity", strRelativity);
    }

    public void TriggerEffect_UnforbidAndEnableUnit(int playerID, string strUnit)
    {
        AddTriggerEffect("Unforbid and Enable Unit");
        SetTriggerEffectParamInt("PlayerID", playerID);
        SetTriggerEffectParam("ProtoUnit", strUnit);
    }
    
    public void TriggerEffect_SetPlayerDefeated(int playerID)
    {
        AddTriggerEffect("Set Player Defeated");
        SetTriggerEffectParamInt("Player", playerID);
    }
    
    public void TriggerEffect_PlayerDestroyAllUnits(int playerID)
    {
        AddTriggerEffect("Player Destroy All Units");
        SetTriggerEffectParamInt("Player", playerID);
    }

    public void TriggerEffect_PlayerDestroyAllBuildings(int playerID)
    {
        AddTriggerEffect("Player Destroy All Buildings");
        SetTriggerEffectParamInt("Player", playerID);
    }
    
    /// <summary>
    /// The flash flag is a string, not a bool, like the "false" literals that SpawnAndMoveBoat
    /// passes for AttackMove.
    /// </summary>
    public void TriggerEffect_FlareMinimap(int playerID, float duration, string strPos, string strFlashBool)
    {
        AddTriggerEffect("Flare Minimap");
        SetTriggerEffectParamInt("PlayerID", playerID);
        SetTriggerEffectParamFloat("Duration", duration);
        SetTriggerEffectParam("Position", strPos);
        SetTriggerEffectParam("Flash", strFlashBool);
    }
    
    public void TriggerEffect_FlashUI(string strName, int flashLimit, float colorR, float colorG, float colorB)
    {
        AddTriggerEffect("Flash UI");
        SetTriggerEffectParam("Name", strName);
        SetTriggerEffectParamInt("FlashLimit", flashLimit);
        SetTriggerEffectParamFloat("ColorR", colorR);
        SetTriggerEffectParamFloat("ColorG", colorG);
        SetTriggerEffectParamFloat("ColorB", colorB);
    }

    /// <summary>
    /// The start and stop times are ints. eventID is sent as the Event parameter alongside the
    /// message.
    /// </summary>
    public void TriggerEffect_CounterAddTimer(string strName, int startTime, int endTime, string strMsg, int eventID)
    {
        AddTriggerEffect("Counter:Add Timer");
        SetTriggerEffectParam("Name", strName);
        SetTriggerEffectParamInt("Start", startTime);
        SetTriggerEffectParamInt("Stop", endTime);
        SetTriggerEffectParam("Msg", strMsg);
        SetTriggerEffectParamInt("Event", eventID);
    }

    public void TriggerEffect_SetLighting(string setName, float fadeTime)
    {
        AddTriggerEffect("Set Lighting");
        SetTriggerEffectParam("SetName", setName);
        SetTriggerEffectParamFloat("FadeTime", fadeTime);
    }

    public void TriggerEffect_ArmyBuildBuilding(int armyPlayerID, int armyID, string strUnit, string strPos)
    {
        AddTriggerEffect("Army Build Building");
        SetTriggerEffectParamArmy("SrcArmy", armyPlayerID, armyID);
        SetTriggerEffectParam("ProtoUnit", strUnit);
        SetTriggerEffectParam("DstPoint", strPos);
    }
    
    public void TriggerEffect_ArmyFlash(int armyPlayerID, int armyID, float duration)
    {
        AddTriggerEffect("Army Flash");
        SetTriggerEffectParamArmy("SrcArmy", armyPlayerID, armyID);
        SetTriggerEffectParamFloat("Duration", duration);
    }

    public void TriggerEffect_ArmyConvert(int armyPlayerID, int armyID, int playerIDConvert)
    {
        AddTriggerEffect("Army Convert");
        SetTriggerEffectParamArmy("SrcArmy", armyPlayerID, armyID);
        SetTriggerEffectParamInt("PlayerID", playerIDConvert);
    }
    
    /// <summary>
    /// This overload sets no EventID parameter. Use the overload below when another trigger must be
    /// linked to the move.
    /// </summary>
    public void TriggerEffect_ArmyMove(int armyPlayerID, int armyID, string strDestPos, string strBoolAttackMove)
    {
        AddTriggerEffect("Army Move");
        SetTriggerEffectParamArmy("SrcArmy", armyPlayerID, armyID);
        SetTriggerEffectParam("DstPoint", strDestPos);
        SetTriggerEffectParam("AttackMove", strBoolAttackMove);
    }
    
    public void TriggerEffect_ArmyMove(int armyPlayerID, int armyID, string strDestPos, string strBoolAttackMove, int eventID)
    {
        AddTriggerEffect("Army Move");
        SetTriggerEffectParamArmy("SrcArmy", armyPlayerID, armyID);
        SetTriggerEffectParam("DstPoint", strDestPos);
        SetTriggerEffectParam("AttackMove", strBoolAttackMove);
        SetTriggerEffectParamInt("EventID", eventID);
    }
    
    /// <summary>
    /// Forwards to the full overload with the heading set to 0.
    /// </summary>
    public void TriggerEffect_ArmyDeploy(int armyPlayerID, int armyID, string strUnit, string strPos, int count, string strBoolClear)
    {
        TriggerEffect_ArmyDeploy(armyPlayerID, armyID, strUnit, strPos, count, 0, strBoolClear);
    }
    
    public void TriggerEffect_ArmyDeploy(int armyPlayerID, int armyID, string strUnit, string strPos, int count, int heading, string strBoolClear)
    {
        AddTriggerEffect("Army Deploy");
        SetTriggerEffectParamArmy("SrcArmy", armyPlayerID, armyID);
        SetTriggerEffectParam("ProtoName", strUnit);
        SetTriggerEffectParam("Location", strPos);
        SetTriggerEffectParamInt("Count", count);
        SetTriggerEffectParamInt("Heading", heading);
        SetTriggerEffectParam("Clear", strBoolClear);
    }
    
    public void TriggerEffect_ArmySetStance(int armyPlayerID, int armyID, string stanceStr)
    {
        AddTriggerEffect("Army Set Stance");
        SetTriggerEffectParamArmy("SrcArmy", armyPlayerID, armyID);
        SetTriggerEffectParam("Stance", stanceStr);
    }
    
    /// <summary>
    /// Sets diplomacy between two players. The status is passed between the two ids, in the order
    /// of the parameter list. DiplomacyOneWay below takes the same arguments.
    /// </summary>
    public void TriggerEffect_Diplomacy(int player1ID, string strStatus, int player2ID)
    {
        AddTriggerEffect("Diplomacy");
        SetTriggerEffectParamInt("Player1", player1ID);
        SetTriggerEffectParam("Status", strStatus);
        SetTriggerEffectParamInt("Player2", player2ID);
    }

    public void TriggerEffect_DiplomacyOneWay(int player1ID, string strStatus, int player2ID)
    {
        AddTriggerEffect("Diplomacy One Way");
        SetTriggerEffectParamInt("Player1", player1ID);
        SetTriggerEffectParam("Status", strStatus);
        SetTriggerEffectParamInt("Player2", player2ID);
    }

    /// <summary>
    /// The resource is named by a string, and the amount is an int passed through unchanged.
    /// </summary>
    public void TriggerEffect_GrantResources(int playerID, string strResource, int amount)
    {
        AddTriggerEffect("Grant Resources");
        SetTriggerEffectParamInt("PlayerID", playerID);
        SetTriggerEffectParam("ResName", strResource);
        SetTriggerEffectParamInt("Amount", amount);
    }
    
    /// <summary>
    /// The revealer is named so that TriggerEffect_RevealerSetActiveState can toggle it later by
    /// that same name.
    /// </summary>
    public void TriggerEffect_RevealerCreate(int playerID, string strRevealerName, string strPos, float distLOS, string strBoolBlackmapOnly)
    {
        AddTriggerEffect("Revealer : Create");
        SetTriggerEffectParamInt("PlayerID", playerID);
        SetTriggerEffectParam("RevealerName", strRevealerName);
        SetTriggerEffectParam("RevealerLoc", strPos);
        SetTriggerEffectParamFloat("RevealerLOS", distLOS);
        SetTriggerEffectParam("BlackmapOnly", strBoolBlackmapOnly);
    }
        
    public void TriggerEffect_RevealerSetActiveState(string strRevealerName, string strBool)
    {
        AddTriggerEffect("Revealer : Set Active State");
        SetTriggerEffectParam("RevealerName", strRevealerName);
        SetTriggerEffectParam("ActiveState", strBool);
    }
    
    public void TriggerEffect_AIFunc(int playerID, string strFuncName, int parameter)
    {
        AddTriggerEffect("AI Func");
        SetTriggerEffectParamInt("PlayerID", playerID);
        SetTriggerEffectParam("FnName", strFuncName);
        SetTriggerEffectParamInt("Parameter", parameter);
    }

    public void TriggerEffect_UnitCreateMulti(int playerID, string strUnit, string strPos, int count, int heading)
    {
        AddTriggerEffect("Unit Create Multi");
        SetTriggerEffectParamInt("PlayerID", playerID);
        SetTriggerEffectParam("ProtoName", strUnit);
        SetTriggerEffectParam("Location", strPos);
        SetTriggerEffectParamInt("Count", count);
        SetTriggerEffectParamInt("Heading", heading);
    }

    public void TriggerEffect_UnitCreate(int playerID, string strUnit, string strPos)
    {
        AddTriggerEffect("Unit Create");
        SetTriggerEffectParamInt("PlayerID", playerID);
        SetTriggerEffectParam("ProtoName", strUnit);
        SetTriggerEffectParam("Location", strPos);
    }
    
    /// <summary>
    /// The tech id and the status are both raw ints. Nothing here maps them to names or checks
    /// their range.
    /// </summary>
    public void TriggerEffect_SetTechStatus(int playerID, int techID, int statusToSet)
    {
        AddTriggerEffect("Set Tech Status");
        SetTriggerEffectParamInt("PlayerID", playerID);
        SetTriggerEffectParamInt("TechID", techID);
        SetTriggerEffectParamInt("Status", statusToSet);
    }
    
    /// <summary>
    /// The id goes into the EventID parameter. CreateTrigger returns ids of this kind, and
    /// SpawnAndMoveBoat passes such ids as the EventID of move effects.
    /// </summary>
    public void TriggerEffect_FireEvent(int triggerID)
    {
        AddTriggerEffect("Fire Event");
        SetTriggerEffectParamInt("EventID", triggerID);
    }
    
    public void TriggerEffect_RenderFogBlackMap(string boolShowFog, string boolShowBlackMap)
    {
        AddTriggerEffect("Render Fog/Black Map");
        SetTriggerEffectParam("Fog", boolShowFog);
        SetTriggerEffectParam("Black", boolShowBlackMap);
    }
    
    public void TriggerEffect_PlaySoundSet(string strSetName)
    {
        AddTriggerEffect("Play SoundSet");
        SetTriggerEffectParam("SetName", strSetName);
    }
    
    /// <summary>
    /// This and the wrappers below act on one placed unit. They set it as SrcObject through
    /// SetTriggerEffectParamUnit, using ids such as those returned by ObjectDef.GetUnitPlaced.
    /// </summary>
    public void TriggerEffect_AttachEffect(int unitID, string filename)
    {
        AddTriggerEffect("Attach Effect");
        SetTriggerEffectParamUnit("SrcObject", unitID);
        SetTriggerEffectParam("Filename", filename);
    }
    
    /// <summary>
    /// Both ids are unit ids. SpawnAndMoveBoat calls this once for each placed unit, with the same
    /// boat as the container each time.
    /// </summary>
    public void TriggerEffect_UnitImmediateGarrison(int unitID, int containerUnitID)
    {
        AddTriggerEffect("Unit Immediate Garrison");
        SetTriggerEffectParamUnit("SrcObject", unitID);
        SetTriggerEffectParamUnit("DstObject", containerUnitID);
    }
    
    /// <summary>
    /// eventID names the trigger to hand control to. SpawnAndMoveBoat uses it to chain unload and
    /// destroy steps, each of which sits in a trigger created inactive.
    /// </summary>
    public void TriggerEffect_MoveToPoint(int unitID, string strPos, int eventID, string strBoolAttackMove)
    {
        AddTriggerEffect("Move To Point");
        SetTriggerEffectParamUnit("SrcObject", unitID);
        SetTriggerEffectParam("DstPoint", strPos);
        SetTriggerEffectParamInt("EventID", eventID);
        SetTriggerEffectParam("AttackMove", strBoolAttackMove);
    }
    
    public void TriggerEffect_Ungarrison(int unitID)
    {
        AddTriggerEffect("Ungarrison");
        SetTriggerEffectParamUnit("SrcObject", unitID);
    }
    
    public void TriggerEffect_Destroy(int unitID)
    {
        AddTriggerEffect("Destroy");
        SetTriggerEffectParamUnit("SrcObject", unitID);
    }
    
    /// <summary>
    /// Conditions attach to the current trigger, just as effects do. SpawnAndMoveBoat uses this to
    /// delay each boat's departure by its own time.
    /// </summary>
    public void TriggerCondition_Timer(float seconds)
    {
        AddTriggerCondition("Timer");
        SetTriggerConditionParamFloat("Seconds", seconds);
    }
    
    public void TriggerCondition_QuestVarCheck(string strQuestVar, string strOp, int val)
    {
        AddTriggerCondition("Quest Var Check");
        SetTriggerConditionParam("QVName", strQuestVar);
        SetTriggerConditionParam("Oper", strOp);
        SetTriggerConditionParamInt("Value", val);
    }
    
    /// <summary>
    /// The order matters. Pre-init runs first, the scenario must be loaded before objects are
    /// placed, UtilsGT_Init runs after the nuggets, and PostInitSetup runs last.
    /// </summary>
    public override void Main() 
    {
        UtilsGT_PreInit();
        SetStatusText("", 0.01f);
        string scenarioFile = VariableGet("scenarioFile", "");
        // VariableGet defaults to "", so a missing variable and an empty one both abort here,
        // before any terrain or scenario work.
        if (string.IsNullOrEmpty(scenarioFile)) 
        {
            SetStatusText("Failed to load. Invalid scenarioFile.", 1f);
            return;
        }

        GetTerrain("Greek Inland");
        InitializeFromScenario(scenarioFile);
        SetSkipBeautify(true);
        
        // questTargets collects the objects placed from the scenario, and nuggets collects the
        // three generated nuggets. Each class is passed to its placement call.
        Class questTargets = new Class("questTargets");
        Class nuggets = new Class("nuggets");
        new ClassDistanceConstraint("quest target constraint", questTargets, 30f);
        new ClassDistanceConstraint("avoidNuggets", nuggets, 5f);
        PlaceExternalObjects(questTargets, 0f);
        // Positions are given in meters and converted to fractions of the map along each axis. The
        // first nugget sits at 358 m on X and 570 m on Z.
        GenerateNuggetAtLoc(nuggets, XMetersToFraction(358f), ZMetersToFraction(570f));
        GenerateNuggetAtLoc(nuggets, XMetersToFraction(499f), ZMetersToFraction(507f));
        GenerateNuggetAtLoc(nuggets, XMetersToFraction(441f), ZMetersToFraction(511f));
        UtilsGT_Init();
        PostInitSetup();
        SetStatusText("Done.", 1f);
    }
    
    /// <summary>
    /// All coordinates below are in meters. Each unit spawn point lies a few meters from its boat,
    /// for example unit 553,462 next to boat 561,471.
    /// </summary>
    void PostInitSetup()
    {   
        Vector<float> boatLocation1 = new Vector<float>(){X = 561f, Z = 471f};
        Vector<float> boatLocation2 = new Vector<float>(){X = 574f, Z = 566f};
        Vector<float> boatLocation3 = new Vector<float>(){X = 583f, Z = 568f};
        Vector<float> unitLocation1 = new Vector<float>(){X = 553f, Z = 462f};
        Vector<float> unitLocation2 = new Vector<float>(){X = 575f, Z = 558f};
        Vector<float> unitLocation3 = new Vector<float>(){X = 583f, Z = 560f};
        Vector<float> dropOffLocation = new Vector<float>(){X = 464f, Z = 374f};

        // All three transports belong to player 7 and share one drop-off point. They carry 5, 5
        // and 4 units. Their timers of 0, 5 and 20 seconds stagger the departures, so Transport3
        // leaves 20 s after Transport1.
        SpawnAndMoveBoat("Transport1", 7, boatLocation1, unitLocation1, "No_Civ_UtilityBoat", "No_Arc_Skirmisher", 5, 0f,
            dropOffLocation);
        SpawnAndMoveBoat("Transport2", 7, boatLocation2, unitLocation2, "No_Civ_UtilityBoat", "No_Arc_Skirmisher", 5, 5f,
            dropOffLocation);
        SpawnAndMoveBoat("Transport3", 7, boatLocation3, unitLocation3, "No_Civ_UtilityBoat", "No_Arc_Skirmisher", 4, 20f,
            dropOffLocation);

        // A QuestID of 0, which is also the default when the variable is missing, is treated as
        // invalid.
        int questID = VariableGet("QuestID", 0);
        // The trigger is created in both branches. It gets a condition and an effect only when a
        // quest id exists; otherwise it is left empty.
        int allyFailedTrigger = CreateTrigger("OBJ_PROTECT_ALLY_FAILED");
        if (questID == 0)
        {
            Info("There wasn't a valid QuestID.");
        }
        else
        {
            // Switching makes this the current trigger, so the condition and effect below attach
            // to it. Priority 4 is applied to this trigger only.
            SwitchToTrigger(allyFailedTrigger);
            SetTriggerActive(true);
            SetTriggerPriority(4);
            // The objective fails once the quest variable ALLY_OBJECTIVE_FAILED rises above 0.
            TriggerCondition_QuestVarCheck("ALLY_OBJECTIVE_FAILED", ">", 0);
            TriggerEffect_QuestObjectiveFail(questID, "B04_Islands_Ally");
        }
        
        CreateTrigger("ForbidStuff");
        // Players 2 and 6 both have units matching the "Bldg_GuardTower" suffix forbidden.
        UtilsCH_ForbidUnitTypeBySuffix(2, "Bldg_GuardTower");
        UtilsCH_ForbidUnitTypeBySuffix(6, "Bldg_GuardTower");
        // Player 1 starts with one utility boat and ten villagers. The villagers are added one at
        // a time inside the loop, and all of them share this single definition.
        ObjectDef villagers = new ObjectDef("Player1Villagers");

        villagers.AddItem(UtilsCH_GetUtilityBoat(1), 1, 2.0f);

        for (int i = 0; i < 10; i++)
        {
            villagers.AddItem(UtilsCH_GetVillager(1), 1, 0f);
        }

        // Garrisoning of secondary units is switched on, and the group is placed at 128,98 m with
        // a 250 degree placement angle.
        villagers.SetGarrisonSecondaryUnits(true);
        villagers.SetSpecificPlacementAngle(DegreesToRadians(250f));
        villagers.PlaceAtLoc(1, XMetersToFraction(128f), ZMetersToFraction(98f), 1);

        // Player 3 gets the same starting group only when that player is human, placed at 381,129
        // m with a 230 degree angle.
        if (IsPlayerHuman(3)) 
        {
            // A fresh definition with its own name is made here rather than reusing Player1's, so
            // the two placements stay separate.
            villagers = new ObjectDef("Player3Villagers");
                       
            villagers.AddItem(UtilsCH_GetUtilityBoat(3), 1, 2.0f);

            for (int i = 0; i < 10; i++)
            {
                villagers.AddItem(UtilsCH_GetVillager(3), 1, 0f);
            }
            
            villagers.SetGarrisonSecondaryUnits(true);
            villagers.SetSpecificPlacementAngle(DegreesToRadians(230f));
            villagers.PlaceAtLoc(3, XMetersToFraction(381f), ZMetersToFraction(129f), 1);
        }
    }

    /// <summary>
    /// name prefixes every object definition and trigger made here, so each call needs a distinct
    /// name. Calling twice with the same name would reuse the same definition and trigger names.
    /// </summary>
    public void SpawnAndMoveBoat(string name, int playerID, Vector<float> boatLocation, Vector<float> unitLocation, string boatName, string unitName,
        int unitCount, float time, Vector<float> dropOffLoc)
    {
        ObjectDef boat = new ObjectDef(name + "boat");
        boat.AddItem(boatName, 1, 0f);
        boat.PlaceAtLoc(playerID, XMetersToFraction(boatLocation.X), ZMetersToFraction(boatLocation.Z), 1);
        
        ObjectDef unit = new ObjectDef(name + "dog");
        // unitCount units are placed around the unit location, using 8 for the same third argument
        // that the boat gets as 0.
        unit.AddItem(unitName, unitCount, 8f);
        unit.PlaceAtLoc(playerID, XMetersToFraction(unitLocation.X), ZMetersToFraction(unitLocation.Z), 1);
            
        // The lookup for the later garrison, move and destroy effects takes the first unit this
        // player got from the boat definition, so the boat must be placed before it; if placement
        // failed, every later effect targets whatever id comes back here.
        int boatToGarrisonTo = boat.GetUnitPlacedOfPlayer(playerID);

        // The loop runs over the number of units actually placed, not over unitCount. If fewer are
        // placed, fewer garrison effects are added.
        CreateTrigger(name + "garrison", true, true);
        for (int i = 0; i < unit.GetNumberUnitsPlaced(); i++)
        {
            TriggerEffect_UnitImmediateGarrison(unit.GetUnitPlaced(i), boatToGarrisonTo);
        }

        // Only the move trigger is created with the default arguments. The unload and destroy
        // triggers get false, false, and nothing here turns them on, so they run only when a
        // preceding move hands control to them by event id.
        int moveBoatTrigger = CreateTrigger(name + "moveboat");
        int dropOffTrigger = CreateTrigger(name + "eject", false, false);
        int killTrigger = CreateTrigger(name + "kill", false, false);

        // The drop-off point is turned into a location string once and used only for the outbound
        // move.
        string dropOffLocString = GetTriggerLocationString(dropOffLoc.X, dropOffLoc.Z);
 
        SwitchToTrigger(moveBoatTrigger);
        // This condition is what sets each boat's departure delay, for example 5 seconds for
        // Transport2.
        TriggerCondition_Timer(time);
        // Arriving at the drop-off point hands control to the unload trigger.
        TriggerEffect_MoveToPoint(boatToGarrisonTo, dropOffLocString, dropOffTrigger, "false");
        
        SwitchToTrigger(dropOffTrigger);
        // After unloading, the boat heads back to its own spawn point. Reaching it hands control
        // to the destroy trigger.
        TriggerEffect_Ungarrison(boatToGarrisonTo);
        TriggerEffect_MoveToPoint(boatToGarrisonTo, GetTriggerLocationString(boatLocation.X, boatLocation.Z), killTrigger,
            "false");

        SwitchToTrigger(killTrigger);
        TriggerEffect_Destroy(boatToGarrisonTo);
    }

    /// <summary>
    /// Both dictionaries start out empty.
    /// </summary>
    public Dictionary<string, TerrainData> terrainList = new Dictionary<string, TerrainData>();
    public Dictionary<TerrainPickerRegionType, AnimalCollective> animalList = 
        new Dictionary<TerrainPickerRegionType, AnimalCollective>();
    
    private Class playerGroupingClass = new Class("player Grouping");
        
    private string m_PopupTextResourceBonus = "{61954}";

    /// <summary>
    /// Both trigger index counters start at 1001. So does _gtCurrentTrackingIndex below.
    /// </summary>
    private int m_CurrentCTTriggerIndex = 1001;
    private int m_CurrentCHTriggerIndex = 1001;

    private int m_TechStatusActive = 2;
    private int m_TechStatusObtainable = 1;
    /// <summary>
    /// Eight entries. Each of the three tables below has eight rows of three values, one row per
    /// entry here.
    /// </summary>
    private int[] m_TechData_Start = new int[]
        {
            74,
            113,
            780,
            833,
            1916,
            1420,
            1576,
            2364
        };

    private int[,] m_TechData_Age = new int[,]
    {
        {0, 1, 2},
        {110, 111, 112},
        {773, 774, 775},
        {830, 831, 832},
        {1917, 1918, 1919},
        {1483, 1418, 1419},
        {1573, 1574, 1575},
        {2365, 2366, 2367},
    };

    private int[,] m_TechData_ChampionAge = new int[,]
    {
        {0, 1498, 1179},
        {110, 111, 112},
        {1777, 1499, 1181},
        {1757, 1500, 1180},
        {1917, 1992, 1993},
        {1483, 1501, 1505},
        {1744, 1646, 1648},
        {2365, 2467, 2468}
    };

    /// <summary>
    /// Most slots in this table hold -1.
    /// </summary>
    private int[,] m_TechData_DummyAge = new int[,]
    {
        {-1, -1, -1},
        {442, 443, 444},
        {-1, -1, -1},
        {-1, -1, -1},
        {-1, -1, -1},
        {1484, -1, -1},
        {-1, -1, -1},
        {-1, -1, -1}
    };

    private int _gtCurrentTrackingIndex = 1001;
    /// <summary>
    /// The per-tier tables below each have five entries, with HP, melee and ranged values paired by
    /// index.
    /// </summary>
    private readonly int _gtLevelsPerTier = 5;
    private readonly int _gtMaxPlayerLevel = 40;
    private readonly float[] _gtNuggetHp = {150f, 180f, 225f, 450f, 700f};
    private readonly float[] _gtNuggetMeleeDps = {0.18f, 0.18f, 0.27f, 0.55f, 0.7f};
    private readonly float[] _gtNuggetRangedDps = {0.15f, 0.15f, 0.27f, 0.55f, 0.7f};
    private readonly string _gtPlayerTier = "GT_PlayerTier";
    private readonly int _gtStartingPlayerLevel = 20;
}
