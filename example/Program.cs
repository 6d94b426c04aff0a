// Plays the game's part: loads the module from its SubModule.xml, then dresses an agent in a cape.
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using TaleWorlds.Engine;
using TaleWorlds.MountAndBlade;

static class Program
{
    static void Main()
    {
        var folder = AppDomain.CurrentDomain.BaseDirectory;
        var manifest = new XmlDocument();
        manifest.Load(Path.Combine(folder, "SubModule.xml"));
        // Only the first SubModule element is read; through their value attributes, its DLLName
        // and SubModuleClassType children name the assembly file beside the program and the type
        // created from it.
        var subModule = manifest["Module"]["SubModules"]["SubModule"];
        var dll = Assembly.LoadFrom(Path.Combine(folder, subModule["DLLName"].GetAttribute("value")));
        var module = dll.CreateInstance(subModule["SubModuleClassType"].GetAttribute("value"));
        // OnSubModuleLoad is protected, hence the NonPublic and Instance flags; it must run before
        // the cape is added below.
        module.GetType().GetMethod("OnSubModuleLoad", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(module, null);

        var team = new Mesh { Color = 0xFF804020, Color2 = 0xFF804020 };
        var tagged = new Mesh("no_team_color") { Color = 0xFF804020, Color2 = 0xFF804020 };
        var cape = new MetaMesh("pauldron_cape_a", team, tagged);
        // AddMultiMesh has an empty body, so whatever the printouts show as changed was set up by
        // the module at load.
        new MBAgentVisuals().AddMultiMesh(cape);
        foreach (var mesh in new[] { team, tagged })
            Console.WriteLine($"mesh: Color {mesh.Color:X8}, Color2 {mesh.Color2:X8}, moved {mesh.Translation.y}");
        Console.WriteLine($"cape: frame moved {cape.Frame.origin.y}, gloss {cape.GlossMultiplier}");
    }
}
