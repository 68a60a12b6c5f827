// The game's scenes, built in code as the Unity scenes hold them: objects, components, inspector
// values and button wiring. Missing art is blank placeholder sprites and textures.
using System.Linq;
using EnhancedScrollerDemos.MultipleCellTypesDemo;
using EnhancedUI.EnhancedScroller;
using unitycoder_MobilePaint;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

static class Scenes
{
    public static void Register()
    {
        // Each scene name is paired with the method that builds its objects.
        Engine.RegisterScene("Home", Home);
        Engine.RegisterScene("Selection", Selection);
        // Coloring and Learning share one builder, told apart by its flag.
        Engine.RegisterScene("Coloring", () => Drawing(true));
        Engine.RegisterScene("Learning", () => Drawing(false));
        Engine.RegisterScene("MultipleCellTypesDemo", Demo);
    }

    /// <summary>
    /// Every node gets a RectTransform, so the casts to RectTransform below succeed. With no parent
    /// the node is a scene root, and its active flag is set last.
    /// </summary>
    static GameObject Node(string name, Transform parent = null, bool active = true)
    {
        var g = new GameObject(name, typeof(RectTransform));
        if (parent != null) g.transform.SetParent(parent);
        g.SetActive(active);
        return g;
    }

    static Image Img(string name, Transform parent, bool active = true) => Node(name, parent, active).AddComponent<Image>();

    /// <summary>
    /// An Image with a Button whose onClick runs the given action. Program.Tap invokes that onClick
    /// directly.
    /// </summary>
    static GameObject Btn(string name, Transform parent, UnityAction onClick)
    {
        GameObject g = Img(name, parent).gameObject;
        g.AddComponent<Button>().onClick.AddListener(onClick);
        return g;
    }

    static Text Label(string name, Transform parent, bool active = true) => Node(name, parent, active).AddComponent<Text>();

    /// <summary>
    /// An all-white square texture, 4 pixels on a side by default. It is named so that Program.Show
    /// prints the name.
    /// </summary>
    static Texture2D Blank(string name, int size = 4)
    {
        var t = new Texture2D(size, size) { name = name };
        t.SetPixels(Enumerable.Repeat(Color.white, size * size).ToArray());
        return t;
    }

    /// <summary>
    /// Each sprite spans the whole 4 by 4 blank texture, with its pivot at the corner.
    /// </summary>
    static Sprite[] Sprites(params string[] names) => names.Select(n => Sprite.Create(Blank(n), new Rect(0, 0, 4, 4), Vector2.zero)).ToArray();

    // The main camera, the event system and, but for the demo, the ad objects.
    static Camera Common(float size, bool ads = true)
    {
        // Tagged MainCamera, the tag that Camera.main looks for.
        var cam = new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        cam.orthographicSize = size;
        // Program.Tap selects through EventSystem.current, so every scene builds one.
        new GameObject("EventSystem").AddComponent<EventSystem>();
        if (ads)
        {
            var g = new GameObject("Ads");
            g.AddComponent<Ads_Script>();
            g.AddComponent<GoogleMobileAdsDemoScript>();
        }
        return cam;
    }

    static void Home()
    {
        Common(500);
        var home = new GameObject("Home").AddComponent<homeManager>();
        Transform canvas = Node("Canvas").transform;
        Btn("Learn", canvas, () => home.onInterestClick(0));
        Btn("Color", canvas, () => home.onInterestClick(1));
        Btn("MyWorks", canvas, () => home.onInterestClick(2));
    }

