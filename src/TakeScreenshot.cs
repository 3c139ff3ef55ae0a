/*
 * Each F9 press raises the counter until no screenshotN.png exists, then captures the screen under
 * that unused name.
 */
using System.IO;
using UnityEngine;

public class TakeScreenshot : MonoBehaviour
{
	private int screenshotCount;

	private void Update()
	{
		if (Input.GetKeyDown("f9"))
		{
			string fileName;
			do
			{
				this.screenshotCount++;
				fileName = "screenshot" + this.screenshotCount + ".png";
			}
			while (File.Exists(fileName));
			ScreenCapture.CaptureScreenshot(fileName);
		}
	}
}
