/*
 * On each K press, saves one numbered PNG of the view; when takeVideo is set, the press instead
 * starts or stops a coroutine that saves frames until the shared shooting flag is cleared.
 */
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TakeScreenshot : MonoBehaviour
{
	int screenshotCount;
	public int resWidth = 2550; 
	public int resHeight = 3300;
	public bool useRenderTexture;
	public bool takeVideo;
	bool shooting;
	public float frameRate = 30;
	
	void Update()
	{
		if(Input.GetKeyDown("k"))
		{
			if(!takeVideo)
			{
				string path;
				// The counter moves past names that already exist, including files left by earlier
				// runs, so with screenshot1 and screenshot2 present the next save is screenshot3.
				do
				{
					screenshotCount++;
					path = "C:\\welsaVo\\Screens\\screenshot"						
						+ screenshotCount + ".png";
				} while(File.Exists( path ) );

				if(!useRenderTexture)
				{
				    Application.CaptureScreenshot( path );
				}
				else
				{
					RenderTexture rt = new RenderTexture( resWidth, resHeight, 24 );
					camera.targetTexture = rt;
					Texture2D screenShot = new Texture2D( resWidth, resHeight, TextureFormat.RGB24, false );
					camera.Render();
					// ReadPixels copies from the active render texture, so this must be set before
					// reading.
					RenderTexture.active = rt;
					screenShot.ReadPixels(new Rect(0f, 0f, resWidth, resHeight), 0, 0);
					camera.targetTexture = null;
					RenderTexture.active = null;
					Destroy(rt);
					byte[] bytes = screenShot.EncodeToPNG();
					System.IO.File.WriteAllBytes(path, bytes);
					Destroy(screenShot);
				}
			}
			else
			{
				if(!shooting)
					StartCoroutine(shootVideo());
				else
					shooting = false;
			}
		}
	}
	
	IEnumerator shootVideo()
	{
		int number = 0;
		shooting = true;
		while(shooting)
		{
			string FileName = "C:\\welsaVo\\Videos\\frame" + number + ".png";
			Application.CaptureScreenshot( FileName );	
			number++;
			// At a frameRate of 30, this waits about 0.033 seconds between frames.
			yield return new WaitForSeconds(1f/frameRate);
		}
	}
}
