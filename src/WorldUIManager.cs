using System.Collections;
using UnityEngine;

/// <summary>
/// The world map's modals and scene changes. Every modal is a child of ModalCanvas and opens
/// with ModalDisabledOverlay, which keeps clicks from reaching the map behind it; one modal is
/// open at a time. Leaving fades this object out (its Fading) and loads the next scene through the
/// ProgressSceneLoader.
/// </summary>
public class WorldUIManager : MonoBehaviour
{
    public GameObject ModalCanvas;
    public GameObject ModalDisabledOverlay;

    public LevelDescriptionModalController LevelModal;
    public DepthLevelDescriptionModal DepthModal;
    public DepthAbandonWealthUIManager DepthAbandonWealthModal;

    public DepthUIManager DepthUIManager;
    public ProgressSceneLoader ProgressSceneLoader;

    /// <summary>
    /// Opens the level modal for the level. The level becomes the current one (and no dungeon),
    /// which the modal reads when it opens; showOverlay false leaves the map clickable behind it.
    /// </summary>
    public void showLevelModal(Level level, bool showOverlay)
    {
        hideAllModal();
        LevelDataController.LDM.CurrentLevel = level;
        LevelDataController.LDM.CurrentDungeon = null;

        LevelModal.gameObject.SetActive(true);
        LevelModal.showLevelModal();
        LevelModal.UpdateDifficultyBar();
        ModalDisabledOverlay.SetActive(showOverlay);
    }

    /// <summary>
    /// Opens the level modal for a dungeon. The current dungeon is how the modal tells a dungeon
    /// run apart; the current level becomes a blank one (Id 0, as the scene starts with it), which
    /// the dungeon's battle, rewards and loot read too, so no level or depth room left from before
    /// takes the dungeon's branches.
    /// </summary>
    public void showDungeonModal(Dungeon dungeon)
    {
        hideAllModal();
        LevelDataController.LDM.CurrentDungeon = dungeon;
        LevelDataController.LDM.CurrentLevel = new Level();

        LevelModal.gameObject.SetActive(true);
        LevelModal.showDungeonModal();
        ModalDisabledOverlay.SetActive(true);
    }

    /// <summary>
    /// Opens the depth modal for a depth about to be entered.
    /// </summary>
    public void showDepthModal(Depth depth)
    {
        hideAllModal();
        DepthModal.depth = depth;
        DepthModal.gameObject.SetActive(true);
        ModalDisabledOverlay.SetActive(true);
    }

    /// <summary>
    /// Opens the treasure of the abandoned wealth room just taken (the current depth room).
    /// </summary>
    public void showDepthAbandonWealthModal()
    {
        hideAllModal();
        DepthAbandonWealthModal.gameObject.SetActive(true);
        ModalDisabledOverlay.SetActive(true);
    }

    public void showMessageModal(string message)
    {
        MessageModalUIManager.MMUIM.showModal("MESSAGE_MODAL", message);
    }

    /// <summary>
    /// Closes every modal and the overlay, and gives back what the depth screen took away while
    /// one was open: the tooltips, the key bag and the clicks on its NPCs.
    /// </summary>
    public void hideAllModal()
    {
        foreach (Transform child in ModalCanvas.transform)
        {
            child.gameObject.SetActive(false);
        }
        ModalDisabledOverlay.SetActive(false);

        if (DepthUIManager != null)
        {
            DepthUIManager.ToolTipController.enabled = true;
            DepthUIManager.Bag.gameObject.SetActive(true);
            foreach (NPC npc in DepthUIManager.NPCs)
            {
                if (npc.gameObject.GetComponent<BoxCollider2D>() != null)
                {
                    npc.gameObject.GetComponent<BoxCollider2D>().enabled = true;
                }
            }
        }
    }

    public IEnumerator fadeAndChangeScene(string scene)
    {
        float fadeTime = GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        GetComponent<Fading>().enabled = false;
        ProgressSceneLoader.LoadScene(scene);
    }

    public void backToHome()
    {
        AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK", -1);
        // Stops any fade still running so two scene changes cannot overlap.
        StopAllCoroutines();
        OtherGameDataController.currentZone = Zone.ZoneType.HOME;
        StartCoroutine(fadeAndChangeScene("0_menu"));
    }

    public void backToMenu()
    {
        AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK", -1);
        StopAllCoroutines();
        StartCoroutine(fadeAndChangeScene("0_0_welcome"));
    }
}
