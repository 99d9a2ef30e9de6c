/*
 * Turns off vsync and sets the target frame rate to 60. Each frame it restores that rate if
 * anything else has changed it.
 */
using UnityEngine;

public class FrameSET : MonoBehaviour
{
    private readonly int targetFrameRate = 60;

    void Start() {
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = targetFrameRate;
    }
    void Update() {
        if (Application.targetFrameRate != targetFrameRate) {
            Application.targetFrameRate = targetFrameRate;
        }
    }
}
