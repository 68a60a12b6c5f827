/*
 * Drives the game through the host one job at a time. Each test builds a data folder and types
 * commands such as tap, wait, touch, drag, pick and show. It then checks the printed scenes,
 * active flags and fields, the saved prefs and the pixels of saved pictures. Most runs start from
 * Prefs so both tutorials are marked seen; runs without it check the screens that show in their
 * place. Waits are sized around the game's timed steps, such as the gallery's loading cover and
 * the save that ends about two seconds after Done. Several tests run the host more than once on
 * one folder to check what one run leaves for the next.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using static Game;

// One test a job of shared/jobs.md, typed into the host as a user would.
public class JobTests
{
    /// <summary>
    /// First picture tile of the top row, beside the ad tile #0. In the gallery it opens picture 1;
    /// in the works list it holds the newest work.
    /// </summary>
    const string Tile0 = "Canvas/Scroller/Cell 0/#1";
    /// <summary>
    /// Saved pixels are compared exactly with these, so tool colours must land in the PNG as pure
    /// red, blue and white.
    /// </summary>
    static readonly Color Red = new Color(1, 0, 0), Blue = new Color(0, 0, 1), White = Color.white;

    [Fact]
    public void HomeOpensSelectionInEachMode()
    {
        // Learn and Color both lead to Selection, and the same tile then opens Learning or
        // Coloring by the mode chosen. The first gallery visit waits 3.5 s, the later one only 1.1
        // s.
        string output = Run(Data(Prefs), "Home", $"""
            tap Canvas/Learn
            wait 3.5
            tap {Tile0}
            tap Canvas/Top/Back
            tap Canvas/Back
            tap Canvas/Color
            wait 1.1
            tap {Tile0}
            tap Canvas/Top/Back
            tap Canvas/Back
            tap Canvas/MyWorks
            """);
        // MyWorks also loads Selection, so only the closing log line tells the works list apart
        // from the gallery.
        Assert.Equal(new[] { "Home", "Selection", "Learning", "Selection", "Home", "Selection", "Coloring", "Selection", "Home", "Selection" }, Scenes(output));
        Assert.EndsWith("log: Works Loader", output.Trim());
    }

    [Fact]
    public void GalleryShowsTilesAdsAndHidesLoading()
    {
        // LoadSmall and LoadLarge are tapped between the looks at Cell 3 to check that changing
        // picture size keeps picture 6 on its tile.
        string output = Run(Data(Prefs), "Home", """
            tap Canvas/Color
            wait 2.9
            show Canvas/Loading
            wait 0.2
            show Canvas/Loading
            show Canvas/Scroller/Cell 0/#0
            show Canvas/Scroller/Cell 0/#1/Picture
            show Canvas/Scroller/Cell 3/6
            tap Canvas/LoadSmall
            tap Canvas/LoadLarge
            show Canvas/Scroller/Cell 3/5/Picture
            tap Canvas/Scroller/Cell 3/5
            tap Canvas/Top/Back
            wait 1.4
            show Canvas/Loading
            wait 0.2
            show Canvas/Loading
            """);
        // On the first visit the cover is still up at 2.9 s and gone at 3.1 s. Coming back from
        // Coloring, it goes between 1.4 and 1.6 s.
        Assert.Equal(new[] { true, false, true, false }, Active(output, "Canvas/Loading"));
        Assert.Contains("Cell 0/#0: active True, in hierarchy True, tag Ad", output);
        Assert.Contains("Cell 3/6: active True, in hierarchy True, tag Ad", output);
        // Ad tiles print a null sprite. Cell 3 holds an ad named 6 beside a picture tile named 5
        // that shows picture 6.
        Assert.Equal(new[] { "null", "1", "null", "6" }, Field(output, "sprite"));
    }

    [Fact]
    public void PickingASavedPictureOffersNewOrContinue()
    {
        // The prefs mark picture 0 complete at learning step 2, and a saved icon exists for it, so
        // its tile offers a choice.
        string data = Data(Prefs + "\nsketchComplete0\t1\nsketchStep0\t2");
        Seed(data, "Icons/icon0.png");
        string open = $"wait 3.5\ntap {Tile0}\n";
        // Cancel only closes the choice. Continue from Learning goes on to Coloring because the
        // picture's learning is marked complete.
        string output = Run(data, "Home", $"tap Canvas/Learn\n{open}show Canvas/Choice\ntap Canvas/Choice/Cancel\nshow Canvas/Choice\ntap {Tile0}\ntap Canvas/Choice/Continue");
        Assert.Equal(new[] { true, false }, Active(output, "Canvas/Choice"));
        Assert.Equal("Coloring", Scenes(output).Last());
        // New from Coloring resets both prefs to 0, so the third run's Continue stays in Learning.
        Assert.Equal("Coloring", Scenes(Run(data, "Home", $"tap Canvas/Color\n{open}tap Canvas/Choice/New")).Last());
        Assert.Equal("0", Pref(data, "sketchComplete0"));
        Assert.Equal("0", Pref(data, "sketchStep0"));
        Assert.Equal("Learning", Scenes(Run(data, "Home", $"tap Canvas/Learn\n{open}tap Canvas/Choice/Continue")).Last());
    }

    [Fact]
    public void HouseAdOpensTheStoreAndSwitchesApp()
    {
        string output = Run(Data(Prefs), "Home", """
            tap Canvas/Color
            wait 3.5
            show Canvas/Scroller/Cell 0/#0/Picture
            tap Canvas/Scroller/Cell 0/#0
            show Canvas/Scroller/Cell 0/#0/Picture
            """);
        string[] apps = Field(output, "sprite");
        // The store link ends with the sprite name of the ad tapped.
        Assert.Contains("url: market://details?id=com.example." + apps[0], output);
        // The ad moves to the next of three apps. For example, app2 gives (2 + 1) % 3 = 0, so the
        // next sprite is app0, and no scene change follows.
        Assert.Equal("app" + (int.Parse(apps[0].Substring(3)) + 1) % 3, apps[1]);
        Assert.Equal(new[] { "Home", "Selection" }, Scenes(output));
    }

    [Fact]
    public void MyWorksListsOpensAndDeletesWorks()
    {
        // With no works saved, the empty-list message shows.
        Assert.Equal(new[] { true }, Active(Run(Data(), "Home", "tap Canvas/MyWorks\nshow Canvas/NothingHere"), "Canvas/NothingHere"));
        // Seed spaces the files 20 ms apart, so 4_2 is newest and heads the list; only it has an
        // outline as well.
        string data = Seed(Data(Prefs), "WorkIcons/0_1.png", "WorkIcons/4_2.png", "WorkOutlines/4_2.png");
        // Deleting the top work lets 0_1 move up. The same tile then offers Continue painting,
        // which opens Coloring, and New learning, which opens Learning.
        string output = Run(data, "Home", $"""
            tap Canvas/MyWorks
            wait 3.5
            show Canvas/NothingHere
            show {Tile0}/Picture
            show Canvas/Scroller/Cell 1/1/Picture
            tap {Tile0}
            tap Canvas/WorksChoice/Delete
            tap Canvas/DeletePanel/Yes
            wait 1.1
            show {Tile0}/Picture
            tap {Tile0}
            tap Canvas/WorksChoice/ContinuePainting
            tap Canvas/Top/Back
            wait 1.1
            tap {Tile0}
            tap Canvas/WorksChoice/NewLearning
            """);
        Assert.Equal(new[] { false }, Active(output, "Canvas/NothingHere"));
        // The top tile before the delete, the second work in Cell 1, then the top tile after the
        // delete.
        Assert.Equal(new[] { "4_2.png", "0_1.png", "0_1.png" }, Field(output, "sprite"));
        Assert.Equal(new[] { "0_1.png" }, Files(data, "WorkIcons"));
        // Delete removes the outline along with the icon.
        Assert.Empty(Files(data, "WorkOutlines"));
        Assert.Equal(new[] { "Coloring", "Selection", "Learning" }, Scenes(output).TakeLast(3));
    }

    [Fact]
    public void RatePanelShowsOnEveryOtherVisit()
    {
        // Each visit goes from Home to Selection and looks at the rate panel at once.
        string visit = "tap Canvas/Color\nshow Canvas/RatePanel\n";
        string output = Run(Data(Prefs), "Home", $"{visit}tap Canvas/RatePanel/Later\nshow Canvas/RatePanel\ntap Canvas/Back\n{visit}tap Canvas/Back\n{visit}");
        // Visits one and three show the panel and the second does not. Later hides it at once.
        Assert.Equal(new[] { true, false, false, true }, Active(output, "Canvas/RatePanel"));
        Assert.Equal(new[] { "Home", "Selection", "Home", "Selection", "Home", "Selection" }, Scenes(output));
    }

    [Fact]
    public void BannerMovesBackButtonAndTopBarDown()
    {
        // The back button on Selection sits at y -125.
        Assert.Equal(new[] { "(0, -125)" }, Field(Run(Data(), "Selection", "show Canvas/Back"), "anchoredPosition"));
        string output = Run(Data(), "Coloring", "show Canvas/Top\nshow Canvas/BackToPainting");
        // Top's offsetMax comes first and BackToPainting's second. The top bar is 80 high and
        // pushed 100 down, and the second anchoredPosition printed is -125.
        Assert.Equal(new[] { "(0, -100)", "(0, 0)" }, Field(output, "offsetMax"));
        Assert.Equal("(0, 80)", Field(output, "sizeDelta")[0]);
        Assert.Equal("(0, -125)", Field(output, "anchoredPosition")[1]);
    }

    [Fact]
    public void OpeningRestoresColoursAndShowsTheTutorialOnce()
    {
        // No tutorial prefs, so the tutorial shows. Swatch 2's saved colour is three invariant
        // numbers joined by commas.
        string data = Data("UserColor2\t0.1,0.2,0.3");
        string output = Run(data, "Coloring", """
            show Canvas/Loading
            show Canvas/Tutorial
            show DrawingCanvas
            show Canvas/Bottom/Brushes/Brush
            show Canvas/Bottom/ColorScroll/Colors/Color1
            show Canvas/Bottom/ColorScroll/Colors/Color2
            tap Canvas/Tutorial/DontAskAgain
            tap Canvas/Tutorial/Close
            wait 1
            show Canvas/Loading
            show DrawingCanvas
            """);
        // The loading cover and touch stay off until the tutorial closes. The selected brush
        // prints at 1.2 scale and the selected swatch Color1 at 0.75.
        Assert.Equal(new[] { true, false }, Active(output, "Canvas/Loading"));
        Assert.Equal(new[] { true }, Active(output, "Canvas/Tutorial"));
        Assert.Equal(new[] { "False", "True" }, Field(output, "enableTouch"));
        Assert.Contains("Brushes/Brush: active True, in hierarchy True, tag Untagged, scale (1.2, 1.2, 1.2)", output);
        Assert.Contains("offsetMax=(0, 30)", output);
        Assert.Contains("Colors/Color1: active True, in hierarchy True, tag Untagged, scale (0.75, 0.75, 0.75)", output);
        // The third colour printed is Color2's, read back from the saved pref.
        Assert.Equal("RGBA(0.1, 0.2, 0.3, 1)", Field(output, "color")[2]);
        // DontAskAgain is kept, so a second run on the same data shows no tutorial.
        Assert.Equal(new[] { false }, Active(Run(data, "Coloring", "show Canvas/Tutorial"), "Canvas/Tutorial"));
    }

    [Fact]
    public void ToolsPaintTheCanvas()
    {
        string data = Data(Prefs);
        // Paint starts red and Color6 is blue. The bucket at (300, 300) fills blue, and the eraser
        // there then clears white 20 px out but not 30. The stamp at (50, 50) covers the red dot's
        // centre but not 9 px below. The pattern at (200, 200) leaves white 15 px out and blue at
        // 30.
        Run(data, "Coloring", """
            touch 50 50
            drag 100 100 100 300
            tap Canvas/Bottom/ColorScroll/Colors/Color6
            tap Canvas/Bottom/Brushes/Bucket
            touch 300 300
            tap Canvas/Bottom/Brushes/Eraser
            touch 300 300
            tap Canvas/Bottom/Brushes/Stamps
            touch 50 50
            tap Canvas/Bottom/Brushes/Patterns
            touch 200 200
            tap Canvas/Top/Done
            wait 2.1
            """);
        // Done writes the canvas to outline0.png once its save of about two seconds ends.
        string file = Path.Combine(data, "Outlines/outline0.png");
        Assert.Equal(Blue, Pixel(file, 50, 50));
        Assert.Equal(Red, Pixel(file, 50, 59));
        Assert.Equal(Red, Pixel(file, 100, 200));
        Assert.Equal(White, Pixel(file, 300, 320));
        Assert.Equal(Blue, Pixel(file, 300, 330));
        Assert.Equal(White, Pixel(file, 200, 215));
        Assert.Equal(Blue, Pixel(file, 200, 230));
    }

    [Fact]
    public void ColoursAreSelectedEditedAndKept()
    {
        // Only the main tutorial is marked seen, so the colour tutorial shows on the first swatch
        // tap.
        string data = Data("tutorial\t1");
        string colors = "Canvas/Bottom/ColorScroll/Colors/";
        string output = Run(data, "Coloring", $"""
            tap {colors}Color3
            show Canvas/ColorTutorial
            show {colors}Color1
            tap {colors}Color3
            show Canvas/ColorTutorial
            show Canvas/Palette
            pick 0 0 1
            tap Canvas/Palette/OK
            show {colors}Color3
            show DrawingCanvas
            tap {colors}Color4
            tap {colors}Color4
            pick 1 1 1
            tap Canvas/Palette/Cancel
            show {colors}Color4
            show Canvas/ColorTutorial
            tap Canvas/Top/Random
            show DrawingCanvas
            """);
        // The first tap on Color3 selects it and shows the colour tutorial. The second tap hides
        // the tutorial and opens the palette, where pick and OK make Color3 blue and save it.
        Assert.Equal(new[] { true, false, false }, Active(output, "Canvas/ColorTutorial"));
        Assert.Equal(new[] { true }, Active(output, "Canvas/Palette"));
        Assert.Contains("Colors/Color1: active True, in hierarchy True, tag Untagged, scale (1, 1, 1)", output);
        // Color1 is red, Color3 is blue after OK, and Color4 stays green because Cancel drops the
        // white that was picked.
        Assert.Equal(new[] { "RGBA(1, 0, 0, 1)", "RGBA(0, 0, 1, 1)", "RGBA(0, 0.8, 0, 1)" }, Field(output, "color"));
        Assert.Equal("0,0,1", Pref(data, "UserColor3"));
        // paint[0] comes from the first DrawingCanvas show, with blue Color3 selected. Random is
        // only checked not to give white.
        string[] paint = Field(output, "paintColor");
        Assert.Equal("RGBA(0, 0, 1, 1)", paint[0]);
        Assert.NotEqual("RGBA(1, 1, 1, 1)", paint[1]);
    }

    [Fact]
    public void LockAreaKeepsStrokesInTheirRegion()
    {
        string data = Data(Prefs);
        // The lock starts on, so the blue stroke stops at the red line at x 200. After Lock is
        // tapped, a stroke at y 100 crosses it.
        string output = Run(data, "Coloring", """
            drag 200 0 200 399
            tap Canvas/Bottom/ColorScroll/Colors/Color6
            drag 100 200 300 200
            tap Canvas/Top/Lock
            show Canvas/Top/Lock
            drag 100 100 300 100
            tap Canvas/Top/Done
            wait 2.1
            """);
        string file = Path.Combine(data, "Outlines/outline0.png");
        Assert.Equal(Blue, Pixel(file, 150, 200));
        Assert.Equal(White, Pixel(file, 250, 200));
        Assert.Equal(Blue, Pixel(file, 250, 100));
        // Lock prints the unlocked sprite after the tap.
        Assert.Equal(new[] { "unlocked" }, Field(output, "sprite"));
    }

    [Fact]
    public void UndoAndRedoStepThroughStrokes()
    {
        string data = Data(Prefs);
        // Undo before any stroke must print no error, which Run checks. Two touches, two undos and
        // one redo bring back only the first dot.
        string output = Run(data, "Coloring", """
            tap Canvas/Top/Undo
            touch 50 50
            touch 150 150
            tap Canvas/Top/Undo
            tap Canvas/Top/Undo
            tap Canvas/Top/Redo
            show Canvas/Top/Undo
            show Canvas/Top/Redo
            tap Canvas/Top/Done
            wait 2.1
            """);
        string file = Path.Combine(data, "Outlines/outline0.png");
        Assert.Equal(Red, Pixel(file, 50, 50));
        Assert.Equal(White, Pixel(file, 150, 150));
        // With one step left each way, both buttons print full white.
        Assert.Equal(new[] { "RGBA(1, 1, 1, 1)", "RGBA(1, 1, 1, 1)" }, Field(output, "color"));
    }

    [Fact]
    public void ClearAsksFirst()
    {
        string data = Data(Prefs);
        // No keeps the red dot for the first save, and Yes clears it before the second.
        string output = Run(data, "Coloring", """
            touch 50 50
            tap Canvas/Top/Clear
            show Canvas/Confirm
            tap Canvas/Confirm/No
            tap Canvas/Top/Done
            wait 2.1
            tap Canvas/BackToPainting
            tap Canvas/Top/Clear
            tap Canvas/Confirm/Yes
            tap Canvas/Top/Done
            wait 2.1
            """);
        Assert.Equal(new[] { true }, Active(output, "Canvas/Confirm"));
        // Files sorts by name, so the first save's outline is expected to sort first.
        string[] works = Files(data, "WorkOutlines");
        Assert.Equal(Red, Pixel(Path.Combine(data, "WorkOutlines", works[0]), 50, 50));
        Assert.Equal(White, Pixel(Path.Combine(data, "WorkOutlines", works[1]), 50, 50));
    }

    [Fact]
    public void ZoomPansZoomsAndResets()
    {
        string data = Data(Prefs);
        // With zoom on, the drag pans the canvas by its delta (100, 50) and paints nothing, and
        // scroll 2 brings the camera size from 1000 to about 800. ZoomOff lets touch paint again,
        // and the Reset taps bring both back.
        string output = Run(data, "Coloring", """
            tap Canvas/Top/ZoomOn
            drag 100 100 200 150
            scroll 2
            wait 1
            show DrawingCanvas
            show Main Camera
            tap Canvas/Top/ZoomOff
            touch 50 50
            tap Canvas/Top/Reset
            wait 0.3
            tap Canvas/Top/Reset
            wait 0.4
            show Main Camera
            wait 1
            show DrawingCanvas
            tap Canvas/Top/Done
            wait 2.1
            """);
        // positions[0] and [3] come from the two DrawingCanvas shows; the two in between are the
        // camera's.
        string[] positions = Field(output, "position");
        Assert.Equal(new[] { "(100, 50, 0)", "(0, 0, 0)" }, new[] { positions[0], positions[3] });
        string[] sizes = Field(output, "orthographicSize");
        Assert.InRange(float.Parse(sizes[0]), 799, 801);
        Assert.Equal("1000", sizes[1]);
        string file = Path.Combine(data, "Outlines/outline0.png");
        Assert.Equal(White, Pixel(file, 150, 125));
        Assert.Equal(Red, Pixel(file, 50, 50));
    }

    [Fact]
    public void BackAsksToSaveOnlyUnsavedChanges()
    {
        // With nothing drawn, Back leaves for Selection without asking.
        Assert.Equal(new[] { "Coloring", "Selection" }, Scenes(Run(Data(Prefs), "Coloring", "tap Canvas/Top/Back")));
        string data = Data(Prefs);
        string output = Run(data, "Coloring", "touch 50 50\ntap Canvas/Top/Back\nshow Canvas/SaveWorks\ntap Canvas/SaveWorks/No");
        Assert.Equal(new[] { true }, Active(output, "Canvas/SaveWorks"));
        Assert.Equal("Selection", Scenes(output).Last());
        // No drops the stroke, so no outline file is written.
        Assert.Empty(Files(data, "Outlines"));
        // Yes shows Saving at 1.9 s, and Selection opens by 2.1 s with the outline written.
        output = Run(data, "Coloring", "touch 50 50\ntap Canvas/Top/Back\ntap Canvas/SaveWorks/Yes\nwait 1.9\nshow Canvas/Saving\nwait 0.2");
        Assert.Equal(new[] { true }, Active(output, "Canvas/Saving"));
        Assert.Equal(new[] { "Coloring", "Selection" }, Scenes(output));
        Assert.Equal(new[] { "outline0.png" }, Files(data, "Outlines"));
    }

    [Fact]
    public void DoneSavesShowsShareViewAndTheWork()
    {
        string data = Data(Prefs);
        // Colours picture 1 twice from the gallery, checks the share view's timing and buttons,
        // and ends in the works list.
        string output = Run(data, "Home", $"""
            tap Canvas/Color
            wait 3.5
            tap {Tile0}
            touch 50 50
            tap Canvas/Top/Done
            wait 1.9
            show Canvas/ShareView
            wait 0.2
            show Canvas/ShareView
            tap Canvas/ShareView/HideIcons
            show Canvas/ShareView
            tap Canvas/ShowIcons
            show Canvas/ShareView
            tap Canvas/BackToPainting
            show Canvas/ShareView
            tap Canvas/Top/Back
            wait 1.1
            show {Tile0}/Saved
            tap {Tile0}
            tap Canvas/Choice/Continue
            touch 150 150
            tap Canvas/Top/Done
            wait 2.1
            tap Canvas/BackToPainting
            tap Canvas/Top/Back
            tap Canvas/Back
            tap Canvas/MyWorks
            wait 1.1
            show {Tile0}/Picture
            show Canvas/Scroller/Cell 1/1/Picture
            """);
        // ShareView is off at 1.9 s and on at 2.1 s. HideIcons hides it, ShowIcons brings it back,
        // and BackToPainting closes it.
        Assert.Equal(new[] { false, true, false, true, false }, Active(output, "Canvas/ShareView"));
        // After the first save the gallery tile carries a Saved mark.
        Assert.Equal(new[] { true }, Active(output, $"{Tile0}/Saved"));
        string file = Path.Combine(data, "Outlines/outline0.png");
        Assert.Equal(Red, Pixel(file, 50, 50));
        // Continue keeps the first dot, so the second save holds both.
        Assert.Equal(Red, Pixel(file, 150, 150));
        // Skip(1) drops the first sprite printed, from the Saved show; the two works are expected
        // in reverse name order.
        Assert.Equal(Files(data, "WorkIcons").Reverse(), Field(output, "sprite").Skip(1));
    }

    [Fact]
    public void ShareHandsThePictureToTheShareSheet()
    {
        string data = Data(Prefs);
        string output = Run(data, "Coloring", "tap Canvas/Top/Done\nwait 2.1\ntap Canvas/ShareView/Share");
        // The share line carries the screenshot path, then a separator and text that include the
        // store link.
        Assert.Contains("share: " + data + "/screenshot.png | ", output);
        Assert.Contains("details?id=com.example.drawing", output);
        Assert.True(File.Exists(Path.Combine(data, "screenshot.png")));
    }

    [Fact]
    public void DownloadSavesToTheGalleryAndToasts()
    {
        string data = Data(Prefs);
        // The toast text ends in a space, and Download stays interactable after use.
        string output = Run(data, "Coloring", "tap Canvas/Top/Done\nwait 2.1\ntap Canvas/ShareView/Download\nshow Toast/Message\nshow Canvas/ShareView/Download");
        Assert.Contains("gallery: " + data + "/Gallery/", output);
        Assert.Single(Directory.GetFiles(Path.Combine(data, "Gallery"), "*.png", SearchOption.AllDirectories));
        Assert.Equal(new[] { true }, Active(output, "Toast/Message"));
        Assert.Equal(new[] { "\"Saved to Gallery \"" }, Field(output, "text"));
        Assert.Equal(new[] { "True" }, Field(output, "interactable"));
    }

    [Fact]
    public void LearningStepsAreSavedAndResumed()
    {
        string data = Data(Prefs);
        string steps = "DrawingCanvas/Steps/";
        // The pref is saved as 1 while Step2 is open, and a back picture is written too.
        string output = Run(data, "Learning", $"show {steps}Step1\ntap Canvas/Next\nshow {steps}Step1\nshow {steps}Step2\ntouch 50 50\ntap Canvas/Top/Back\ntap Canvas/SaveWorks/Yes\nwait 2.1");
        Assert.Equal(new[] { true, false }, Active(output, steps + "Step1"));
        Assert.Equal(new[] { true }, Active(output, steps + "Step2"));
        Assert.Equal("1", Pref(data, "sketchStep0"));
        Assert.True(File.Exists(Path.Combine(data, "Backs/back0.png")));
        // Continue resumes at Step2. Three Next taps mark the picture complete, so the later
        // Continue opens Coloring.
        output = Run(data, "Home", $"""
            tap Canvas/Learn
            wait 3.5
            tap {Tile0}
            tap Canvas/Choice/Continue
            show {steps}Step2
            tap Canvas/Next
            tap Canvas/Next
            tap Canvas/Next
            tap Canvas/Top/Back
            wait 1.1
            tap {Tile0}
            tap Canvas/Choice/Continue
            """);
        Assert.Equal(new[] { true }, Active(output, steps + "Step2"));
        Assert.Equal("1", Pref(data, "sketchComplete0"));
        Assert.Equal(new[] { "Learning", "Selection", "Coloring" }, Scenes(output).TakeLast(3));
    }

    [Fact]
    public void ScreenshotIsSharedAndClearedAlone()
    {
        string data = Data(Prefs);
        // Screenshot shares a file ending _screenshot.png with a subject. ClearScreenshots removes
        // every PNG at the top of the data folder but leaves the work icon.
        string output = Run(data, "Coloring", "tap Canvas/Top/Done\nwait 2.1\ntap Canvas/ShareView/Screenshot\nwait 0.1\ntap Canvas/ShareView/ClearScreenshots");
        Assert.Matches(Regex.Escape("share: " + data + "/") + @".*_screenshot\.png \| Subject goes here", output);
        Assert.Empty(Directory.GetFiles(data, "*.png"));
        Assert.Single(Files(data, "WorkIcons"));
    }

    [Fact]
    public void DemoListsHeaderRowsAndFooter()
    {
        // Five cells, with Cell 0 the header and Cell 1 a row. The score prints with group
        // separators under the C culture Run sets.
        string output = Run(Data(), "MultipleCellTypesDemo", """
            show Canvas/Scroller
            show Canvas/Scroller/Cell 0/Category
            show Canvas/Scroller/Cell 1/Name
            show Canvas/Scroller/Cell 1/Avatar
            show Canvas/Scroller/Cell 1/Score
            """);
        Assert.Contains("children [Cell 0, Cell 1, Cell 2, Cell 3, Cell 4]", output);
        Assert.Equal(new[] { "\"Top Scores\"", "\"Anna\"", "\"1,234,567\"" }, Field(output, "text"));
        Assert.Equal(new[] { "1" }, Field(output, "sprite"));
    }
}
