// Stand-in for the Leguar DotMatrix asset: the controller holds the queue of commands and runs
// them in order on the display model (text commands at once, raw commands a step a frame).
using System.Collections.Generic;

namespace Leguar.DotMatrix
{
    public class Controller
    {
        readonly DisplayModel displayModel;
        readonly List<Command> commands = new List<Command>();

        public Controller(DisplayModel displayModel)
        {
            this.displayModel = displayModel;
        }

        // A null command is ignored.
        public void AddCommand(Command command)
        {
            if (command != null)
            {
                commands.Add(command);
            }
        }

        // Called each frame by the DotMatrix: runs the queued commands until one needs more
        // frames (a raw command takes at most one step a frame).
        internal void Run()
        {
            while (commands.Count > 0)
            {
                Command command = commands[0];
                bool finished = command.step(displayModel);
                if (finished)
                {
                    commands.RemoveAt(0);
                }
                if (!finished || command is RawCommand)
                {
                    return;
                }
            }
        }
    }
}
