/*
 * Runs the script end to end through Host.Run with name=value arguments, then checks the calls,
 * placements and triggers that the map recorded. Helpers look up one trigger or placement by name
 * and flatten a trigger into the text of its conditions and effects, so expectations are written
 * as the strings TriggerPart prints. Unit and trigger IDs are read back from the recorded map
 * rather than written as numbers. The map hands out unit IDs in placement order, and each
 * trigger's ID is its index in Triggers. The last test skips Main and calls the trigger-effect
 * helpers directly on one trigger.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

// The script runs through the example's host with the stand-in API. The tests stay in one class,
// so they run one at a time: the stand-in places units into the map generated last.
public class RMScriptTests
{
    /// <summary>
    /// Single throws when no trigger or more than one trigger has the name, so every lookup also
    /// checks that the name is unique.
    /// </summary>
    private static Trigger TriggerNamed(RandomMap map, string name) => map.Triggers.Single(t => t.Name == name);

    /// <summary>
    /// Conditions come before effects, each printed as Name(key=value, ...), which lets a test
    /// compare a whole trigger with one string array.
    /// </summary>
    private static string[] Parts(Trigger trigger) => trigger.Conditions.Concat(trigger.Effects).Select(p => p.ToString()).ToArray();

    /// <summary>
    /// Single also checks that exactly one placement used the def name.
    /// </summary>
    private static Placement Placed(RandomMap map, string defName) => map.Placements.Single(p => p.DefName == defName);

    /// <summary>
    /// Positions are compared as text in meters with up to three decimals, as Text formats them:
    /// 561.0 gives "561".
    /// </summary>
    private static string Where(Placement p) => RandomMap.Text(p.XMeters) + "," + RandomMap.Text(p.ZMeters);

    [Fact]
    public void ScenarioIsLoadedAndQuestTargetsArePlacedBeforeThePickups()
    {
        // Only the scenario file is given, so there is no QuestID, no human player and no civ.
        RMScript map = Host.Run("scenarioFile=B04_Islands");

        Assert.Equal("Done.", map.StatusText);
        // The order of Calls is checked, so the quest targets must be placed before the three
        // nuggets. Each nugget point is the script's fraction times the 1024-meter map size,
        // printed by Text. Trigger creation is not recorded in Calls, so it does not appear here.
        Assert.Equal(new[]
        {
            "GetTerrain Greek Inland", "InitializeFromScenario B04_Islands", "SetSkipBeautify True", "PlaceExternalObjects questTargets 0",
            "GenerateNuggetAtLoc nuggets 358,570", "GenerateNuggetAtLoc nuggets 499,507", "GenerateNuggetAtLoc nuggets 441,511"
        }, map.Calls);
    }

    [Fact]
    public void WithoutAScenarioFileGenerationStops()
    {
        // A QuestID alone is not enough: without scenarioFile the script must stop before it asks
        // for any terrain, trigger or placement.
        RMScript map = Host.Run("QuestID=4");

        Assert.Equal("Failed to load. Invalid scenarioFile.", map.StatusText);
        Assert.Empty(map.Calls);
        Assert.Empty(map.Triggers);
        Assert.Empty(map.Placements);
    }

    [Fact]
    public void TransportsCarryTheirTroopsToTheDropOffAndAreDestroyedBack()
    {
        RMScript map = Host.Run("scenarioFile=B04_Islands");
        // These arrays are indexed by transport number minus one. The three transports differ in
        // start points, troop count and timer wait.
        string[] boatLocations = { "561,471", "574,566", "583,568" };
        string[] troopLocations = { "553,462", "575,558", "583,560" };
        int[] troopCounts = { 5, 5, 4 };
        string[] waits = { "0", "5", "20" };

        for (int n = 1; n <= 3; n++)
        {
            Placement boat = Placed(map, "Transport" + n + "boat");
            Placement troops = Placed(map, "Transport" + n + "dog");
            Assert.Equal((7, boatLocations[n - 1], "No_Civ_UtilityBoat x1 within 0"), (boat.PlayerID, Where(boat), boat.Items));
            // The troop count must also equal the number of unit IDs, since the def is placed once
            // with a single item of that many units.
            Assert.Equal((7, troopLocations[n - 1], "No_Arc_Skirmisher x" + troopCounts[n - 1] + " within 8", troopCounts[n - 1]),
                (troops.PlayerID, Where(troops), troops.Items, troops.UnitIDs.Count));
            // The boat def places one unit. Its ID is the one that every trigger below must refer
            // to.
            int boatID = boat.UnitIDs.Single();

            Trigger garrison = TriggerNamed(map, "Transport" + n + "garrison");
            Assert.True(garrison.Active && garrison.RunImmediately);
            // There is one garrison effect per troop unit, in placement order, and each puts that
            // unit into the boat.
            Assert.Equal(troops.UnitIDs.Select(id => $"Unit Immediate Garrison(SrcObject={id}, DstObject={boatID})"), Parts(garrison));

            Trigger move = TriggerNamed(map, "Transport" + n + "moveboat");
            Trigger eject = TriggerNamed(map, "Transport" + n + "eject");
            Trigger kill = TriggerNamed(map, "Transport" + n + "kill");
            // Only the move trigger starts active. Eject and kill start inactive, and each is
            // named by the EventID of the step before it.
            Assert.Equal(new[] { (true, false), (false, false), (false, false) },
                new[] { move, eject, kill }.Select(t => (t.Active, t.RunImmediately)));
            // The move waits 0, 5 or 20 seconds, then sends the boat to the drop-off at 464,374
            // with EventID set to the eject trigger's ID.
            Assert.Equal(new[]
            {
                $"Timer(Seconds={waits[n - 1]})", $"Move To Point(SrcObject={boatID}, DstPoint=464,374, EventID={eject.ID}, AttackMove=false)"
            }, Parts(move));
            // The eject step unloads the boat and sends it back to its own start point, chaining
            // on to the kill trigger by its ID.
            Assert.Equal(new[]
            {
                $"Ungarrison(SrcObject={boatID})",
                $"Move To Point(SrcObject={boatID}, DstPoint={boatLocations[n - 1]}, EventID={kill.ID}, AttackMove=false)"
            }, Parts(eject));
            Assert.Equal(new[] { $"Destroy(SrcObject={boatID})" }, Parts(kill));
        }
    }

    [Fact]
    public void ProtectAllyFailureFailsTheQuestsObjectiveOnlyWithAQuestID()
    {
        // This run has both a scenario and QuestID=4, so the failure trigger can name quest 4.
        RMScript map = Host.Run("scenarioFile=B04_Islands", "QuestID=4");
        Trigger failed = TriggerNamed(map, "OBJ_PROTECT_ALLY_FAILED");
        Assert.Equal((true, 4), (failed.Active, failed.Priority));
        // The condition holds once the quest variable ALLY_OBJECTIVE_FAILED is above 0, and the
        // effect then fails the objective B04_Islands_Ally of quest 4.
        Assert.Equal(new[]
        {
            "Quest Var Check(QVName=ALLY_OBJECTIVE_FAILED, Oper=>, Value=0)", "Quest Objective : Fail(QuestID=4, ObjectiveName=B04_Islands_Ally)"
        }, Parts(failed));
        // With a valid QuestID the script reports nothing through Info.
        Assert.Empty(map.Messages);

        // In a second run without QuestID, the trigger is still created but left empty, and the
        // script reports the missing QuestID once through Info.
        map = Host.Run("scenarioFile=B04_Islands");
        Assert.Equal(new[] { "There wasn't a valid QuestID." }, map.Messages);
        Assert.Empty(Parts(TriggerNamed(map, "OBJ_PROTECT_ALLY_FAILED")));
    }

    [Fact]
    public void ForbidStuffForbidsPlayers2And6TheirCivsGuardTower()
    {
        // Only players 2 and 6 get civs. Each proto name joins the civ and the suffix with "_": Gr
        // + "_" + "Bldg_GuardTower" gives Gr_Bldg_GuardTower.
        RMScript map = Host.Run("scenarioFile=B04_Islands", "civ2=Gr", "civ6=No");

        Assert.Equal(new[]
        {
            "Forbid and Disable Unit(PlayerID=2, ProtoUnit=Gr_Bldg_GuardTower)", "Forbid and Disable Unit(PlayerID=6, ProtoUnit=No_Bldg_GuardTower)"
        }, Parts(TriggerNamed(map, "ForbidStuff")));
    }

    [Fact]
    public void StartingBoatsCarryTenVillagersAndPlayer3GetsOneOnlyWhenHuman()
    {
        // Player 3 is human and both players have a civ, so both starting defs are placed with
        // civ-based unit names.
        RMScript map = Host.Run("scenarioFile=B04_Islands", "civ1=Gr", "civ3=No", "human=3");

        foreach (var (player, civ, location, degrees) in new[] { (1, "Gr", "128,98", "250"), (3, "No", "381,129", "230") })
        {
            Placement start = Placed(map, "Player" + player + "Villagers");
            // One utility boat within 2 meters is followed by ten separate villager items within 0
            // meters. That makes 11 unit IDs in all, with secondary units set to garrison.
            string items = civ + "_Civ_UtilityBoat x1 within 2" + string.Concat(Enumerable.Repeat("; " + civ + "_Civ_Villager x1 within 0", 10));
            Assert.Equal((player, location, items, true, 11), (start.PlayerID, Where(start), start.Items, start.GarrisonSecondaryUnits, start.UnitIDs.Count));
            // The angle is stored in radians and converted back to degrees. Text's three decimals
            // hide the float round trip, so 249.99998 would still print as "250".
            Assert.Equal(degrees, RandomMap.Text(start.AngleDegrees));
        }

        // Now only player 1 is human, so player 3's def must not be placed at all.
        map = Host.Run("scenarioFile=B04_Islands", "human=1");
        Assert.DoesNotContain(map.Placements, p => p.DefName == "Player3Villagers");
    }

    [Fact]
    public void PlayerTierComesFromTheLevelOrTheStartingLevelCappedAtTheTop()
    {
        // Takes the first trigger created, which must hold the tier effect alone, as Single
        // checks.
        string TierSet(params string[] args) => Parts(Host.Run(args).Triggers.First()).Single();

        // Level 12 gives tier 2. An unset level falls back to the starting level, giving tier 4.
        // Level 99 is capped at the top level before dividing, giving 8.
        Assert.Equal("Quest Var Set(QVName=GT_PlayerTier, Value=2)", TierSet("scenarioFile=B04_Islands", "PlayerLevel=12"));
        Assert.Equal("Quest Var Set(QVName=GT_PlayerTier, Value=4)", TierSet("scenarioFile=B04_Islands"));
        Assert.Equal("Quest Var Set(QVName=GT_PlayerTier, Value=8)", TierSet("scenarioFile=B04_Islands", "PlayerLevel=99"));
    }

    [Fact]
    public void TriggerEffectsForOtherScriptsAddTheirEffectWithItsParameters()
    {
        // Main is never called, so no variables or civs are set, and the only trigger is the one
        // created here.
        var script = new RMScript();
        // A trigger must exist first, because every effect is added to the current trigger.
        script.CreateTrigger("effects");
        script.TriggerEffect_AICreateDefendPlan(2, 3, "Plan", "1,2", 30f, 4, 5.5f);
        script.TriggerEffect_QuestVarEcho("QV");
        script.TriggerEffect_QuestVarModify("QV", "+", 2);
        script.TriggerEffect_QuestObjectiveComplete(7, "Obj");
        script.TriggerEffect_ModifyUnit();
        // The enum has no named members, so the field is passed as a cast number and expected back
        // as 3.
        script.TriggerEffect_ModifyProtounit(1, "Unit", (ModifyProtoUnitFields)3, 2.5f);
        script.TriggerEffect_ModifyProtounit(1, "Unit", (ModifyProtoUnitFields)3, 2.5f, "Percent");
        script.TriggerEffect_UnforbidAndEnableUnit(1, "Unit");
        script.TriggerEffect_SetPlayerDefeated(2);
        script.TriggerEffect_PlayerDestroyAllUnits(3);
        script.TriggerEffect_PlayerDestroyAllBuildings(4);
        script.TriggerEffect_FlareMinimap(1, 2f, "1,2", "true");
        script.TriggerEffect_FlashUI("Button", 3, 0.5f, 0.25f, 1f);
        script.TriggerEffect_CounterAddTimer("Count", 0, 60, "Msg", 9);
        script.TriggerEffect_SetLighting("Night", 1.5f);
        script.TriggerEffect_ArmyBuildBuilding(2, 1, "Tower", "1,2");
        script.TriggerEffect_ArmyFlash(2, 1, 3f);
        script.TriggerEffect_ArmyConvert(2, 1, 5);
        script.TriggerEffect_ArmyMove(2, 1, "1,2", "true");
        script.TriggerEffect_ArmyMove(2, 1, "1,2", "false", 8);
        script.TriggerEffect_ArmyDeploy(2, 1, "Unit", "1,2", 3, "true");
        script.TriggerEffect_ArmyDeploy(2, 1, "Unit", "1,2", 3, 90, "false");
        script.TriggerEffect_ArmySetStance(2, 1, "Passive");
        script.TriggerEffect_Diplomacy(1, "Enemy", 2);
        script.TriggerEffect_DiplomacyOneWay(2, "Ally", 1);
        script.TriggerEffect_GrantResources(1, "Gold", 100);
        script.TriggerEffect_RevealerCreate(1, "Rev", "1,2", 20f, "false");
        script.TriggerEffect_RevealerSetActiveState("Rev", "true");
        script.TriggerEffect_AIFunc(2, "Attack", 1);
        script.TriggerEffect_UnitCreateMulti(1, "Unit", "1,2", 4, 45);
        script.TriggerEffect_UnitCreate(1, "Unit", "1,2");
        script.TriggerEffect_SetTechStatus(1, 74, 2);
        script.TriggerEffect_FireEvent(6);
        script.TriggerEffect_RenderFogBlackMap("true", "false");
        script.TriggerEffect_PlaySoundSet("Horn");
        script.TriggerEffect_AttachEffect(12, "fx");

        // The list shows the defaults the overloads fill in: Relativity=Absolute when none is
        // given, Heading=0 for the shorter Army Deploy, and EventID only when Army Move receives
        // one. Army parameters print as player,army, as in SrcArmy=2,3.
        Assert.Equal(new[]
        {
            "AI Create Defend Plan(SrcArmy=2,3, PlanName=Plan, Area=1,2, EngageRange=30, EvaluationFrequency=4, GatherDistance=5.5)",
            "Quest Var Echo(QVName=QV)",
            "Quest Var Modify(QVName=QV, Oper=+, Value=2)",
            "Quest Objective : Complete(QuestID=7, ObjectiveName=Obj)",
            "Modify Unit()",
            "Modify ProtoUnit(PlayerID=1, ProtoUnit=Unit, Field=3, Delta=2.5, Relativity=Absolute)",
            "Modify ProtoUnit(PlayerID=1, ProtoUnit=Unit, Field=3, Delta=2.5, Relativity=Percent)",
            "Unforbid and Enable Unit(PlayerID=1, ProtoUnit=Unit)",
            "Set Player Defeated(Player=2)",
            "Player Destroy All Units(Player=3)",
            "Player Destroy All Buildings(Player=4)",
            "Flare Minimap(PlayerID=1, Duration=2, Position=1,2, Flash=true)",
            "Flash UI(Name=Button, FlashLimit=3, ColorR=0.5, ColorG=0.25, ColorB=1)",
            "Counter:Add Timer(Name=Count, Start=0, Stop=60, Msg=Msg, Event=9)",
            "Set Lighting(SetName=Night, FadeTime=1.5)",
            "Army Build Building(SrcArmy=2,1, ProtoUnit=Tower, DstPoint=1,2)",
            "Army Flash(SrcArmy=2,1, Duration=3)",
            "Army Convert(SrcArmy=2,1, PlayerID=5)",
            "Army Move(SrcArmy=2,1, DstPoint=1,2, AttackMove=true)",
            "Army Move(SrcArmy=2,1, DstPoint=1,2, AttackMove=false, EventID=8)",
            "Army Deploy(SrcArmy=2,1, ProtoName=Unit, Location=1,2, Count=3, Heading=0, Clear=true)",
            "Army Deploy(SrcArmy=2,1, ProtoName=Unit, Location=1,2, Count=3, Heading=90, Clear=false)",
            "Army Set Stance(SrcArmy=2,1, Stance=Passive)",
            "Diplomacy(Player1=1, Status=Enemy, Player2=2)",
            "Diplomacy One Way(Player1=2, Status=Ally, Player2=1)",
            "Grant Resources(PlayerID=1, ResName=Gold, Amount=100)",
            "Revealer : Create(PlayerID=1, RevealerName=Rev, RevealerLoc=1,2, RevealerLOS=20, BlackmapOnly=false)",
            "Revealer : Set Active State(RevealerName=Rev, ActiveState=true)",
            "AI Func(PlayerID=2, FnName=Attack, Parameter=1)",
            "Unit Create Multi(PlayerID=1, ProtoName=Unit, Location=1,2, Count=4, Heading=45)",
            "Unit Create(PlayerID=1, ProtoName=Unit, Location=1,2)",
            "Set Tech Status(PlayerID=1, TechID=74, Status=2)",
            "Fire Event(EventID=6)",
            "Render Fog/Black Map(Fog=true, Black=false)",
            "Play SoundSet(SetName=Horn)",
            "Attach Effect(SrcObject=12, Filename=fx)"
        }, Parts(script.Triggers.Single()));
    }
}
