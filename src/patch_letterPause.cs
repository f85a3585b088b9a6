/*
 * Wraps letter delivery. The prefix records the speed before the letter arrives and passes it
 * through __state, so the postfix sees the speed from before the call.
 */
using HarmonyLib;
using Verse;
using RimWorld;

namespace prirenex.AutomaticSlowDownMode
{
    [HarmonyPatch(typeof(LetterStack), "ReceiveLetter", typeof(Letter), typeof(string), typeof(int), typeof(bool))]
    static public class patch_letterPause
    {
        [HarmonyPrefix]
        static public void prefix(out TimeSpeed __state)
        {
            __state = Find.TickManager.CurTimeSpeed;
        }

        [HarmonyPostfix]
        static public void postfix(Letter let, TimeSpeed __state)
        {
            if (!Settings.AutomaticSlowDown)
                return;

            // Play that was already paused before the letter stays as it is.
            if (__state == TimeSpeed.Paused)
                return;

            if (!let.CanShowInLetterStack)
                return;

            // The comparison uses enum order; when it holds, the speed is set to Normal, replacing
            // whatever the original call left.
            if (Prefs.AutomaticPauseMode >= let.def.pauseMode)
                Find.TickManager.CurTimeSpeed = TimeSpeed.Normal;
        }
    }
}
