/*
 * Checks the rules under the jobs through the host, plus one in-process count of gallery rows. In
 * the gallery and works lists, some rows hold an ad tile, and tile names repeat across rows. The
 * tests pin that mapping and check that a tap follows the tile, not its name. Others cover
 * deleting with files missing, the works cache, culture-free colour prefs, swatch 0, brush sizes
 * by scene, zoom kept across panels, the flood-fill menu and Start over.
 */
using System.Text.RegularExpressions;
using EnhancedScrollerDemos.SuperSimpleDemo;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using static Game;

// The rules under the jobs: the gallery's slots, the selection's choices, the works cache and the
// colouring screen's guards.
public class RuleTests
{
    const string Colors = "Canvas/Bottom/ColorScroll/Colors/";

    [Fact]
    public void GalleryRowsMapSlotsToPicturesAndLeftAds()
    {
        string output = Run(Data(Prefs), "Home", "tap Canvas/Color\nwait 3.5\nscroll -30\nlist\nshow Canvas/Scroller/Cell 9/18\nshow Canvas/Scroller/Cell 9/15/Picture");
        string[] cells = Regex.Matches(output, "^Canvas/Scroller/(Cell \\d+/\\S+)$", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToArray();
        // After scrolling, Cell 9 is an ad row. Its ad tile is named 18 and its one picture tile,
        // named 15, shows picture 16, while Cells 8, 10 and 11 hold two pictures each.
        Assert.Equal(new[] { "Cell 8/13", "Cell 8/14", "Cell 9/18", "Cell 9/15", "Cell 10/16", "Cell 10/17", "Cell 11/18", "Cell 11/19" }, cells);
        Assert.Contains("Cell 9/18: active True, in hierarchy True, tag Ad", output);
        Assert.Equal(new[] { "null", "16" }, Field(output, "sprite"));

        // Seven works; after scrolling, the list must end at Cell 4 tile 6, just before Back, with
        // no Cell 5.
        string data = Seed(Data(Prefs), Enumerable.Range(0, 7).Select(i => $"WorkIcons/{i}_{i}.png").ToArray());
        output = Run(data, "Home", "tap Canvas/MyWorks\nwait 3.5\nscroll -10\nlist");
        Assert.Contains("Canvas/Scroller/Cell 4/6\nCanvas/Back", output);
        Assert.DoesNotContain("Cell 5", output);

        // The picture count is fixed in the game, so a count that leaves a half row is set here: 4
        // pictures take slot 0 for the ad and slots 1 to 4, which is 3 rows.
        new GameObject("Ads").AddComponent<CustomAds>();
        var gallery = new GameObject("Gallery").AddComponent<SimpleDemo>();
        gallery.scroller = new GameObject("Scroller").AddComponent<EnhancedScroller>();
        Engine.Frame(Vector3.zero, false, 0);
        GlobalValues.floral_Images_Count = 4;
        Assert.Equal(3, gallery.GetNumberOfCells(gallery.scroller));
    }

    [Fact]
    public void PictureTileNamedLikeAnAdSlotOpensThePictureAndTheRowComesBack()
    {
        // Cell 4/6 is a picture tile although Cell 3/6 is an ad. Tapping it must open Coloring
        // with no store link, and on return the list starts at Cell 4 again.
        string output = Run(Data(Prefs), "Home", "tap Canvas/Color\nwait 3.5\nscroll -6\ntap Canvas/Scroller/Cell 4/6\ntap Canvas/Top/Back\nwait 1.1\nlist");
        Assert.DoesNotContain("url:", output);
        Assert.Equal(new[] { "Home", "Selection", "Coloring", "Selection" }, Scenes(output));
        Assert.StartsWith("Canvas/Scroller/Cell 4/", output.Split('\n').First(l => l.StartsWith("Canvas/")));
    }

    [Fact]
    public void DeleteRemovesOnlyTheFilesThatExist()
    {
        // No outline is seeded and Run fails on any error line, so the delete must skip the file
        // that is absent.
        string data = Seed(Data(Prefs), "WorkIcons/2_5.png", "WorkBacks/2_5.png");
        Run(data, "Home", "tap Canvas/MyWorks\nwait 3.5\ntap Canvas/Scroller/Cell 0/#1\ntap Canvas/WorksChoice/Delete\ntap Canvas/DeletePanel/Yes");
        Assert.Empty(Files(data, "WorkIcons"));
        Assert.Empty(Files(data, "WorkBacks"));
    }

    [Fact]
    public void WorksAreReadOnceThenCached()
    {
        string output = Run(Seed(Data(Prefs), "WorkIcons/1_1.png"), "Home", "tap Canvas/MyWorks\nwait 3.5\ntap Canvas/Back\ntap Canvas/MyWorks\nwait 1.1\nlist");
        // Works Loader logs on each visit, but the sprites are loaded only once in the run.
        Assert.Equal(2, Regex.Matches(output, "log: Works Loader").Count);
        Assert.Single(Regex.Matches(output, "log: all sprites Loaded"));
        Assert.Contains("Canvas/Scroller/Cell 0/#1", output);
    }

    [Fact]
    public void SavedColoursAreReadAndWrittenInvariantly()
    {
        string data = Data(Prefs + "\nUserColor2\t0.5,0.25,0");
        // Under de_DE the host prints decimal commas, yet the pref is still parsed and written
        // with points.
        string output = Run(data, "Coloring", $"show {Colors}Color2\ntap {Colors}Color3\ntap {Colors}Color3\npick 0.5 0.25 0\ntap Canvas/Palette/OK", "de_DE.UTF-8");
        Assert.Contains("color=RGBA(0,5, 0,25, 0, 1)", output);
        Assert.Equal("0.5,0.25,0", Pref(data, "UserColor3"));
    }

    [Fact]
    public void SwatchZeroPaintsWithSwatchOneAndNeverOpensThePalette()
    {
        // Tapping Color0, even twice, paints with Color1's red and never shows the palette.
        string output = Run(Data(Prefs), "Coloring", $"tap {Colors}Color2\ntap {Colors}Color0\ntap {Colors}Color0\nshow Canvas/Palette\nshow DrawingCanvas");
        Assert.Equal(new[] { false }, Active(output, "Canvas/Palette"));
        Assert.Equal(new[] { "RGBA(1, 0, 0, 1)" }, Field(output, "paintColor"));
    }

    [Fact]
    public void BrushSizesChangeOnlyInColoring()
    {
        string tools = "tap Canvas/Bottom/Brushes/Crayon\nshow DrawingCanvas\n";
        // Learning keeps 15 for the crayon. Coloring uses 10, 20 and 25 for crayon, patterns and
        // eraser.
        Assert.Equal(new[] { "15" }, Field(Run(Data(Prefs), "Learning", tools), "brushSize"));
        string output = Run(Data(Prefs), "Coloring", tools + "tap Canvas/Bottom/Brushes/Patterns\nshow DrawingCanvas\ntap Canvas/Bottom/Brushes/Eraser\nshow DrawingCanvas");
        Assert.Equal(new[] { "10", "20", "25" }, Field(output, "brushSize"));
    }

    [Fact]
    public void PanelsRestoreTheZoomStateTheyFound()
    {
        // Zoom stays on after the confirm panel closes, so the drag pans. With zoom off, opening
        // the panel turns touch off and No turns it back on.
        string output = Run(Data(Prefs), "Coloring", """
            tap Canvas/Top/ZoomOn
            tap Canvas/Top/Clear
            tap Canvas/Confirm/No
            drag 100 100 200 150
            wait 1
            show DrawingCanvas
            tap Canvas/Top/ZoomOff
            tap Canvas/Top/Clear
            show DrawingCanvas
            tap Canvas/Confirm/No
            show DrawingCanvas
            """);
        Assert.Equal("(100, 50, 0)", Field(output, "position")[0]);
        Assert.Equal(new[] { "False", "False", "True" }, Field(output, "enableTouch"));
    }

    [Fact]
    public void FloodFillMenuAndArrowStayMatched()
    {
        // The arrow refuses taps until Bucket is chosen. Opening the menu turns it to -90, and
        // choosing Plain or another brush turns it back to 90 and folds the menu to a y scale of
        // 0.
        string output = Run(Data(Prefs), "Coloring", """
            tap Canvas/Bottom/Arrow
            tap Canvas/Bottom/Brushes/Bucket
            tap Canvas/Bottom/Arrow
            wait 0.5
            show Canvas/Bottom/Arrow
            tap Canvas/Bottom/FloodFillTypes/Plain
            wait 0.5
            show Canvas/Bottom/Arrow
            show Canvas/Bottom/Brushes/Bucket
            tap Canvas/Bottom/Arrow
            wait 0.5
            tap Canvas/Bottom/Brushes/Brush
            wait 0.5
            show Canvas/Bottom/Arrow
            show Canvas/Bottom/FloodFillTypes
            """);
        Assert.Contains("refused: Canvas/Bottom/Arrow is not interactable", output);
        string[] angles = Field(output, "localEulerAngles");
        // Only the last four characters of each angle are compared, and angles[2] is left out.
        Assert.Equal(new[] { "-90)", " 90)", " 90)" }, new[] { angles[0], angles[1], angles[3] }.Select(a => a.Substring(a.Length - 4)));
        Assert.Contains("sprite=bucketPlain", output);
        Assert.Contains("FloodFillTypes: active True, in hierarchy True, tag Untagged, scale (1, 0, 1)", output);
    }

    [Fact]
    public void StartOverSavesAndReopensColoring()
    {
        string data = Data(Prefs);
        // Done and then Start over each leave a work outline, and Coloring loads a second time.
        string output = Run(data, "Coloring", "touch 50 50\ntap Canvas/Top/Done\nwait 2.1\ntap Canvas/ShareView/StartOver\nwait 2.1");
        Assert.Equal(new[] { "Coloring", "Coloring" }, Scenes(output));
        Assert.Equal(2, Files(data, "WorkOutlines").Length);
    }
}
