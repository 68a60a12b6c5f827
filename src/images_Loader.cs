/*
 * When a global flag is set, Awake fills the default sprites from Resources and then loads
 * numbered PNG icons from the persistent data folder one at a time into the global loaded-sprites
 * array. Each coroutine yields once, stores its sprite, then advances the shared static index and
 * starts the next load, until the index reaches the image count and the flag is cleared.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using uCPf;
using System.Collections;


public class images_Loader : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by every instance and advanced once per icon.
    /// </summary>
    static int currentIndex = 0;

    void Awake()
    {
        if (GlobalValues.isLoaded)
        {
            load_images_from_resources();
            loadSprites();
        }
    }
    //----------------------data load functions------------------------

    void load_images_from_resources()
    {
        for (int i = 0; i < GlobalValues.floral_Images_Count; i++)
        {
            // Resource names are 1-based, so index 0 loads "Small/1".
            GlobalValues.default_sprites[i] = Resources.Load("Small/" + (i + 1), typeof(Sprite)) as Sprite;
        }
    }


    void loadSprites()
    {
        bool retry = true;
        // Repeats only when starting a coroutine throws; otherwise the chain continues through
        // defaultBehaviour.
        while (retry)
        {
            retry = false;
            if (currentIndex < GlobalValues.floral_Images_Count)
            {
                try
                {
                    // Icon file names are 0-based, for example icon3.png for index 3.
                    string filepath = Path.Combine(Path.Combine(Application.persistentDataPath, GlobalValues.myIconsDirName), "icon" + currentIndex + ".png");
                    StartCoroutine(loadImage(filepath, currentIndex));
                }
                catch
                {
                    Debug.Log("Crash in reading image");
                    currentIndex++;
                    retry = true;
                }
            }
            else
            {
                Debug.Log("all sprites Loaded");
                GlobalValues.isLoaded = false;
            }
        }
    }

    IEnumerator loadImage(string filepath, int spIndex)
    {
        yield return new WaitForSeconds(0.0f);
        if (File.Exists(filepath))
        {
            byte[] bytes = File.ReadAllBytes(filepath);
            if (bytes.Length > 0)
            {
                Texture2D texture = new Texture2D(250, 250, TextureFormat.RGBA32, false);
                texture.LoadImage(bytes);
                // A pivot of (1,1) is the sprite's top-right corner.
                Sprite sp = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(1f, 1f));
                sp.name = spIndex.ToString();
                if (sp != null)
                {
                    GlobalValues.loaded_sprites[spIndex] = sp;
                    defaultBehaviour();
                }
            }
            else
            {
                // Missing or empty files leave the slot unchanged but still advance the index.
                defaultBehaviour();
            }
        }
        else
        {
            defaultBehaviour();
        }
    }

    void defaultBehaviour()
    {
        currentIndex++;
        loadSprites();
    }

    public void hideLoading()
    {

    }
}
