using UnityEngine;
using System.Collections;

/// <summary>
/// A simple FPS counter.
/// Attach this to a GameObject to make a frame rate counter.
/// It puts the stats in the onscreen GUI and color codes based on performance.
/// </summary>

[AddComponentMenu("Utilities/FPSCounter")]
public class FPSCounter : MonoBehaviour {
    public bool showStats;
    public bool updateColor = true; // Do you want the color to change if the FPS gets low
    public bool allowDrag = true; // Do you want to allow the dragging of the FPS Counter
    public float frequency = 0.5f; // The update frequency of the fps 
    public int nbDecimal = 1; // How many decimal do you want to display

    private float accum;
    private int frames;
    private Color color = Color.white; // The color of the GUI, depending of the FPS ( R <= 10, M < 30, G >= 30 )
    private string fpsString = string.Empty;
    private GUIStyle style;
    private Rect startRect = new Rect(10, 10, 75, 50);

    void Start() {
        StartCoroutine(FPS());
    }

    void Update() {
        // Sums instantaneous FPS, scaled by timeScale; a paused frame (deltaTime 0) adds 0, so a
        // paused game reads 0.
        accum += Time.deltaTime > 0 ? Time.timeScale / Time.deltaTime : 0;
        ++frames;
    }

    IEnumerator FPS() {
        while (true) {
            // Average over the frames since the last sample; 0 if no frame has passed.
            float fps = frames > 0 ? accum / frames : 0;
            // Decimal count is clamped to 0 to 10 for the format string, for example "f1".
            fpsString = fps.ToString("f" + Mathf.Clamp(nbDecimal, 0, 10));
            // Green at 30 FPS or more, magenta above 10, red otherwise.
            color = (fps >= 30) ? Color.green : ((fps > 10) ? Color.magenta : Color.red);
            accum = 0;
            frames = 0;
            yield return new WaitForSeconds(frequency);
        }
    }

    void OnGUI() {
        if (!showStats) return;
        if (style == null) {
            // The style is built lazily because GUI.skin can only be read inside OnGUI.
            style = new GUIStyle(GUI.skin.label);
            style.normal.textColor = Color.white;
            style.alignment = TextAnchor.MiddleCenter;
            style.fontSize = 24;
        }
        GUI.color = updateColor ? color : Color.white;
        startRect = GUI.Window(0, startRect, DoMyWindow, string.Empty);
    }

    void DoMyWindow(int windowID) {
        GUI.Label(new Rect(0, 0, startRect.width, startRect.height), fpsString, style);
        // The whole window area is draggable.
        if (allowDrag) GUI.DragWindow(new Rect(0, 0, Screen.width, Screen.height));
    }
}
