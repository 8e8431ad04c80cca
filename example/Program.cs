// Does the host's part: hands the script its variables and players, calls Main() and prints what
// the script made. Arguments are name=value: the script's variables (scenarioFile, QuestID,
// PlayerLevel), human=1,3 for the human players and civN=Gr for player N's civ.
using System;
using System.Text;

public static class Host
{
    /// <summary>
    /// Runs the script with the command-line arguments and writes the whole report to standard
    /// output in one call.
    /// </summary>
    public static void Main(string[] args)
    {
        Console.Write(Print(Run(args)));
    }

    /// <summary>
    /// Builds a fresh script, then feeds it every argument before calling Main once, so all
    /// variables, human players and civs are in place before Main reads them. With params, tests
    /// can pass arguments inline, as in Host.Run("scenarioFile=B04_Islands").
    /// </summary>
    public static RMScript Run(params string[] args)
    {
        var script = new RMScript();
        foreach (string arg in args)
        {
            // Split with a limit of 2 keeps any later '=' in the value: "a=b=c" gives the name a
            // and the value "b=c".
            string[] pair = arg.Split('=', 2);
            if (pair[0] == "human")
            {
                // A list such as "1,3" adds players 1 and 3; int.Parse throws on any entry that is
                // not a number.
                foreach (string player in pair[1].Split(','))
                {
                    script.HumanPlayers.Add(int.Parse(player));
                }
            }
            else if (pair[0].StartsWith("civ") && int.TryParse(pair[0].Substring(3), out int playerID))
            {
                // Only "civ" followed by a number counts as a civ. "civ2=Gr" sets player 2's civ
                // to Gr, while a name like "civic" fails TryParse and becomes a script variable.
                script.PlayerCivs[playerID] = pair[1];
            }
            else
            {
                // A repeated variable name keeps its last value.
                script.Variables[pair[0]] = pair[1];
            }
        }
        script.Main();
        return script;
    }

    /// <summary>
    /// Numbers go through RandomMap.Text, which keeps at most three decimals, so an angle of
    /// 250.00002 degrees prints as "250".
    /// </summary>
    public static string Print(RandomMap map)
    {
        var text = new StringBuilder();
        text.AppendLine("Status: " + map.StatusText);
        foreach (string message in map.Messages)
        {
            text.AppendLine("Info: " + message);
        }
        foreach (string call in map.Calls)
        {
            text.AppendLine(call);
        }
        foreach (Placement placement in map.Placements)
        {
            text.AppendLine("Placed " + placement.DefName + " for player " + placement.PlayerID + " at " + RandomMap.Text(placement.XMeters) + ","
                + RandomMap.Text(placement.ZMeters) + " facing " + RandomMap.Text(placement.AngleDegrees)
                + (placement.GarrisonSecondaryUnits ? ", garrisoned" : "") + ": " + placement.Items + "; units " + string.Join(",", placement.UnitIDs));
        }
        foreach (Trigger trigger in map.Triggers)
        {
            text.AppendLine("Trigger " + trigger.ID + " " + trigger.Name + (trigger.Active ? " active" : " inactive")
                + (trigger.RunImmediately ? " immediate" : "") + " priority " + trigger.Priority);
            foreach (TriggerPart condition in trigger.Conditions)
            {
                text.AppendLine("  if " + condition);
            }
            foreach (TriggerPart effect in trigger.Effects)
            {
                text.AppendLine("  do " + effect);
            }
        }
        return text.ToString();
    }
}
