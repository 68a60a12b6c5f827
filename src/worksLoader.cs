/*
 * Loads saved work thumbnails from the work-icons folder into the shared GlobalValues.myWorksIcons
 * list, newest first, or shows the selection manager's empty panel when there are none. Awake
 * rebuilds the list only while GlobalValues.isWorksLoaded is true. loadSprites, loadImage and
 * defaultBehaviour then chain, with each coroutine handling one file, advancing currentIndex and
 * starting the next. Clearing the flag at the end lets later scene loads reuse the list.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.IO;

public class worksLoader : MonoBehaviour {


	int currentIndex;

	FileInfo[] files;

	selectionManager sl_manager;

	void Awake()
	{
		Debug.Log ("Works Loader");

		sl_manager = FindObjectOfType<selectionManager>();

		sl_manager.nothingHere.SetActive(false);

		string workIconspath = System.IO.Path.Combine(Application.persistentDataPath, GlobalValues.myWorkIconsDirName);

			// When the flag is false, the list from an earlier load is kept, and only its being
			// empty shows the empty panel.
			if (GlobalValues.isWorksLoaded) {
				GlobalValues.myWorksIcons = new List<Sprite> ();
				if (System.IO.Directory.Exists (workIconspath)) {
					DirectoryInfo dir = new DirectoryInfo (workIconspath);

					// Sort by creation-time descending 
					files = dir.GetFiles ("*.png").OrderByDescending (p => p.CreationTime).ToArray ();
					if (files.Length > 0)
						loadSprites ();
					else
						showNoFiles ();
				} else {
					showNoFiles ();
				}
			} else {
				if (GlobalValues.myWorksIcons.Count == 0)
					showNoFiles ();
			}
	}

	void loadSprites() 
	{
		//iterate through individual image files, skipping those that fail to start loading
		while (currentIndex < files.Length) {
			try{
				StartCoroutine (loadImage(currentIndex));
				return;
			}
			catch
			{ 
				Debug.Log ("Crash in reading image");
				currentIndex++;	
			}
		}
		Debug.Log ("all sprites Loaded");
		GlobalValues.isWorksLoaded = false;
	}

	IEnumerator loadImage(int spIndex)
	{
		yield return new WaitForSeconds (0);

		byte[] bytes = System.IO.File.ReadAllBytes (files[spIndex].FullName);
		if (bytes.Length > 0) {
			// LoadImage resizes the texture to the PNG's own dimensions, so 250x250 is only a
			// starting size.
			Texture2D texture = new Texture2D (250, 250, TextureFormat.RGBA32, false);
			texture.LoadImage (bytes);

			Sprite buttonSprite = Sprite.Create (texture, new Rect (0, 0, texture.width, texture.height), new Vector2 (1, 1));
			// The file name is kept because deleteWorks in selectionManager matches sprite names
			// against it.
			buttonSprite.name = files [spIndex].Name;

			if (buttonSprite != null) {
				GlobalValues.myWorksIcons.Add (buttonSprite);
				defaultBehaviour ();
			}
		} else {
			defaultBehaviour ();
		}
	}

	void defaultBehaviour()
	{
		//increment sprite index for next iteration
		currentIndex++;

		//continue loadin sprites continue until the none left
		loadSprites();
	}

	void showNoFiles()
	{
		GlobalValues.isWorksLoaded = false;
		sl_manager.nothingHere.SetActive (true);
	}

}
