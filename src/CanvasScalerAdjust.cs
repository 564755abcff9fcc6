/*
 * Fits a world-space canvas to its camera when the component wakes, in edit mode as well as play
 * mode. It sets the orthographic size so the view covers at least MinWidth by MinHeight canvas
 * units, then sizes the RectTransform to fill that view.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CanvasScalerAdjust : MonoBehaviour
{
    public float Scale = 0.01f;
    public float MinWidth = 768;
    public float MinHeight = 1280;

    void ResetCamera()
    {
        var camera = GetComponent<Canvas>().worldCamera;
        transform.localScale = Vector3.one * Scale;

        Vector2 size = camera.ViewportToWorldPoint(new Vector2(1, 1)) - camera.ViewportToWorldPoint(new Vector2(0, 0));
        // This gives the view size in canvas units per unit of orthographic size, so the Max below
        // picks whichever axis needs the larger size.
        size /= camera.orthographicSize * Scale;
        camera.orthographicSize = Mathf.Max(MinWidth / size.x, MinHeight / size.y);

        size = camera.ViewportToWorldPoint(new Vector2(1, 1)) - camera.ViewportToWorldPoint(new Vector2(0, 0));
        size /= Scale;
        size.x = (int)(size.x + 0.5f);
        size.y = (int)(size.y + 0.5f);

        GetComponent<RectTransform>().sizeDelta = size;
    }

    void Awake()
    {
        ResetCamera();
    }
}
