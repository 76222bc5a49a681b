/*
 * When NumPad0 is pressed under the right conditions, the player plays a gesture. Nearby
 * pedestrians go limp, then five waves 500 ms apart set fire to vehicles, world objects and those
 * pedestrians and push them away, with a growing radius and force. The ready flag blocks another
 * press until the tick handler restores it after a 2000 ms wait. Console commands flip the flags
 * that control sound, slow motion and whether the ability works at all. showModInfo keeps a credit
 * line drawn each frame until the tick handler clears it after 12000 ms.
 */
using System;
using System.Media;
using System.Drawing;

using GTA;
using GTA.Native;
using System.Windows.Forms;

public class FlamingPopcorn : GTA.Script
{
    /// <summary>
    /// Loaded once in the constructor from a path relative to the game folder, then played again at
    /// the start of each blast wave when sounds are on.
    /// </summary>
    SoundPlayer externalSound;
    AnimationSet AnimSet;
    string AnimName;
    /// <summary>
    /// Cleared as soon as a blast starts and set back by general_tick, so a press during a blast or
    /// its cooldown does nothing.
    /// </summary>
    bool ready;

    /// <summary>
    /// All four start true; the last three are flipped by console commands, and showModInfo is
    /// cleared only by general_tick.
    /// </summary>
    bool toggleEffects, toggleSounds, showModInfo, modEnabled;

    public FlamingPopcorn()
    {
        // These subscriptions are the only way the script's methods get called; keyUp is
        // subscribed but has an empty body.
        KeyDown += new GTA.KeyEventHandler(this.keyDown);
        KeyUp += new GTA.KeyEventHandler(this.keyUp);
        Tick += new EventHandler(this.general_tick);
        ConsoleCommand += new GTA.ConsoleEventHandler(this.console_CMD);
        PerFrameDrawing += new GTA.GraphicsEventHandler(this.perFrameDrawing);

        AnimName = "threaten";
        ready = true;
        toggleEffects = true;
        toggleSounds = true;
        showModInfo = true;
        modEnabled = true;

        // Asks for general_tick to run every 10 ms, but the waits inside that handler hold it much
        // longer.
        Interval = 10;

        externalSound = new SoundPlayer();
        externalSound.SoundLocation = @".\scripts\FlamingPopcorn\explode1.wav";
        // Load reads the file now, so a missing or unreadable sound file fails in the constructor
        // rather than on the first press.
        externalSound.Load();

        // The player's gesture is played from this set, using the animation named in AnimName
        // ("threaten").
        AnimSet = new AnimationSet("gestures@male");

        Game.Console.Print("-------------------------");
        Game.Console.Print("Flaming Popcorn v1.0 by Jordan Vale");
        Game.Console.Print("Press NumPad0 to launch flaming popcorn.");
        Game.Console.Print("fp_enabled: Toggle the mod ability on/off.");
        Game.Console.Print("fp_showCommands: Show available mod options.");
        Game.Console.Print("fp_sounds: Toggle sound effects on/off.");
        Game.Console.Print("fp_effects: Toggle slow motion effects on/off.");
        Game.Console.Print("-------------------------");
    }

