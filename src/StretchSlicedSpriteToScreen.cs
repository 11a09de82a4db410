/*
 * Sets the attached tk2d sliced sprite's dimensions to the camera's screen extents plus
 * SafeMargin, rounded up, on the axes chosen by StretchMode; other axes keep their size. Awake
 * does this when a camera is set in the inspector and logs an error otherwise.
 * SetCameraAndUpdateSprite does it for a camera supplied later.
 */
using UnityEngine;

[RequireComponent(typeof(tk2dSlicedSprite))]
public class StretchSlicedSpriteToScreen : MonoBehaviour {
    private const int SafeMargin = 2;

    [SerializeField]
    private tk2dCamera CameraToUse;
    [SerializeField]
    private Stretch StretchMode;

    private tk2dSlicedSprite SpriteToStretch;

    void Awake() {
        SpriteToStretch = GetComponent<tk2dSlicedSprite>();

        if(SpriteToStretch == null) {
            Debug.LogError("SpriteStretchToScreen: No sprite attached!");
            return;
        }

        if(CameraToUse == null) {
            Debug.LogError("SpriteStretchToScreen: No camera set!");
            return;
        }
        UpdateSize();
    }

    public void SetCameraAndUpdateSprite(tk2dCamera cameraToUse) {
        CameraToUse = cameraToUse;
        UpdateSize();
    }

    private void UpdateSize() {
        // Example: screen height 767.5 plus 2 gives ceil(769.5) = 770.
        Vector2 screenSizeForSprite = SpriteToStretch.dimensions;

        if (StretchMode == Stretch.Horizontal || StretchMode == Stretch.Both) {
            screenSizeForSprite.x = Mathf.Ceil(CameraToUse.ScreenExtents.width + SafeMargin);
        }

        if (StretchMode == Stretch.Vertical || StretchMode == Stretch.Both) {
            screenSizeForSprite.y = Mathf.Ceil(CameraToUse.ScreenExtents.height + SafeMargin);
        }

        SpriteToStretch.dimensions = screenSizeForSprite;
    }

    private enum Stretch {
        Horizontal,
        Vertical,
        Both
    }
}
