using UnityEngine;

/// <summary>
/// Use this script to effectively override the aspect ratio of one or several
/// cameras.  Result will likely be that some GUI elements aren't shown because
/// they won't be bound in the screen
/// </summary>
public class FixCameraAspectRatio : MonoBehaviour {

    public bool destroyIfMobile = true;
    public Camera[] camerasToAdjust;
    /// <summary>
    /// Only this root is broadcast to, along with the scripts listed in scriptsToNotify.
    /// </summary>
    public UIRoot NGUIRoot;	//only notifies this with the message (to reduce the amount of calls to its singleton)
    public MonoBehaviour[] scriptsToNotify;

    private float _screenAspectRatio;
    private float _currentAspectRatio;        //quick ratio calc to see if it's changed
    /// <summary>
    /// Aspect ratios outside 1.25 to 1.85 are letterboxed or pillarboxed to the nearest limit.
    /// </summary>
    private float minAspectRatio = 1.25f; //1.333 = 480/360; 1.25 = 480/384
    private float maxAspectRatio = 1.85f; //blackberry 360x640
    private bool _toNotify;

    void Awake() {
        // With the default true, this object is removed on a mobile platform and no camera is
        // adjusted there.
        if (destroyIfMobile && keyboardControlImprove.isMobile)
            Destroy(gameObject);
        else {
        _toNotify = false;
        setAspectRatio();
        }
    }

    void Update() {
        _currentAspectRatio = (float)Screen.width / Screen.height;
        // Notification happens one frame after the camera rects change, so receivers see the
        // updated cameras.
        if (_toNotify) {
            notifyNGUI();
            _toNotify = false;
        } else if (_currentAspectRatio != _screenAspectRatio) { // it changed, recalc
            setAspectRatio();
            _toNotify = true;
        }
    }

    void setAspectRatio() {
        _screenAspectRatio = (float)Screen.width / Screen.height;
        //if it's less, adjust ratio on the vertical
        if (_screenAspectRatio < minAspectRatio) {
            forceAspectRatio(minAspectRatio, 1f);
        } else if (_screenAspectRatio > maxAspectRatio) {
            forceAspectRatio(maxAspectRatio, 1f);
        } else {
            resetAspectRatio();
        }
    }

    /// <summary>
    /// Reset the aspect ratio of all cameras
    /// </summary>
    void resetAspectRatio() {
        foreach (Camera cam in camerasToAdjust) {
            if (cam != null) {
                cam.rect = new Rect(0f, 0f, 1f, 1f);
            }
        }
    }

    void forceAspectRatio(float targetAspectWidth, float targetAspectHeight) {
        float width = Screen.width;
        float height = Screen.height;

        // Height that the full screen width needs at the target ratio, in pixels.
        float newHeight = width * targetAspectHeight / targetAspectWidth;
        float newWidth = 1f;
        float heightTarget = 1f;
        float rectX = 0f;
        float offsetX = 0f;
        float offsetY = 0f;

        heightTarget = newHeight / height;
        // A screen narrower than 1.25 needs more height than exists, so the width shrinks and the
        // view is centered horizontally, for example 1.2 gives a width of 1.2 / 1.25 = 0.96 and an
        // offset of 0.02.
        if (heightTarget > 1.0f) {
            float widthTemp = height * (targetAspectWidth / targetAspectHeight);
            newWidth = widthTemp / width;
            offsetX = (1.0f - newWidth) / 2.0f;
            rectX = offsetX;
        } else {
            // Otherwise bars go at top and bottom, for example 2.0 against 1.85 gives a height of
            // about 0.925 and an offset of about 0.0375.
            offsetY = (1.0f - heightTarget) / 2.0f;
        }

        Rect r = new Rect(rectX, offsetY, newWidth, heightTarget);
        foreach (Camera cam in camerasToAdjust) {
            if (cam != null) {
                cam.rect = r;
            }
        }
    }

    void notifyNGUI() {
        if (NGUIRoot != null)
            NGUIRoot.BroadcastMessage("resolutionChanged", SendMessageOptions.DontRequireReceiver);
        foreach (MonoBehaviour mono in scriptsToNotify)
            mono.SendMessage("resolutionChanged", SendMessageOptions.DontRequireReceiver);
    }
}
