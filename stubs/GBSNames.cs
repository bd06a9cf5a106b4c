// Stand-in for the publisher's SDK (namespace GBSNames): analytics and ads only write a line, and
// the remote costs are read from costs.txt beside this file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GBSNames
{
    /// <summary>Analytics: each event is written as one line.</summary>
    public class GBNFlurry
    {
        public static GBNFlurry Instance { get; } = new GBNFlurry();

        public void pSetEventStr(string eventName) => Console.WriteLine("[analytics] " + eventName);
        public void pSetEventKeyVal(string key, string value) => Console.WriteLine($"[analytics] {key}: {value}");
        public void pSetEventNameKeyVal(string eventName, string key, string value) => Console.WriteLine($"[analytics] {eventName} {key}: {value}");
    }

    /// <summary>Ads: writes the placement and shows no ad.</summary>
    public static class GBNHZshow
    {
        public static void Show(string tag) => Console.WriteLine("[ad] " + tag);
    }

    /// <summary>Remote settings: the costs by key; a key that costs.txt lacks costs 0.</summary>
    public static class GBNHZinit
    {
        static readonly Dictionary<string, int> costs = new StreamReader(typeof(GBNHZinit).Assembly.GetManifestResourceStream("costs.txt"))
            .ReadToEnd().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(l => l.Split('='))
            .ToDictionary(p => p[0].Trim(), p => int.Parse(p[1]));

        public static int GetSpinCost(string key) => costs.GetValueOrDefault(key);
        public static int GetUpCost(string key) => costs.GetValueOrDefault(key);
    }
}
