/*
 * A shared stopwatch instance whose Start and Stop calls do nothing.
 */
namespace Battlehub.Utils {

    public class EditorStopwatch {

		public static EditorStopwatch Main = new EditorStopwatch();

		public void Start() {}

		public void Stop(string output) {}
    }
}
