// Stand-in for the Leguar DotMatrix asset: the command base class and the raw command base (a
// command that changes the display model step by step; src has RawCommandDelay).
namespace Leguar.DotMatrix
{
    public abstract class Command
    {
        // Runs one step of the command; true when the command is finished.
        internal abstract bool step(DisplayModel displayModel);
    }

    public abstract class RawCommand : Command
    {
        internal abstract bool runStep(DisplayModel displayModel);

        internal abstract bool isFinished(DisplayModel displayModel);

        internal sealed override bool step(DisplayModel displayModel)
        {
            bool done = runStep(displayModel);
            return done || isFinished(displayModel);
        }
    }
}
