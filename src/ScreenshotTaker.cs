/*
 * Saves a PNG at twice screen resolution each time F9 is released, to the folder above
 * Application.dataPath, as screenshot0.png, screenshot1.png and so on. DontDestroyOnLoad keeps the
 * count across scene loads.
 */
using System;
using System.IO;
using UnityEngine;

public class ScreenshotTaker : MonoBehaviour {

    private int numberOfScreenshotsTaken = 0;
    private string screenshotDirectory = "../";
    private string screenshotFileName = "screenshot";

    void Start() {
        DontDestroyOnLoad(this);
    }

    void Update() {
        if(Input.GetKeyUp(KeyCode.F9)) {
            String screenshotFilename =
             Path.GetFullPath(new Uri(Path.Combine(Application.dataPath, screenshotDirectory)).LocalPath) +
             screenshotFileName +
             numberOfScreenshotsTaken +
             ".png";

            Application.CaptureScreenshot(screenshotFilename, 2);
            ++numberOfScreenshotsTaken;
        }
    }
}
