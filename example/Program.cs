// The example host: it does the script hook's part for src/FlamingPopcorn.cs over the stand-in in
// stubs/GTA. It puts the player and a few people, cars and objects into the world, creates the
// script and draws a frame, then reads standard input: a line that names a key (such as NumPad0) is
// pressed, any other line is typed as a console command. After each line it runs one tick and one
// frame, then prints the game clock, the fires and what was done to everything in the world.
using System;
using System.Windows.Forms;
using GTA;

static class Program
{
    static void Main()
    {
        Game.Player.Character = new Ped(new Vector3());
        Vehicle nearCar = new Vehicle(new Vector3(0, 3, 0));
        World.Peds.AddRange(new[] { Game.Player.Character, new Ped(new Vector3(10, 0, 0)), new Ped(new Vector3(0, -30, 0)), new Ped(nearCar.Position) { CurrentVehicle = nearCar } });
        World.Vehicles.AddRange(new[] { nearCar, new Vehicle(new Vector3(-12, 0, 0)) });
        World.Objects.AddRange(new[] { new GTA.Object(new Vector3(1.5f, 0, 0)), new GTA.Object(new Vector3(0, 7, 0)) });

        FlamingPopcorn script = new FlamingPopcorn();
        script.DrawFrame();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Keys key;
            if (Enum.TryParse(line, out key))
                script.PressKey(key);
            else
                script.TypeCommand(line);
            script.DoTick();
            script.DrawFrame();

            Console.WriteLine("Clock: " + Game.Clock + " ms; fires: " + World.Fires.Count);
            foreach (Ped ped in World.Peds)
                Console.WriteLine((ped == Game.Player.Character ? "Player" : ped.CurrentVehicle != null ? "Person in a car" : "Person") + " at " + ped.Position + ": force " + ped.Force + ", ragdoll " + ped.Ragdoll + " ms");
            foreach (Vehicle car in World.Vehicles)
                Console.WriteLine("Car at " + car.Position + ": force " + car.Force + ", on fire " + car.isOnFire + ", engine health " + car.EngineHealth);
            foreach (GTA.Object thing in World.Objects)
                Console.WriteLine("Object at " + thing.Position + ": force " + thing.Force);
        }
    }
}
