using System;
using UnityEngine;
using System.IO;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// Saves a screenshot or a texture under persistentDataPath and opens the native share sheet.
/// </summary>
public class Share : MonoBehaviour {

	// The name for our screenshot
	public string ScreenshotName = "screenshot.png";
	string url = string.Empty;

	public void ShareScreenshotWithText(Texture2D texture) 
	{			
		// First thing we do is set the url to the Google Play version of the app
		url = "http://play.google.com/store/apps/details?id=" + Application.identifier;

		// Then we create a string containing the save path of the screenshot
		string screenShotPath = Application.persistentDataPath + "/" + ScreenshotName;

		// We check if a screenshot already exists and delete it
		if(File.Exists(screenShotPath)) File.Delete(screenShotPath);

		// With no texture the screen is captured at the end of the frame. A bare name on mobile is
		// written under persistentDataPath, so the share waits for the file.
		if(texture == null)
		{
			// We use the built-in functionality of ScreenCapture to write our screenshot to the file
			ScreenCapture.CaptureScreenshot(ScreenshotName);
		}
		else
		{
			// Send file encoded as PNG to the screenshot path
			File.WriteAllBytes(screenShotPath, texture.EncodeToPNG());
		}

		// Start the delay before sharing
		StartCoroutine(delayedShare(screenShotPath));
	}
		
	// Show the sharing options once the screenshot has been saved
		IEnumerator delayedShare(string screenShotPath)
	{
		// Wait until the screen grab has been saved
		while (!File.Exists(screenShotPath))
		{
			yield return new WaitForSeconds(0.05f);
		}

		string text = "Check out my Latest Art Work....it is awsome." + "\n" + url+ "\n";

		new NativeShare()
			.AddFile(screenShotPath)
			.SetSubject("Learn To Draw And Color Glow Princess") 
			.SetText(text)
			.Share();	
	}

	float width { get { return Screen.width; } }
	float height { get { return Screen.height; } }

	public void Screenshot()
	{
		StartCoroutine( GetScreenshot() );
	}

	public IEnumerator GetScreenshot()
	{
		// ReadPixels needs the finished frame, so reading waits until rendering ends.
		yield return new WaitForEndOfFrame();

		Texture2D screenshot = new Texture2D( (int)width, (int)height, TextureFormat.ARGB32, false );	
		screenshot.ReadPixels( new Rect(0, 0, width, height), 0, 0, false );
		screenshot.Apply();

		Save_Screenshot (screenshot);
		Destroy (screenshot);
	}
	void Save_Screenshot(Texture2D screenshot)
	{
		// A timestamp in the name keeps each saved screenshot from replacing the last one.
		string screenShotPath = Application.persistentDataPath + "/"+ System.DateTime.Now.ToString("dd-MM-yyyy_HH-mm-ss") + "_" + ScreenshotName;

		File.WriteAllBytes(screenShotPath, screenshot.EncodeToPNG());
		StartCoroutine(DelayedShare_Image(screenShotPath));
	}

	public void Clear_SavedScreenShots()
	{
		DirectoryInfo dir = new DirectoryInfo(Application.persistentDataPath);
		// Only files directly in persistentDataPath are matched. The works subfolders are left
		// alone.
		FileInfo[] info = dir.GetFiles("*.png");
		foreach (FileInfo f in info) {
			File.Delete(f.FullName);
		}
	}

	IEnumerator DelayedShare_Image(string screenShotPath)
	{
		// Wait until the screen grab has been saved
		while (!File.Exists(screenShotPath))
		{
			yield return new WaitForSeconds(0.05f);
		}

		NativeShare_Image(screenShotPath);
	}

	void NativeShare_Image(string screenShotPath)
	{
		new NativeShare()
			.AddFile(screenShotPath)
			.SetSubject("Subject goes here").SetText("Hello world!")
			.Share();
	}


}
