/*
 * Runs the painting screen's toolbar on top of a MobilePaint canvas. Tool buttons, colour
 * swatches, stickers, patterns and flood-fill variants each set MobilePaint modes and flags, and
 * swatch colours the user edits are kept in PlayerPrefs as invariant-culture "r,g,b" strings.
 * Tools, swatches, stickers and patterns are identified by sibling index, and the selected one is
 * marked by its scale, which later code reads back as selection state. Modal panels go through
 * openPanelAction and closePanelAction, which save and restore GlobalValues.canMove and block
 * painting while open. Saving writes the picture, then a coroutine waits before showing the
 * share/download buttons or loading another scene.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.IO;
using unitycoder_MobilePaint;
using UnityEngine.EventSystems;
public class ColoringManager : MonoBehaviour
{
    /// <summary>
    /// previousCameraStatus holds GlobalValues.canMove as saved by openPanelAction; canResetCamera
    /// is false while a camera reset tween runs, so another resetCamera call does nothing until
    /// yesYoucanResetCamera sets it back.
    /// </summary>
    bool previousCameraStatus,canResetCamera=true;
    /// <summary>
    /// Sibling indices of the marked sticker and pattern; both start at 0.
    /// </summary>
    int stickerIdentifier, patternIdentifier;
    /// <summary>
    /// Sibling index of the selected tool button; selectDrawMode reads 0–2 as brushes, 3 as bucket,
    /// 4 as stamps, 5 as patterns and 6 as eraser.
    /// </summary>
    public int brushIdentifier;
    public RectTransform topImg;
    public Transform brushes,colors,stickers,patterns;
    public GameObject meshDrawingCanvas,colorPalletePanel,confirmationPanel,colorTutorial,hand;
    public Image currentColor, perviousColor,lockAreaImage;
    public Sprite[] lockAreaSprite;
    public Image ColorPalleteColor;
    /// <summary>
    /// Toggled by controlLockArea, which is the only place that copies it to
    /// mobilePaint.useLockArea.
    /// </summary>
    bool lockArea = true;
    public GameObject topIconList,slider,bottomIconList,share_Download,back_Panel_Button;
    public  GameObject canvas;
    public GameObject FloodFillTypesMenu;
    string activeScene=string.Empty;
    public Transform Arrow;
    public Image BucketIcon, zoomIcon;
    public Sprite[] Buckets;
    /// <summary>
    /// Bucket variant: 0 plain, 1 crayon, 2 glitter; also the index into Buckets for the bucket
    /// icon.
    /// </summary>
    int selectedBucket=1;
    public GameObject loadingPanel,tutorial,savingPanel,saveWorrks;
    public Button checkMark;
    public Image undoButton, redoButton;
    public Color zoomEnableColor, zoomDisableColor;
    MobilePaint mobilePaint;
    public Camera secondryCam;
    Share latestShare;
    /// <summary>
    /// Camera y used when resetting the camera in the Learning scene; adjustUI changes it to -80
    /// there once a banner is shown.
    /// </summary>
    float learnCameraYpos = -150f;
    learnHandler learningHandler;
    /// <summary>
    /// Orthographic size that resetCamera returns to; Start raises it to 1000 in the Coloring
    /// scene.
    /// </summary>
    int defaultZoom = 500;
    /// <summary>
    /// Sibling index of the selected swatch. Swatch 0 never opens the palette and paints with
    /// swatch 1's colour.
    /// </summary>
    public int colorIdentifier=1;
    // Start is called before the first frame update
    void Start()
    {
        // All three components come from the canvas object; later code uses mobilePaint and
        // latestShare without null checks, while learningHandler is checked in some places.
        mobilePaint = meshDrawingCanvas.GetComponent<MobilePaint>();
        latestShare= meshDrawingCanvas.GetComponent<Share>();
        learningHandler = meshDrawingCanvas.GetComponent<learnHandler>();
        activeScene = SceneManager.GetActiveScene().name;
        // Camera movement starts off, there is nothing to save yet, and undo/redo start greyed out
        // until enableUndo or enableRedo is called.
        GlobalValues.canMove = false;
        GlobalValues.needToSave = false;
        disableUndo();
        disableRedo();
        // Must run after mobilePaint is set, since it writes paint colour and sticker/pattern
        // choices into it.
        initializeBrushandColor();
        if (activeScene == "Coloring")
        {
            defaultZoom = 1000;
            mobilePaint.ReadCrayonPattern();
        }
        // Invoke finds hideLoading by name, so renaming that method would leave the loading panel
        // up.
        Invoke("hideLoading", 1);
        // GetInt returns 0 for a missing key, so the tutorial shows on first run and painting
        // stays off until hideTutorial.
        if (PlayerPrefs.GetInt("tutorial") == 0)
        {
            mobilePaint.enableTouch = false;
            tutorial.SetActive(true);
        }
        else
            mobilePaint.enableTouch = true;


        setFloorArrowInteraction(false);
        // If a banner is already loaded the layout is shifted now; otherwise bannerLoaded does it
        // when the event fires.
        if (Ads_Script.IsBanner_Loaded)
        {
            adjustUI();
        }
        
    }
    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps the static event from calling this
    /// manager while it is disabled.
    /// </summary>
    void OnEnable()
    {
        GoogleMobileAdsDemoScript.BannerLoadedEvent += bannerLoaded;
    }
    void OnDisable()
    {
        GoogleMobileAdsDemoScript.BannerLoadedEvent -= bannerLoaded;
    }
    void hideLoading()
    {
        loadingPanel.SetActive(false);
    }
    /// <summary>
    /// Gallery-save callback; turns back on the download button (child 1 of share_Download) that
    /// downloadImageToGallery turned off.
    /// </summary>
    private void onSavedToGallery(string obj)
    {
        share_Download.transform.GetChild(1).GetComponent<Button>().interactable = true;
        Toast.current.Show("Saved to Gallery ", 1.5f);
    }
    public void initializeBrushandColor()
    {
        // Starts at 1, so swatch 0 keeps its scene colour. A saved "0.5,0.25,1" is parsed with the
        // invariant culture to match yes() and gives Color(0.5, 0.25, 1), with alpha defaulting to
        // 1.
        for (int i = 1; i < colors.childCount; i++)
        {
            string myColor = PlayerPrefs.GetString("UserColor" + i, string.Empty);
            if (myColor != string.Empty)
            {
                string[] color = myColor.Split(',');
                Color temp = new Color(float.Parse(color[0], CultureInfo.InvariantCulture), float.Parse(color[1], CultureInfo.InvariantCulture), float.Parse(color[2], CultureInfo.InvariantCulture));
                colors.GetChild(i).gameObject.GetComponent<Image>().color = temp;
            }
        }
        // Marks the starting tool the same way selectCurrentBrush does: top edge raised 30 units
        // and scale 1.2, which resetPerviousBrush later undoes.
        GameObject brush = brushes.GetChild(brushIdentifier).gameObject;
        Vector2 offset = brush.GetComponent<RectTransform>().offsetMax;
        brush.GetComponent<RectTransform>().offsetMax =new Vector2( offset.x,offset.y+30);
        brush.transform.localScale =Vector3.one*1.2f;
        selectDrawMode();
        // A scale of 0.75 is the swatch selection mark that colorSelection compares against.
        GameObject cc = colors.GetChild(colorIdentifier).gameObject;
        cc.transform.localScale = Vector3.one * 0.75f;
        ColorPalleteColor.color = mobilePaint.paintColor = cc.GetComponent<Image>().color;

        // Stickers and patterns are optional here; without them the starting indices are not sent
        // to MobilePaint.
        if (stickers != null && patterns != null)
        {
            stickers.GetChild(stickerIdentifier).localScale = Vector3.one * 0.75f;
            patterns.GetChild(patternIdentifier).localScale = Vector3.one * 0.75f;
            mobilePaint.selectedBrush = stickerIdentifier;
            mobilePaint.selectedPattern = patternIdentifier;
        }

    }
    /// <summary>
    /// The old tool is unmarked first because resetPerviousBrush reads brushIdentifier, which
    /// selectCurrentBrush then overwrites.
    /// </summary>
    public void brushSelection()
    {
        resetPerviousBrush();
        selectCurrentBrush();
    }
    public void resetPerviousBrush()
    {
        GameObject brush = brushes.GetChild(brushIdentifier).gameObject;
        // The scale check stops the 30-unit shift from being undone twice, as enableZoom can
        // already have reset the same tool.
        if (brush.transform.localScale != Vector3.one)
        {
            Vector2 temp = brush.GetComponent<RectTransform>().offsetMax;
            brush.GetComponent<RectTransform>().offsetMax = new Vector2(temp.x, temp.y - 30);
            brush.transform.localScale = Vector3.one ;
        }
    }
    public void selectCurrentBrush()
    {
        // The clicked button must be the EventSystem's current selection; its position among the
        // brushes children becomes the tool id, so reordering the buttons changes which tool each
        // one selects.
        GameObject brush = EventSystem.current.currentSelectedGameObject;

        Vector2 temp = brush.GetComponent<RectTransform>().offsetMax;
        brush.GetComponent<RectTransform>().offsetMax = new Vector2(temp.x, temp.y + 30);
        brush.transform.localScale = Vector3.one * 1.2f;

        brushIdentifier = brush.transform.GetSiblingIndex();
        selectDrawMode();
    }


    public void selectDrawMode()
    {
        // Brushes 0, 1 and 2 also pick flood-fill type 0, 1 or 2 (plain, crayon, glitter) through
        // ChangeFloodFillType.
        if (brushIdentifier >= 0 && brushIdentifier <= 2)//brush
        {
            mobilePaint.SetDrawModeBrush();
            colors.gameObject.SetActive(true);
            colors.parent.gameObject.SetActive(true);
            if (patterns != null && stickers != null)
            {
                patterns.gameObject.SetActive(false);
                stickers.gameObject.SetActive(false);
            }
            mobilePaint.paintColor = colors.GetChild(colorIdentifier).GetComponent<Image>().color;
            ChangeFloodFillType(brushIdentifier);
        }
        else if (brushIdentifier == 3)//Bucket
        {
            colors.gameObject.SetActive(true);
            colors.parent.gameObject.SetActive(true);
            patterns.gameObject.SetActive(false);
            stickers.gameObject.SetActive(false);
            mobilePaint.paintColor = colors.GetChild(colorIdentifier).GetComponent<Image>().color;
            mobilePaint.SetDrawModeFill();
            // Maps the last chosen bucket variant onto the crayon and glitter flags, with only one
            // flag on at a time.
            if (selectedBucket == 0)
            {
                mobilePaint.useCrayonPattern = false;
                mobilePaint.useGlitterPattern = false;
            }
            else if (selectedBucket == 1)
            {
                mobilePaint.useCrayonPattern = true;
                mobilePaint.useGlitterPattern = false;
            }
            else
            {
                mobilePaint.useCrayonPattern = false;
                mobilePaint.useGlitterPattern = true;
            }
        }
        else if (brushIdentifier == 4)//stamps
        {
            // Stamps hide the swatch list but keep its container shown; the custom brush is read
            // after paintColor is set, as yes() also re-reads it after a colour change.
            colors.gameObject.SetActive(false);
            colors.parent.gameObject.SetActive(true);
            patterns.gameObject.SetActive(false);
            stickers.gameObject.SetActive(true);
            mobilePaint.paintColor = colors.GetChild(colorIdentifier).GetComponent<Image>().color;
            mobilePaint.ReadCurrentCustomBrush();

            mobilePaint.SetDrawModeShapes();
        }
        else if(brushIdentifier == 5)//patterns
        {
            // Patterns hide the whole colour area, and paintColor is left as it was.
            colors.parent.gameObject.SetActive(false);
            patterns.gameObject.SetActive(true);
            stickers.gameObject.SetActive(false);
            mobilePaint.ReadCurrentCustomPattern();
            mobilePaint.SetDrawModePattern();
        }
        else if (brushIdentifier == 6)//eraser
        {
            // The eraser paints clearColor; colorSelection and yes() leave paintColor alone while
            // tool 6 is active, so the eraser keeps clearing.
            mobilePaint.useCrayonPattern = false;
            mobilePaint.useGlitterPattern = false;
            mobilePaint.SetDrawModeBrush();
            mobilePaint.paintColor = mobilePaint.clearColor;
        }
        // The arrow that opens the flood-fill menu only works with the bucket; switching to
        // another tool closes the menu if it is fully open and flips the arrow back.
        if (brushIdentifier == 3)
        {
            setFloorArrowInteraction(true);
        }
        else
        {
            if (FloodFillTypesMenu != null)
            {
                // Only a fully open menu (y exactly 1) is closed here; a menu partway through its
                // animation is left to finish.
                if (FloodFillTypesMenu.transform.localScale.y == 1)
                {
                    StartCoroutine(AnimatePanelClose());
                    Arrow.localEulerAngles *= -1;
                }
            }
            setFloorArrowInteraction(false);
        }

        // Bucket and stamps keep whatever brush size they had, and other scenes never change the
        // size here.
        if (activeScene == "Coloring") // change brush size only in coloring section.
        {
            switch (brushIdentifier)
            {
                case 0:
                case 1:
                case 2:
                    mobilePaint.brushSize = 10;
                    break;
                case 5:
                    mobilePaint.brushSize = 20;
                    break;
                case 6:
                    mobilePaint.brushSize = 25;
                    break;
            }
        }

    }
    /// <summary>
    /// Tapping the already-marked swatch opens the colour palette; tapping another moves the mark.
    /// The previous index is saved before being overwritten so its mark can be cleared.
    /// </summary>
    public void colorSelection()
    {
        GameObject swatch= EventSystem.current.currentSelectedGameObject;
        int previousColorIdentifier = colorIdentifier;
        colorIdentifier = swatch.transform.GetSiblingIndex();

        if (swatch.transform.localScale == Vector3.one*0.75f)
        {
          //open panal & change color
          if(colorIdentifier!=0)
                openColorPallete();
          if (colorTutorial.activeSelf == true)//tutorial
                hideColorSelectionTutorial();
        }
        else
        {
            colors.GetChild(previousColorIdentifier).localScale = Vector3.one;
           
            swatch.transform.localScale = Vector3.one * 0.75f;
            // The colour tutorial shows only while PlayerPrefs "color_tutorial" is 0;
            // hideColorSelectionTutorial sets it to 1.
            if (PlayerPrefs.GetInt("color_tutorial") == 0 && colorIdentifier !=0)
            {
                showColorSelectionTutorial();
            }
        }
        // Swatch 0 leaves the palette preview unchanged.
        if (colorIdentifier != 0)
            ColorPalleteColor.color = swatch.GetComponent<Image>().color;
        // While the eraser is active the new swatch is not applied; it takes effect when
        // selectDrawMode next runs, as that reads the swatch at colorIdentifier.
        if (brushIdentifier != 6)
        {
            if (colorIdentifier == 0)
            {
                mobilePaint.paintColor = colors.GetChild(1).GetComponent<Image>().color;
            }
            else
            {
                mobilePaint.paintColor = swatch.GetComponent<Image>().color;
            }
        }

      
    }
    public void selectRandomColor()
    {
        // Integer Random.Range excludes its upper bound, so swatch 0 is never picked; with 13
        // swatches the index is 1 to 12.
        mobilePaint.paintColor =colors.GetChild(Random.Range(1,colors.childCount)).GetComponent<Image>().color;

    }
    public void stickerSelection()
    {
        // The old sticker is unmarked before the new index is stored, then MobilePaint re-reads
        // the brush for the new index.
        stickers.GetChild(stickerIdentifier).localScale = Vector3.one;
        GameObject stick = EventSystem.current.currentSelectedGameObject;
        stick.transform.localScale = Vector3.one * 0.75f;
        stickerIdentifier = stick.transform.GetSiblingIndex();
        mobilePaint.selectedBrush = stickerIdentifier;
        mobilePaint.ReadCurrentCustomBrush();
    }
    public void patternSelection()
    {
        // Same order as stickerSelection: clear the old mark, mark the tapped pattern, then pass
        // its index to MobilePaint and re-read it.
        patterns.GetChild(patternIdentifier).localScale = Vector3.one;
        GameObject pat = EventSystem.current.currentSelectedGameObject;
        pat.transform.localScale = Vector3.one * 0.75f;

        patternIdentifier = pat.transform.GetSiblingIndex();
        mobilePaint.selectedPattern = patternIdentifier;
        mobilePaint.ReadCurrentCustomPattern();

    }
    /// <summary>
    /// perviousColor shows the swatch's current colour next to the one being chosen, which
    /// changeColor writes into currentColor.
    /// </summary>
    public void openColorPallete()
    {
        perviousColor.color = colors.GetChild(colorIdentifier).GetComponent<Image>().color;
        colorPalletePanel.SetActive(true);
        openPanelAction();
    }
    public void changeColor(Color c)
    {
        currentColor.color = c;
    }
    public void no()
    {
        colorPalletePanel.SetActive(false);
        closePanelAction();
    }
    /// <summary>
    /// Writes the chosen colour to the swatch and to "UserColor" plus the swatch index, in the
    /// invariant "r,g,b" form initializeBrushandColor parses; alpha is not stored.
    /// </summary>
    public void yes()
    {
        colorPalletePanel.SetActive(false);
        colors.GetChild(colorIdentifier).GetComponent<Image>().color = currentColor.color;
        string userColor = currentColor.color.r.ToString(CultureInfo.InvariantCulture) + "," + currentColor.color.g.ToString(CultureInfo.InvariantCulture) + "," + currentColor.color.b.ToString(CultureInfo.InvariantCulture);
        PlayerPrefs.SetString("UserColor" + colorIdentifier, userColor);
       
        // With the eraser active only the preview changes, so paintColor stays clearColor.
        if (brushIdentifier != 6)
        {
            ColorPalleteColor.color= mobilePaint.paintColor = currentColor.color;
     
        }
        else
            ColorPalleteColor.color = currentColor.color;
        // Stamps are re-read so the new colour shows on them.
        if (brushIdentifier == 4)
        {
            mobilePaint.ReadCurrentCustomBrush(); // uptadte brush
        }
        closePanelAction();
    }
    /// <summary>
    /// Sprite 1 shows the unlocked state and sprite 0 the locked state.
    /// </summary>
    public void controlLockArea()
    {
        if (lockArea == true)
        {
            lockArea = false;
            mobilePaint.useLockArea = lockArea;
            lockAreaImage.sprite = lockAreaSprite[1];
        }
        else
        {
            lockArea = true;
            mobilePaint.useLockArea = lockArea;
            lockAreaImage.sprite = lockAreaSprite[0];
        }



    }
    /// <summary>
    /// The button's colour is its enabled state: only zoomEnableColor, set by enableUndo, lets the
    /// undo through.
    /// </summary>
    public void unDo()
    {
        if (undoButton.color == zoomEnableColor)
        {
            mobilePaint.DoUndo();
        }
    }
    public void reDo()
    {
        // Same colour check as unDo, set by enableRedo and disableRedo.
        if (redoButton.color == zoomEnableColor)
        {
            mobilePaint.DoReDO();
        }
    }
    /// <summary>
    /// Id 2 saves and then shows the share/download view.
    /// </summary>
    public void done()
    {
        saveNow(2);
    }
   /// <summary>
   /// Id 2 shows the share/download view, 0 loads the Selection scene, and any other value reloads
   /// the Coloring scene with canDraw and isContinue set.
   /// </summary>
   IEnumerator showShareOptions(int id)
    {
       
        // In Coloring, or when drawing is already allowed, a fixed two-second wait gives the save
        // time; otherwise it waits for GlobalValues.canDraw to become true before changing the
        // learning step.
        if (activeScene == "Coloring"|| GlobalValues.canDraw== true) 
        {
          
            yield return new WaitForSeconds(2);
        }
        else
        {
            yield return new WaitUntil(() => GlobalValues.canDraw == true);

            learningHandler.currentChild--;
            learningHandler.skipCurrentStep();
        }
        savingPanel.SetActive(false);
        // Clearing needToSave lets saveImagetoPrsistentPath leave without asking again.
        GlobalValues.needToSave = false;
        if (id == 2)
        {
            if (learningHandler != null)
                learningHandler.gb.SetActive(false);
            resetCamera();
            topIconList.SetActive(false);
            bottomIconList.SetActive(false);
            if (slider != null)
                slider.SetActive(false);
            share_Download.SetActive(true);
            back_Panel_Button.SetActive(true); // for start fresh
        }
        else
        {
            closePanelAction();
            loadingPanel.SetActive(true);
            if (id == 0)
                SceneManager.LoadSceneAsync("Selection");
            else // restart 
            {
                GlobalValues.canDraw = true;
                GlobalValues.isContinue = true;
                SceneManager.LoadSceneAsync("Coloring");
            }
        }
     
    }
    /// <summary>
    /// Undoes the share view from showShareOptions: toolbars back, share buttons hidden, input
    /// restored.
    /// </summary>
    public void panelBack()
    {
        resetCamera();
        topIconList.SetActive(true);
        bottomIconList.SetActive(true);
        if (slider != null)
            slider.SetActive(true);
        share_Download.SetActive(false);
        back_Panel_Button.SetActive(false);
        closePanelAction();
        if (learningHandler != null)
            learningHandler.gb.SetActive(true);
    }
    /// <summary>
    /// The camera is switched on first so it renders this frame; saveShareNow reads its output
    /// after the frame ends.
    /// </summary>
    public void share()
    {
        secondryCam.gameObject.SetActive(true);

        StartCoroutine(saveShareNow(1));

    }
    /// <summary>
    /// Status 0 saves to the gallery and any other value shares. Waiting for end of frame lets the
    /// second camera render, then a 1000×1000 area is read from its target texture, so that texture
    /// is expected to be at least that size.
    /// </summary>
    IEnumerator saveShareNow(int status)
    {
        yield return new WaitForEndOfFrame();
        RenderTexture.active = secondryCam.targetTexture;
        Texture2D downloadMe = new Texture2D(1000, 1000, TextureFormat.RGBA32, false);
        downloadMe.ReadPixels(new Rect(0, 0, 1000, 1000), 0, 0);
        if (status == 0)
        {
            Debug.Log("Permission result: " + NativeGallery.SaveImageToGallery(downloadMe, "Glow Princess", "img_" + System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + ".png", onSavedToGallery));
        }
        else
        {
            latestShare.ShareScreenshotWithText(downloadMe);
        }
        // Both calls above have encoded the pixels already.
        Destroy(downloadMe);
        // The second camera is only on between share or download and this point.
        secondryCam.gameObject.SetActive(false);
    }
    /// <summary>
    /// Returns a new 1000×1000 texture in which every fully transparent pixel is white; SetPixels
    /// needs the source to have exactly 1,000,000 pixels.
    /// </summary>
    private Texture2D getWhiteTexture(Texture2D shareMe)
    {
        Texture2D temp = new Texture2D(1000, 1000, TextureFormat.ARGB32, false);
        Color[] colors =shareMe.GetPixels();
        for(int i = 0; i < colors.Length; i++)
        {
            if (colors[i].a == 0)
                colors[i] = Color.white;
        }
        temp.SetPixels(colors);
        temp.Apply();

        return temp;
    }



    /// <summary>
    /// The download button stays off until onSavedToGallery runs, so another tap cannot start a
    /// second save.
    /// </summary>
    public void downloadImageToGallery()
    {
        share_Download.transform.GetChild(1).GetComponent<Button>().interactable = false;
        secondryCam.gameObject.SetActive(true);
        StartCoroutine(saveShareNow(0));
    }
    public void hideIcons()
    {
        back_Panel_Button.SetActive(false);
        share_Download.SetActive(false);
    }
    public void showIcons()
    {
        back_Panel_Button.SetActive(true);
        share_Download.SetActive(true);
    }
    /// <summary>
    /// Leaving the screen asks to save only when needToSave is set; otherwise it leaves right away.
    /// </summary>
    public void saveImagetoPrsistentPath()
    {
       if(GlobalValues.needToSave)
        {
            openPanelAction();
            saveWorrks.SetActive(true);

        }
        else
            noSave();
    }
    /// <summary>
    /// Shows a full-screen ad and loads the Selection scene behind the loading panel.
    /// </summary>
    public void noSave()
    {
        saveWorrks.SetActive(false);

        closePanelAction();
        loadingPanel.SetActive(true);
        Ads_Script.current.ShowFullScreenAd();
        SceneManager.LoadSceneAsync("Selection");
    }
    /// <summary>
    /// Blocks input, shows the saving panel and an ad, then saves by scene: Learning saves step
    /// progress and calls SaveImage, other scenes call Save. It then starts updateMyWorks and
    /// showShareOptions, which runs the next screen.
    /// </summary>
    public void saveNow(int identifier)
    {
        openPanelAction();
        saveWorrks.SetActive(false);
        savingPanel.SetActive(true);
        Ads_Script.current.ShowFullScreenAd();
        // Files are named by the selected image: user_selected_image 3 gives "back3.png" and
        // "outline3.png" in their folders under persistentDataPath.
        string backPath = Path.Combine(Path.Combine(Application.persistentDataPath, GlobalValues.myBacksDirName), "back" + GlobalValues.user_selected_image + ".png");
        string outlinePath = Path.Combine(Path.Combine(Application.persistentDataPath, GlobalValues.myOutlinesDirName), "outline" + GlobalValues.user_selected_image + ".png");
        if (activeScene == "Learning")
        {
            // For a new picture the old file for that index is deleted before saving.
            if (File.Exists(backPath) && GlobalValues.isNew)
                File.Delete(backPath);
            learningHandler.saveStepProgress();
            mobilePaint.SaveImage();//for save and for animation

        }
        else
        {
            if (GlobalValues.isNew && File.Exists(outlinePath))
                File.Delete(outlinePath);
         
            mobilePaint.Save();
        }
        StartCoroutine(updateMyWorks());
        StartCoroutine(showShareOptions(identifier));
    }
    /// <summary>
    /// Updating the works list waits one frame end, so it runs after the save started in saveNow.
    /// </summary>
    IEnumerator updateMyWorks()
    {
        yield return new WaitForEndOfFrame();
        mobilePaint.updateWorks();

    }
    /// <summary>
    /// Tweens the canvas back to the origin, and in Learning moves the camera to (0,
    /// learnCameraYpos, -10), over one second; the orthographic size goes linearly to defaultZoom
    /// over 0.6 s through changeOrthographicSize. The CameraController's lerp targets are set to
    /// the same end state, and a CameraController must exist in the scene.
    /// </summary>
    public void resetCamera()
    {
        if (canResetCamera == true)
        {
            CameraController cameraController = FindObjectOfType<CameraController>();
            canResetCamera = false;
            iTween.MoveTo(meshDrawingCanvas, new Vector3(0,0,0), 1);
            if (activeScene == "Learning")
            {
                iTween.MoveTo(Camera.main.gameObject, new Vector3(0, learnCameraYpos, -10), 1);
            }
            iTween.ValueTo(gameObject, iTween.Hash("from", Camera.main.orthographicSize, "to", defaultZoom, "onupdate", "changeOrthographicSize", "onupdatetarget", gameObject, "time", 0.6, "easetype", iTween.EaseType.linear, "oncomplete", "yesYoucanResetCamera"));
            cameraController.lerpZoom=defaultZoom;
            cameraController.lerpPan=Vector3.zero;
        }
    }
    /// <summary>
    /// Called by name from the zoom tween in resetCamera on each update.
    /// </summary>
    public void changeOrthographicSize(float size)
    {
        Camera.main.orthographicSize = size;
    }
    public void showConfirmationPanel()
    {
        openPanelAction();
        confirmationPanel.SetActive(true);
    }
    public void hideConfirmationPanel()
    {
        closePanelAction();
        confirmationPanel.SetActive(false);
    }
    /// <summary>
    /// Resets the view and wipes the canvas after the clear confirmation.
    /// </summary>
    public void clearImage()
    {
        closePanelAction();
        resetCamera();
        mobilePaint.ClearImage();
        confirmationPanel.SetActive(false);
    }
    public void yesYoucanResetCamera()
    {
        canResetCamera = true;
    }
    /// <summary>
    /// A closed menu (y 0) opens and an open one closes; negating the arrow's angles flips it to
    /// match.
    /// </summary>
    public void toggleFloodFillTypesMenu()
    {
        // A tap while the menu is still opening or closing is ignored, as the other animation
        // would run against it and the arrow would no longer match the menu.
        if (FloodFillTypesMenu.transform.localScale.y > 0 && FloodFillTypesMenu.transform.localScale.y < 1)
        {
            return;
        }
        if (FloodFillTypesMenu.transform.localScale.y == 0)
        {
            StartCoroutine(AnimatePanelOpen());
        }
        else
        {
            StartCoroutine(AnimatePanelClose());
        }

        Arrow.localEulerAngles *= -1;
    }

    /// <summary>
    /// Scale working copy shared by both panel animations.
    /// </summary>
    private Vector3 scale;
    /// <summary>
    /// Each step waits about 0.01 s, adds 0.1 to y and starts itself again until y reaches 1, about
    /// ten steps from 0. The final clamp makes y exactly 1, which the == 1 checks in
    /// toggleFloodFillTypesMenu and selectDrawMode depend on.
    /// </summary>
    IEnumerator AnimatePanelOpen()
    {
        yield return new WaitForSeconds(0.01f);
        scale = FloodFillTypesMenu.transform.localScale;
        scale.y += 0.1f;
        FloodFillTypesMenu.transform.localScale = scale;
        if (FloodFillTypesMenu.transform.localScale.y < 1)
        {
            StartCoroutine(AnimatePanelOpen());
        }
        else
        {
            scale.y = 1f;
            FloodFillTypesMenu.transform.localScale = scale;
        }
    }
    /// <summary>
    /// Mirror of AnimatePanelOpen; the clamp to exactly 0 is what lets toggleFloodFillTypesMenu see
    /// the menu as closed.
    /// </summary>
    IEnumerator AnimatePanelClose()
    {
        yield return new WaitForSeconds(0.01f);
        scale = FloodFillTypesMenu.transform.localScale;
        scale.y -= 0.1f;
        FloodFillTypesMenu.transform.localScale = scale;
        if (FloodFillTypesMenu.transform.localScale.y > 0)
        {
            StartCoroutine(AnimatePanelClose());
        }
        else
        {
            scale.y = 0f;
            FloodFillTypesMenu.transform.localScale = scale;
        }
    }
    /// <summary>
    /// Both pattern flags are cleared first so only the chosen one is on, and its pattern is read;
    /// index 0 is a plain fill. Only in Coloring with the bucket active does it also store the
    /// variant, update the icon (Buckets needs entries 0–2) and close the menu.
    /// </summary>
    public void ChangeFloodFillType(int index)
    {
        mobilePaint.useCrayonPattern = false;
        mobilePaint.useGlitterPattern = false;
        switch (index)
        {
            case 0:
                break;
            case 1:
                mobilePaint.useCrayonPattern = true;
                mobilePaint.ReadCrayonPattern();
                break;
            case 2:
                mobilePaint.useGlitterPattern = true;
                mobilePaint.ReadGlitterPattern();
                break;
            default: break;
        }
        if(activeScene == "Coloring" && brushIdentifier==3)
        {
            selectedBucket = index;
            BucketIcon.sprite = Buckets[index];
            StartCoroutine(AnimatePanelClose());
            Arrow.localEulerAngles *= -1;
        }
    }
    /// <summary>
    /// Ends the first-run tutorial and turns painting back on.
    /// </summary>
    public void hideTutorial()
    {
        mobilePaint.enableTouch = true;
        tutorial.SetActive(false);
    }
    /// <summary>
    /// Toggles the check image on child 0 of the tapped button and saves "tutorial" as 1 when
    /// checked, so Start skips the tutorial next time; unchecked saves 0 and it shows again.
    /// </summary>
    public void onDontAskAgainClick()
    {
        GameObject click = EventSystem.current.currentSelectedGameObject;
        click.transform.GetChild(0).GetComponent<Image>().enabled =
            !click.transform.GetChild(0).GetComponent<Image>().enabled;
        int temp = 0;
        if(click.transform.GetChild(0).GetComponent<Image>().enabled == true)
            temp =1;
        PlayerPrefs.SetInt("tutorial",temp);
    }
    public void enableUndo()
    {
        undoButton.color = zoomEnableColor;
    }
    public void disableUndo()
    {
        undoButton.color = zoomDisableColor;
    }
    public void enableRedo()
    {
        redoButton.color = zoomEnableColor;
    }
    public void disableRedo()
    {
        redoButton.color = zoomDisableColor;
    }
    /// <summary>
    /// Zoom mode hands touch to camera movement and unmarks the tool; brushIdentifier keeps its
    /// value.
    /// </summary>
    public void enableZoom()
    {
        zoomIcon.color = zoomEnableColor;
        GlobalValues.canMove=true;
        mobilePaint.enableTouch = false;
        resetPerviousBrush();
    }
    /// <summary>
    /// Turns painting back on; the tool's raised mark is not put back here.
    /// </summary>
    public void disableZoom()
    {
        zoomIcon.color = zoomDisableColor;
        GlobalValues.canMove = false;
        mobilePaint.enableTouch=true;
    }
    /// <summary>
    /// Saves canMove, then blocks painting and camera movement; the saved value is the one from the
    /// latest call.
    /// </summary>
    private void openPanelAction()
    {
        previousCameraStatus = GlobalValues.canMove;
        mobilePaint.enableTouch = false;
        GlobalValues.canMove = false;
    }
    /// <summary>
    /// Restores canMove; painting is turned back on only when zoom mode was off, so with zoom on
    /// painting stays off.
    /// </summary>
    private void closePanelAction()
    {
        GlobalValues.canMove = previousCameraStatus;
        if(GlobalValues.canMove==false)
            mobilePaint.enableTouch = true;//if zoom enable then color coloring we still can paint
    }
    /// <summary>
    /// Places the bouncing hand 10 units right of the selected swatch and turns off scrolling and
    /// every other swatch button, so only the selected swatch can be tapped.
    /// </summary>
    private void showColorSelectionTutorial()
    {
        openPanelAction();
        colorTutorial.SetActive(true);
        hand.transform.position = new Vector3(colors.GetChild(colorIdentifier).transform.position.x+10, hand.transform.position.y, 0);
        hand.SetActive(true);
        iTween.ScaleTo(hand, iTween.Hash("x", 1.1f, "y", 1.1f, "time", 0.8f, "easetype", iTween.EaseType.easeInBounce, "loopType", iTween.LoopType.pingPong));
        colors.parent.GetComponent<ScrollRect>().enabled = false;
        enable_disableButtons(false);
    }
    /// <summary>
    /// Marks the tutorial as seen, restores scrolling and the swatch buttons, then opens the
    /// palette.
    /// </summary>
    private void hideColorSelectionTutorial()
    {
        closePanelAction();
        colorTutorial.SetActive(false);
        hand.SetActive(false);
        PlayerPrefs.SetInt("color_tutorial", 1);
        colors.parent.GetComponent<ScrollRect>().enabled = true;
       enable_disableButtons(true);
        openColorPallete();
    }
    /// <summary>
    /// Skips the selected swatch, so it stays tappable during the tutorial.
    /// </summary>
    private void enable_disableButtons(bool status)
    {
        for (int i = 0; i < colors.childCount; i++)
        {
            if (i != colorIdentifier)
                colors.GetChild(i).GetComponent<Button>().enabled = status;
        }
      

    }
    /// <summary>
    /// The arrow is optional, as some scenes have no flood-fill menu.
    /// </summary>
    void setFloorArrowInteraction(bool status)
    {
        if(Arrow!=null)
        Arrow.GetComponent<Button>().interactable = status;
    }
    /// <summary>
    /// Pushes the back button and top bar down by fixed amounts to make room for the banner.
    /// </summary>
    void adjustUI()
    {
        RectTransform rt = back_Panel_Button.GetComponent<RectTransform>();
        RectTransform top = topIconList.GetComponent<RectTransform>();
        // Moves the back button and the top bar down to make room for the banner.
        rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, -125);
        top.offsetMax = new Vector2(top.offsetMax.x, -100);
        top.sizeDelta = new Vector2(top.sizeDelta.x, 80);
        topImg.sizeDelta = new Vector2(topImg.sizeDelta.x, 180);
        if (activeScene == "Learning")
        {
            learnCameraYpos = -80;
        }
        // When the camera is at default zoom it moves to the new y at once; otherwise resetCamera
        // uses the value later.
        if (Camera.main.orthographicSize == defaultZoom)
        {
            Camera.main.transform.position = new Vector3(0, learnCameraYpos, -10);
        }
    }
    /// <summary>
    /// Handler for the banner-loaded event subscribed in OnEnable.
    /// </summary>
    void bannerLoaded()
    {
        adjustUI();


    }
}
