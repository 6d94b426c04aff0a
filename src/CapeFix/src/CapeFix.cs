/*
 * Darkens and repositions one cape mesh as characters are assembled: a Harmony prefix on
 * MBAgentVisuals.AddMultiMesh catches the meta-mesh named pauldron_cape_a, resets its frame,
 * lowers its gloss, runs modifyRGB over both colours of each tinted mesh and shifts each mesh's
 * vertices. A finalizer shows any exception from the patched call in a message box.
 */
using System;
using HarmonyLib;
using TaleWorlds.MountAndBlade;
using TaleWorlds.Engine;
using TaleWorlds.Library;
using System.Windows.Forms;

namespace CapeFix
{
    class CapeFix
    {
        /// <summary>
        /// Alpha is always forced to FF, so any incoming alpha is dropped.
        /// </summary>
        static uint modifyRGB(uint value)
        {
            uint colorR = 0x00FF0000;
            uint colorG = 0x0000FF00;
            uint colorB = 0x000000FF;

            uint b = getModifiedColor(value & colorB);
            uint g = getModifiedColor((value & colorG) >> 8);
            uint r = getModifiedColor((value & colorR) >> 16);
            // Return the modified value in format AARRGGBB
            // Alpha Red Green Blue
            return (b | g << 8 | r << 16 | 0xFF000000);
        }

        static uint getModifiedColor(uint color)
        {
            float retainment = 2.5f;
            // Ends stay fixed while midtones darken: 0 gives 0, 255 gives 255/1 = 255, and 128
            // gives 128/(2.5-0.502*1.5) ≈ 73.3, which truncates to 73.
            return (uint)(color / (retainment - ((color / 255f) * (retainment - 1.0f))));
        }

        [HarmonyPatch(typeof(MBAgentVisuals), "AddMultiMesh")]
        private class MBAgentVisuals_AddMultiMesh_Patch
        {
            static void Prefix(MBAgentVisuals __instance, MetaMesh metaMesh)
            {
                if (metaMesh.GetName() == "pauldron_cape_a")
                {
                    MatrixFrame meshFrame = MatrixFrame.Identity;
                    meshFrame.Advance(-0.035f);
                    metaMesh.Frame = meshFrame;
                    metaMesh.SetGlossMultiplier(0.05f);
                    for (int j = 0; j < metaMesh.MeshCount; j++)
                    {
                        var mesh = metaMesh.GetMeshAtIndex(j);
                        // Meshes tagged no_team_color keep their colours, but the vertex shift
                        // below still applies to them.
                        if (!mesh.HasTag("no_team_color"))
                        {
                            mesh.Color = modifyRGB(mesh.Color);
                            mesh.Color2 = modifyRGB(mesh.Color2);
                        }

                        ManagedMeshEditOperations meshEditOperationsManaged = ManagedMeshEditOperations.Create(mesh);
                        meshEditOperationsManaged.TranslateVertices(new Vec3(0, 0.035f, 0, -1.0f));
                        meshEditOperationsManaged.FinalizeEditing();
                    }
                }
            }
            static void Finalizer(Exception __exception)
            {
                if (__exception != null)
                {
                    MessageBox.Show(__exception.FlattenException());
                }
            }
        }
    }
}
