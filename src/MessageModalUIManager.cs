/*
 * Holds the menu's modal panels behind one static instance that persists across scenes and shows
 * them by string key. Both showModal overloads first hide every child of the singleton's Canvas
 * and play a click sound. They then look up the panel for the key, fill its text where the key
 * needs it, and turn it on together with ModalDisabledCanvas. showTrioModel sets icons, heads and
 * description keys on the trio panels before handing off to showModal. clearAllMessageModals is
 * the shared way to hide them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MessageModalUIManager : MonoBehaviour {

    /// <summary>
    /// Static instance that other scripts use to reach the modals; it is assigned in Awake.
    /// </summary>
    public static MessageModalUIManager MMUIM;

    public GameObject Canvas;
    public GameObject ModalDisabledCanvas;

    public GameObject SETTING_MODAL;

    [Header("Tutorials")]
    public GameObject DONOT_RENAME_TUT_LEVEL_MODAL;
    public GameObject DONOT_RENAME_TUT_ARMORYINTRO_MODAL;
    public GameObject DONOT_RENAME_TUT_SKILLINTRO_MODAL;
    public GameObject DONOT_RENAME_TUT_MASTERYNTRO_MODAL;
    public GameObject DONOT_RENAME_TUT_CHAOSCRYSTALINTRO_MODAL;
    public GameObject DONOT_RENAME_TUT_MIDNIGHT_MODAL;
    public GameObject DONOT_RENAME_TUT_DICE_OF_GREED;
    public GameObject INFINITE_CORRIDOR_MODAL;
    public GameObject CURSED_SOUL_MODAL;
    public GameObject ATLAS_UNLOCK_TUT_MODAL;
    public GameObject TUT_TRIO_UNLOCK_MODAL;
    public Image TUT_TRIO_UNLOCK_MODAL_EQUIPMENTICON;
    public GameObject TUT_TRIO_UNLOCK_MODAL_ORRA_HEAD;
    public GameObject TUT_TRIO_UNLOCK_MODAL_MEVOR_HEAD;
    public GameObject TUT_TRIO_UNLOCK_MODAL_EDWIN_HEAD;
    public LocalizedText TUT_TRIO_UNLOCK_MODAL_DESC;
    public GameObject TUT_TRIO_UPGRADE_MODAL;
    public Image TUT_TRIO_UPGRADE_MODAL_EQUIPMENTICON;
    public GameObject TUT_TRIO_UPGRADE_MODAL_ORRA_HEAD;
    public GameObject TUT_TRIO_UPGRADE_MODAL_MEVOR_HEAD;
    public GameObject TUT_TRIO_UPGRADE_MODAL_EDWIN_HEAD;
    public LocalizedText TUT_TRIO_UPGRADE_MODAL_DESC;
    public GameObject TUT_TRIO_ASTRAL_FRAGMENT_MODAL;
    public LocalizedText TUT_TRIO_ASTRAL_MODAL_DESC;

    [Header("Messages")]

    public GameObject MESSAGE_MODAL;
    /// <summary>
    /// Text of the plain message panel; it is overwritten each time MESSAGE_MODAL is shown.
    /// </summary>
    public Text MESSAGE_MODAL_MSG;

    public GameObject MESSAGE_WITH_ICON_MODAL;
    public Text MESSAGE_WITH_ICON_MSG_TEXT;
    public Image MESSAGE_WITH_ICON_ICON;

    [Header("Inputs")]

    public GameObject INPUT_MODAL;
    public Text INPUT_MODAL_MSG;
    /// <summary>
    /// Shared confirm button; PlayerSaveSlotUI replaces its listeners before each time it shows
    /// INPUT_MODAL.
    /// </summary>
    public Button INPUT_MODAL_CONFIRM_BTN;
    public InputField INPUT_MODAL_INPUT_FIELD;

    /// <summary>
    /// Panel turned on by the last showModal call, or null when the key matched nothing or the
    /// modals were cleared.
    /// </summary>
    public GameObject selectedModal;

    void Awake() {
        MakeThisTheOnlyGameManager();
    }

    /// <summary>
    /// A newer instance replaces an existing one: the old GameObject is destroyed and the new one
    /// is kept across scene loads.
    /// </summary>
    void MakeThisTheOnlyGameManager() {
        if (MMUIM == null) {
            DontDestroyOnLoad(gameObject);
            MMUIM = this;
        }
        else if (MMUIM != this) {
            Destroy(MMUIM.gameObject);
            MMUIM = this;
            DontDestroyOnLoad(MMUIM);
        }
    }

    /// <summary>
    /// Clearing and the click sound come before the key lookup. An unknown key therefore still
    /// hides any open modal and plays the sound, but shows nothing. Only MESSAGE_MODAL and
    /// INPUT_MODAL take messageModalMessage.
    /// </summary>
    public void showModal(string modalKey, string messageModalMessage = ""
        , Sprite icon = null) {
        clearAllMessageModals();
        AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK");
        selectedModal = null;
        switch (modalKey) {
            case "TUT_TRIO_UNLOCK_MODAL":
                selectedModal = this.TUT_TRIO_UNLOCK_MODAL;
                break;
            case "TUT_TRIO_UPGRADE_MODAL":
                selectedModal = this.TUT_TRIO_UPGRADE_MODAL;
                break;
            case "MESSAGE_MODAL":
                selectedModal = this.MESSAGE_MODAL;
                this.MESSAGE_MODAL_MSG.text = messageModalMessage;
                break;
            case "SETTING_MODAL":
                selectedModal = this.SETTING_MODAL;
                break;
            case "DONOT_RENAME_TUT_LEVEL_MODAL":
                selectedModal = this.DONOT_RENAME_TUT_LEVEL_MODAL;
                break;
            case "DONOT_RENAME_TUT_ARMORYINTRO_MODAL":
                selectedModal = this.DONOT_RENAME_TUT_ARMORYINTRO_MODAL;
                break;
            case "DONOT_RENAME_TUT_SKILLINTRO_MODAL":
                selectedModal = this.DONOT_RENAME_TUT_SKILLINTRO_MODAL;
                break;
            case "DONOT_RENAME_TUT_MASTERYNTRO_MODAL":
                selectedModal = this.DONOT_RENAME_TUT_MASTERYNTRO_MODAL;
                break;
            case "DONOT_RENAME_TUT_CHAOSCRYSTALINTRO_MODAL":
                selectedModal = this.DONOT_RENAME_TUT_CHAOSCRYSTALINTRO_MODAL;
                break;
            case "DONOT_RENAME_TUT_MIDNIGHT_MODAL":
                selectedModal = this.DONOT_RENAME_TUT_MIDNIGHT_MODAL;
                break;
            case "DONOT_RENAME_TUT_DICE_OF_GREED":
                selectedModal = this.DONOT_RENAME_TUT_DICE_OF_GREED;
                break;
            case "INFINITE_CORRIDOR_MODAL":
                selectedModal = this.INFINITE_CORRIDOR_MODAL;
                break;
            case "CURSED_SOUL_MODAL":
                selectedModal = this.CURSED_SOUL_MODAL;
                break;
            case "ATLAS_UNLOCK_TUT_MODAL":
                selectedModal = this.ATLAS_UNLOCK_TUT_MODAL;
                break;
            case "INPUT_MODAL":
                selectedModal = this.INPUT_MODAL;
                this.INPUT_MODAL_MSG.text = messageModalMessage;
                break;
            default:
                break;
        }

        // ModalDisabledCanvas is turned on only together with a matched panel.
        if (selectedModal != null) {
            selectedModal.SetActive(true);
            ModalDisabledCanvas.SetActive(true);
        }
        else {
            return;
        }
    }

    /// <summary>
    /// Overload for panels driven by LocalizedText key lists. The icon panel also takes its sprite
    /// from icon; the astral panel takes only the keys.
    /// </summary>
    public void showModal(string modalKey, List<string> messages
        , Sprite icon = null) {
        clearAllMessageModals();
        AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK");
        selectedModal = null;
        switch (modalKey) {
            case "MESSAGE_WITH_ICON_MODAL":
                selectedModal = this.MESSAGE_WITH_ICON_MODAL;
                MESSAGE_WITH_ICON_MSG_TEXT.GetComponent<LocalizedText>().localizedKeys = messages;
                MESSAGE_WITH_ICON_ICON.sprite = icon;
                break;
            case "TUT_TRIO_ASTRAL_FRAGMENT_MODAL":
                selectedModal = this.TUT_TRIO_ASTRAL_FRAGMENT_MODAL;
                TUT_TRIO_ASTRAL_MODAL_DESC.localizedKeys = messages;
                break;
            default:
                break;
        }

        if (selectedModal != null) {
            selectedModal.SetActive(true);
            ModalDisabledCanvas.SetActive(true);
        }
        else {
            return;
        }
    }

    /// <summary>
    /// The giver picks the equipment icon and the key family: Orra armor, Mevor weapon, Edwin
    /// accessory. Tier 1 picks the INTRO key and the unlock panel, tier 7 the astral panel, and any
    /// other tier the ATTRIBUTES key and the upgrade panel. Example: MEVOR at tier 3 loads
    /// Image/Others/Weapon, sets TUT_MEVOR_ATTRIBUTES and shows TUT_TRIO_UPGRADE_MODAL.
    /// </summary>
    public void showTrioModel(Quest.Giver giver, int tier, int numOfAstralLeft = 0) {
        // Set Icon and descrition
        string imagePath = "Image/Others/Armor";
        string messageKey = "TUT_ORRA_INTRO";
        if (Quest.Giver.ORRA == giver) {
            imagePath = "Image/Others/Armor";
            if (tier == 1) {
                messageKey = "TUT_ORRA_INTRO";
            }
            else {
                messageKey = "TUT_ORRA_ATTRIBUTES";
            }
        }
        else if (Quest.Giver.MEVOR == giver) {
            imagePath = "Image/Others/Weapon";
            if (tier == 1) {
                messageKey = "TUT_MEVOR_INTRO";
            }
            else {
                messageKey = "TUT_MEVOR_ATTRIBUTES";
            }
        }
        else if (Quest.Giver.EDWIN == giver) {
            imagePath = "Image/Others/Accessory";
            if (tier == 1) {
                messageKey = "TUT_EDWIN_INTRO";
            }
            else {
                messageKey = "TUT_EDWIN_ATTRIBUTES";
            }
        }

        // Both the unlock and upgrade panels are filled on every call, whichever one is shown.
        // Each head is turned on only for the matching giver.
        Sprite icon = SpriteManager.loadSpriteFromResource(imagePath);
        TUT_TRIO_UNLOCK_MODAL_EQUIPMENTICON.sprite = icon;
        TUT_TRIO_UPGRADE_MODAL_EQUIPMENTICON.sprite = icon;
        TUT_TRIO_UNLOCK_MODAL_ORRA_HEAD.SetActive(Quest.Giver.ORRA == giver);
        TUT_TRIO_UNLOCK_MODAL_MEVOR_HEAD.SetActive(Quest.Giver.MEVOR == giver);
        TUT_TRIO_UNLOCK_MODAL_EDWIN_HEAD.SetActive(Quest.Giver.EDWIN == giver);
        TUT_TRIO_UPGRADE_MODAL_ORRA_HEAD.SetActive(Quest.Giver.ORRA == giver);
        TUT_TRIO_UPGRADE_MODAL_MEVOR_HEAD.SetActive(Quest.Giver.MEVOR == giver);
        TUT_TRIO_UPGRADE_MODAL_EDWIN_HEAD.SetActive(Quest.Giver.EDWIN == giver);
        TUT_TRIO_UNLOCK_MODAL_DESC.localizedKeys = new List<string> { messageKey };
        TUT_TRIO_UPGRADE_MODAL_DESC.localizedKeys = new List<string> { messageKey };

        if (tier == 1) {
            showModal("TUT_TRIO_UNLOCK_MODAL");
        }
        else if (tier == 7) {
            if (numOfAstralLeft > 0) {
                List<string> message = new List<string> {
                    "TUT_TRIO_CHAOS_COLLECT", numOfAstralLeft.ToString(), "TUT_TRIO_CHAOS_MORE"
                };
                showModal("TUT_TRIO_ASTRAL_FRAGMENT_MODAL", message);
            }
            else {
                List<string> message = new List<string> {
                    "TUT_TRIO_CHAOS_DONE"
                };
                showModal("TUT_TRIO_ASTRAL_FRAGMENT_MODAL", message);
            }
        }
        else {
            showModal("TUT_TRIO_UPGRADE_MODAL");
        }
    }

    /// <summary>
    /// Only direct children of the singleton's Canvas are turned off, not deeper descendants, and
    /// the call goes through MMUIM rather than through this instance.
    /// </summary>
    public void clearAllMessageModals() {
        foreach (Transform child in MMUIM.Canvas.transform) {
            child.gameObject.SetActive(false);
        }
        selectedModal = null;
    }
}
