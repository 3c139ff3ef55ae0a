/*
 * A display command that waits: each step subtracts the frame's delta time, and the command
 * finishes once the remaining delay reaches zero or below.
 */
namespace Leguar.DotMatrix {

	internal class RawCommandDelay : RawCommand {

		private float delay;

		internal RawCommandDelay ( float delay ) {
			this.delay = delay;
		}

		internal override bool runStep ( DisplayModel displayModel ) {
			delay -= UnityEngine.Time.deltaTime;
			return delay <= 0f;
		}

		internal override bool isFinished ( DisplayModel displayModel ) {
			return delay <= 0f;
		}
		
	}

}
