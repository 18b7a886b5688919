/*
 * Keeps a music or sound slider in step with a volume stored in PlayerPrefs. On enable it loads
 * the saved level or a default, and sets the title for its type. Its slide handlers write the
 * value, apply it through AudioManager and save.
 */
using UnityEngine;
using UnityEngine.UI;

public class VolumnControl : MonoBehaviour
{
    public enum VolumnControlType { BGM, SFX }

    public Slider slider;
    public VolumnControlType type;
    public Text titleText;

    void OnEnable()
    {
        // The defaults when nothing is saved are 0.26 for music and 0.34 for sound.
        float volumnLevel = PlayerPrefs.HasKey(OtherGameDataController.BGM_LEVEL) ? PlayerPrefs.GetFloat(OtherGameDataController.BGM_LEVEL) : 0.26f;
        string title = "Music";
        if (type == VolumnControlType.SFX)
        {
            volumnLevel = PlayerPrefs.HasKey(OtherGameDataController.SFX_LEVEL) ? PlayerPrefs.GetFloat(OtherGameDataController.SFX_LEVEL) : 0.34f;
            title = "Sound";
        }
        titleText.text = title;
        slider.value = volumnLevel;
    }

    public void slideBGM(float newValue)
    {
        PlayerPrefs.SetFloat(OtherGameDataController.BGM_LEVEL, newValue);

        AudioManager.ADUM.adjustBGMLevel();
        PlayerPrefs.Save();
    }

    public void slideSFX()
    {
        // Reads the Slider on this same GameObject rather than a passed value, so the script must
        // sit on that slider's object.
        float newValue = this.GetComponent<Slider>().value;
        PlayerPrefs.SetFloat(OtherGameDataController.SFX_LEVEL, newValue);
        AudioManager.ADUM.adjustSFXLevel();
        AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");
        PlayerPrefs.Save();
    }
}
