/*
 * Displays a frame-rate readout averaged over half-second windows.
 */
using UnityEngine;




public class ShowFPS : MonoBehaviour
{
    public static ShowFPS instance;
    public bool isShow = false;
    private int frames = 0;
    private float updateInterval = 0.5f;
    private string fps;
    private float accum = 0f;
    private float timeLeft;
    public GUIStyle showStyle;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        timeLeft = updateInterval;
    }

    void Update()
    {
        timeLeft -= Time.deltaTime;

        // Each frame adds its instantaneous rate scaled by timeScale. After 0.5 seconds the mean
        // becomes the text, so steady 60 fps frames show 60.00.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        if (timeLeft <= 0.0)
        {
            fps = (accum / frames).ToString("f2");
            timeLeft = updateInterval;
            accum = 0f;
            frames = 0;
        }
    }
    void OnGUI()
    {
        if (isShow)
        {
            // A fresh style with font size 40 is built on every GUI pass. The fps string is null
            // until the first window completes, so the label reads just "FPS:" before then.
            GUIStyle desStyle = new GUIStyle();
            desStyle.fontSize = 40;
            GUILayout.Label("FPS:" + fps, desStyle);
        }
	}
}
