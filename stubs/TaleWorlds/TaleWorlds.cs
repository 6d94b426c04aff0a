// Stands in for the game's TaleWorlds assemblies: only the members CapeFix calls, keeping what they are given.
using System;
using System.Runtime.CompilerServices;
using TaleWorlds.Engine;
using TaleWorlds.Library;

namespace TaleWorlds.Library
{
    public struct Vec3
    {
        public float x, y, z, w;

        public Vec3(float x, float y, float z, float w)
        {
            this.x = x; this.y = y; this.z = z; this.w = w;
        }
    }

    // No rotation: the forward axis is y.
    public struct MatrixFrame
    {
        public Vec3 origin;

        public static MatrixFrame Identity => new MatrixFrame();

        public void Advance(float distance) => origin.y += distance;
    }
}

namespace TaleWorlds.Engine
{
    public class Mesh
    {
        readonly string[] tags;

        public Mesh(params string[] tags) => this.tags = tags;

        public uint Color { get; set; }
        public uint Color2 { get; set; }
        public Vec3 Translation { get; set; }

        public bool HasTag(string tag) => Array.IndexOf(tags, tag) >= 0;
    }

    public class MetaMesh
    {
        readonly string name;
        readonly Mesh[] meshes;

        public MetaMesh(string name, params Mesh[] meshes)
        {
            this.name = name;
            this.meshes = meshes;
        }

        public MatrixFrame Frame { get; set; }
        public float GlossMultiplier { get; private set; } = 1f;
        public int MeshCount => meshes.Length;

        public string GetName() => name;
        public void SetGlossMultiplier(float value) => GlossMultiplier = value;
        public Mesh GetMeshAtIndex(int index) => meshes[index];
    }

    public class ManagedMeshEditOperations
    {
        Mesh mesh;
        Vec3 translation;

        public static ManagedMeshEditOperations Create(Mesh mesh) => new ManagedMeshEditOperations { mesh = mesh };

        public void TranslateVertices(Vec3 offset) => translation = offset;

        public void FinalizeEditing() => mesh.Translation = translation;
    }
}

namespace TaleWorlds.MountAndBlade
{
    public abstract class MBSubModuleBase
    {
        protected virtual void OnSubModuleLoad() { }
    }

    public class MBAgentVisuals
    {
        /// <summary>
        /// The body is empty here, so nothing is attached, whereas the game's AddMultiMesh adds the
        /// meta mesh to the agent's visuals.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddMultiMesh(MetaMesh metaMesh) { }
    }
}
