/*
 * A persistent singleton that owns the mouse cursor textures. Static setCursor and clearCursor
 * apply them through CURSORUIM, so an instance must have run Awake before they are called. Holding
 * either Shift key enters sell mode with the sell cursor, and releasing it restores the main
 * cursor.
 */
using UnityEngine;

public class CursorUIManager : MonoBehaviour
{


    public static CursorUIManager CURSORUIM;

    public Vector2 CURSOR_HOTSPOT = new Vector2(20, 5);
    public Texture2D MAIN_CURSOR_TEXTURE;
    public Texture2D ARMORY_SELL_CURSOR_TEXTURE;
    public Texture2D DIALOG_CURSOR_TEXTURE;
    public CursorMode CURSOR_MODE;

    public bool isSelling = false;


    private void Awake() {
        MakeThisTheOnlyGameManager();
    }

    /// <summary>
    /// The first instance survives scene loads. A later one destroys the existing object and takes
    /// its place, so the newest instance wins.
    /// </summary>
    private void MakeThisTheOnlyGameManager() {
        if (CURSORUIM == null) {
            DontDestroyOnLoad(gameObject);
            CURSORUIM = this;
        }
        else {
            if (CURSORUIM != this) {
                Destroy(CURSORUIM.gameObject);
                CURSORUIM = this;
                DontDestroyOnLoad(CURSORUIM);
            }
        }
    }

    public void Update() {
        // Pressing either Shift sets the flag and the sell cursor. Releasing either one clears
        // both, even if the other Shift is still held.
        if (Input.GetKeyDown(KeyCode.LeftShift) || Input.GetKeyDown(KeyCode.RightShift)) {
            isSelling = true;
            setCursor(CursorType.Sell);
            Cursor.SetCursor(CURSORUIM.ARMORY_SELL_CURSOR_TEXTURE, CURSORUIM.CURSOR_HOTSPOT, CURSORUIM.CURSOR_MODE);
            
        }
        if (Input.GetKeyUp(KeyCode.LeftShift) || Input.GetKeyUp(KeyCode.RightShift)) {
            isSelling = false;
            clearCursor();
        }
    }

    public enum CursorType {
        Normal,
        Sell,
        Dialog,
    }

    /// <summary>
    /// Normal and any unlisted value fall back to the main texture. All three cursor types share
    /// one hotspot and mode.
    /// </summary>
    public static void setCursor(CursorType cursorType) {
        Texture2D texture2D = CURSORUIM.MAIN_CURSOR_TEXTURE;

        switch (cursorType) {
            case CursorType.Sell: texture2D = CURSORUIM.ARMORY_SELL_CURSOR_TEXTURE; break;
            case CursorType.Dialog: texture2D = CURSORUIM.DIALOG_CURSOR_TEXTURE; break;
            default: break;
        }
        
        Cursor.SetCursor(texture2D, CURSORUIM.CURSOR_HOTSPOT, CURSORUIM.CURSOR_MODE);
    }

    public static void clearCursor() {
        Cursor.SetCursor(CURSORUIM.MAIN_CURSOR_TEXTURE, CURSORUIM.CURSOR_HOTSPOT, CURSORUIM.CURSOR_MODE);
    }
}
