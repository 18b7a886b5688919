/*
 * Stores an on/off setting under a PlayerPrefs key as 1 or 0 and animates a checkbox's scale to
 * match.
 */
using UnityEngine;
using DG.Tweening;

public class SettingToggle : MonoBehaviour
{
    public string key;
    public GameObject Checkbox;
    private bool _isOn;

    private void OnEnable() {
        this.refresh();
    }

    public void toggle() {
        this._isOn = !this._isOn;

        AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");
        PlayerPrefs.SetInt(this.key, this._isOn ? 1 : 0);
        // Stops any running scale tween so the new one from refresh does not fight it.
        this.Checkbox.transform.DOKill();
        PlayerPrefs.Save();

        this.refresh();
    }

    public void refresh(){
        // A missing key reads as 0, so the toggle starts off.
        this._isOn = PlayerPrefs.GetInt(this.key) == 1;

        if (this._isOn) {
            this.Checkbox.transform.DOScale(Vector3.one
                , 0.15f).SetEase(Ease.OutBack);
        }
        else {

            this.Checkbox.transform.DOScale(Vector3.zero
                , 0.1f).SetEase(Ease.InBack);
        }
    }

}
