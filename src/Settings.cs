/*
 * Keeps the two toggles as static fields so the patches can read them without an instance.
 * ExposeData saves and loads both, defaulting to true, and DoWindowContents draws a checkbox with
 * a description line for each.
 */
using Verse;
using RimWorld;
using UnityEngine;

namespace prirenex.AutomaticSlowDownMode
{
    public class Settings : ModSettings
    {
        static public bool AutomaticSlowDown = true;
        static public bool SignalToNormalSpeed = true;

        public override void ExposeData()
        {
            base.ExposeData();
            // Passing the static field by ref lets a loaded value overwrite it in place.
            Scribe_Values.Look(ref AutomaticSlowDown, "automaticSlowDown", true);
            Scribe_Values.Look(ref SignalToNormalSpeed, "signalToNormalSpeed", true);
        }

        static public void DoWindowContents(Rect rect)
        {
            Listing_Standard options = new Listing_Standard();
            options.Begin(rect);

            options.Gap(5f);
            // The checkbox writes straight into the static field, so the change applies at once,
            // before the settings are saved.
            options.CheckboxLabeled("prirenex.ASDM.slowDown".Translate(), ref AutomaticSlowDown);
            options.SubLabel("prirenex.ASDM.slowDown.desc".Translate(), 1f);

            options.CheckboxLabeled("prirenex.ASDM.signal".Translate(), ref SignalToNormalSpeed);
            options.SubLabel("prirenex.ASDM.signal.desc".Translate(), 1f);

            options.End();
        }
    }
}