    static void Selection()
    {
        Common(500);
        Transform canvas = Node("Canvas").transform;
        var ads = new GameObject("CustomAds").AddComponent<CustomAds>();
        // Three icons make RandomAdsIndex return 0, 1 or 2, and make switchAds cycle a slot
        // through 0, 1, 2, 0.
        ads.adOffset = 6;
        ads.appIcons = Sprites("app0", "app1", "app2");
        ads.appUrls = new[] { "com.example.app0", "com.example.app1", "com.example.app2" };

        // The stub scroller reads sizeDelta.y as its viewport height, so the 1200 set below
        // decides how many cells are live at once.
        GameObject scrollerObject = Node("Scroller", canvas);
        ((RectTransform)scrollerObject.transform).sizeDelta = new Vector2(600, 1200);
        var scroller = scrollerObject.AddComponent<EnhancedScroller>();
        // The cell template sits inactive at the root, outside the Canvas. The scroller clones it
        // and activates only the visible clones.
        GameObject prefab = Node("CellPrefab", null, false);
        var cell = prefab.AddComponent<EnhancedScrollerDemos.SuperSimpleDemo.CellView>();
        // Each row holds two tiles, Left and Right.
        cell.cell1 = Tile("Left", prefab.transform);
        cell.cell2 = Tile("Right", prefab.transform);
        var demo = new GameObject("Demo").AddComponent<EnhancedScrollerDemos.SuperSimpleDemo.SimpleDemo>();
        demo.scroller = scroller;
        demo.cellViewPrefab = cell;

        var sm = new GameObject("Manager").AddComponent<selectionManager>();
        sm.custom_ads = ads;
        sm.scroller = (RectTransform)scrollerObject.transform;
        sm.backBtn = (RectTransform)Btn("Back", canvas, () => sm.onBackClick()).transform;
        sm._drawingImg = Img("DrawingImg", canvas);
        Btn("LoadLarge", canvas, () => demo.LoadLargeDataButton_OnClick());
        Btn("LoadSmall", canvas, () => demo.LoadSmallDataButton_OnClick());
        sm.nothingHere = Label("NothingHere", canvas).gameObject;
        // The choice panels start inactive. Their Cancel buttons share a name but not a parent, so
        // Canvas/Choice/Cancel and Canvas/WorksChoice/Cancel stay distinct paths.
        sm.userChoice = Node("Choice", canvas, false);
        Btn("New", sm.userChoice.transform, () => sm.onSelectionClick(0));
        Btn("Continue", sm.userChoice.transform, () => sm.onSelectionClick(1));
        // Each Cancel, No and Later button passes its own panel to onCancelClick.
        Btn("Cancel", sm.userChoice.transform, () => sm.onCancelClick(sm.userChoice));
        sm.userChoiceWorks = Node("WorksChoice", canvas, false);
        Btn("NewLearning", sm.userChoiceWorks.transform, () => sm.onWorksSelectionClick(0));
        Btn("ContinuePainting", sm.userChoiceWorks.transform, () => sm.onWorksSelectionClick(1));
        Btn("Delete", sm.userChoiceWorks.transform, () => sm.onWorksSelectionClick(2));
        Btn("Cancel", sm.userChoiceWorks.transform, () => sm.onCancelClick(sm.userChoiceWorks));
        sm.deletePanel = Node("DeletePanel", canvas, false);
        Btn("Yes", sm.deletePanel.transform, () => sm.deleteWorks());
        Btn("No", sm.deletePanel.transform, () => sm.onCancelClick(sm.deletePanel));
        sm.ratePanel = Node("RatePanel", canvas, false);
        Btn("Later", sm.ratePanel.transform, () => sm.onCancelClick(sm.ratePanel));
        // Unlike the panels, Loading starts active.
        sm.loading = Node("Loading", canvas);
    }

    // A gallery tile: 0 frame, 1 picture, 2 saved badge, 3 the original picture.
    static GameObject Tile(string name, Transform parent)
    {
        GameObject tile = Img(name, parent).gameObject;
        tile.AddComponent<Button>();
        // Child order sets the indexes. CustomAds.switchAds sets the sprite of child 1, Picture.
        foreach (string child in new[] { "Frame", "Picture", "Saved", "Original" }) Img(child, tile.transform);
        return tile;
    }

