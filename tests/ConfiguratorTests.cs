// Scene 0, the configurator, through the scripts as the UI calls them.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The constructor calls Load(0) and looks up the Events and FloatColors scripts; xUnit builds a
/// new instance for each test, so every test begins right after that call.
/// </summary>
public class ConfiguratorTests : Play
{
    /// <summary>
    /// The twelve section panels: AssertTopMenu expects all of them hidden, and the section tests
    /// expect exactly one shown.
    /// </summary>
    static readonly string[] Panels = { "FloatsSelected", "SpolierSelected", "ThemeSelected", "ThemeColorsSelected", "HullSelected",
        "BandSelected", "RubberSelected", "SpolierOneSelected", "SpolierTwoSelected", "SpolierThreeSelected", "SpeakerSelected", "EngineSelected" };
    /// <summary>
    /// The eight top-menu labels, all shown at the top menu and all hidden once a section opens.
    /// </summary>
    static readonly string[] Labels = { "txtSpoiler", "txtFLOATS", "txtQUOTE", "txtTheme", "txtHull", "txtBand", "txtRubber", "txtENGINE" };

    /// <summary>
    /// Looked up once in the constructor; a test that reloads the scene afterwards calls
    /// Script&lt;Events&gt;() again instead, as SceneButtonsLoadTheDriveScene does.
    /// </summary>
    Events events;
    FloatColors colors;

    public ConfiguratorTests()
    {
        Load(0);
        events = Script<Events>();
        colors = Script<FloatColors>();
    }

    /// <summary>
    /// The top-menu state that several paths must return to: every label shown, every panel hidden
    /// and the back label txtSelected hidden.
    /// </summary>
    void AssertTopMenu()
    {
        Assert.All(Labels, l => Assert.True(Shown(l)));
        Assert.All(Panels, p => Assert.False(Shown(p)));
        Assert.False(Shown("txtSelected"));
    }

