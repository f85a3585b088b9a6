/*
 * At startup, one Harmony instance named from the package and module ids applies every patch class
 * in this assembly.
 */
using Verse;
using HarmonyLib;
using System.Reflection;

namespace prirenex.AutomaticSlowDownMode
{
    [StaticConstructorOnStartup]
    static public class StartUp
    {
        static StartUp()
        {
            Core.Log(() => "patch start");
            var h = new Harmony(Core.PackageId + "." + Core.ModuleId);

            h.PatchAll(Assembly.GetExecutingAssembly());
        }
    }
}
