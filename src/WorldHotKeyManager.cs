/*
 * Handles the Escape key on the world map each frame by closing the topmost layer: an active
 * dialog first, then any message modal, then open world modals. When nothing is open, it shows the
 * settings modal instead.
 */
using UnityEngine;

public class WorldHotKeyManager : MonoBehaviour
{
    public WorldUIManager WorldUIManager;
    public GameObject modalCanvas;

    void Update()
    {
        this.hotKeyPressed();
    }

    public void hotKeyPressed()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            bool DialogModal = DialogManager.DDM.isInDialog;
            if (DialogModal)
            {
                DialogManager.DDM.endDialog();
                return;
            }
            bool viewingModal = false;
            // Any active child of the modal canvas counts as an open world modal.
            foreach (Transform child in this.WorldUIManager.ModalCanvas.transform)
            {
                if (child.gameObject.activeInHierarchy)
                {
                    viewingModal = true;
                    break;
                }
            }

            // A selected message modal takes priority over an open world modal, so one press
            // clears only the message layer.
            if (MessageModalUIManager.MMUIM.selectedModal != null)
            {
                MessageModalUIManager.MMUIM.clearAllMessageModals();
            }

            else if (viewingModal)
            {
                this.WorldUIManager.hideAllModal();
            }
            else
            {
                MessageModalUIManager.MMUIM.showModal("SETTING_MODAL", string.Empty);
            }
        }
    }
}
