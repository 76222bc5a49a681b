// Stand-in for the game's world, which can't be had here: positions, the people, cars and objects
// that the host puts in it, and the fires started. No physics: a push only adds to a total force.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GTA
{
    public struct Vector3
    {
        public float X, Y, Z;

        public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }

        public static readonly Vector3 WorldUp = new Vector3(0, 0, 1);
        public static readonly Vector3 WorldNorth = new Vector3(0, 1, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
        public static Vector3 operator *(Vector3 v, float f) { return new Vector3(v.X * f, v.Y * f, v.Z * f); }

        public static Vector3 Normalize(Vector3 v)
        {
            float length = v.DistanceTo(new Vector3());
            return new Vector3(v.X / length, v.Y / length, v.Z / length);
        }

        public float DistanceTo(Vector3 other)
        {
            Vector3 d = this - other;
            return (float)Math.Sqrt(d.X * d.X + d.Y * d.Y + d.Z * d.Z);
        }

        // The ground is flat at Z = 0.
        public Vector3 ToGround() { return new Vector3(X, Y, 0); }

        public override string ToString() { return "(" + X + ", " + Y + ", " + Z + ")"; }
    }

    public abstract class Entity
    {
        protected Entity(Vector3 position) { Position = position; }

        public Vector3 Position { get; set; }

        // The sum of every force applied so far.
        public Vector3 Force { get; private set; }

        public void ApplyForce(Vector3 direction, Vector3 rotation)
        {
            Force = Force + direction;
        }
    }

    public class AnimationSet
    {
        public AnimationSet(string name) { Name = name; }
        public string Name { get; private set; }
    }

    public class PedAnimation
    {
        public void Play(AnimationSet set, string name, float speed)
        {
            Console.WriteLine("Animation: " + set.Name + " " + name + " at " + speed);
        }
    }

    public class Ped : Entity
    {
        public Ped(Vector3 position) : base(position) { }

        public bool isInAir, isGettingUp, PreventRagdoll;
        public bool isAlive = true;
        // Null on foot.
        public Vehicle CurrentVehicle;
        // The length in ms of the last ForceRagdoll; 0 for none.
        public int Ragdoll;
        public readonly PedAnimation Animation = new PedAnimation();

        public void ForceRagdoll(int ms, bool force) { Ragdoll = ms; }
    }

    public class Vehicle : Entity
    {
        public Vehicle(Vector3 position) : base(position) { }

        public bool isOnFire;
        public float EngineHealth = 1000.0f;
    }

    public class Object : Entity
    {
        public Object(Vector3 position) : base(position) { }
    }

    public static class World
    {
        // Filled by the host; the player's character is one of the people.
        public static readonly List<Ped> Peds = new List<Ped>();
        public static readonly List<Vehicle> Vehicles = new List<Vehicle>();
        public static readonly List<Object> Objects = new List<Object>();
        public static readonly List<Vector3> Fires = new List<Vector3>();

        public static Ped[] GetPeds(Vector3 position, float radius)
        {
            return Peds.Where(p => p.Position.DistanceTo(position) <= radius).ToArray();
        }

        public static Vehicle[] GetVehicles(Vector3 position, float radius)
        {
            return Vehicles.Where(v => v.Position.DistanceTo(position) <= radius).ToArray();
        }

        public static Object[] GetAllObjects() { return Objects.ToArray(); }

        public static void StartFire(Vector3 position) { Fires.Add(position); }
    }
}
