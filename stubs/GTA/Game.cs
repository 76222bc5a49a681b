// Stand-in for the game itself, which can't be had here: its console, clock and time scale, the
// screen the scripts draw on, and its native functions. What would show on screen or act in the
// game is written as one line to standard output.
using System.Drawing;
using System.Globalization;

namespace GTA
{
    public static class Game
    {
        // The one player; the host sets its Character.
        public static readonly Player Player = new Player();

        // Game time in ms; Script.Wait moves it on.
        public static int Clock;

        static float timeScale = 1.0f;
        public static float TimeScale
        {
            get { return timeScale; }
            set { timeScale = value; System.Console.WriteLine("TimeScale: " + value); }
        }

        public static class Console
        {
            public static void Print(string line) { System.Console.WriteLine(line); }
        }
    }

    public class Graphics
    {
        public void DrawText(string text, float x, float y, Color color)
        {
            System.Console.WriteLine("DrawText at " + x + ", " + y + " in " + color + ": " + text);
        }
    }
}

namespace GTA.Native
{
    public class Parameter
    {
        readonly object value;

        Parameter(object value) { this.value = value; }

        public static implicit operator Parameter(string value) { return new Parameter(value); }
        public static implicit operator Parameter(int value) { return new Parameter(value); }
        public static implicit operator Parameter(float value) { return new Parameter(value); }
        public static implicit operator Parameter(double value) { return new Parameter(value); }

        public override string ToString() { return System.Convert.ToString(value, CultureInfo.InvariantCulture); }
    }

    public static class Function
    {
        public static void Call(string name, params Parameter[] arguments)
        {
            System.Console.WriteLine("Native: " + name + "(" + string.Join(", ", (object[])arguments) + ")");
        }
    }
}
