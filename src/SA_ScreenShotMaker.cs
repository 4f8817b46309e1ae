/*
 * Captures the screen into a new RGB texture at the end of the frame and hands it to
 * OnScreenshotReady; the result arrives asynchronously.
 */
using UnityEngine;
using System.Collections;

public class SA_ScreenShotMaker : SA_Singleton<SA_ScreenShotMaker>  {
	public System.Action <Texture2D> OnScreenshotReady;


	public void GetScreenshot() {
		StartCoroutine(SaveScreenshot());
	}




	IEnumerator SaveScreenshot() {

		// Waiting until rendering finishes lets ReadPixels read the completed frame.
		yield return new WaitForEndOfFrame();

		int width =  Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D( width, height, TextureFormat.RGB24, false);

		// Read screen contents into the texture
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();


		if(OnScreenshotReady != null) {
			OnScreenshotReady (tex);
		}
	}

	
}
