/*
 * Handles the boat colour pickers. Start tints the swatch images from the colors and hullColors
 * arrays and resets the selection to white. Each public add method is given the clicked swatch and
 * matches its GameObject name to a Material loaded through Resources. Most of them also write a
 * key string into BoatDefaultSettings.settings, and each passes the material on through an Events
 * call. The static selectedColor and currentThemeSection are shared by every instance. The body,
 * band, rubber, speaker and theme handlers also move CircleBorder onto the swatch and take
 * selectedColor from its Image, while the hull and spoiler handlers leave both alone.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloatColors : MonoBehaviour {

	/// <summary>
	/// Static, so every FloatColors instance and any other reader sees the last colour picked; the
	/// hull and spoiler handlers never change it.
	/// </summary>
	public static Color selectedColor;
	public static string currentThemeSection = null;
	public GameObject CircleBorder;

	/// <summary>
	/// Swatch images tinted in Start; entry i gets colors[i], and null entries are skipped.
	/// </summary>
	public GameObject[] colorImgs;
	public GameObject[] colorThemeImgs;
	/// <summary>
	/// Indexed by hullColors in Start, so it needs at least as many entries as hullColors.
	/// </summary>
	public GameObject[] colorHullImgs;

	/// <summary>
	/// Must have exactly as many entries as colorImgs, or Start throws.
	/// </summary>
	public Color[] colors;
	public Color[] hullColors;

	/// <summary>
	/// Written by setBorderActive: false in Start, true whenever a handler moves CircleBorder.
	/// </summary>
	bool borderActive;

	void Start ()
	{
		//selecte white as a default color
		selectedColor = Color.white;
		// Stores the Color's ToString form here, unlike the handlers, which store a word key such
		// as "White".
		BoatDefaultSettings.settings.BoatColor = selectedColor.ToString();

		setBorderActive (false);

		// Only colorImgs and colors are compared; a mismatch throws before any swatch is tinted.
		if(colorImgs.Length != colors.Length) {
			throw new System.Exception("ThemeImages, ColorsImgs and Colors arrays should be of the same size from the unity editor");
		} 

        for(int i = 0; i < colors.Length; i++) {
            Color c = colors[i];
			GameObject obj = colorImgs[i];
			if(obj != null){
				// Each non-null swatch needs an Image component, otherwise GetComponent returns
				// null and setting color throws.
				obj.GetComponent<Image>().color = c;
			}
        }
			
        for(int i = 0; i < hullColors.Length; i++) {
            Color c = hullColors[i];
			GameObject obj = colorHullImgs[i];
			if(obj != null){
				obj.GetComponent<Image>().color = c;
			}
        }
	}

	public void addBorderToColor (GameObject colorGB) {
		CircleBorder.transform.position = colorGB.transform.position;
		setBorderActive(true);
        Debug.Log(colorGB);

		string key;
		Material color;
        // Names are compared exactly; any name not listed, such as "ColorBlack", falls through to
        // the carbon fibre material with key "Black".
        if (colorGB.name == "ColorWhite") {
			
			// Resources.Load returns null when no asset exists at that path, and that null is
			// still passed to Events.
			color = Resources.Load ("FloatWhite",typeof(Material))as Material;
			key = "White";

        } else if (colorGB.name == "ColorRed") {
			
			color = Resources.Load ("FloatRed",typeof(Material))as Material;
			key = "Red";

		} else if (colorGB.name == "ColorCream") {
			
			color = Resources.Load ("FloatCream",typeof(Material))as Material;
			key = "Cream";

		} else if (colorGB.name == "ColorLightGray") {

			color = Resources.Load ("FloatLigthGray", typeof (Material)) as Material;
			key = "LightGray";

		} else {
			
			color = Resources.Load ("FloatCarbonFibre", typeof (Material)) as Material;
			key = "Black";
		}

		// selectedColor comes from the swatch's Image tint, not from the loaded material, so it
		// matches the on-screen swatch.
		selectedColor = colorGB.GetComponent<Image> ().color;
		// Overwrites the RGBA string written by Start with the word key.
		BoatDefaultSettings.settings.BoatColor = key;
		Events.imgColor_click (color);
	}
	/// <summary>
	/// Same name-to-material mapping and BoatColor key as addBorderToColor, but the material goes
	/// to Events.bandColour_selected, so a band pick also replaces the stored boat colour key.
	/// </summary>
	public void addBandColor (GameObject colorGB) {
		CircleBorder.transform.position = colorGB.transform.position;
		setBorderActive(true);
        Debug.Log(colorGB);

		string key;
		Material color;
        if (colorGB.name == "ColorWhite") {
			
			color = Resources.Load ("FloatWhite",typeof(Material))as Material;
			key = "White";

        } else if (colorGB.name == "ColorRed") {
			
			color = Resources.Load ("FloatRed",typeof(Material))as Material;
			key = "Red";

		} else if (colorGB.name == "ColorCream") {
			
			color = Resources.Load ("FloatCream",typeof(Material))as Material;
			key = "Cream";

		} else if (colorGB.name == "ColorLightGray") {

			color = Resources.Load ("FloatLigthGray", typeof (Material)) as Material;
			key = "LightGray";

		} else {
			
			color = Resources.Load ("FloatCarbonFibre", typeof (Material)) as Material;
			key = "Black";
		}

		selectedColor = colorGB.GetComponent<Image> ().color;
		BoatDefaultSettings.settings.BoatColor = key;
		Events.bandColour_selected (color);
	}

	/// <summary>
	/// Matches addBorderToColor except that unmatched names load the Rubber material instead of
	/// carbon fibre, still keyed "Black".
	/// </summary>
	public void addRubberColor(GameObject colorGB) {
		CircleBorder.transform.position = colorGB.transform.position;
		setBorderActive(true);
        Debug.Log(colorGB);

		string key;
		Material color;
        if (colorGB.name == "ColorWhite") {
			
			color = Resources.Load ("FloatWhite",typeof(Material))as Material;
			key = "White";

        } else if (colorGB.name == "ColorRed") {
			
			color = Resources.Load ("FloatRed",typeof(Material))as Material;
			key = "Red";

		} else if (colorGB.name == "ColorCream") {
			
			color = Resources.Load ("FloatCream",typeof(Material))as Material;
			key = "Cream";

		} else if (colorGB.name == "ColorLightGray") {

			color = Resources.Load ("FloatLigthGray", typeof (Material)) as Material;
			key = "LightGray";

		} else {
			
			color = Resources.Load ("Rubber", typeof (Material)) as Material;
			key = "Black";
		}

		selectedColor = colorGB.GetComponent<Image> ().color;
		BoatDefaultSettings.settings.BoatColor = key;
		Events.rubberColour_selected (color);
	}
	/// <summary>
	/// Only two outcomes: ColorLightGray gives the white plastic with key "White", and every other
	/// name gives the black plastic with key "Black".
	/// </summary>
	public void addSppeakerColor(GameObject colorGB) {
		CircleBorder.transform.position = colorGB.transform.position;
		setBorderActive(true);
        Debug.Log(colorGB);

		string key;
		Material color;
        if (colorGB.name == "ColorLightGray") {			
			color = Resources.Load ("Plastic white", typeof (Material)) as Material;
			key = "White";

		} else {

			color = Resources.Load ("plastic Black", typeof (Material)) as Material;
			key = "Black";
		}

		selectedColor = colorGB.GetComponent<Image> ().color;
		BoatDefaultSettings.settings.BoatColor = key;
		Events.speakerColour_selected (color);
	}

	/// <summary>
	/// Hull swatches are keyed to HullColor rather than BoatColor, and this handler neither moves
	/// CircleBorder nor calls setBorderActive.
	/// </summary>
	public void addHullColor(GameObject colorGB) {
		Debug.Log(colorGB);

		//Key is the the name we save in the default settings 
		string key;
        Material hullColor;
		if (colorGB.name == "ColorHullWhite") {

			hullColor = Resources.Load("White - Hull", typeof(Material)) as Material;
			key = "White";

		} else if (colorGB.name == "ColorHullGray") {

			hullColor = Resources.Load("Grey - Hull", typeof(Material)) as Material;
			key = "Grey";

		} else if (colorGB.name == "ColorHullRed") {

			hullColor = Resources.Load("Red - Hull", typeof(Material)) as Material;
			key = "Red";

		} else if (colorGB.name == "ColorHullCream") {
			
			hullColor = Resources.Load("Cream - Hull", typeof(Material)) as Material;
			key = "Cream";

		} else if (colorGB.name == "ColorLightGray") {
			
			// ColorLightGray loads the same cream material and key as ColorHullCream.
			hullColor = Resources.Load("Cream - Hull", typeof(Material)) as Material;
			key = "Cream";

		} else if (colorGB.name == "ColorHullLightGray") {

			// ColorHullLightGray maps to the black hull, and ColorHullBlackB below to a second
			// black material; both store "Black", so HullColor alone does not tell them apart.
			hullColor = Resources.Load("Black - Hull", typeof(Material)) as Material;
			key = "Black";

		} else if (colorGB.name == "ColorHullBlackB") {

			hullColor = Resources.Load("Black - Hull2", typeof(Material)) as Material;
			key = "Black";

		} else {

			// Any unmatched name falls back to the white hull and key "White".
			hullColor = Resources.Load("White - Hull", typeof(Material)) as Material;
			key = "White";

		}
			
		BoatDefaultSettings.settings.HullColor = key;

		//Should not change selectedColor because it is being used to set colors that aren't the hull
        Events.hullColour_selected(hullColor);
	}

	/* When the theme colour is clicked
	 */
	public void addThemeColour(GameObject themeObject) {
		CircleBorder.transform.position = themeObject.transform.position;
		setBorderActive(true);

        Debug.Log(themeObject);
        // Orange materials are loaded first as defaults, so a theme name not listed below keeps
        // the orange pair; matched names load a second pair over them.
        Material themeMat = Resources.Load("PillowOrange", typeof (Material)) as Material;
        Material brandingMat = Resources.Load("BrandingLogoOrange", typeof (Material)) as Material;
		//Change theme color depending on which theme color was tapped

		if (themeObject.name == "ThemeBrown") {
			themeMat = Resources.Load ("PillowBrown", typeof(Material)) as Material;
            brandingMat = Resources.Load("BrandingLogoBrown", typeof(Material)) as Material;

        } else if (themeObject.name == "ThemeBlack") {
			themeMat = Resources.Load ("PillowBlack", typeof(Material)) as Material;
            brandingMat = Resources.Load("BrandingBlack", typeof(Material)) as Material;

        } else if (themeObject.name == "ThemePink") {
			themeMat = Resources.Load ("PillowPink", typeof(Material)) as Material;
            brandingMat = Resources.Load("BrandingLogoPink", typeof(Material)) as Material;

        } else if (themeObject.name == "ThemeGreen") {
			themeMat = Resources.Load ("PillowGreen", typeof(Material)) as Material;
            brandingMat = Resources.Load("BrandingLogoGreen", typeof(Material)) as Material;

        } else if (themeObject.name == "ThemeBlue") {
			themeMat = Resources.Load ("PillowBlue", typeof(Material)) as Material;
            brandingMat = Resources.Load("BrandingLogoBlue", typeof(Material)) as Material;

        } else if (themeObject.name == "ThemeYellow") {
			themeMat = Resources.Load ("PillowYellow", typeof(Material)) as Material;
            brandingMat = Resources.Load("BrandingLogoYellow", typeof(Material)) as Material;
		
		} else if (themeObject.name == "ThemeRed") {
			themeMat = Resources.Load ("PillowRed", typeof(Material)) as Material;
            brandingMat = Resources.Load("BrandingLogoRed", typeof(Material)) as Material;
			
		} else if (themeObject.name == "ThemeViolet") {
			themeMat = Resources.Load ("PillowViolet", typeof(Material)) as Material;
            brandingMat = Resources.Load("BrandingLogoViolet", typeof(Material)) as Material;

		} else if (themeObject.name == "ThemeLightGray") {
			themeMat = Resources.Load ("PillowLightGray", typeof (Material)) as Material;
            brandingMat = Resources.Load("BrandingLightGray", typeof (Material)) as Material;

		} else if (themeObject.name == "ThemeDarkGray") {
			themeMat = Resources.Load("PillowDarkGray", typeof (Material)) as Material;
            brandingMat = Resources.Load("BrandingDarkGray", typeof (Material)) as Material;

		} else if (themeObject.name == "ThemeRedCream") {

			themeMat = Resources.Load ("PillowRedCream", typeof(Material)) as Material;
            brandingMat = Resources.Load("BrandingRedCream", typeof(Material)) as Material;
		}

		// No key is written to BoatDefaultSettings for themes; only selectedColor and the event
		// carry the choice.
		selectedColor = themeObject.GetComponent<Image> ().color;
		Events.themeColour_selected (themeMat, brandingMat);
	}

	/// <summary>
	/// Unmatched names leave both values null, so a null BoatSpoiler and a null material are sent
	/// with index 1.
	/// </summary>
	public void addSpolierOneColor(GameObject colorGB) {
		string key = null;
        Material spolierMaterial = null;

		Debug.Log(colorGB);

		if (colorGB.name == "ColorStainlessSteel") {

			spolierMaterial= Resources.Load("MirrorMaterial", typeof (Material)) as Material;
			key = "Stainless Steel";

		} else if (colorGB.name == "ColorBlack"){
			
			spolierMaterial=Resources.Load ("Metal - Black", typeof (Material)) as Material;
			key = "Black";
		}
		// The spoiler's colour key goes to BoatSpoiler, as for spoiler three, so the hull key
		// stored by addHullColor stays.
		BoatDefaultSettings.settings.BoatSpoiler = key;
        // The second argument tells the receiver which spoiler the material belongs to: 1, 2 or 3
        // across these three handlers.
        Events.spolierColour_selected(spolierMaterial, 1);
	}

	/// <summary>
	/// Like addSpolierOneColor but with index 2; all spoilers write the same BoatSpoiler field, so
	/// the last pick decides the stored key, and an unmatched name stores null.
	/// </summary>
	public void addSpolierTwoColor(GameObject colorGB) {
		string key = null;
        Material spolierMaterial=null;

		Debug.Log(colorGB);

		if (colorGB.name == "ColorStainlessSteel"){
			
			spolierMaterial= Resources.Load ("MirrorMaterial",typeof(Material))as Material;
			key = "Stainless Steel";

		} else if (colorGB.name == "ColorBlack"){

			spolierMaterial = Resources.Load("Metal - Black", typeof(Material)) as Material;
			key = "Black";
		}
		BoatDefaultSettings.settings.BoatSpoiler = key;
        Events.spolierColour_selected(spolierMaterial, 2);
	}

	public void addSpolierThreeColor(GameObject colorGB) {
		Debug.Log(colorGB);

		//Key is the the name we save in the default settings 
		Material spolierMaterial = null;
		string key = null;
        // Uses the hull swatch names and materials plus a carbon fibre option; unmatched names
        // leave material and key null.
        if (colorGB.name == "ColorHullWhite") {

			spolierMaterial = Resources.Load("White - Hull", typeof(Material)) as Material;
			key = "White";

		} else if (colorGB.name == "ColorHullGray") {

			spolierMaterial = Resources.Load("Grey - Hull", typeof(Material)) as Material;
			key = "Grey";

		} else if (colorGB.name == "ColorHullRed") {

			spolierMaterial = Resources.Load("Red - Hull", typeof(Material)) as Material;
			key = "Red";

		} else if (colorGB.name == "ColorHullCream") {

			spolierMaterial = Resources.Load("Cream - Hull", typeof(Material)) as Material;
			key = "Cream";

		} else if (colorGB.name == "ColorLightGray") {
			
			spolierMaterial = Resources.Load("Cream - Hull", typeof(Material)) as Material;
			key = "Cream";

		} else if (colorGB.name == "ColorHullBlack") {

			spolierMaterial = Resources.Load("Black - Hull", typeof(Material)) as Material;
			key = "Black";

		} else if (colorGB.name == "ColorCarbonBlack") {
			
			// ColorCarbonBlack and ColorHullRealBlack both store "CarbonBlack" though they load
			// different materials.
			spolierMaterial = Resources.Load("FloatCarbonFibre", typeof(Material)) as Material;
			key = "CarbonBlack";

		} else if (colorGB.name == "ColorHullRealBlack") {

			spolierMaterial = Resources.Load("Black - Hull2", typeof(Material)) as Material;
			key = "CarbonBlack";

        }

		BoatDefaultSettings.settings.BoatSpoiler = key;
        Events.spolierColour_selected(spolierMaterial, 3);
	}

    public void selectThemeSection(string section) {
        // Static, so the section is shared by all instances; it stays null until this is first
        // called.
        currentThemeSection = section;
    }

	void setBorderActive(bool active){
		borderActive = active;
	}

	void Update () {
	}

}
