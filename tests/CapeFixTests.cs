/*
 * Loads the CapeFix module once in the static constructor. It then checks that adding a
 * pauldron_cape_a meta mesh to agent visuals moves, dulls and recolours it, while meshes tagged
 * no_team_color and other meta meshes keep their colours, and that FlattenException keeps inner
 * messages.
 */
using System;
using System.Reflection;
using CapeFix;
using TaleWorlds.Engine;
using TaleWorlds.MountAndBlade;
using Xunit;

public class CapeFixTests
{
    static CapeFixTests()
    {
        typeof(SubModule).GetMethod("OnSubModuleLoad", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new SubModule(), null);
    }

    [Fact]
    public void OnlyTheCapeIsMovedDulledAndItsTeamColoursDimmed()
    {
        var team = new Mesh { Color = 0xFF804020, Color2 = 0x00FF0000 };
        var tagged = new Mesh("no_team_color") { Color = 0xFF804020 };
        var other = new Mesh { Color = 0xFF804020 };
        var cape = new MetaMesh("pauldron_cape_a", team, tagged);
        var agent = new MBAgentVisuals();
        agent.AddMultiMesh(cape);
        agent.AddMultiMesh(new MetaMesh("pauldron_a", other));

        Assert.Equal(0xFF491E0Du, team.Color);
        Assert.Equal(0xFFFF0000u, team.Color2);
        Assert.Equal(0xFF804020u, tagged.Color);
        Assert.Equal(0.035f, team.Translation.y);
        Assert.Equal(0.035f, tagged.Translation.y);
        // The frame moves back by the same 0.035 its meshes move forward, along y, which the stub
        // treats as forward.
        Assert.Equal(-0.035f, cape.Frame.origin.y);
        Assert.Equal(0.05f, cape.GlossMultiplier);
        Assert.Equal(0xFF804020u, other.Color);
    }

    [Fact]
    public void FlattenExceptionHoldsEveryMessage()
    {
        var text = new Exception("outer", new InvalidOperationException("inner")).FlattenException();

        Assert.Contains("outer", text);
        Assert.Contains("inner", text);
    }
}
