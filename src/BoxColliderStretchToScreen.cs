/*
 * Resizes the attached BoxCollider to the tk2d camera's screen extents plus SafeMargin on the
 * chosen axes, then moves its center so the chosen edge or corner of the box sits at the object's
 * origin. Sizing must come first, since the center is computed from the new size. Awake does both
 * when a camera is set in the inspector; otherwise SetCameraAndUpdateCollider does them once a
 * camera is supplied.
 */
using UnityEngine;

public class BoxColliderStretchToScreen : MonoBehaviour {
    [SerializeField]
    private tk2dCamera CameraToUse;
    [SerializeField]
    private Stretch StretchMode;
    [SerializeField]
    private Alignment AlignmentMode = Alignment.MiddleCenter;
    [SerializeField]
    private bool AlignToScreen = false;
    [SerializeField]
    private int SafeMargin = 2;

    private BoxCollider ColliderToStretch;

    void Awake() {
        ColliderToStretch = GetComponent<BoxCollider>();

        if(ColliderToStretch == null) {
            Debug.LogError("BoxColliderStretchToScreen: No box collider attached!");
            return;
        }

        if (CameraToUse != null) {
            UpdateSize();
            UpdatePosition();
        }
    }

    /// <summary>
    /// Needs Awake to have found the collider first.
    /// </summary>
    public void SetCameraAndUpdateCollider(tk2dCamera cameraToUse) {
        CameraToUse = cameraToUse;
        UpdateSize();
        UpdatePosition();
    }

    /// <summary>
    /// Axes that are not stretched keep their current size. Example: width 1023.4 plus margin 2
    /// gives ceil(1025.4) = 1026.
    /// </summary>
    private void UpdateSize() {
        Vector3 targetScale = ColliderToStretch.size;

        if(StretchMode == Stretch.Horizontal || StretchMode == Stretch.Both) {
            targetScale.x = Mathf.Ceil(CameraToUse.ScreenExtents.width + SafeMargin);
        }

        if(StretchMode == Stretch.Vertical || StretchMode == Stretch.Both) {
            targetScale.y = Mathf.Ceil(CameraToUse.ScreenExtents.height + SafeMargin);
        }

        ColliderToStretch.size = targetScale;
    }

    /// <summary>
    /// The multipliers are fractions of the box size: 0.5 puts the left or lower edge at the
    /// origin, -0.5 puts the right or upper edge there, and 0 centres the box. LowerLeft with size
    /// 1026 x 770 gives center (513, 385), so the box spans 0..1026 and 0..770.
    /// </summary>
    private void UpdatePosition() {
        float horizontalPositionMultiplier = 0;
        float verticalPositionMultiplier = 0;

        switch(AlignmentMode) {
            case Alignment.LowerLeft:
            case Alignment.MiddleLeft:
            case Alignment.UpperLeft:
                horizontalPositionMultiplier = 0.5f;
                break;
            case Alignment.LowerCenter:
            case Alignment.MiddleCenter:
            case Alignment.UpperCenter:
                horizontalPositionMultiplier = 0f;
                break;
            case Alignment.LowerRight:
            case Alignment.MiddleRight:
            case Alignment.UpperRight:
                horizontalPositionMultiplier = -0.5f;
                break;
        }
        
        switch(AlignmentMode) {
            case Alignment.UpperLeft:
            case Alignment.UpperCenter:
            case Alignment.UpperRight:
                verticalPositionMultiplier = -0.5f;
                break;
            case Alignment.MiddleLeft:
            case Alignment.MiddleCenter:
            case Alignment.MiddleRight:
                verticalPositionMultiplier = 0f;
                break;
            case Alignment.LowerLeft:
            case Alignment.LowerCenter:
            case Alignment.LowerRight:
                verticalPositionMultiplier = 0.5f;
                break;
        }

        // z keeps the current center depth.
        Vector3 targetPosition = new Vector3(ColliderToStretch.size.x, ColliderToStretch.size.y, ColliderToStretch.center.z );
        targetPosition = Vector3.Scale(targetPosition, new Vector3(horizontalPositionMultiplier, verticalPositionMultiplier, 1));

        // Center is in local space, so subtracting the world position moves that corner to the
        // world origin; this is exact only with unit scale and no rotation.
        if(AlignToScreen) {
            targetPosition.x -= transform.position.x;
            targetPosition.y -= transform.position.y;
        }

        ColliderToStretch.center = targetPosition;
    }

    private enum Alignment {
        LowerLeft = 0,
        LowerCenter = 1,
        LowerRight = 2,
        MiddleLeft = 3,
        MiddleCenter = 4,
        MiddleRight = 5,
        UpperLeft = 6,
        UpperCenter = 7,
        UpperRight = 8
    }

    private enum Stretch {
        Horizontal,
        Vertical,
        Both
    }
}
