/*
 * Drives a boat-configurator screen in Unity. Button handlers open one selection panel at a time,
 * swap which spoiler and engine model is visible, and recolour tagged meshes with the chosen
 * materials. Start looks up every UI object by name, so the scene must contain those names before
 * any handler runs. Paired bool flags hold open/closed state, and the static currentThemeSection
 * and currentSpolierSection plus speakersSectionOpened record which sub-section is open, so the
 * back handler knows how far to step back. Choices go into BoatDefaultSettings.settings, which
 * btnSubmitClick serialises to JSON and POSTs to serverURL plus "/getQuote".
 */
using System.IO;
using System.Net;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Events : MonoBehaviour {
    public GameObject SpoilerOne;
    public GameObject SpoilerTwo;
    /// <summary>
    /// Set in the Inspector and swapped by toggleCamera, which gives CameraSeat the state
    /// CameraMain had before the call.
    /// </summary>
    public GameObject CameraMain;
    public GameObject CameraSeat;

    /// <summary>
    /// Footer menu labels: openFooterText hides all of them when a section opens, and the top-level
    /// branch of btnSelectedText_click shows them again.
    /// </summary>
    private GameObject txtSpoiler;
    private GameObject txtFloats;
    private GameObject txtQuote;
    private GameObject txtTheme;
    private GameObject txtHull;
    private GameObject txtBand;
    private GameObject txtRubber;
    private GameObject txtEngine;

    /// <summary>
    /// Each selection panel is paired with a bool flag; showHideSection and toogleSelects set the
    /// flag first and then pass it to SetActive, so the flag records what was last requested.
    /// </summary>
    private GameObject imgHullSelected;
    private bool imgHullSelectedOpend = false;

    private GameObject imgFloatsSelected;
    private bool imgFloatsSelectedOpend = false;

    private GameObject imgBandSelected;
    private bool imgBandSelectedOpened = false;

    private GameObject imgRubberSelected;
    private bool imgRubberSelectedOpend = false;

    private GameObject imgSpoilerSelected;
    private bool imgSpoilerSelectedOpend = false;

    private GameObject imgSpeakerSelected;
    private bool imgSpeakersOpened = false;

    private GameObject imgThemeSelected;
    private bool imgThemeSelectedOpend = false;

    private GameObject imgThemeColorSelected;
    private bool imgThemeColorSelectedOpend = false;

    private GameObject popQUOTE;
    private bool popQUOTEOpended = false;

    private GameObject imgEngineSelected;
    private bool imgEngineSelectedOpend = false;

    private GameObject txtSelected;

    private GameObject popError;
    private bool popErrorOpended = false;

    private GameObject popEmailOK;
    private bool popEmailOKOpended = false;

    /// <summary>
    /// Mirrors the active state of uiContainer; btnEye_click flips it and applies it to the
    /// container in the same call.
    /// </summary>
    public bool uiVisible = false;
    /// <summary>
    /// Set by txtSpeakers_click and cleared by the spoiler branch of btnSelectedText_click; while
    /// true, back returns to the spoiler list instead of the top menu.
    /// </summary>
    public bool speakersSectionOpened = false;
    
    private GameObject uiContainer;

    /// <summary>
    /// Static, so every Events instance shares these references; toggleSpoilers and toggleEngine
    /// look them up again when any is null, which with Unity's overloaded == includes objects
    /// destroyed by a scene load.
    /// </summary>
    private static GameObject spoilerOne;
    private static GameObject spoilerTwo;
    private static GameObject spoilerThree;

    private static GameObject engineOne;
    private static GameObject engineTwo;
    private static GameObject engineThree;
    private static GameObject engineFour;
    private static GameObject engineFive;

    /// <summary>
    /// Holds the last number passed to toggleEngine.
    /// </summary>
    public static int currentEngineSection = 1;

    private GameObject imgSpoilerOneColorSelected;
    private bool imgSpoilerOneColorSelectedOpened = false;

    private GameObject imgSpoilerTwoColorSelected;
    private bool imgSpoilerTwoColorSelectedOpened = false;

    private GameObject imgSpoilerThreeColorSelected;
    private bool imgSpoilerThreeColorSelectedOpened = false;

    /// <summary>
    /// Used as a tag name by themeColour_selected, so it must name a tag defined in the project;
    /// null means no theme sub-section is open, and the back handler treats any non-null value as
    /// one level deep.
    /// </summary>
    public static string currentThemeSection = null;
    /// <summary>
    /// 0 means no spoiler sub-section is open; toggleSpoilers stores 1 to 3 here, which sends back
    /// to the spoiler list.
    /// </summary>
    public static int currentSpolierSection = 0;
    private int numbersOfScences = 2;
    public string serverURL = "http://quotes.example";

    /// <summary>
    /// GameObject.Find only returns active objects, so every panel and popup must be active when
    /// the scene loads; they are found first and only hidden afterwards.
    /// </summary>
    void Start () {
        BoatDefaultSettings.settings.SettingsToDefualt();
        intailizeSpoliers();
        intailizeEngines();
        imgFloatsSelected = GameObject.Find("FloatsSelected");
        imgSpoilerSelected = GameObject.Find("SpolierSelected");
        imgThemeSelected = GameObject.Find("ThemeSelected");
        imgThemeColorSelected = GameObject.Find("ThemeColorsSelected");
        imgHullSelected = GameObject.Find("HullSelected");
        imgBandSelected = GameObject.Find("BandSelected");
        imgRubberSelected = GameObject.Find("RubberSelected");
        imgSpoilerOneColorSelected = GameObject.Find("SpolierOneSelected");
        imgSpoilerTwoColorSelected = GameObject.Find("SpolierTwoSelected");
        imgSpoilerThreeColorSelected = GameObject.Find("SpolierThreeSelected");
        imgSpeakerSelected = GameObject.Find("SpeakerSelected");
        imgEngineSelected = GameObject.Find("EngineSelected");
        // Runs once per instance, so the 2 above becomes 1 before btnNextBoat compares against it.
        numbersOfScences--;
        txtSpoiler = GameObject.Find("txtSpoiler");
        txtFloats = GameObject.Find("txtFLOATS");
        txtQuote = GameObject.Find("txtQUOTE");
        txtTheme = GameObject.Find("txtTheme");
        txtHull = GameObject.Find("txtHull");
        txtBand = GameObject.Find("txtBand");
        txtRubber = GameObject.Find("txtRubber");
        txtEngine = GameObject.Find("txtENGINE");

        popQUOTE = GameObject.Find("popQUOTE");
        popQUOTEOpended = false;

        popError = GameObject.Find("popError");
        popErrorOpended = false;

        popEmailOK = GameObject.Find("popEmailOK");
        popEmailOKOpended = false;

        txtSelected = GameObject.Find("txtSelected");

        // Only these objects are checked; when any is missing an error is logged and nothing is
        // hidden, but Start still goes on to find the container and show the default models.
        if (imgFloatsSelected == null || txtSpoiler == null || txtEngine == null || txtQuote == null ||
            txtFloats == null || txtTheme == null || txtHull == null || imgThemeColorSelected==null
            || imgSpoilerOneColorSelected== null || imgSpoilerTwoColorSelected==null || imgSpoilerThreeColorSelected==null)
        {
            Debug.LogError("Can not find nessecasry UI compoment");
        }
        else
        {
            // Panels and popups start hidden only when the check above passed.
            hideAllSelects();
            if(popQUOTE!=null) popQUOTE.SetActive(false);
            if(txtSelected != null) txtSelected.SetActive(false);
            if(popError != null) popError.SetActive(false);
            if (popEmailOK != null) popEmailOK.SetActive(false);
        }
        // The container is active at load, which is also what lets Find locate it on the next
        // line.
        uiVisible = true;
        uiContainer = GameObject.Find("uiContainer");

        toggleSpoilers(1);
        // Spoiler one is only shown here, no spoiler section is open, so back starts at the top menu.
        currentSpolierSection = 0;
        // Engine one is the model shown when the scene opens.
        toggleEngine(1);
    }

    /// <summary>
    /// Spoiler one is found by object name, the others by tag; FindGameObjectWithTag returns a
    /// single object, while spolierColour_selected reuses the same tags to recolour every matching
    /// object.
    /// </summary>
    static void intailizeSpoliers()
    {
        spoilerOne = GameObject.Find("MET metal spoiler 1");
        spoilerTwo = GameObject.FindGameObjectWithTag("SpoilerTwo");
        spoilerThree = GameObject.FindGameObjectWithTag("SpoilerThree");
    }

    static void intailizeEngines()
    {
        engineOne = GameObject.FindGameObjectWithTag("EngineOne");
        engineTwo = GameObject.FindGameObjectWithTag("EngineTwo");
        engineThree = GameObject.FindGameObjectWithTag("EngineThree");
        engineFour = GameObject.FindGameObjectWithTag("EngineFour");
        engineFive = GameObject.FindGameObjectWithTag("EngineFive");
    }
    /// <summary>
    /// Swaps the footer from the menu labels to a single back label; the top-level branch of
    /// btnSelectedText_click reverses each of these steps.
    /// </summary>
    void openFooterText(string textToShow)
    {
        txtSpoiler.SetActive(false);
        txtQuote.SetActive(false);
        txtFloats.SetActive(false);
        txtTheme.SetActive(false);
        txtHull.SetActive(false);
        txtBand.SetActive(false);
        txtRubber.SetActive(false);
        txtEngine.SetActive(false);
        txtSelected.SetActive(true);
        if (txtSelected)
        {
            txtSelected.GetComponent<Text>().text = "< BACK";
        }
    }
    /// <summary>
    /// Shows the error popup and sets popErrorOpended, which blocks the theme and spoiler branches
    /// of btnSelectedText_click until btnBack_click clears it.
    /// </summary>
    public void openPopError(string error)
    {
        popError.SetActive(true);
        popErrorOpended = true;
        // The popup is activated first because Find cannot see the text while its parent is
        // inactive.
        GameObject txt = GameObject.Find("PopErrorText");
        if (txt)
        {
            txt.GetComponent<Text>().text = error;
        }
    }
    public void openPopEmailOK()
    {
        popEmailOK.SetActive(true);
        popEmailOKOpended = true;
    }
    public void openPopQUOUTE()
    {
        popQUOTE.SetActive(true);
        popQUOTEOpended = true;
    }
    string getSubmitEmail()
    {
        GameObject textField = GameObject.Find("TextEmail");
        if (textField)
        {
            string email = textField.GetComponent<Text>().text;
            if (email.Contains(".") && email.Contains("@"))
            {
                return email;
            }
            else
            {
                openPopError("Invalid Email Entered");
                textField.GetComponent<Text>().text = string.Empty;
                return null;
            }
        }
        else
        {
            // A missing field also yields null, so btnSubmitClick sends nothing in either failure
            // case.
            openPopError("An error as occured");
            return null;
        }
    }

    /// <summary>
    /// A synchronous POST: the calling thread, Unity's main thread for button handlers, waits until
    /// the response arrives. HttpWebRequest throws a WebException on network failure or an error
    /// status, and btnSubmitClick catches it.
    /// </summary>
    string sendJSON(string url, string json)
    {
        var httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
        httpWebRequest.ContentType = "application/json";
        httpWebRequest.Method = "POST";

        // The body must be written and its stream closed before GetResponse sends the request.
        using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
        {
            streamWriter.Write(json);
            streamWriter.Flush();
            streamWriter.Close();

        }
        var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();

        using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
        {
            // The whole response body comes back as one string, which btnSubmitClick compares
            // against "1".
            return streamReader.ReadToEnd();
        }
    }

    /// <summary>
    /// Each menu button passes a lowercase section name that must match a case in showHideSection.
    /// </summary>
    public void btnfloats_click()
    {
        showHideSection("floats");
    }
    public void btnSpoiler_click()
    {
        showHideSection("spoiler");
    }

    public void btnHull_click()
    {
        showHideSection("hull");
    }

    public void btnBand_click()
    {
        showHideSection("band");
    }
    public void btnTheme_click()
    {
        showHideSection("theme");
    }
    public void btnEngine_click()
    {
        showHideSection("engine");
    }
    public void btnRubber_click()
    {
        showHideSection("rubber");
    }

    /// <summary>
    /// Marking the quote popup open makes the next back press take the top-menu branch, however
    /// deep the section state is.
    /// </summary>
    public void btnQuote_click()
    {
        openPopQUOUTE();
        openFooterText("QUOTE");
    }

    /// <summary>
    /// The section string both opens the theme colour panel and later selects the tagged meshes in
    /// themeColour_selected; while it is non-null, back returns to the theme list.
    /// </summary>
    public void btnThemeSection_click(string section) {
        currentThemeSection = section;
        showHideSection("theme color");
    }

    /// <summary>
    /// Loads MirrorMaterial from a Resources folder and puts it on every Metal-tagged renderer;
    /// toggleSpoilers calls it, so metal colour set by spolierColour_selected is replaced whenever
    /// the spoiler model changes.
    /// </summary>
    private static void resetMetalsToDefualtMat(){
        Material material = (Material)Resources.Load("MirrorMaterial", typeof(Material));
        GameObject[] metals = GameObject.FindGameObjectsWithTag("Metal");
        foreach (var goMetal in metals)
        {
            goMetal.GetComponent<MeshRenderer>().material = material;
        }
    }

    /// <summary>
    /// At most one selection panel is open at a time. Every flag is cleared first, the switch
    /// sets one, and each panel is then synced to its flag. An unknown section name leaves all
    /// panels closed.
    /// </summary>
    void showHideSection(string section)
    {
        imgSpeakersOpened = imgSpeakersOpened=imgThemeSelectedOpend = imgEngineSelectedOpend = imgRubberSelectedOpend = imgSpoilerSelectedOpend = imgFloatsSelectedOpend = imgHullSelectedOpend = imgBandSelectedOpened = imgThemeColorSelectedOpend = imgSpoilerOneColorSelectedOpened = imgSpoilerTwoColorSelectedOpened = imgSpoilerThreeColorSelectedOpened=imgFloatsSelectedOpend=false;
        // The name is lowercased and trimmed first, so "Theme " matches "theme"; the spoiler
        // colour cases are spelled "spolier", so callers must use that spelling.
        switch (section.ToLower().Trim())
        {
            case "theme":
                imgThemeSelectedOpend = true;
                break;
            case "rubber":
                imgRubberSelectedOpend = true;
                break;
            case "band":
                imgBandSelectedOpened = true;
                break;
            case "theme color":
                imgThemeColorSelectedOpend = true;
                break;
            case "spolier one colors":
                imgSpoilerOneColorSelectedOpened = true;
                break;
            case "spolier two colors":
                imgSpoilerTwoColorSelectedOpened = true;
                break;
            case "spolier three colors":
                imgSpoilerThreeColorSelectedOpened = true;
                break;
            case "hull":
                imgHullSelectedOpend = true;
                break;
            case "spoiler":
                imgSpoilerSelectedOpend = true;
                break;
            case "floats":
                imgFloatsSelectedOpend = true;
                break;
            case "speakers":
                imgSpeakersOpened = true;
                break;
            case "engine":
                imgEngineSelectedOpend = true;
                break;
        }

        imgSpoilerSelected.SetActive(imgSpoilerSelectedOpend);
        imgRubberSelected.SetActive(imgRubberSelectedOpend);
        imgThemeSelected.SetActive(imgThemeSelectedOpend);
        imgThemeColorSelected.SetActive(imgThemeColorSelectedOpend);
        imgFloatsSelected.SetActive(imgSpoilerSelectedOpend);
        imgHullSelected.SetActive(imgHullSelectedOpend);
        imgBandSelected.SetActive(imgBandSelectedOpened);
        imgFloatsSelected.SetActive(imgFloatsSelectedOpend);
        imgSpoilerOneColorSelected.SetActive(imgSpoilerOneColorSelectedOpened);
        imgSpoilerTwoColorSelected.SetActive(imgSpoilerTwoColorSelectedOpened);
        imgSpoilerThreeColorSelected.SetActive(imgSpoilerThreeColorSelectedOpened);
        imgSpeakerSelected.SetActive(imgSpeakersOpened);
        imgEngineSelected.SetActive(imgEngineSelectedOpend);
        if (section!=null) {
            openFooterText("< "+section.ToUpper());
        }
    }

    /// <summary>
    /// Back handler with three levels: top menu, theme list, or spoiler list, chosen from the quote
    /// flag and the section state.
    /// </summary>
    public void btnSelectedText_click()
    {
        // && binds tighter than ||, so this branch runs when the quote popup is open, or when
        // there is no theme section, no spoiler section and no speakers section; for example, a
        // theme section "Seats" with the popup closed falls through to the next test.
        if (popQUOTEOpended ||currentThemeSection==null && currentSpolierSection==0 && !speakersSectionOpened)
        {
            txtSpoiler.SetActive(true);
            txtQuote.SetActive(true);
            txtFloats.SetActive(true);
            txtTheme.SetActive(true);
            txtHull.SetActive(true);
            txtBand.SetActive(true);
            txtRubber.SetActive(true);
            txtEngine.SetActive(true);
            hideAllSelects();
            popQUOTE.SetActive(false);
            popQUOTEOpended = false;
            GameObject txtSelected = GameObject.Find("txtSelected");
            if (txtSelected)
            {
                txtSelected.GetComponent<Text>().text = string.Empty;
            }
            txtSelected.SetActive(false);
        }
        else if (!popErrorOpended && currentThemeSection!=null)
        {
            hideAllSelects();
            imgThemeSelectedOpend = true;
            currentThemeSection = null;
            imgThemeSelected.SetActive(imgThemeSelectedOpend);
        }
        else if ((currentSpolierSection>0 ||speakersSectionOpened ) && !popErrorOpended)
        {
            {
                hideAllSelects();
                if (speakersSectionOpened)
                {
                    speakersSectionOpened = false;
                }
                imgSpoilerSelectedOpend = true;
                imgSpoilerSelected.SetActive(imgSpoilerSelectedOpend);
                currentSpolierSection = 0;
            }
        }
    }

    /// <summary>
    /// Goes back while the quote popup is still marked open, so the back handler takes its top-menu
    /// branch, then closes the popup.
    /// </summary>
    public void btnCancel_click()
    {
        btnSelectedText_click();
        popQUOTE.SetActive(false);
        popQUOTEOpended = false;
    }
    /// <summary>
    /// Application.OpenURL hands the URL to the operating system, and what opens depends on which
    /// handler is registered for its scheme.
    /// </summary>
    public void btnFacebook_click()
    {
        Application.OpenURL("fb://profile/100000000000001");

    }

    /// <summary>
    /// Each panel's flag and its active state are set together, so the flags mirror what is
    /// shown.
    /// </summary>
    void toogleSelects(bool show)
    {
        imgFloatsSelectedOpend = show;
        imgFloatsSelected.SetActive(imgFloatsSelectedOpend);
        imgSpoilerSelectedOpend = show;
        imgSpoilerSelected.SetActive(imgSpoilerSelectedOpend);
        imgThemeSelectedOpend = show;
        imgThemeSelected.SetActive(imgThemeSelectedOpend);
        imgHullSelectedOpend = show;
        imgHullSelected.SetActive(imgHullSelectedOpend);
        imgBandSelectedOpened = show;
        imgBandSelected.SetActive(imgBandSelectedOpened);
        imgRubberSelectedOpend = show;
        imgRubberSelected.SetActive(imgRubberSelectedOpend);
        imgThemeColorSelectedOpend = show;
        imgThemeColorSelected.SetActive(imgThemeColorSelectedOpend);
        imgSpoilerOneColorSelectedOpened = show;
        imgSpoilerOneColorSelected.SetActive(imgSpoilerSelectedOpend);
        imgSpoilerTwoColorSelectedOpened = show;
        imgSpoilerTwoColorSelected.SetActive(imgSpoilerTwoColorSelectedOpened);
        imgSpoilerThreeColorSelectedOpened = show;
        imgSpoilerThreeColorSelected.SetActive(imgSpoilerSelectedOpend);
        imgSpeakersOpened = show;
        imgSpeakerSelected.SetActive(imgSpeakersOpened);
        imgEngineSelectedOpend = show;
        imgEngineSelected.SetActive(imgEngineSelectedOpend);
    }

    /// <summary>
    /// Clears every flag as well as every panel, so later calls start from all closed.
    /// </summary>
    void hideAllSelects()
    {
        toogleSelects(false);
    }

    /// <summary>
    /// Closes the success popup, then runs the cancel path, which returns to the top menu and
    /// closes the quote popup.
    /// </summary>
    public void btnEmailOK_click()
    {
        popEmailOK.SetActive(false);
        popEmailOKOpended = false;
        btnCancel_click();
    }
    /// <summary>
    /// Only closes the error popup; clearing the flag lets the theme and spoiler back branches run
    /// again.
    /// </summary>
    public void btnBack_click()
    {
        popError.SetActive(false);
        popErrorOpended = false;
    }

    /// <summary>
    /// Hides or shows the whole UI container and swaps the eye icon; nothing changes, apart from a
    /// log line, when either object cannot be found.
    /// </summary>
    public void btnEye_click()
    {
        GameObject btnEye = GameObject.Find("btnEye");
        if (btnEye!=null && uiContainer!=null)
        {
            if (uiVisible)
            {
                // btnUiHide comes from a Resources folder and is shown while the UI is hidden;
                // setting overrideSprite to null below restores the Image's own sprite.
                btnEye.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("btnUiHide");
                uiVisible = false;
            }
            else
            {
                uiVisible = true;
                btnEye.GetComponent<Image>().overrideSprite = null;
            }
            uiContainer.SetActive(uiVisible);
        }
        else
        {
            Debug.Log("Unable to find Ui Container or Btn Eye");
        }
    }

    /// <summary>
    /// Loads the scene at build index 1.
    /// </summary>
    public void btnDrive_click()
    {
        SceneManager.LoadScene(1);
    }

    /// <summary>
    /// Shows at most one of the five engine models: numbers above 5 throw, 0 shows none, and 1 to 5
    /// show the matching model.
    /// </summary>
    public static void toggleEngine(int EngineNumber)
    {
        currentEngineSection = EngineNumber;
        if (EngineNumber > 5)
        {
            throw new System.Exception("Spoiler Number should be between 0-5");
        }

        // A single missing reference triggers a lookup of all five by tag; the lookup only finds
        // active objects, so it runs here before any of them is hidden.
        if (engineOne == null || engineTwo == null || engineThree == null || engineFour == null || engineFive==null)
        {
            intailizeEngines();
        }
        
        // All five are hidden before the switch, so choosing a new engine never leaves the
        // previous one visible.
        engineOne.SetActive(false);
        engineTwo.SetActive(false);
        engineThree.SetActive(false);
        engineFour.SetActive(false);
        engineFive.SetActive(false);

        // 0 only hides the engines above, so no engine is shown afterwards.
        switch (EngineNumber)
        {
            case 0:
                break;
            case 1:
                engineOne.SetActive(true);
                break;
            case 2:
                engineTwo.SetActive(true);
                break;
            case 3:
                engineThree.SetActive(true);
                break;
            case 4:
                engineFour.SetActive(true);
                break;
            case 5:
                engineFive.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Shows at most one of the three spoiler models and records the number in
    /// currentSpolierSection, so 1 to 3 also put the back handler into its spoiler branch and 0
    /// leaves it at the top level.
    /// </summary>
    public static void toggleSpoilers(int SpolierNumber)
    {
        currentSpolierSection = SpolierNumber;
        if (SpolierNumber > 3 )
        {
            throw new System.Exception("Spolier Number should be between 0-3");
        }

        if(spoilerOne==null || spoilerTwo==null || spoilerThree==null)
        {
            intailizeSpoliers();
        }

        // Metal goes back to the mirror material on every spoiler change, so
        // spolierColour_selected must run after this to recolour it.
        resetMetalsToDefualtMat();
        spoilerOne.SetActive(false);
        spoilerTwo.SetActive(false);
        spoilerThree.SetActive(false);

        switch (SpolierNumber)
        {
            case 0:
                break;
            case 1:
                spoilerOne.SetActive(true);
                break;
            case 2:
                spoilerTwo.SetActive(true);
                break;
            case 3:
                spoilerThree.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Loads build index 1, the same scene btnDrive_click loads.
    /// </summary>
    public void btnLogo_click()
    {
        Application.LoadLevel(1);
    }
    /// <summary>
    /// The flag has to be set alongside the panel so that back returns to the spoiler list.
    /// </summary>
    public void txtSpeakers_click()
    {
        speakersSectionOpened = true;
        showHideSection("speakers");
    }

    /// <summary>
    /// Highlights the option, shows the model (which also resets metal), opens its colour list, then
    /// records the choice in the settings that get submitted.
    /// </summary>
    public void txtSpoilerOne_click() {
        highlightSpolierMenuSelction(1);
        toggleSpoilers(1);
        showHideSection("spolier one colors");
        BoatDefaultSettings.settings.BoatSpoiler = SpolierType.One.ToString();
    }

    /// <summary>
    /// The engine handlers only swap the visible model through toggleEngine and write nothing to
    /// the shared settings.
    /// </summary>
    public void txtEngineOne_click()
    {
        toggleEngine(1);
    }
    public void txtEngineTwo_click()
    {
        toggleEngine(2);
    }
    public void txtEngineThree_click()
    {
        toggleEngine(3);
    }
    public void txtEngineFour_click()
    {
        toggleEngine(4);
    }
    public void txtEngineFive_click()
    {
        toggleEngine(5);
    }

    public void txtSpoilerTwo_click() {
        highlightSpolierMenuSelction(2);
        toggleSpoilers(2);
        showHideSection("spolier two colors");
        BoatDefaultSettings.settings.BoatSpoiler = SpolierType.Two.ToString();
    }

    public void txtSpoilerThree_click() {
        highlightSpolierMenuSelction(3);
        toggleSpoilers(3);
        showHideSection("spolier three colors");
        BoatDefaultSettings.settings.BoatSpoiler = SpolierType.Three.ToString();
    }

    /// <summary>
    /// Unlike the other spoiler handlers, this opens no colour list; toggleSpoilers(0) hides every
    /// spoiler, resets the metal and sets section 0.
    /// </summary>
    public void txtSpoilerNone_click() {
        highlightSpolierMenuSelction(0);
        toggleSpoilers(0);
        BoatDefaultSettings.settings.BoatSpoiler = SpolierType.None.ToString();
    }

    /// <summary>
    /// All four labels turn white, then the chosen one turns yellow; they are found by name on each
    /// call, so the spoiler menu must be active when this runs.
    /// </summary>
    private void highlightSpolierMenuSelction(int SpolierNumber) {
        if (SpolierNumber > 3 )
        {
            throw new System.Exception("Spolier Number should be between 0-3");
        }

        GameObject spolierOne = GameObject.Find("txtSpolierOne");
        GameObject spolierTwo = GameObject.Find("txtSpolierTwo");
        GameObject spolierThree = GameObject.Find("txtSpolierThree");
        GameObject spolierNone = GameObject.Find("txtNone");

        spolierNone.GetComponent<Text>().color = Color.white;
        spolierOne.GetComponent<Text>().color = Color.white;
        spolierTwo.GetComponent<Text>().color = Color.white;
        spolierThree.GetComponent<Text>().color = Color.white;

        switch (SpolierNumber)
        {
            case 0:
                spolierNone.GetComponent<Text>().color = Color.yellow;
                break;
            case 1:
                spolierOne.GetComponent<Text>().color = Color.yellow;
                break;
            case 2:
                spolierTwo.GetComponent<Text>().color = Color.yellow;
                break;
            case 3:
                spolierThree.GetComponent<Text>().color = Color.yellow;
                break;
        }
    }
    /// <summary>
    /// Checks the e-mail, stores it in the shared settings, serialises the settings with
    /// JsonUtility, then POSTs them. Only fields JsonUtility can serialise reach the server.
    /// </summary>
    public void btnSubmitClick()
    {
        string email = getSubmitEmail();
        if (email!=null)
        {
            // Serialisation, network and response errors all end in the same message, with the
            // details written to the log.
            try
            {
                BoatDefaultSettings.settings.ClientEmail = email;
               string json = JsonUtility.ToJson(BoatDefaultSettings.settings);
                print(serverURL+"/getQuote");
                print(json);
                string response = sendJSON(serverURL+"/getQuote", json);
                print(response);
                // Only a body of exactly "1" counts as success; for example "1\n" or "ok" opens
                // the error popup.
                if (response == "1")
                {
                    openPopEmailOK();
                }
                else
                {
                    openPopError("Please ensure you are connected to the internet");

                }
            }
            catch (System.Exception e)
            {
                Debug.LogError(e.ToString());
                openPopError("Please ensure you are connected to the internet");
            }
        }
    }

    /// <summary>
    /// From build index 0, scene 1 loads. From index 1 nothing happens, because 1 &lt; 1
    /// is false.
    /// </summary>
    public void btnNextBoat()
    {
        int currentIndex = SceneManager.GetActiveScene().buildIndex;
        if (currentIndex < numbersOfScences)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }
    /// <summary>
    /// Loads the previous build index, but only from index 1 or higher.
    /// </summary>
    public void btnPreviousBoat()
    {
        int currentIndex = SceneManager.GetActiveScene().buildIndex;
        if (currentIndex > 0)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
        }
    }

    /// <summary>
    /// Puts the material on every BoatFloat-tagged renderer and only warns when none is found.
    /// </summary>
    public static void imgColor_click(Material mat)
    {
        GameObject[] floats = GameObject.FindGameObjectsWithTag("BoatFloat");
        foreach (var item in floats)
        {
            item.GetComponent<MeshRenderer>().material = mat;
        }
        if (floats.Length == 0)
        {
            Debug.LogWarning("Boat has no floats , please add a BoatFloat Tag to each float in the boat model");
        }
    }

   /// <summary>
   /// Nothing changes while no theme sub-section is open; otherwise every object tagged with
   /// currentThemeSection takes themeMat.
   /// </summary>
   public static void themeColour_selected(Material pillowMat, Material themeMat) {
        if (currentThemeSection !=null)
        {
            // FindGameObjectsWithTag throws a UnityException for a tag name that is not defined in
            // the project.
            GameObject[] goList = GameObject.FindGameObjectsWithTag(currentThemeSection);
            foreach (var item in goList)
            {
                    item.GetComponent<MeshRenderer>().material = themeMat;
                }
        }
    }

    /// <summary>
    /// Recolours every Hull-tagged renderer and gives BumpedCarpet objects an antislip material
    /// chosen by the hull material's name; a null material changes nothing and only logs a warning.
    /// </summary>
    public static void hullColour_selected(Material selectedMaterial)
    {

        if (selectedMaterial!=null)
        {
            GameObject[] hull = GameObject.FindGameObjectsWithTag("Hull");
            GameObject[] bumped = GameObject.FindGameObjectsWithTag("BumpedCarpet");
            Material bumpedMaterial = null;

            // Matching is on the exact material name; for example "Grey - Hull" loads "Antislip
            // light grey", and a name not listed keeps bumpedMaterial at null when the carpet loop
            // runs.
            switch (selectedMaterial.name)
            {
                case "Black - Hull2":
                    bumpedMaterial = (Material)Resources.Load("Antislip black", typeof(Material));
                    break;
                case "Black - Hull":
                    bumpedMaterial = (Material)Resources.Load("Antislip dark grey", typeof(Material));
                    break;
                case "Grey - Hull":
                    bumpedMaterial = (Material)Resources.Load("Antislip light grey", typeof(Material));
                    break;
                case "White - Hull":
                    bumpedMaterial = (Material)Resources.Load("Antislip white", typeof(Material));
                    break;
                case "Cream - Hull":
                    bumpedMaterial =  (Material)Resources.Load("Antislip cream", typeof(Material));
                    break;
                default:                    
                    break;
            }

            foreach (var item in hull)
            {
                item.GetComponent<MeshRenderer>().material = selectedMaterial;
            }
            foreach (var item in bumped)
            {
                item.GetComponent<MeshRenderer>().material = bumpedMaterial;
            }

            if(hull.Length == 0)
            {
                Debug.LogWarning("Boat has no Hull tags , please add suitable Hull Tags to each relevant object in the boat model");
            }
        }
        else
        {
            Debug.LogWarning("Can not find selected color gameobject, ensure all colorsImg have been assigned in floatColors Script array!!!");

        }
    }
    /// <summary>
    /// Spoiler numbers 1 to 3 choose the tag to recolour; any other number throws before a single
    /// renderer changes.
    /// </summary>
    public static void spolierColour_selected(Material selectedMaterial, int spolierColor)
    {
        if (selectedMaterial!=null)
        {
            GameObject[] spoiler = null;
            switch (spolierColor) {
                case 1:
                    spoiler = GameObject.FindGameObjectsWithTag("SpoilerOne");
                    break;
                case 2:
                    spoiler = GameObject.FindGameObjectsWithTag("SpoilerTwo");
                    break;
                case 3:
                    spoiler = GameObject.FindGameObjectsWithTag("SpoilerThree");
                    break;
                default:
                    throw new System.Exception("Invalid Spolier Number");
            }
            foreach (var item in spoiler)
            {
                item.GetComponent<MeshRenderer>().material = selectedMaterial;
            }
            GameObject[] metals = GameObject.FindGameObjectsWithTag("Metal");
            // Metal parts take the spoiler's material for spoilers 1 and 2; for spoiler 3 they
            // keep their current material, which is the mirror material after toggleSpoilers.
            if (spolierColor!=3) { 
                foreach (var goMetal in metals)
                {
                    goMetal.GetComponent<MeshRenderer>().material = selectedMaterial;
                }
            }
        }
        else
        {
            Debug.LogWarning("Can not find selected color gameobject, ensure all colorsImg have been assigned in floatColors Script array!!!");
        }
    }
    /// <summary>
    /// Same pattern as the hull method, limited to Band-tagged renderers.
    /// </summary>
    public static void bandColour_selected(Material selectedMaterial)
    {

        if (selectedMaterial!=null)
        {
            GameObject[] band = GameObject.FindGameObjectsWithTag("Band");

            foreach (var item in band)
            {
                item.GetComponent<MeshRenderer>().material = selectedMaterial;
            }

            if(band.Length == 0)
            {
                Debug.LogWarning("Boat has no Band tags , please add suitable Hull Tags to each relevant object in the boat model");
            }
        }
        else
        {
            Debug.LogWarning("Can not find selected color gameobject, ensure all colorsImg have been assigned in floatColors Script array!!!");

        }
    }
    /// <summary>
    /// Same pattern for Rubber-tagged renderers, warning when none exist.
    /// </summary>
    public static void rubberColour_selected(Material selectedMaterial)
    {

        if (selectedMaterial != null)
        {
            GameObject[] rubber = GameObject.FindGameObjectsWithTag("Rubber");

            foreach (var item in rubber)
            {
                item.GetComponent<MeshRenderer>().material = selectedMaterial;
            }

            if (rubber.Length == 0)
            {
                Debug.LogWarning("Boat has no Rubber tags , please add suitable Hull Tags to each relevant object in the boat model");
            }
        }
        else
        {
            Debug.LogWarning("Can not find selected color gameobject, ensure all colorsImg have been assigned in floatColors Script array!!!");

        }
    }

    /// <summary>
    /// Recolours every renderer tagged Coin, and a null material only logs a warning.
    /// </summary>
    public static void speakerColour_selected(Material selectedMaterial) {
        if (selectedMaterial != null) {
            GameObject[] speakers = GameObject.FindGameObjectsWithTag("Coin");

            foreach (var item in speakers) {
                item.GetComponent<MeshRenderer>().material = selectedMaterial;
            }

            if (speakers.Length == 0) {
                Debug.LogWarning("Boat has no Rubber tags , please add suitable Hull Tags to each relevant object in the boat model");
            }
        }
        else {
            Debug.LogWarning("Can not find selected color gameobject, ensure all colorsImg have been assigned in floatColors Script array!!!");

        }
    }

    #region camera
    /// <summary>
    /// Flips between the two cameras using CameraMain.activeSelf; for example, with the main camera
    /// active it turns off and the seat camera turns on.
    /// </summary>
    public void toggleCamera()
    {
        print("camera");
        var viewIsMain = CameraMain.activeSelf;
        CameraMain.SetActive(!viewIsMain);
        CameraSeat.SetActive(viewIsMain);
    }
    #endregion

}
