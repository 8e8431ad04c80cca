// Stand-in for the game's map-generator API (the host), which compiles the script and calls Main().
// It only records, in order, what the script asks for, so that a run can be read back: it places,
// simulates and checks nothing.
using System;
using System.Collections.Generic;
using System.Globalization;

public abstract class RandomMap
{
    /// <summary>The map being generated; ObjectDef places its units into it.</summary>
    internal static RandomMap Current;

    // What the host hands the script.
    public readonly Dictionary<string, string> Variables = new Dictionary<string, string>();
    public readonly HashSet<int> HumanPlayers = new HashSet<int>();
    public readonly Dictionary<int, string> PlayerCivs = new Dictionary<int, string>();
    public float MapSizeXMeters = 1024f;
    public float MapSizeZMeters = 1024f;

    // What the script asked for.
    public string StatusText;
    public readonly List<string> Messages = new List<string>();
    public readonly List<string> Calls = new List<string>();
    public readonly List<Placement> Placements = new List<Placement>();
    public readonly List<Trigger> Triggers = new List<Trigger>();

    private Trigger currentTrigger;
    private TriggerPart lastPart;
    private int nextUnitID;

    protected RandomMap()
    {
        Current = this;
    }

    public abstract void Main();

    internal int NewUnitID()
    {
        return nextUnitID++;
    }

    public int CreateTrigger(string name)
    {
        return CreateTrigger(name, true, false);
    }

    public int CreateTrigger(string name, bool active, bool runImmediately)
    {
        currentTrigger = new Trigger { ID = Triggers.Count, Name = name, Active = active, RunImmediately = runImmediately };
        Triggers.Add(currentTrigger);
        return currentTrigger.ID;
    }

    public void SwitchToTrigger(int id)
    {
        currentTrigger = Triggers[id];
    }

    public void SetTriggerActive(bool active)
    {
        currentTrigger.Active = active;
    }

    public void SetTriggerPriority(int priority)
    {
        currentTrigger.Priority = priority;
    }

    public void AddTriggerEffect(string name)
    {
        lastPart = new TriggerPart { Name = name };
        currentTrigger.Effects.Add(lastPart);
    }

    public void AddTriggerCondition(string name)
    {
        lastPart = new TriggerPart { Name = name };
        currentTrigger.Conditions.Add(lastPart);
    }

    public void SetTriggerEffectParam(string name, string value) { lastPart.Params[name] = value; }
    public void SetTriggerEffectParamInt(string name, int value) { lastPart.Params[name] = Text(value); }
    public void SetTriggerEffectParamFloat(string name, float value) { lastPart.Params[name] = Text(value); }
    public void SetTriggerEffectParamUnit(string name, int unitID) { lastPart.Params[name] = Text(unitID); }
    public void SetTriggerEffectParamArmy(string name, int playerID, int armyID) { lastPart.Params[name] = Text(playerID) + "," + Text(armyID); }
    public void SetTriggerConditionParam(string name, string value) { lastPart.Params[name] = value; }
    public void SetTriggerConditionParamInt(string name, int value) { lastPart.Params[name] = Text(value); }
    public void SetTriggerConditionParamFloat(string name, float value) { lastPart.Params[name] = Text(value); }

    /// <summary>A point in meters as trigger location text: "x,z".</summary>
    public string GetTriggerLocationString(float x, float z)
    {
        return Text(x) + "," + Text(z);
    }

    public string VariableGet(string name, string defaultValue)
    {
        return Variables.TryGetValue(name, out string value) ? value : defaultValue;
    }

    public int VariableGet(string name, int defaultValue)
    {
        return Variables.TryGetValue(name, out string value) ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
    }

    public void SetStatusText(string text, float progress)
    {
        StatusText = text;
    }

    public void Info(string message)
    {
        Messages.Add(message);
    }

    public void GetTerrain(string name) { Calls.Add("GetTerrain " + name); }
    public void InitializeFromScenario(string file) { Calls.Add("InitializeFromScenario " + file); }
    public void SetSkipBeautify(bool skip) { Calls.Add("SetSkipBeautify " + skip); }
    public void PlaceExternalObjects(Class cls, float distance) { Calls.Add("PlaceExternalObjects " + cls.Name + " " + Text(distance)); }

    public void GenerateNuggetAtLoc(Class cls, float xFraction, float zFraction)
    {
        Calls.Add("GenerateNuggetAtLoc " + cls.Name + " " + Text(xFraction * MapSizeXMeters) + "," + Text(zFraction * MapSizeZMeters));
    }