    static void Drawing(bool coloring)
    {
        // Coloring uses an orthographic size of 1000; Learning uses 500, with the camera moved
        // down 150.
        Camera cam = Common(coloring ? 1000 : 500);
        if (!coloring) cam.transform.position = new Vector3(0, -150, -10);
        Transform canvas = Node("Canvas").transform;
        var cm = new GameObject("Manager").AddComponent<ColoringManager>();
        cm.canvas = canvas.gameObject;

        // DrawingCanvas is a plain root object outside the UI Canvas. CameraController pans it,
        // and the painting, Share and learning components live on it.
        cm.meshDrawingCanvas = new GameObject("DrawingCanvas");
        MobilePaint paint = cm.meshDrawingCanvas.AddComponent<MobilePaint>();
        // These arrays are indexed by selectedBrush and selectedPattern, which run 0 to 2 here.
        paint.customBrushes = new[] { Blank("star", 16), Blank("heart", 16), Blank("flower", 16) };
        paint.customPatterns = new[] { Blank("dots", 8), Blank("stripes", 8), Blank("waves", 8) };
        paint.crayonTexture = Blank("crayon", 8);
        paint.glitterTexture = Blank("glitter", 8);
        // The lock is on at the start, as ColoringManager's lockArea is, and the Learning canvas keeps its own brush size.
        paint.useLockArea = true;
        paint.brushSize = coloring ? 10 : 15;
        // The ShareView buttons below call this Share component.
        Share share = cm.meshDrawingCanvas.AddComponent<Share>();
        cam.gameObject.AddComponent<CameraController>().drawingCanvas = cm.meshDrawingCanvas;
        // The second camera renders into a 1000 by 1000 texture with a 24-bit depth buffer and
        // starts inactive.
        cm.secondryCam = new GameObject("SecondCamera").AddComponent<Camera>();
        cm.secondryCam.targetTexture = new RenderTexture(1000, 1000, 24);
        cm.secondryCam.gameObject.SetActive(false);

        cm.topImg = (RectTransform)Node("TopImage", canvas).transform;
        cm.topIconList = Node("Top", canvas);
        Transform top = cm.topIconList.transform;
        // Back saves the picture through saveImagetoPrsistentPath.
        Btn("Back", top, () => cm.saveImagetoPrsistentPath());
        cm.checkMark = Btn("Done", top, () => cm.done()).GetComponent<Button>();
        cm.undoButton = Btn("Undo", top, () => cm.unDo()).GetComponent<Image>();
        cm.redoButton = Btn("Redo", top, () => cm.reDo()).GetComponent<Image>();
        Btn("Clear", top, () => cm.showConfirmationPanel());
        cm.lockAreaImage = Btn("Lock", top, () => cm.controlLockArea()).GetComponent<Image>();
        // Sprite 0 is the locked icon and sprite 1 the unlocked one. The icon starts on sprite 0,
        // matching useLockArea.
        cm.lockAreaSprite = Sprites("locked", "unlocked");
        cm.lockAreaImage.sprite = cm.lockAreaSprite[0];
        cm.zoomIcon = Btn("ZoomOn", top, () => cm.enableZoom()).GetComponent<Image>();
        Btn("ZoomOff", top, () => cm.disableZoom());
        Btn("Reset", top, () => cm.resetCamera());
        Btn("Random", top, () => cm.selectRandomColor());
        cm.zoomEnableColor = Color.white;
        cm.zoomDisableColor = new Color(0.5f, 0.5f, 0.5f);
        cm.ColorPalleteColor = Img("ColorPreview", canvas);

        cm.bottomIconList = Node("Bottom", canvas);
        Transform bottom = cm.bottomIconList.transform;
        cm.brushes = Node("Brushes", bottom).transform;
        // Learning gets only the first three tools. In Coloring, BucketIcon below reads child 3,
        // so Bucket must stay fourth.
        string[] tools = coloring ? new[] { "Brush", "Crayon", "Glitter", "Bucket", "Stamps", "Patterns", "Eraser" } : new[] { "Brush", "Crayon", "Glitter" };
        // Tool and swatch buttons pass no argument; Program.Tap makes the tapped button the
        // EventSystem selection before invoking.
        foreach (string tool in tools) Btn(tool, cm.brushes, () => cm.brushSelection());
        Transform colorScroll = Node("ColorScroll", bottom).transform;
        colorScroll.gameObject.AddComponent<ScrollRect>();
        cm.colors = Node("Colors", colorScroll).transform;
        Color[] swatches = { Color.white, new Color(1, 0, 0), new Color(1, 0.5f, 0), new Color(1, 1, 0), new Color(0, 0.8f, 0),
            new Color(0, 0.8f, 1), new Color(0, 0, 1), new Color(0.6f, 0, 0.8f), new Color(1, 0.4f, 0.7f), new Color(0, 0, 0) };
        // Ten swatches, Color0 to Color9, with white first and black last. Each colour is set now
        // on the button's Image, not inside the listener.
        for (int i = 0; i < swatches.Length; i++) Btn("Color" + i, cm.colors, () => cm.colorSelection()).GetComponent<Image>().color = swatches[i];
        if (coloring)
        {
            cm.BucketIcon = cm.brushes.GetChild(3).GetComponent<Image>();
            cm.Buckets = Sprites("bucketPlain", "bucketCrayon", "bucketGlitter");
            cm.Arrow = Btn("Arrow", bottom, () => cm.toggleFloodFillTypesMenu()).transform;
            // The arrow turns 90 degrees, and the fill-type menu is squashed to zero height, so it
            // is folded while still active.
            cm.Arrow.localEulerAngles = new Vector3(0, 0, 90);
            cm.FloodFillTypesMenu = Node("FloodFillTypes", bottom);
            cm.FloodFillTypesMenu.transform.localScale = new Vector3(1, 0, 1);
            for (int i = 0; i < 3; i++)
            {
                // A copy for each pass of the loop; otherwise the lambdas would all share i and
                // see 3 once the loop ends.
                int type = i;
                Btn(new[] { "Plain", "Crayon", "Glitter" }[i], cm.FloodFillTypesMenu.transform, () => cm.ChangeFloodFillType(type));
            }
            // Stickers and patterns start hidden, with three buttons each.
            cm.stickers = Node("Stickers", bottom, false).transform;
            cm.patterns = Node("Patterns", bottom, false).transform;
            for (int i = 0; i < 3; i++)
            {
                Btn("Sticker" + i, cm.stickers, () => cm.stickerSelection());
                Btn("Pattern" + i, cm.patterns, () => cm.patternSelection());
            }
            cm.slider = Node("Slider", canvas);
        }
        else
        {
            // The Learning guide has four steps, Step1 to Step4, under DrawingCanvas; the Next
            // button advances learnHandler.
            learnHandler learn = cm.meshDrawingCanvas.AddComponent<learnHandler>();
            learn.gb = Node("Steps", cm.meshDrawingCanvas.transform);
            for (int i = 1; i <= 4; i++) Img("Step" + i, learn.gb.transform);
            Btn("Next", canvas, () => learn.skipCurrentStep());
        }

        // The palette, confirmation, tutorial and hand overlays all start inactive.
        cm.colorPalletePanel = Node("Palette", canvas, false);
        cm.currentColor = Img("Current", cm.colorPalletePanel.transform);
        cm.perviousColor = Img("Previous", cm.colorPalletePanel.transform);
        Btn("OK", cm.colorPalletePanel.transform, () => cm.yes());
        Btn("Cancel", cm.colorPalletePanel.transform, () => cm.no());
        cm.confirmationPanel = Node("Confirm", canvas, false);
        Btn("Yes", cm.confirmationPanel.transform, () => cm.clearImage());
        Btn("No", cm.confirmationPanel.transform, () => cm.hideConfirmationPanel());
        cm.colorTutorial = Node("ColorTutorial", canvas, false);
        cm.hand = Img("Hand", canvas, false).gameObject;

        cm.share_Download = Node("ShareView", canvas, false);
        Transform shareView = cm.share_Download.transform;
        Btn("Share", shareView, () => cm.share());
        Btn("Download", shareView, () => cm.downloadImageToGallery());
        // StartOver calls saveNow(1), while the SaveWorks Yes button below calls saveNow(0).
        Btn("StartOver", shareView, () => cm.saveNow(1));
        Btn("Screenshot", shareView, () => share.Screenshot());
        Btn("ClearScreenshots", shareView, () => share.Clear_SavedScreenShots());
        Btn("HideIcons", shareView, () => cm.hideIcons());
        Btn("ShowIcons", canvas, () => cm.showIcons());
        cm.back_Panel_Button = Btn("BackToPainting", canvas, () => cm.panelBack());
        // The back-to-painting button starts hidden.
        cm.back_Panel_Button.SetActive(false);

        cm.tutorial = Node("Tutorial", canvas, false);
        Btn("Close", cm.tutorial.transform, () => cm.hideTutorial());
        // The Check mark sits inside DontAskAgain with its Image turned off.
        Img("Check", Btn("DontAskAgain", cm.tutorial.transform, () => cm.onDontAskAgainClick()).transform).enabled = false;
        cm.saveWorrks = Node("SaveWorks", canvas, false);
        Btn("Yes", cm.saveWorrks.transform, () => cm.saveNow(0));
        Btn("No", cm.saveWorrks.transform, () => cm.noSave());
        cm.savingPanel = Node("Saving", canvas, false);
        cm.loadingPanel = Node("Loading", canvas);

        var toast = new GameObject("Toast").AddComponent<Toast>();
        // The message label is an inactive child of the Toast object, and Toast.Show turns it on.
        toast.toastText = Label("Message", toast.transform, false);
    }