    [Fact]
    public void StartResetsSettingsHidesPanelsAndShowsTheFirstParts()
    {
        // A colour other than the default is set before reloading, so the next check shows that
        // Start puts HullColor back to White rather than finding it there already.
        Settings.HullColor = "Red";
        Load(0);
        Assert.Equal(new[] { "White", "White", "One", "" }, new[] { Settings.BoatColor, Settings.HullColor, Settings.BoatSpoiler, Settings.ClientEmail });
        // The popups and the back label start hidden along with the panels.
        Assert.All(Panels.Concat(new[] { "popQUOTE", "popError", "popEmailOK", "txtSelected" }), p => Assert.False(Shown(p)));
        // Only the first spoiler and the first engine start visible; the other two spoilers and
        // the four other engines are hidden.
        Assert.True(Shown("MET metal spoiler 1") && Shown("Engine 1"));
        Assert.False(Shown("Spoiler 2") || Shown("Spoiler 3") || Shown("Engine 2") || Shown("Engine 3") || Shown("Engine 4") || Shown("Engine 5"));
        Assert.Equal("MirrorMaterial", Mat("Rail"));
        // The stub Color has no Equals of its own, so these compare each channel exactly: ColorRed
        // must be pure red, ColorHullGray half grey.
        Assert.Equal(new Color(1, 0, 0), Obj("ColorRed").GetComponent<Image>().color);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), Obj("ColorHullGray").GetComponent<Image>().color);
    }

    [Fact]
    public void StartWithARequiredUiObjectMissingOnlyLogsTheError()
    {
        // The scene is loaded without a frame running, txtQUOTE is hidden, and only then does
        // Frame run, so the test expects Start to meet the missing object.
        SceneManager.LoadScene(0);
        Obj("txtQUOTE").SetActive(false);
        string log = Log(() => Frame());
        Assert.Contains("Error: Can not find nessecasry UI compoment", log);
        // The panels and popups that Start otherwise hides stay shown and Frame does not throw, so
        // the error leaves the rest of Start undone.
        Assert.True(Shown("FloatsSelected") && Shown("popQUOTE") && Shown("txtSelected"));
    }

    [Fact]
    public void EachSectionButtonShowsOnlyItsPanelAndTheBackLabel()
    {
        // Each pair is a click handler and the one panel it should leave shown;
        // btnThemeSection_click takes the section name, here Pillows.
        var sections = new (Action open, string panel)[]
        {
            (events.btnfloats_click, "FloatsSelected"), (events.btnSpoiler_click, "SpolierSelected"), (events.btnHull_click, "HullSelected"),
            (events.btnBand_click, "BandSelected"), (events.btnTheme_click, "ThemeSelected"), (events.btnEngine_click, "EngineSelected"),
            (events.btnRubber_click, "RubberSelected"), (() => events.btnThemeSection_click("Pillows"), "ThemeColorsSelected"),
            (events.txtSpeakers_click, "SpeakerSelected"),
        };
        // The handlers run one after another without going back to the menu, so each one must also
        // hide the panel the previous one showed.
        foreach (var (open, panel) in sections)
        {
            open();
            Assert.Equal(new[] { panel }, Panels.Where(Shown));
            Assert.All(Labels, l => Assert.False(Shown(l)));
            Assert.True(Shown("txtSelected"));
            // Every section turns txtSelected into the back button with this text.
            Assert.Equal("< BACK", TextOf("txtSelected"));
        }
    }

    [Fact]
    public void BackTakesItsThreeBranchesAsWritten()
    {
        // Start shows spoiler one but opens no spoiler section: back leads to the top menu.
        events.btnHull_click();
        events.btnSelectedText_click();
        // Hull opens no spoiler section, so back goes straight to the menu despite spoiler one
        // showing.
        AssertTopMenu();

        // A spoiler's colours open: back leads to the spoiler list.
        events.txtSpoilerOne_click();
        events.btnSelectedText_click();
        Assert.Equal(new[] { "SpolierSelected" }, Panels.Where(Shown));
        // Read through the type, so this is a static field; back leaves it at 0, and the next back
        // then finds no section open.
        Assert.Equal(0, Events.currentSpolierSection);

        // No section open: the top menu.
        events.btnSelectedText_click();
        AssertTopMenu();

        // An open quote popup: the top menu, whatever section is open.
        events.btnThemeSection_click("Pillows");
        events.btnQuote_click();
        events.btnSelectedText_click();
        AssertTopMenu();
        // The quote opened on top of a theme section, and back closes popQUOTE as well as the
        // section.
        Assert.False(Shown("popQUOTE"));

        // A theme section open: the theme list, and the section is closed.
        events.btnThemeSection_click("Pillows");
        events.btnSelectedText_click();
        Assert.Equal(new[] { "ThemeSelected" }, Panels.Where(Shown));
        // Back clears the static Events.currentThemeSection, so a second back would not return to
        // the theme list.
        Assert.Null(Events.currentThemeSection);

        // The speakers open: the spoiler list.
        events.txtSpeakers_click();
        events.btnSelectedText_click();
        Assert.Equal(new[] { "SpolierSelected" }, Panels.Where(Shown));
        // Back from the speakers clears this Events field as it returns to the spoiler list.
        Assert.False(events.speakersSectionOpened);

        // An open error popup holds the theme and spoiler branches until btnBack_click closes it.
        events.btnThemeSection_click("Pillows");
        // The message is arbitrary; only the popup being open matters.
        events.openPopError("x");
        events.btnSelectedText_click();
        // With popError shown, back leaves the theme colours panel in place instead of going up to
        // the theme list.
        Assert.Equal(new[] { "ThemeColorsSelected" }, Panels.Where(Shown));
        events.btnBack_click();
        Assert.False(Shown("popError"));
        events.btnSelectedText_click();
        // Once btnBack_click has closed the error, the same back now reaches the theme list.
        Assert.Equal(new[] { "ThemeSelected" }, Panels.Where(Shown));
    }

    [Fact]
    public void CancelAndEmailOkCloseTheirPopupsAndGoBackToTheTopMenu()
    {
        // Cancel goes to the top menu even while a spoiler section is open.
        events.txtSpoilerOne_click();
        events.btnQuote_click();
        Assert.True(Shown("popQUOTE"));
        // Cancel leads to the top menu even though spoiler one's section was open beneath the
        // popup.
        events.btnCancel_click();
        Assert.False(Shown("popQUOTE"));
        AssertTopMenu();

        events.btnQuote_click();
        events.openPopEmailOK();
        // The email confirmation sits on top of the quote popup, and its OK must close both.
        events.btnEmailOK_click();
        Assert.False(Shown("popEmailOK") || Shown("popQUOTE"));
        AssertTopMenu();
    }

    [Fact]
    public void ChoosingASpoilerShowsItHighlightsItsLabelAndOpensItsColours()
    {
        // Spoiler one is painted black first; the Rail check below then shows that picking spoiler
        // two puts Rail back to MirrorMaterial.
        colors.addSpolierOneColor(Obj("ColorBlack"));
        events.txtSpoilerTwo_click();
        // The chosen label turns Color.yellow and the other three go back to white.
        Assert.Equal(Color.yellow, Obj("txtSpolierTwo").GetComponent<Text>().color);
        Assert.All(new[] { "txtSpolierOne", "txtSpolierThree", "txtNone" }, l => Assert.Equal(Color.white, Obj(l).GetComponent<Text>().color));
        Assert.True(Shown("Spoiler 2"));
        Assert.False(Shown("MET metal spoiler 1") || Shown("Spoiler 3"));
        Assert.Equal("MirrorMaterial", Mat("Rail"));
        Assert.Equal(new[] { "SpolierTwoSelected" }, Panels.Where(Shown));
        Assert.Equal("Two", Settings.BoatSpoiler);

        events.txtSpoilerNone_click();
        Assert.Equal(Color.yellow, Obj("txtNone").GetComponent<Text>().color);
        Assert.False(Shown("MET metal spoiler 1") || Shown("Spoiler 2") || Shown("Spoiler 3"));
        // None hides all three spoilers and records the text None.
        Assert.Equal("None", Settings.BoatSpoiler);
    }

    [Fact]
    public void SpoilerAndEngineNumbersAboveTheirRangeThrow()
    {
        // Assert.Throws<Exception> matches only that exact type, not a subclass, so the call must
        // throw a plain Exception with this message.
        Assert.Equal("Spolier Number should be between 0-3", Assert.Throws<Exception>(() => Events.toggleSpoilers(4)).Message);
        Assert.Throws<Exception>(() => Events.toggleEngine(6));
        // The throwing calls leave the spoiler and engine shown as they were.
        Assert.True(Shown("MET metal spoiler 1") && Shown("Engine 1"));
    }

    [Fact]
    public void ChoosingAnEngineShowsOnlyThatEngine()
    {
        events.txtEngineFour_click();
        // All five engine objects are checked, so only Engine 4 may be shown; the second click
        // proves the previous engine is hidden again.
        Assert.Equal(new[] { "Engine 4" }, Enumerable.Range(1, 5).Select(i => "Engine " + i).Where(Shown));
        events.txtEngineThree_click();
        Assert.Equal(new[] { "Engine 3" }, Enumerable.Range(1, 5).Select(i => "Engine " + i).Where(Shown));
    }

    [Fact]
    public void FloatBandRubberAndSpeakerColoursPaintTheirTaggedParts()
    {
        colors.addBorderToColor(Obj("ColorRed"));
        Assert.Equal("FloatRed", Mat("Float"));
        Assert.Equal("Red", Settings.BoatColor);
        // CircleBorder is moved onto the clicked swatch's position.
        Assert.Equal(Obj("ColorRed").transform.position, Obj("CircleBorder").transform.position);
        colors.addBandColor(Obj("ColorCream"));
        Assert.Equal("FloatCream", Mat("Band"));
        colors.addRubberColor(Obj("ColorLightGray"));
        Assert.Equal("FloatLigthGray", Mat("Fender"));
        colors.addSppeakerColor(Obj("ColorLightGray"));
        Assert.Equal("Plastic white", Mat("Speaker"));
        // BoatColor ends White, so a call after the float colour replaced the Red it set.
        Assert.Equal("White", Settings.BoatColor);
    }

    [Fact]
    public void AnUnmatchedSwatchTakesTheFallbackMaterialAndBlack()
    {
        // Swatches with no match of their own take a fallback: floats FloatCarbonFibre, fenders
        // Rubber, speakers plastic Black.
        colors.addBorderToColor(Obj("ColorBlack"));
        Assert.Equal("FloatCarbonFibre", Mat("Float"));
        colors.addRubberColor(Obj("ColorBlack"));
        Assert.Equal("Rubber", Mat("Fender"));
        colors.addSppeakerColor(Obj("ColorRed"));
        Assert.Equal("plastic Black", Mat("Speaker"));
        Assert.Equal("Black", Settings.BoatColor);
    }

    [Fact]
    public void WithNoTaggedPartAColourOnlyWarns()
    {
        // With the Float object hidden, the colour call finds no float and only logs a warning,
        // yet still records Red.
        Obj("Float").SetActive(false);
        Assert.Contains("Warning: Boat has no floats", Log(() => colors.addBorderToColor(Obj("ColorRed"))));
        Assert.Equal("Red", Settings.BoatColor);
    }

    [Fact]
    public void HullColourPaintsTheHullAndItsAntiSlipCarpet()
    {
        colors.addHullColor(Obj("ColorHullGray"));
        Assert.Equal("Grey - Hull", Mat("Hull"));
        // A grey hull also gives the carpet the light grey anti-slip material.
        Assert.Equal("Antislip light grey", Mat("Carpet"));
        Assert.Equal("Grey", Settings.HullColor);
    }

    [Fact]
    public void EachHullMaterialPairsWithItsAntiSlipShade()
    {
        // Each row is swatch, hull material, carpet material: ColorLightGray pairs like cream,
        // ColorHullLightGray gives Black - Hull, ColorRed falls to white, and ColorHullRed expects
        // Carpet null even after the black row set it.
        var pairs = new[]
        {
            ("ColorHullWhite", "White - Hull", "Antislip white"), ("ColorHullCream", "Cream - Hull", "Antislip cream"),
            ("ColorLightGray", "Cream - Hull", "Antislip cream"), ("ColorHullLightGray", "Black - Hull", "Antislip dark grey"),
            ("ColorHullBlackB", "Black - Hull2", "Antislip black"), ("ColorHullRed", "Red - Hull", null), ("ColorRed", "White - Hull", "Antislip white"),
        };
        // The rows run in sequence on one scene, so each row must overwrite what the previous one
        // set.
        foreach (var (swatch, hull, carpet) in pairs)
        {
            colors.addHullColor(Obj(swatch));
            Assert.Equal((hull, carpet), (Mat("Hull"), Mat("Carpet")));
        }
    }

    [Fact]
    public void ThemeColourPaintsTheChosenSectionOnly()
    {
        colors.addThemeColour(Obj("ThemeBlue"));
        // With no theme section chosen, a theme colour paints nothing.
        Assert.Null(Mat("Pillow"));

        events.btnThemeSection_click("Pillows");
        colors.addThemeColour(Obj("ThemeBlue"));
        Assert.Equal("BrandingLogoBlue", Mat("Pillow"));
        colors.addThemeColour(Obj("ThemeOrange"));
        Assert.Equal("BrandingLogoOrange", Mat("Pillow"));

        // selectThemeSection sets the static field on FloatColors, a separate field from
        // Events.currentThemeSection.
        colors.selectThemeSection("Pillows");
        Assert.Equal("Pillows", FloatColors.currentThemeSection);
    }

    [Fact]
    public void SpoilerColoursPaintTheSpoilerAndForOneAndTwoTheMetal()
    {
        // The hull is made grey first, so the spoiler-two check can show that HullColor stays
        // Grey.
        colors.addHullColor(Obj("ColorHullGray"));
        colors.addSpolierOneColor(Obj("ColorBlack"));
        // Spoiler one black paints both the spoiler and the Rail, and BoatSpoiler takes the colour
        // name Black.
        Assert.Equal(("Metal - Black", "Metal - Black", "Black"), (Mat("MET metal spoiler 1"), Mat("Rail"), Settings.BoatSpoiler));
        Events.toggleSpoilers(2);
        colors.addSpolierTwoColor(Obj("ColorStainlessSteel"));
        Assert.Equal(("MirrorMaterial", "Stainless Steel", "Grey"), (Mat("Spoiler 2"), Settings.BoatSpoiler, Settings.HullColor));
        Events.toggleSpoilers(3);
        // Rail is made Metal - Black again before spoiler three, so the last check shows that
        // spoiler three's colour leaves Rail as it was.
        colors.addSpolierOneColor(Obj("ColorBlack"));
        colors.addSpolierThreeColor(Obj("ColorHullRealBlack"));
        Assert.Equal(("Black - Hull2", "Metal - Black", "CarbonBlack"), (Mat("Spoiler 3"), Mat("Rail"), Settings.BoatSpoiler));
    }

    [Fact]
    public void AnUnmatchedSpoilerColourOnlyWarns()
    {
        // Red has no spoiler-one match: only the warning is logged, the spoiler's material stays
        // null and Rail keeps MirrorMaterial.
        string log = Log(() => colors.addSpolierOneColor(Obj("ColorRed")));
        Assert.Contains("Warning: Can not find selected color gameobject", log);
        Assert.Null(Mat("MET metal spoiler 1"));
        Assert.Equal("MirrorMaterial", Mat("Rail"));
    }

    [Fact]
    public void EyeButtonHidesAndShowsTheUi()
    {
        events.btnEye_click();
        Assert.False(Shown("uiContainer"));
        // Resources.Load names an asset after the path it was loaded with, so this is the path the
        // script asked for.
        Assert.Equal("btnUiHide", Obj("btnEye").GetComponent<Image>().overrideSprite.name);
        events.btnEye_click();
        Assert.True(Shown("uiContainer"));
        // The second click clears overrideSprite, giving the image its own sprite again.
        Assert.Null(Obj("btnEye").GetComponent<Image>().overrideSprite);
    }

    [Fact]
    public void SceneButtonsLoadTheDriveScene()
    {
        events.btnPreviousBoat();
        // btnPreviousBoat leaves the configurator at build index 0, while btnNextBoat loads scene
        // 1.
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        events.btnNextBoat();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.True(Shown("BoatContaner"));
        // Script<Events>() is looked up after each Load(0), since the field's Events belongs to
        // the scene that was destroyed.
        foreach (Action load in new Action[] { () => Script<Events>().btnDrive_click(), () => Script<Events>().btnLogo_click() })
        {
            Load(0);
            load();
            Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        }
    }

    [Fact]
    public void FacebookOpensTheProfileUrl()
    {
        // Log captures console text, where the OpenURL stub prints the address instead of opening
        // it.
        Assert.Contains("Opening URL: fb://profile/100000000000001", Log(events.btnFacebook_click));
    }

    [Fact]
    public void ToggleCameraSwapsTheCameras()
    {
        // Each call swaps which of the two cameras is active, so two calls restore the start.
        events.toggleCamera();
        Assert.False(Shown("Main Camera"));
        Assert.True(Shown("Seat Camera"));
        events.toggleCamera();
        Assert.True(Shown("Main Camera"));
        Assert.False(Shown("Seat Camera"));
    }
}
