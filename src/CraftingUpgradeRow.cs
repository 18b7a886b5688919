/*
 * Drives one clickable upgrade row. Enabling the row runs refresh, which copies the title and
 * description strings into the text fields and shows the required material. It turns the row's
 * Button on only when isValid holds and every required material is owned in sufficient quantity. A
 * button click goes through Click to any OnClick subscribers. The mouse enter and exit callbacks
 * fire their UnityEvents.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CraftingUpgradeRow : MonoBehaviour {
    public Text TitleText;
    public Image MaterialIcon;
    public Text MatRequiredText;
    public Text Desc;
    public string titleText;
    public string descText;

    public bool isValid = true;

    public List<OtherGameDataController.MaterialAcquiredData> matsRequired = new List<OtherGameDataController.MaterialAcquiredData>();
    public UnityEvent onMouseEnter = new UnityEvent();
    public UnityEvent onMouseExit = new UnityEvent();

    /// <summary>
    /// Raised by Click. Subscribers should be attached before the button is pressed, since Click
    /// does nothing when none exist.
    /// </summary>
    public event OnClickEventHandler OnClick;

    public delegate void OnClickEventHandler();

    public void OnMouseEnter() {
        if  (onMouseEnter != null) {
            onMouseEnter.Invoke();
        }
    }

    public void OnMouseExit() {
        if  (onMouseExit != null) {
            onMouseExit.Invoke();
        }
    }

    public void Click() {
        if (OnClick != null) {
            OnClick();
        }
    }

    private void OnEnable() {
        refresh();
    }

    public void refresh() {
        TitleText.text = titleText;
        Desc.text = descText;

        bool hasMats = true;
        // An empty list hides the icon and blanks the count, so hasMats stays true.
        if (matsRequired.Count == 0) {
            MaterialIcon.gameObject.SetActive(false);
            MatRequiredText.text = string.Empty;
        } else {
            MaterialIcon.gameObject.SetActive(true);
            // With several materials, each pass overwrites the icon and count, so the last one is
            // what shows. hasMats still reflects all of them. Example: owning 3 of a required 5
            // turns the count to the error color and disables the button.
            foreach (OtherGameDataController.MaterialAcquiredData mat in matsRequired) {
                MaterialIcon.sprite = MaterialDataController.MATDM.getMaterialByKey(mat.key).Icon;
                MatRequiredText.text = mat.num.ToString("n0");
                if (MaterialDataController.MATDM.getMaterialOwnedByKey(mat.key) < mat.num) {
                    hasMats = false;
                    MatRequiredText.color = OtherGameDataController.ErrorColor;
                }
            }
        }

        // A Button must sit on the same GameObject.
        Button button =  GetComponent<Button>();
        bool shouldInteraceable = isValid && hasMats;
        button.interactable = shouldInteraceable;
        // refresh runs on every enable, so clearing first keeps one click from calling Click
        // several times.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() => { 
            Click();
        });
    }
}
