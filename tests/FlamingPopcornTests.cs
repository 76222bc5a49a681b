using System;
using System.IO;
using System.Windows.Forms;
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
        // Wait only adds to the clock, so without this reset the clock checks would carry totals
        // over from earlier tests.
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
        // Empty lines are dropped by the split, so blank lines in the banner don't count toward
        // the eight.
        Assert.Equal(8, banner.Length);
        Assert.Equal("Flaming Popcorn v1.0 by Jordan Vale", banner[1]);
        Assert.Equal("fp_effects: Toggle slow motion effects on/off.", banner[6]);

        script.DrawFrame();
        // DrawText prints the position and color before a colon, so only the text after it is
        // compared.
        Assert.EndsWith(": Flaming Popcorn v1.0 by Jordan Vale" + Environment.NewLine, output.ToString());
    }

    [Fact]
    public void NumPad0SendsFiveGrowingWavesAroundThePlayer()
    {
        Ped person = new Ped(new Vector3(10, 0, 0));
        Vehicle nearCar = new Vehicle(new Vector3(0, 3, 0)), farCar = new Vehicle(new Vector3(-12, 0, 0));
        Ped passenger = new Ped(nearCar.Position) { CurrentVehicle = nearCar };
        GTA.Object closeObject = new GTA.Object(new Vector3(1.5f, 0, 0)), object7m = new GTA.Object(new Vector3(0, 7, 0));
        World.Peds.AddRange(new[] { person, passenger });
        World.Vehicles.AddRange(new[] { nearCar, farCar });
        World.Objects.AddRange(new[] { closeObject, object7m });

        // The checks below expect people and cars in reach to be pushed away from the player and
        // upward. The player, the passenger of a car and the object at 1.5 m stay untouched, while
        // the object at 7 m is pushed.
        new FlamingPopcorn().PressKey(Keys.NumPad0);

        Assert.Equal(2000, person.Ragdoll);
        Assert.Equal(new Vector3(20, 0, 20), person.Force);
        Assert.Equal(new Vector3(0, 20, 20), nearCar.Force);
        Assert.Equal(new Vector3(-15, 0, 12), farCar.Force);
        Assert.True(nearCar.isOnFire && farCar.isOnFire);
        Assert.Equal(-10.0f, nearCar.EngineHealth);
        Assert.Equal(-10.0f, farCar.EngineHealth);
        Assert.Equal(new Vector3(0, 18, 16), object7m.Force);
        Assert.Equal(new Vector3(), closeObject.Force);
        Assert.Equal(new Vector3(), Game.Player.Character.Force);
        Assert.Equal(0, Game.Player.Character.Ragdoll);
        Assert.Equal(new Vector3(), passenger.Force);
        Assert.Equal(0, passenger.Ragdoll);
        Assert.Equal(17, World.Fires.Count);
        Assert.Contains("TimeScale: 0.05", output.ToString());
        // The TimeScale setter prints each change, so the output shows the slowdown happened and
        // this check shows it was set back.
        Assert.Equal(1.0f, Game.TimeScale);
        Assert.Equal(4150, Game.Clock);
    }

    [Fact]
    public void NumPad0IsIgnoredForOtherKeysForAPlayerWhoCannotAndUntilTheCooldownRuns()
    {
        FlamingPopcorn script = new FlamingPopcorn();
        script.DoTick();
        // The first tick waits 12000 ms, so the clock is reset to show that the rejected presses
        // below wait nothing.
        Game.Clock = 0;
        Ped player = Game.Player.Character;

        script.PressKey(Keys.NumPad1);
        player.isInAir = true;
        script.PressKey(Keys.NumPad0);
        player.isInAir = false;
        player.isAlive = false;
        script.PressKey(Keys.NumPad0);
        player.isAlive = true;
        player.isGettingUp = true;
        script.PressKey(Keys.NumPad0);
        player.isGettingUp = false;
        Assert.Equal(0, Game.Clock);

        script.PressKey(Keys.NumPad0);
        // The second press comes straight after the first and adds nothing. A tick adds 2000 ms,
        // 4150 to 6150, after which a press runs again and reaches 10300.
        script.PressKey(Keys.NumPad0);
        Assert.Equal(4150, Game.Clock);
        script.DoTick();
        Assert.Equal(6150, Game.Clock);
        script.PressKey(Keys.NumPad0);
        Assert.Equal(10300, Game.Clock);
    }

    [Fact]
    public void NumPad0LeavesThePlayersOwnCarAlone()
    {
        Vehicle ownCar = new Vehicle(new Vector3(0, 1, 0)), otherCar = new Vehicle(new Vector3(0, -4, 0));
        World.Vehicles.AddRange(new[] { ownCar, otherCar });
        Game.Player.Character.CurrentVehicle = ownCar;

        new FlamingPopcorn().PressKey(Keys.NumPad0);

        Assert.False(ownCar.isOnFire);
        Assert.Equal(new Vector3(), ownCar.Force);
        Assert.True(otherCar.isOnFire);
        Assert.Equal(new Vector3(0, -20, 20), otherCar.Force);
    }

    [Fact]
    public void TheCreditIsDrawnUntilTheFirstTickOnly()
    {
        FlamingPopcorn script = new FlamingPopcorn();
        script.DoTick();
        Assert.Equal(12000, Game.Clock);
        script.DoTick();
        // The second tick adds nothing, so the long wait happens on the first tick only.
        Assert.Equal(12000, Game.Clock);

        output.GetStringBuilder().Clear();
        script.DrawFrame();
        Assert.Equal("", output.ToString());
    }

    [Fact]
    public void ShowCommandsPrintsTheHelpAndSoundsToggles()
    {
        FlamingPopcorn script = new FlamingPopcorn();
        string banner = output.ToString();
        output.GetStringBuilder().Clear();

        script.TypeCommand("fp_showCommands");
        // The help command prints exactly what the constructor printed.
        Assert.Equal(banner, output.ToString());

        output.GetStringBuilder().Clear();
        script.TypeCommand("fp_sounds");
        script.TypeCommand("fp_sounds");
        Assert.Equal("Flaming Popcorn sounds disabled!" + Environment.NewLine + "Flaming Popcorn sounds enabled!" + Environment.NewLine, output.ToString());
    }

    [Fact]
    public void EffectsOffLeavesOutTheSlowMotion()
    {
        FlamingPopcorn script = new FlamingPopcorn();
        script.TypeCommand("fp_effects");
        script.PressKey(Keys.NumPad0);

        Assert.Contains("Flaming Popcorn effects disabled!", output.ToString());
        Assert.DoesNotContain("TimeScale", output.ToString());
        // With effects off, one blast waits 2750 ms instead of 4150 and never sets TimeScale.
        Assert.Equal(2750, Game.Clock);
    }

    [Fact]
    public void EnabledOffStopsNumPad0UntilOnAgainAndOtherCommandsChangeNothing()
    {
        FlamingPopcorn script = new FlamingPopcorn();
        script.TypeCommand("fp_enabled");
        // NumPad0 still waits nothing afterwards, so the capitalised command is not taken as a
        // second toggle.
        script.TypeCommand("FP_ENABLED");
        script.TypeCommand("fp_unknown");
        script.PressKey(Keys.NumPad0);
        Assert.Equal(0, Game.Clock);

        script.TypeCommand("fp_enabled");
        script.PressKey(Keys.NumPad0);
        Assert.Equal(4150, Game.Clock);
    }
}
