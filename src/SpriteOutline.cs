/*
 * Toggles a sprite shader outline through a per-renderer property block, refreshed every frame, in
 * edit mode too, and cleared on disable.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SpriteOutline : MonoBehaviour 
{
    private SpriteRenderer spriteRenderer;

    public UnityEngine.Color color = Color.white;

    void OnEnable()     { spriteRenderer = GetComponent<SpriteRenderer>(); UpdateOutline(true); }
    void OnDisable()    { UpdateOutline(false); }
    void Update()       { UpdateOutline(true); }

    void UpdateOutline(bool outline)
    {
        MaterialPropertyBlock mpb = new MaterialPropertyBlock();
        // Reading the existing block first keeps other per-renderer properties when writing back.
        spriteRenderer.GetPropertyBlock(mpb);
        mpb.SetFloat("_Outline", outline ? 1f : 0f);
        mpb.SetColor("_OutlineColor", color);
        spriteRenderer.SetPropertyBlock(mpb);
    }
}
