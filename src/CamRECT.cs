/*
 * Hides the cursor and fits the camera viewport to a centred 16:9 area, with bars on the sides or
 * top and bottom. Tab toggles fullscreen and recomputes that viewport.
 */
using UnityEngine;

public class CamRECT : MonoBehaviour
{
    private float screenWidth = 16;
    private float screenHeight = 9;
    private float targetAspect;
    private float windowAspect;
    private float scaleWidth;
    private float scaleHeight;
    private Object[] gameObjects;

    private Camera cam;

    void Start() {
        Cursor.visible = false;

        cam = GetComponent<Camera>();
        targetAspect = screenWidth / screenHeight;
        
        NewRect();
    }
    void Update() {
        if (Input.GetKeyDown(KeyCode.Tab)) {
            Screen.fullScreen = !Screen.fullScreen;
            
            NewRect();
        }
    }

    void NewRect() {
        windowAspect = (float)Screen.width / Screen.height;
        // This ratio compares the window's shape with 16:9. Below 1 the window is relatively
        // taller, so the viewport keeps full width and shrinks its height.
        scaleHeight = windowAspect / targetAspect;

        // Example: a 4:3 window gives 1.333 / 1.778 = 0.75, so the viewport height is 0.75 and its
        // y offset is 0.125, making equal bars above and below.
        if (scaleHeight < 1.0f) {
            Rect rect = cam.rect;
            
            rect.width = 1.0f;
            rect.height = scaleHeight;
            rect.x = 0;
            rect.y = (1.0f - scaleHeight) / 2.0f;
            
            cam.rect = rect;
        }
        else {
            // Example: a 21:9 window gives a ratio of 1.3125, so the width is 1 / 1.3125 ≈ 0.762
            // and x ≈ 0.119, making equal bars at the sides.
            scaleWidth = 1.0f / scaleHeight;

            Rect rect = cam.rect;
            
            rect.width = scaleWidth;
            rect.height = 1.0f;
            rect.x = (1.0f - scaleWidth) / 2.0f;
            rect.y = 0;
            
            cam.rect = rect;
        }
    }
    void NewScale() {
        windowAspect = (float)Screen.width / Screen.height;

        if (scaleHeight < 1.0f) {
            scaleWidth = windowAspect / targetAspect;
            scaleHeight = 1.0f;
        }
        else {
            scaleWidth = 1.0f;
            scaleHeight = windowAspect / targetAspect;
        }

        gameObjects = FindObjectsOfType(typeof(GameObject));
        foreach (GameObject gObject in gameObjects) {
            if (!gObject.transform.parent) {
                gObject.transform.localScale = new Vector3(scaleWidth, scaleHeight, gObject.transform.localScale.z);
            }
        }
    }
}
