// Stand-in for the online high-score service and its Unity binding. It keeps the players and
// scores of one run in memory and works out each answer as the service would: a record is
// "position;name;score;date;mode;", an acknowledgement or a refusal a short message without ';'.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iXHighScoreBinding : MonoBehaviour
{
    public int iMaxTOP = 10;
    public string sResultPostReturn = "";

    private readonly List<string> _players = new List<string>();
    private readonly List<string[]> _scores = new List<string[]>(); // name, score, date, mode; oldest first

    // Each request yields once, as one sent over the network would, before its answer is set.
    public IEnumerator postPlayerName(string name, string deviceId, string language, int option)
    {
        yield return null;
        if (_players.Contains(name))
        {
            sResultPostReturn = "Player already exists";
        }
        else
        {
            _players.Add(name);
            sResultPostReturn = "Player created";
        }
    }

    public IEnumerator postPlayerScore(string name, string score, string mode)
    {
        yield return null;
        int value;
        if (!_players.Contains(name))
            sResultPostReturn = "Unknown player";
        else if (!int.TryParse(score, out value))
            sResultPostReturn = "Score is not a number";
        else
        {
            _scores.Add(new[] { name, value.ToString(), DateTime.Now.ToString("yyyy-MM-dd"), mode });
            sResultPostReturn = "Score saved";
        }
    }

    public IEnumerator getGlobalPlayerRank(string name, string mode) { yield return null; sResultPostReturn = Rank(Ranking(mode, true), name); }

    public IEnumerator getActualPlayerRank(string name, string mode) { yield return null; sResultPostReturn = Rank(Ranking(mode, false), name); }

    public IEnumerator getGlobalTOPX(string mode) { yield return null; sResultPostReturn = string.Concat(Ranking(mode, true).Take(iMaxTOP)); }

    public IEnumerator getActualTOPX(string mode) { yield return null; sResultPostReturn = string.Concat(Ranking(mode, false).Take(iMaxTOP)); }

    // One record a player, highest first: "global" takes each player's best score in the mode,
    // "actual" each player's latest.
    private List<string> Ranking(string mode, bool best)
    {
        return _scores.Where(s => s[3] == mode).GroupBy(s => s[0])
            .Select(g => best ? g.OrderByDescending(s => int.Parse(s[1])).First() : g.Last())
            .OrderByDescending(s => int.Parse(s[1]))
            .Select((s, i) => (i + 1) + ";" + string.Join(";", s) + ";").ToList();
    }

    private static string Rank(List<string> ranking, string name)
    {
        return ranking.FirstOrDefault(r => r.Split(';')[1] == name) ?? "No score for this player";
    }
}
