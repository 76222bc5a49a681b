using System;
using System.IO;
using GTA;
using Xunit;

// The stand-in world is static, as the game's is: every test is in this one class, so none run in parallel.
public class FlamingPopcornTests
{
    readonly StringWriter output = new StringWriter();

    public FlamingPopcornTests()
    {
        World.Peds.Clear();
        World.Vehicles.Clear();
        World.Objects.Clear();
        World.Fires.Clear();
        Game.Clock = 0;
        Game.Player.Character = new Ped(new Vector3());
        World.Peds.Add(Game.Player.Character);
        Console.SetOut(output);
    }

    [Fact]
    public void LoadingPrintsTheBannerAndDrawsTheCredit()
    {
        FlamingPopcorn script = new FlamingPopcorn();
        string[] banner = output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
        Assert.Equal(8, banner.Length);
        Assert.Equal("Flaming Popcorn v1.0 by Jordan Vale", banner[1]);
        Assert.Equal("fp_effects: Toggle slow motion effects on/off.", banner[6]);

        script.DrawFrame();
        Assert.EndsWith(": Flaming Popcorn v1.0 by Jordan Vale" + Environment.NewLine, output.ToString());
    }
}
