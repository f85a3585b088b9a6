// Stand-in for RimWorld, not the game: the members that the mod calls, the loader and a console start.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using RimWorld;
using UnityEngine;
using Verse;

namespace UnityEngine { public struct Rect { } }

namespace RimWorld { public enum AutomaticPauseMode { Never, MajorThreat, AnyThreat, AnyLetter } }

namespace Verse
{
    public enum TimeSpeed { Paused, Normal, Fast, Superfast, Ultrafast }
    public class StaticConstructorOnStartupAttribute : Attribute { }
    public static class Log { public static void Message(string text) => Console.WriteLine(text); }

    public static class Prefs { public static bool DevMode; public static AutomaticPauseMode AutomaticPauseMode = AutomaticPauseMode.MajorThreat; }

    public static class Translator
    {
        public static Dictionary<string, string> keyed = new Dictionary<string, string>();
        public static string Translate(this string key) => keyed.TryGetValue(key, out var text) ? text : key;
    }

    public class ModContentPack { public string PackageId, Name; }
    public class ModSettings { public virtual void ExposeData() { } }

    public abstract class Mod
    {
        ModSettings settings;
        public ModContentPack Content { get; }
        public Mod(ModContentPack content) => Content = content;
        string ConfigFile => $"Config/Mod_{Content.PackageId}_{GetType().Name}.xml";
        public virtual string SettingsCategory() => "";
        public virtual void DoSettingsWindowContents(Rect inRect) { }

        /// <summary>
        /// Reads the config file and builds a new settings object on every call, unlike RimWorld,
        /// which keeps the first settings object and returns it again.
        /// </summary>
        public T GetSettings<T>() where T : ModSettings, new()
        {
            Scribe_Values.loading = File.Exists(ConfigFile) ? XElement.Load(ConfigFile) : new XElement("none");
            (settings = new T()).ExposeData();
            return (T)settings;
        }

        public virtual void WriteSettings()
        {
            Scribe_Values.saving = new XElement("SettingsBlock");
            settings?.ExposeData();
            Directory.CreateDirectory("Config");
            Scribe_Values.saving.Save(ConfigFile);
            Scribe_Values.saving = null;
        }
    }

    public static class Scribe_Values
    {
        internal static XElement saving, loading;

        public static void Look<T>(ref T value, string label, T defaultValue)
        {
            // Every value is written here, even one equal to its default, while RimWorld skips
            // such a value unless the save is forced.
            if (saving != null) saving.Add(new XElement(label, value));
            else value = loading.Element(label) is XElement e ? (T)Convert.ChangeType(e.Value, typeof(T)) : defaultValue;
        }
    }

    public class Listing_Standard
    {
        public static int click;
        int row;
        public void Begin(Rect rect) => row = 0;
        public void Gap(float height) { }
        public void End() { }
        public void SubLabel(string label, float widthPct) => Console.WriteLine("   " + label);

        public void CheckboxLabeled(string label, ref bool checkOn)
        {
            // Stands in for a mouse click: only the row whose one-based number equals click flips
            // its box, so a click of 0 flips none.
            if (++row == click) checkOn = !checkOn;
            Console.WriteLine($"{row}. [{(checkOn ? "x" : " ")}] {label}");
        }
    }

    public class LetterDef { public AutomaticPauseMode pauseMode; }
    public class Letter { public LetterDef def; public bool CanShowInLetterStack = true; }

    public class LetterStack
    {
        /// <summary>
        /// Only the pause is imitated here: the letter is not kept or shown, and the sound and
        /// delay arguments are ignored.
        /// </summary>
        public void ReceiveLetter(Letter let, string debugInfo = null, int delayTicks = 0, bool playSound = true)
        { if (let.CanShowInLetterStack && Prefs.AutomaticPauseMode >= let.def.pauseMode) Find.TickManager.CurTimeSpeed = TimeSpeed.Paused; }
    }

    public class TimeSlower
    {
        int forcedUntil;
        public bool ForcedNormalSpeed => Find.TickManager.TicksGame < forcedUntil;
        public void SignalForceNormalSpeed() => forcedUntil = Find.TickManager.TicksGame + 800;
        public void SignalForceNormalSpeedShort() => forcedUntil = Find.TickManager.TicksGame + 240;
    }

    public class TickManager { public TimeSpeed CurTimeSpeed = TimeSpeed.Normal; public int TicksGame; public TimeSlower slower = new TimeSlower(); }

    public static class Find { public static TickManager TickManager = new TickManager(); public static LetterStack LetterStack = new LetterStack(); }
}

public static class Root
{
    static Mod[] LoadMod(string dir)
    {
        var about = XElement.Load(dir + "/About/About.xml");
        var content = new ModContentPack { Name = (string)about.Element("name"), PackageId = (string)about.Element("packageId") };
        foreach (var e in Directory.GetFiles(dir + "/Languages/English/Keyed", "*.xml").SelectMany(f => XElement.Load(f).Elements()))
            Translator.keyed[e.Name.LocalName] = e.Value;
        var types = Directory.GetFiles(dir + "/Assemblies", "*.dll").SelectMany(f => Assembly.LoadFrom(f).GetTypes()).ToArray();
        var mods = types.Where(t => t.IsSubclassOf(typeof(Mod))).Select(t => (Mod)Activator.CreateInstance(t, content)).ToArray();
        foreach (var t in types.Where(t => t.IsDefined(typeof(StaticConstructorOnStartupAttribute)))) RuntimeHelpers.RunClassConstructor(t.TypeHandle);
        return mods;
    }

    static T Parse<T>(string name) => Enum.IsDefined(typeof(T), name) ? (T)Enum.Parse(typeof(T), name) : throw new FormatException();

    public static void Main(string[] args)
    {
        Prefs.DevMode = args.Contains("dev");
        var mods = LoadMod(args[0]);
        var tm = Find.TickManager;
        for (string line; (line = Console.ReadLine()) != null; Console.WriteLine("speed: " + tm.CurTimeSpeed))
        {
            var w = line.Split(' ');
            try
            {
                if (w[0] == "speed") tm.CurTimeSpeed = Parse<TimeSpeed>(w[1]);
                else if (w[0] == "letter") Find.LetterStack.ReceiveLetter(new Letter { def = new LetterDef { pauseMode = Parse<AutomaticPauseMode>(w[1]) }, CanShowInLetterStack = w.Length < 3 || w[2] != "hidden" });
                else if (w[0] == "signal") tm.slower.SignalForceNormalSpeed();
                else if (w[0] == "signalshort") tm.slower.SignalForceNormalSpeedShort();
                else if (w[0] == "tick") tm.TicksGame += int.Parse(w[1]);
                else if (w[0] != "settings") throw new FormatException();
                else foreach (var mod in mods)
                {
                    Listing_Standard.click = w.Length > 1 ? int.Parse(w[1]) : 0;
                    Console.WriteLine(mod.SettingsCategory());
                    mod.DoSettingsWindowContents(new Rect());
                    mod.WriteSettings();
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("unknown command or value: " + line);
            }
        }
    }
}
