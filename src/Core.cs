/*
 * Registers the mod with the game, keeps the content pack's package id for logging and the patch
 * id, loads the settings and hands the settings window to Settings. Log prints only in developer
 * mode, tagged in colour with the package and module ids, and builds its message only then.
 */
using Verse;
using UnityEngine;

namespace prirenex.AutomaticSlowDownMode
{
    public class Core : Mod
    {
        public const string ModuleId = "AutomaticSlowDownMode";

        public const string ColorCode = "33ee44";
        static public string PackageId = "";

        public Core(ModContentPack content) : base(content)
        {

            // Log and the Harmony id in StartUp read this static field, so it is set before
            // anything else.
            PackageId = content.PackageId;

            Log(() => "init");

            // Loading the settings runs Settings.ExposeData, which fills its static fields from
            // the saved file.
            GetSettings<Settings>();

        }

        static public void Log(System.Func<string> msg)
        {
            if (Prefs.DevMode)
                Verse.Log.Message($"<color=#{ColorCode}>[{PackageId}:{ModuleId}]</color>" + (msg?.Invoke() ?? "msg not found"));
        }

        public override void WriteSettings()
        {
            base.WriteSettings();
        }

        public override string SettingsCategory()
        {
            return Content.Name;
        }

        public override void DoSettingsWindowContents(Rect inRect)
        {
            Settings.DoWindowContents(inRect);
        }

    }
}
