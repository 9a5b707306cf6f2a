/*
 * Links a UI Image to a separate ColorPicker object: at start the picker object is hidden, and
 * every colour it reports is copied onto this object's Image.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ColorPickerController : MonoBehaviour, IPointerClickHandler, IDragHandler, IPointerEnterHandler, IPointerExitHandler
{
    public GameObject pickerGB;

    private ColorPicker picker;
    private Image uiImage;
    private bool showPicker = false;

    void Start()
    {
        uiImage = GetComponent<Image>();
        if (pickerGB != null)
        {
            picker = pickerGB.GetComponent<ColorPicker>();
            pickerGB.SetActive(false);
        }
        // Runs on each onValueChanged, so the Image tint follows every change the picker reports
        // with no extra step.
        picker.onValueChanged.AddListener(delegate (Color color) { uiImage.color = color; });
    }

    public void OnPointerClick(PointerEventData eventData)
    {
    }

    public void OnDrag(PointerEventData eventData)
    {

    }

    public void OnPointerEnter(PointerEventData eventData)
    {

    }

    public void OnPointerExit(PointerEventData eventData)
    {

    }

    void Update()
    {

    }
}
