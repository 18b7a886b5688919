/*
 * Reads keyboard input every frame on the home screen. Configurable left and right keys, with the
 * arrow keys as alternates, walk the Healer character. Escape ends an open dialog first; otherwise
 * it closes open modals and main views, or opens settings when no main view was open.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class HomeHotKeyManager : MonoBehaviour
{
    [HideInInspector] public MenuUIManager menuUIManager;
    [HideInInspector] public ScreenManager screenManager;
    [HideInInspector] public SettingViewController SettingViewController;
    [HideInInspector] public GameObject mainViewContainer;
    [HideInInspector] public GameObject menuModalContainer;
    public CharacterManager Healer;

    void Update()
    {
        hotkeyPressed();
    }

    public void hotkeyPressed()
    {
        checkMovementHotkeys();

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            //Check if there are open menus
            var allclosed = true;
            // While the settings view is selecting, Escape does nothing beyond the dialog check
            // above.
            var modalOpened = this.SettingViewController.isSelecting;
            var InDialog = DialogManager.DDM.isInDialog;

            //If in dialog then esc is skip dialog
            if(InDialog)
            {
                DialogManager.DDM.endDialog();
                return;
            }


            if (modalOpened || InDialog)
            {
                //do nothing if in modal or dialog
                return;
            }

            // Closing modals does not clear allclosed, so when only a modal was open the settings
            // view also opens on the same key press.
            foreach (Transform child in menuModalContainer.transform)
            {
                if (child.gameObject.activeInHierarchy)
                {
                    screenManager.hideAllModal();

                }
            }
            
            foreach (Transform child in mainViewContainer.transform)
            {
                if (child.gameObject.activeInHierarchy)
                {
                    menuUIManager.hideAllMainViews();

                    allclosed = false;
                }
            }

            if (allclosed)
            {
                menuUIManager.showSettingView();
            }
        }
    }

    private void checkMovementHotkeys()
    {
        // Bindings are read from PlayerPrefs again every frame, so a rebind takes effect at once;
        // D and A are used when nothing is saved.
        KeyCode hotKeyRight = PlayerPrefs.HasKey(OtherGameDataController.HOTKEY_MOVE_RIGHT) ? (KeyCode)PlayerPrefs.GetInt(OtherGameDataController.HOTKEY_MOVE_RIGHT) : KeyCode.D; //default
        KeyCode hotkeyLeft = PlayerPrefs.HasKey(OtherGameDataController.HOTKEY_MOVE_LEFT) ? (KeyCode)PlayerPrefs.GetInt(OtherGameDataController.HOTKEY_MOVE_LEFT) : KeyCode.A;

        KeyCode alternateRight = KeyCode.RightArrow;
        KeyCode alternateLeft = KeyCode.LeftArrow;

        var characters = new List<CharacterManager>()
        {
            Healer
        }; 

        foreach(var character in characters)
        {
            //break if idle
            if (Input.GetKeyUp(hotKeyRight) || Input.GetKeyUp(alternateRight))
            {
                if (character.horizontalMove == InitalStatsDataController.ISM.MOVE_RIGHT)
                {
                    MoveCharacter(character, 0);

                }
            }
            
            if (Input.GetKeyUp(hotkeyLeft) || Input.GetKeyUp(alternateLeft))
            {
                if (character.horizontalMove == InitalStatsDataController.ISM.MOVE_LEFT)
                {
                    MoveCharacter(character, 0);
                }
            }

            // Held keys set the direction every frame; when both are held, the left check runs
            // last and wins.
            if (Input.GetKey(hotKeyRight) || Input.GetKey(alternateRight))
            {
                MoveCharacter(character, InitalStatsDataController.ISM.MOVE_RIGHT);
            }

            if (Input.GetKey(hotkeyLeft) || Input.GetKey(alternateLeft))
            {
                MoveCharacter(character, InitalStatsDataController.ISM.MOVE_LEFT);
            }
        }
    }

    /// <summary>
    /// Sets the move value and drives the walk animation from it: any nonzero direction walks and
    /// zero idles.
    /// </summary>
    public void MoveCharacter(CharacterManager characterManager,float direction, bool bypassChecks = false)
    {
        characterManager.horizontalMove = direction;

        characterManager.gameObject.GetComponent<Animator>().SetBool("isWalking", !(direction == 0));
    }

}
