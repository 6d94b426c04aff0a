/*
 * When the module loads, Harmony patches are registered from the classes marked with
 * [HarmonyPatch], and any failure is reported in a message box rather than thrown.
 */
using System;
using HarmonyLib;
using TaleWorlds.MountAndBlade;
using System.Windows.Forms;

namespace CapeFix
{
    public class SubModule : MBSubModuleBase
    {
        protected override void OnSubModuleLoad()
        {
            base.OnSubModuleLoad();

            try
            {
                var harmony = new Harmony("mod.capefix.bannerlord");
                harmony.PatchAll();
            }
            catch (Exception e)
            {
                MessageBox.Show("Couldn't apply Harmony due to: " + e.FlattenException());
            }
        }
    }
}
