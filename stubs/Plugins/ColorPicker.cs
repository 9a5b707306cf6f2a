// Replacement for the colour picker package's ColorPicker, written from its caller in src/.
using UnityEngine;
using UnityEngine.Events;

public class ColorPicker : MonoBehaviour
{
    public UnityEvent<Color> onValueChanged = new UnityEvent<Color>();

    /// <summary>Stands for the user's pick in the picker: raises onValueChanged with it.</summary>
    public void PickColor(Color color)
    {
        onValueChanged.Invoke(color);
    }
}
