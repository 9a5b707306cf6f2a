using UnityEngine;

/// <summary>
/// The configuration chosen in the configurator, shared by all scripts and posted with a quote
/// request as JSON.
/// </summary>
[System.Serializable]
public class BoatDefaultSettings {
    public static BoatDefaultSettings settings = new BoatDefaultSettings();

    public string BoatColor;
    public string HullColor;
    public string BoatSpoiler;
    public string ClientEmail;

    /// <summary>
    /// Back to the boat that the configurator shows at its start.
    /// </summary>
    public void SettingsToDefualt() {
        BoatColor = "White";
        HullColor = "White";
        BoatSpoiler = SpolierType.One.ToString();
        ClientEmail = string.Empty;
    }
}