    public float XMetersToFraction(float meters) { return meters / MapSizeXMeters; }
    public float ZMetersToFraction(float meters) { return meters / MapSizeZMeters; }
    public float DegreesToRadians(float degrees) { return degrees * (float)Math.PI / 180f; }

    public bool IsPlayerHuman(int playerID) { return HumanPlayers.Contains(playerID); }

    public string GetPlayerCiv(int playerID)
    {
        return PlayerCivs.TryGetValue(playerID, out string civ) ? civ : "";
    }

    public static string Text(float value)
    {
        return value.ToString("0.###", CultureInfo.InvariantCulture);
    }

    public static string Text(int value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }
}

public class Trigger
{
    public int ID;
    public string Name;
    public bool Active;
    public bool RunImmediately;
    public int Priority;
    public readonly List<TriggerPart> Conditions = new List<TriggerPart>();
    public readonly List<TriggerPart> Effects = new List<TriggerPart>();
}

/// <summary>A condition or effect of a trigger, with its parameters as text in the order set.</summary>
public class TriggerPart
{
    public string Name;
    public readonly Dictionary<string, string> Params = new Dictionary<string, string>();

    public override string ToString()
    {
        var texts = new List<string>();
        foreach (var param in Params)
        {
            texts.Add(param.Key + "=" + param.Value);
        }
        return Name + "(" + string.Join(", ", texts) + ")";
    }
}

public class Placement
{
    public string DefName;
    public int PlayerID;
    public float XMeters;
    public float ZMeters;
    public string Items;
    public float AngleRadians;
    public float AngleDegrees => AngleRadians * 180f / (float)Math.PI;
    public bool GarrisonSecondaryUnits;
    public readonly List<int> UnitIDs = new List<int>();
}

public class ObjectDef
{
    private readonly string name;
    private readonly List<int> itemCounts = new List<int>();
    private readonly List<string> itemTexts = new List<string>();
    private readonly List<int> placedUnits = new List<int>();
    private readonly List<int> placedOwners = new List<int>();
    private bool garrisonSecondaryUnits;
    private float angle;

    public ObjectDef(string name)
    {
        this.name = name;
    }

    public void AddItem(string protoName, int count, float clusterDistance)
    {
        itemCounts.Add(count);
        itemTexts.Add(protoName + " x" + count + " within " + RandomMap.Text(clusterDistance));
    }

    public void SetGarrisonSecondaryUnits(bool garrison) { garrisonSecondaryUnits = garrison; }
    public void SetSpecificPlacementAngle(float radians) { angle = radians; }

    /// <summary>Places the definition count times, each unit of each item getting a new unit id.</summary>
    public void PlaceAtLoc(int playerID, float xFraction, float zFraction, int count)
    {
        RandomMap map = RandomMap.Current;
        var placement = new Placement
        {
            DefName = name, PlayerID = playerID, XMeters = xFraction * map.MapSizeXMeters, ZMeters = zFraction * map.MapSizeZMeters,
            Items = string.Join("; ", itemTexts), AngleRadians = angle, GarrisonSecondaryUnits = garrisonSecondaryUnits
        };
        for (int n = 0; n < count; n++)
        {
            foreach (int itemCount in itemCounts)
            {
                for (int i = 0; i < itemCount; i++)
                {
                    int unitID = map.NewUnitID();
                    placedUnits.Add(unitID);
                    placedOwners.Add(playerID);
                    placement.UnitIDs.Add(unitID);
                }
            }
        }
        map.Placements.Add(placement);
    }

    /// <summary>The first unit placed for playerID, or -1 when none was.</summary>
    public int GetUnitPlacedOfPlayer(int playerID)
    {
        int index = placedOwners.IndexOf(playerID);
        return index < 0 ? -1 : placedUnits[index];
    }

    public int GetNumberUnitsPlaced() { return placedUnits.Count; }
    public int GetUnitPlaced(int index) { return placedUnits[index]; }
}

public class Class
{
    public readonly string Name;

    public Class(string name)
    {
        Name = name;
    }
}

public class ClassDistanceConstraint
{
    public ClassDistanceConstraint(string name, Class cls, float distance)
    {
    }
}

public class Vector<T>
{
    public T X;
    public T Z;
}

public class TerrainData
{
}

public class AnimalCollective
{
}

public enum TerrainPickerRegionType
{
}

public enum ModifyProtoUnitFields
{
}
