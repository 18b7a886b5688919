using UnityEngine;

public class Fading : MonoBehaviour
{
    public Texture2D fadeOutTexture; // the texture that will be overlaid on the screen. This can be a black image or a loading graphic
    public float fadeSpeed = 0.7f; // the fading speed
                                   // the order in the draw hierarchy for the gui, determines what gets drawn in front

    private int drawDepth = -1000;
    public float alpha = 1.0f; // the texture's alpha value. Is between 0 ans 1
    private int fadeDir = -1; // the direction to fade, in = 1, or out = -1

    /// <summary>
    /// Alpha advances by real time, so the fade still runs while timeScale is 0. fadeSpeed 0.7
    /// takes about 1.4 seconds to go from 0 to 1.
    /// </summary>
    private void OnGUI()
    {
        alpha += fadeDir * fadeSpeed * Time.unscaledDeltaTime;
        alpha = Mathf.Clamp01(alpha);

        // set the colour of our gui. This color will effect everything drawn after it.
        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha); // set the alpha value, use the fading "draw direction"
        // A very low depth draws this overlay over other IMGUI elements.
        GUI.depth = drawDepth;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);
    }

    // the direction must be either
    // -1 for fade in (fading to invisible)
    // 1 for fade out (fading to visible)

    public float BeginFade(int direction, bool destroyAfter = false)
    {
        fadeDir = direction;
        return fadeSpeed;
    }

    private void Start()
    {
        // Starts opaque at alpha 1 and fades to clear.
        BeginFade(-1);
    }

    /// <summary>
    /// Sets alpha to fully clear and the direction to fade out.
    /// </summary>
    public void reset()
    {
        fadeDir = -1;
        alpha = 0f;
    }
}
