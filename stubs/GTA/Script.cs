// Stand-in for the game's .NET script hook, which can't be had here: the script base class and the
// events the hook raises, written from what src/FlamingPopcorn.cs calls. The hook's own part,
// raising those events, is public here (PressKey, TypeCommand, DoTick, DrawFrame) so that a host
// such as the example or the tests can play it. No threads: a handler runs on the caller's.
using System;
using System.Windows.Forms;

namespace GTA
{
    public delegate void KeyEventHandler(object sender, KeyEventArgs e);
    public delegate void ConsoleEventHandler(object sender, ConsoleEventArgs e);
    public delegate void GraphicsEventHandler(object sender, GraphicsEventArgs e);

    public class KeyEventArgs : EventArgs
    {
        public KeyEventArgs(Keys key) { Key = key; }
        public Keys Key { get; private set; }
    }

    public class ConsoleEventArgs : EventArgs
    {
        public ConsoleEventArgs(string command) { Command = command; }
        public string Command { get; private set; }
    }

    public class GraphicsEventArgs : EventArgs
    {
        public GraphicsEventArgs(Graphics graphics) { Graphics = graphics; }
        public Graphics Graphics { get; private set; }
    }

    public class Player
    {
        public Ped Character;
    }

    public abstract class Script
    {
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event EventHandler Tick;
        public event ConsoleEventHandler ConsoleCommand;
        public event GraphicsEventHandler PerFrameDrawing;

        // How often the game would raise Tick, in ms; here the host raises it with DoTick.
        public int Interval { get; set; }

        public Player Player { get { return Game.Player; } }

        // Holds the script for that much game time: the game clock moves on instead of a sleep.
        public void Wait(int ms)
        {
            Game.Clock += ms;
        }

        // False for null and for what is no longer in the world.
        public bool Exists(Entity thing)
        {
            return thing != null && (World.Peds.Contains(thing as Ped) || World.Vehicles.Contains(thing as Vehicle) || World.Objects.Contains(thing as Object));
        }

        public void PressKey(Keys key)
        {
            KeyDown?.Invoke(this, new KeyEventArgs(key));
            KeyUp?.Invoke(this, new KeyEventArgs(key));
        }

        public void TypeCommand(string command)
        {
            ConsoleCommand?.Invoke(this, new ConsoleEventArgs(command));
        }

        public void DoTick()
        {
            Tick?.Invoke(this, EventArgs.Empty);
        }

        public void DrawFrame()
        {
            PerFrameDrawing?.Invoke(this, new GraphicsEventArgs(new Graphics()));
        }
    }
}
