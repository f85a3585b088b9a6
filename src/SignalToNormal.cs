/*
 * Prefixes on TimeSlower's two force-normal signals set the game speed to Normal right away when
 * the option is on. Each prefix returns void, so the original method still runs after it.
 */
using HarmonyLib;
using Verse;
using RimWorld;

namespace prirenex.AutomaticSlowDownMode
{
    [HarmonyPatch(typeof(TimeSlower), "SignalForceNormalSpeed")]
    static public class patch_signalNormalSpeed
    {
        [HarmonyPrefix]
        static public void prefix(TimeSlower __instance)
        {
            if (!Settings.SignalToNormalSpeed)
                return;

            // A paused game is left paused, so a signal never resumes play.
            if (Find.TickManager.CurTimeSpeed == TimeSpeed.Paused)
                return;

            // If normal speed is already being forced, speed is not touched again.
            if (__instance.ForcedNormalSpeed)
                return;

            Find.TickManager.CurTimeSpeed = TimeSpeed.Normal;
        }
    }

    [HarmonyPatch(typeof(TimeSlower), "SignalForceNormalSpeedShort")]
    static public class patch_signalNormalSpeedShort
    {
        [HarmonyPrefix]
        static public void prefix(TimeSlower __instance)
        {
            if (!Settings.SignalToNormalSpeed)
                return;

            if (Find.TickManager.CurTimeSpeed == TimeSpeed.Paused)
                return;

            if (__instance.ForcedNormalSpeed)
                return;

            Find.TickManager.CurTimeSpeed = TimeSpeed.Normal;
        }
    }
}