    static void Demo()
    {
        // The demo scene gets the camera and event system but no ad objects.
        Common(500, false);
        // The height of 1000 exceeds the demo's 800 of cells (100 + 3 × 200 + 100), so all five
        // cells show and scrolling clamps at 0.
        GameObject scrollerObject = Node("Scroller", Node("Canvas").transform);
        ((RectTransform)scrollerObject.transform).sizeDelta = new Vector2(600, 1000);
        var demo = new GameObject("Demo").AddComponent<MultipleCellTypesDemo>();
        demo.scroller = scrollerObject.AddComponent<EnhancedScroller>();
        // The prefabs are inactive roots, each built with the children its cell view fields point
        // to.
        var header = Node("HeaderPrefab", null, false).AddComponent<CellViewHeader>();
        header.categoryText = Label("Category", header.transform);
        var row = Node("RowPrefab", null, false).AddComponent<CellViewRow>();
        row.userNameText = Label("Name", row.transform);
        row.userAvatarImage = Img("Avatar", row.transform);
        row.userHighScoreText = Label("Score", row.transform);
        demo.headerCellViewPrefab = header;
        demo.rowCellViewPrefab = row;
        // The footer prefab has no children and no fields set.
        demo.footerCellViewPrefab = Node("FooterPrefab", null, false).AddComponent<CellViewFooter>();
    }
}