    public void keyDown(object sender, GTA.KeyEventArgs e)
    {
        // A blast needs every one of these: the right key, no blast or cooldown running, the
        // ability enabled, and a player who is alive, on the ground and not getting up.
        if (e.Key == Keys.NumPad0 && ready && modEnabled && !this.Player.Character.isInAir && this.Player.Character.isAlive && !this.Player.Character.isGettingUp)
        {
            // ready is cleared before the first Wait, so key events that arrive during the blast's
            // waits are rejected by the guard above.
            ready = false;
            this.Player.Character.Animation.Play(AnimSet, AnimName, 12.0f);

            // The blast starts 750 ms after the gesture begins.
            Wait(750);

            // Pedestrians are gathered once, within 25 m, and this array is reused by every wave.
            // A pedestrian in it is hit by all five waves even when outside that wave's radius,
            // and anyone who walks in later is never hit.
            GTA.Ped[] peds = World.GetPeds(this.Player.Character.Position, 25.0f);
            if (toggleSounds)
            {
                externalSound.Play();
            }
            // The first pass only ragdolls for 2000 ms, skipping the player and anyone in a
            // vehicle. The waves that follow push these bodies.
            foreach (GTA.Ped noobPed in peds)
            {
                if (this.Exists(noobPed) && noobPed != this.Player.Character && !this.Exists(noobPed.CurrentVehicle))
                {
                    noobPed.PreventRagdoll = false;
                    noobPed.ForceRagdoll(2000, true);
                }
            }

            // Wave 1 covers vehicles within 5 m. The player's own vehicle is excluded; when the
            // player is on foot, CurrentVehicle is compared as it stands.
            foreach (GTA.Vehicle car in World.GetVehicles(this.Player.Character.Position, 5.0f))
            {
                if (this.Exists(car) && car != this.Player.Character.CurrentVehicle)
                {
                    World.StartFire(car.Position.ToGround());
                    car.isOnFire = true;
                    car.EngineHealth = -10.0f;
                    // The push is the unit direction away from the player, scaled by the wave's
                    // factor, plus a fixed 4 upward. Example: a car at player + (3, 4, 0)
                    // normalizes to (0.6, 0.8, 0); times 2 gives (1.2, 1.6, 0); adding up gives
                    // (1.2, 1.6, 4). The factor rises by one per wave, from 2 to 6.
                    car.ApplyForce(Vector3.Normalize(car.Position - this.Player.Character.Position) * 2.0f + Vector3.WorldUp * 4.0f, Vector3.WorldNorth * 12.0f);
                }
            }

            // GetAllObjects scans the whole world, and the two distance checks keep only objects
            // between 2 m and the wave's radius. Objects within 2 m of the player are left alone.
            foreach (GTA.Object crate in World.GetAllObjects())
            {
                if (this.Exists(crate))
                {
                    if (Player.Character.Position.DistanceTo(crate.Position) < 5.0f)
                    {
                        if (Player.Character.Position.DistanceTo(crate.Position) > 2.0f)
                        {
                            World.StartFire(crate.Position.ToGround());
                            crate.ApplyForce(Vector3.Normalize(crate.Position - this.Player.Character.Position) * 2.0f + Vector3.WorldUp * 4.0f, Vector3.WorldNorth * 12.0f);
                        }
                    }
                }
            }

            // The stored pedestrians are set alight at ground level and pushed, with no check of
            // how far they are now.
            foreach (GTA.Ped noobPed in peds)
            {
                if (this.Exists(noobPed) && noobPed != this.Player.Character && !this.Exists(noobPed.CurrentVehicle))
                {
                    World.StartFire(noobPed.Position.ToGround());
                    noobPed.ApplyForce(Vector3.Normalize(noobPed.Position - this.Player.Character.Position) * 2.0f + Vector3.WorldUp * 4.0f, Vector3.WorldNorth * 12.0f);
                }
            }

            // A single smoke effect is fired at the player's position between wave 1 and wave 2.
            Function.Call("TRIGGER_PTFX", new GTA.Native.Parameter[] {"veh_respray_smoke", this.Player.Character.Position.X, this.Player.Character.Position.Y, this.Player.Character.Position.Z, 0, 0, 0, 1.0});
            // The 500 ms pause spaces the waves apart, so the blast seems to grow outward.
            Wait(500);
            if (toggleSounds)
            {
                externalSound.Play();
            }

            // Wave 2 uses radius 10 and factor 3. Vehicles hit in wave 1 are still inside the
            // radius, so they are set alight and pushed again.
            foreach (GTA.Vehicle car in World.GetVehicles(this.Player.Character.Position, 10.0f))
            {
                if (this.Exists(car) && car != this.Player.Character.CurrentVehicle)
                {
                    World.StartFire(car.Position.ToGround());
                    car.isOnFire = true;
                    car.EngineHealth = -10.0f;
                    car.ApplyForce(Vector3.Normalize(car.Position - this.Player.Character.Position) * 3.0f + Vector3.WorldUp * 4.0f, Vector3.WorldNorth * 12.0f);
                }
            }

            foreach (GTA.Ped noobPed in peds)
            {
                if (this.Exists(noobPed) && noobPed != this.Player.Character && !this.Exists(noobPed.CurrentVehicle))
                {
                    World.StartFire(noobPed.Position.ToGround());
                    noobPed.ApplyForce(Vector3.Normalize(noobPed.Position - this.Player.Character.Position) * 3.0f + Vector3.WorldUp * 4.0f, Vector3.WorldNorth * 12.0f);
                }
            }

            // Objects now qualify between 2 m and 10 m, so those pushed in wave 1 that stayed
            // within range are pushed again.
            foreach (GTA.Object crate in World.GetAllObjects())
            {
                if (this.Exists(crate))
                {
                    if (Player.Character.Position.DistanceTo(crate.Position) < 10.0f)
                    {
                        if (Player.Character.Position.DistanceTo(crate.Position) > 2.0f)
                        {
                            World.StartFire(crate.Position.ToGround());
                            crate.ApplyForce(Vector3.Normalize(crate.Position - this.Player.Character.Position) * 3.0f + Vector3.WorldUp * 4.0f, Vector3.WorldNorth * 12.0f);
                        }
                    }
                }
            }

            Wait(500);
            if (toggleSounds)
            {
                externalSound.Play();
            }

            // Wave 3 uses radius 15 and factor 4; its pedestrian and object passes use the same
            // factor.
            foreach (GTA.Vehicle car in World.GetVehicles(this.Player.Character.Position, 15.0f))
            {
                if (this.Exists(car) && car != this.Player.Character.CurrentVehicle)
                {
                    World.StartFire(car.Position.ToGround());
                    car.isOnFire = true;
                    car.EngineHealth = -10.0f;
                    car.ApplyForce(Vector3.Normalize(car.Position - this.Player.Character.Position) * 4.0f + Vector3.WorldUp * 4.0f, Vector3.WorldNorth * 12.0f);
                }
            }

            foreach (GTA.Ped noobPed in peds)
            {
                if (this.Exists(noobPed) && noobPed != this.Player.Character && !this.Exists(noobPed.CurrentVehicle))
                {
                    World.StartFire(noobPed.Position.ToGround());
                    noobPed.ApplyForce(Vector3.Normalize(noobPed.Position - this.Player.Character.Position) * 4.0f + Vector3.WorldUp * 4.0f, Vector3.WorldNorth * 12.0f);
                }
            }

            foreach (GTA.Object crate in World.GetAllObjects())
            {
                if (this.Exists(crate))
                {
                    if (Player.Character.Position.DistanceTo(crate.Position) < 15.0f)
                    {
                        if (Player.Character.Position.DistanceTo(crate.Position) > 2.0f)
                        {
                            World.StartFire(crate.Position.ToGround());
                            crate.ApplyForce(Vector3.Normalize(crate.Position - this.Player.Character.Position) * 4.0f + Vector3.WorldUp * 4.0f, Vector3.WorldNorth * 12.0f);
                        }
                    }
                }
            }

            Wait(500);
            if (toggleSounds)
            {
                externalSound.Play();
            }

            // Wave 4 uses radius 20 and factor 5.
            foreach (GTA.Vehicle car in World.GetVehicles(this.Player.Character.Position, 20.0f))
            {
                if (this.Exists(car) && car != this.Player.Character.CurrentVehicle)
                {
                    World.StartFire(car.Position.ToGround());
                    car.isOnFire = true;
                    car.EngineHealth = -10.0f;
                    car.ApplyForce(Vector3.Normalize(car.Position - this.Player.Character.Position) * 5.0f + Vector3.WorldUp * 4.0f, Vector3.WorldNorth * 12.0f);
                }
            }

            foreach (GTA.Ped noobPed in peds)
            {
                if (this.Exists(noobPed) && noobPed != this.Player.Character && !this.Exists(noobPed.CurrentVehicle))
                {
                    World.StartFire(noobPed.Position.ToGround());
                    noobPed.ApplyForce(Vector3.Normalize(noobPed.Position - this.Player.Character.Position) * 5.0f + Vector3.WorldUp * 4.0f, Vector3.WorldNorth * 12.0f);
                }
            }

            foreach (GTA.Object crate in World.GetAllObjects())
            {
                if (this.Exists(crate))
                {
                    if (Player.Character.Position.DistanceTo(crate.Position) < 20.0f)
                    {
                        if (Player.Character.Position.DistanceTo(crate.Position) > 2.0f)
                        {
                            World.StartFire(crate.Position.ToGround());
                            crate.ApplyForce(Vector3.Normalize(crate.Position - this.Player.Character.Position) * 5.0f + Vector3.WorldUp * 4.0f, Vector3.WorldNorth * 12.0f);
                        }
                    }
                }
            }

            Wait(500);
            if (toggleSounds)
            {
                externalSound.Play();
            }

            // Wave 5 uses radius 25 and factor 6. This matches the radius used when the
            // pedestrians were gathered.
            foreach (GTA.Vehicle car in World.GetVehicles(this.Player.Character.Position, 25.0f))
            {
                if (this.Exists(car) && car != this.Player.Character.CurrentVehicle)
                {
                    World.StartFire(car.Position.ToGround());
                    car.isOnFire = true;
                    car.EngineHealth = -10.0f;
                    car.ApplyForce(Vector3.Normalize(car.Position - this.Player.Character.Position) * 6.0f + Vector3.WorldUp * 4.0f, Vector3.WorldNorth * 12.0f);
                }
            }

            foreach (GTA.Ped noobPed in peds)
            {
                if (this.Exists(noobPed) && noobPed != this.Player.Character && !this.Exists(noobPed.CurrentVehicle))
                {
                    World.StartFire(noobPed.Position.ToGround());
                    noobPed.ApplyForce(Vector3.Normalize(noobPed.Position - this.Player.Character.Position) * 6.0f + Vector3.WorldUp * 4.0f, Vector3.WorldNorth * 12.0f);
                }
            }

            foreach (GTA.Object crate in World.GetAllObjects())
            {
                if (this.Exists(crate))
                {
                    if (Player.Character.Position.DistanceTo(crate.Position) < 25.0f)
                    {
                        if (Player.Character.Position.DistanceTo(crate.Position) > 2.0f)
                        {
                            World.StartFire(crate.Position.ToGround());
                            crate.ApplyForce(Vector3.Normalize(crate.Position - this.Player.Character.Position) * 6.0f + Vector3.WorldUp * 4.0f, Vector3.WorldNorth * 12.0f);
                        }
                    }
                }
            }

            // Slow motion runs at 5% speed for a 1400 ms wait, then normal speed is restored.
            // Without the reset to 1.0, the game would stay slowed.
            if (toggleEffects)
            {
                Game.TimeScale = 0.05f;
                Wait(1400);
                Game.TimeScale = 1.0f;
            }
        }
    }

    /// <summary>
    /// Subscribed in the constructor, but key releases have no effect.
    /// </summary>
    public void keyUp(object sender, GTA.KeyEventArgs e)
    {
    }

    /// <summary>
    /// The waits here block the handler, so it does not run every 10 ms while it is counting down.
    /// </summary>
    private void general_tick(object sender, EventArgs e)
    {
        // This is the cooldown that ends a blast: ready comes back only after 2000 ms more have
        // passed in this handler.
        if (!ready)
        {
            Wait(2000);
            ready = true;
        }
        // On the first tick the credit line stays up for 12000 ms. After that, showModInfo stays
        // false, and this block never runs again.
        if (showModInfo)
        {
            Wait(12000);
            showModInfo = false;
        }
    }

    /// <summary>
    /// Command names must match exactly, including case. Any other command falls through all four
    /// checks and is ignored.
    /// </summary>
    private void console_CMD(object sender, GTA.ConsoleEventArgs cmd)
    {
        // Prints the same help block as the constructor.
        if (cmd.Command == "fp_showCommands")
        {
            Game.Console.Print("-------------------------");
            Game.Console.Print("Flaming Popcorn v1.0 by Jordan Vale");
            Game.Console.Print("Press NumPad0 to launch flaming popcorn.");
            Game.Console.Print("fp_enabled: Toggle the mod ability on/off.");
            Game.Console.Print("fp_showCommands: Show available mod options.");
            Game.Console.Print("fp_sounds: Toggle sound effects on/off.");
            Game.Console.Print("fp_effects: Toggle slow motion effects on/off.");
            Game.Console.Print("-------------------------");
        }
        // Each toggle flips its flag and prints the new state. A flag flipped during a blast takes
        // effect at the blast's next check of that flag.
        if (cmd.Command == "fp_sounds")
        {
            if (toggleSounds)
            {
                toggleSounds = false;
                Game.Console.Print("Flaming Popcorn sounds disabled!");
            }
            else
            {
                toggleSounds = true;
                Game.Console.Print("Flaming Popcorn sounds enabled!");
            }
        }
        if (cmd.Command == "fp_effects")
        {
            if (toggleEffects)
            {
                toggleEffects = false;
                Game.Console.Print("Flaming Popcorn effects disabled!");
            }
            else
            {
                toggleEffects = true;
                Game.Console.Print("Flaming Popcorn effects enabled!");
            }
        }
        // When disabled, the NumPad0 guard rejects presses; a blast already running finishes.
        if (cmd.Command == "fp_enabled")
        {
            if (modEnabled)
            {
                modEnabled = false;
                Game.Console.Print("Flaming Popcorn ability disabled!");
            }
            else
            {
                modEnabled = true;
                Game.Console.Print("Flaming Popcorn ability enabled!");
            }
        }
    }
    /// <summary>
    /// Draws the credit text at (20, 40) in white with alpha 120, on every frame until general_tick
    /// clears showModInfo.
    /// </summary>
    private void perFrameDrawing(object sender, GraphicsEventArgs e)
    {
        if (showModInfo)
        {
            e.Graphics.DrawText("Flaming Popcorn v1.0 by Jordan Vale", 20, 40, Color.FromArgb(120, 255, 255, 255));
        }
    }

    /// <summary>
    /// Shows sMsg as literal text on screen through a native call, with time passed straight
    /// through as the display duration.
    /// </summary>
    private void msg(string sMsg, int time)
    {
        Function.Call("PRINT_STRING_WITH_LITERAL_STRING_NOW", new GTA.Native.Parameter[] { "STRING", sMsg, time, 1 });
    }
}
