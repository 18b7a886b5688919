/*
 * Drives the chaos panel for the current level or dungeon. Every frame, Update reads how many
 * crystals have been fed and the crystals owned, then greys the crystal icons and sets the add and
 * cleanse buttons. Feeding spends one crystal, adds chaos through MonsterModManager and saves. It
 * then rebuilds the hover tooltip that lists the level's chaos attributes. Cleansing removes that
 * tooltip from the GUI controller's icon list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChaosRestartUI : MonoBehaviour
{
    public GameObject ChaosIndicator;
    public GameObject[] ChaosCrystals;
    public Button AddChaosBtn;
    public Button CleanseBtn;
    public Text ErrorText;
    public GUIController ToolTipController;
    public Camera cam;

    /// <summary>
    /// Holds the tooltip currently registered with ToolTipController, so it can be removed before a
    /// new one is added.
    /// </summary>
    public Icon chaosTooltip;
    void Update()
    {
        AddChaosBtn.gameObject.SetActive(true);
        AddChaosBtn.interactable = true;
        // RemoveAllListeners drops only listeners added at runtime; listeners assigned in the
        // Inspector still fire.
        AddChaosBtn.onClick.RemoveAllListeners();
        CleanseBtn.onClick.RemoveAllListeners();
        
        // A dungeon with a nonzero Id takes priority over the plain level. The same choice is
        // repeated in feedCrystalCO.
        bool isDungeon = LevelDataController.LDM.CurrentDungeon != null && LevelDataController.LDM.CurrentDungeon.Id != 0;
        int levelId = -1;
        if(isDungeon){
            levelId = LevelDataController.LDM.CurrentDungeon.Id;
        } else {
            levelId = LevelDataController.LDM.CurrentLevel.Id;
        }

        // A level with no save info counts as tier 0.
        int tier = PlayerDataController.PDM.getLevelSaveInfoByid(levelId, isDungeon) != null ? PlayerDataController.PDM.getLevelSaveInfoByid(levelId, isDungeon).numOfChaosCrystalFed : 0;
        for (int i = 0; i < ChaosCrystals.Length; i++)
        {
            // Icons at or past the tier are greyed, e.g. tier 2 with five icons leaves the first
            // two lit.
            ChaosCrystals[i].transform.Find("Gray").gameObject.SetActive(i >= tier);
        }

        if(tier == 0){
            ChaosIndicator.SetActive(false);
            CleanseBtn.gameObject.SetActive(false);
        } else {
            ChaosIndicator.SetActive(true);
            CleanseBtn.gameObject.SetActive(true);
        }

        long chaosCrystalOwned = MaterialDataController.MATDM.getMaterialOwnedByKey("CHAOS_CRYSTAL");
        // Having no crystals takes priority over the max-tier check, so at max tier with none
        // owned the button stays visible but disabled.
        if(chaosCrystalOwned <= 0){
            AddChaosBtn.interactable = false;
            ErrorText.text = "Not enough Chaos Crystals";
        } else if(tier == OtherGameDataController.MAX_CHAOS_TIER){
            AddChaosBtn.interactable = false;
            AddChaosBtn.gameObject.SetActive(false);
        } else {
            ErrorText.text = string.Empty;
        }                 
    }

    public void cleanseChaosAttributesForLevel(){
        MonsterModManager.MMC.cleanseChaosAttributesForLevel();
        if(chaosTooltip != null){
            ToolTipController.icons.Remove(chaosTooltip);
        }
    }

    public void feedCrystal(){
        StartCoroutine(feedCrystalCO());
    }

    /// <summary>
    /// Returns early without spending anything when no crystals are owned or the level's own
    /// maximumChaosLevel has been reached.
    /// </summary>
    public IEnumerator feedCrystalCO(){
        bool isDungeon = LevelDataController.LDM.CurrentDungeon != null && LevelDataController.LDM.CurrentDungeon.Id != 0;
        int levelId = -1;
        if(isDungeon){
            levelId = LevelDataController.LDM.CurrentDungeon.Id;
        } else {
            levelId = LevelDataController.LDM.CurrentLevel.Id;
        }

        int tier = PlayerDataController.PDM.getLevelSaveInfoByid(levelId, isDungeon) != null ? PlayerDataController.PDM.getLevelSaveInfoByid(levelId, isDungeon).numOfChaosCrystalFed : 0;
        long chaosCrystalOwned = MaterialDataController.MATDM.getMaterialOwnedByKey("CHAOS_CRYSTAL");
        int maximumChaosLevel = 0;
        if(isDungeon){
            maximumChaosLevel = LevelDataController.LDM.CurrentDungeon.maximumChaosLevel;
        } else {
            maximumChaosLevel = LevelDataController.LDM.CurrentLevel.maximumChaosLevel;
        }

        if(chaosCrystalOwned == 0 || tier >= maximumChaosLevel){
            yield break;
        }

        MaterialDataController.MATDM.acquireMaterial("CHAOS_CRYSTAL", -1, false);
        AudioManager.ADUM.playSFX("UI_CHAOS_CRYSTAL_PUT_SOUND");

        MonsterModManager.MMC.addChaosToLevel(levelId, isDungeon);

        // Saves straight after the crystal is spent and chaos is added, so both changes are
        // persisted together.
        PlayerDataController.PDM.SavePlayerData(false);

        setUpChaosToolTip(levelId, isDungeon);

        yield return null;
    }

    /// <summary>
    /// Only one chaos tooltip is registered at a time: the previous one is removed first.
    /// </summary>
    public void setUpChaosToolTip(int levelId, bool isDungeon){
        if(chaosTooltip != null){
            ToolTipController.icons.Remove(chaosTooltip);
        }
        RectTransform chaosRect = ChaosIndicator.GetComponent<RectTransform>();
        // The indicator's world position is turned into screen space and then into GUI
        // coordinates.
        Vector3 pos = UtilsManager.UTILM.ScreenToGUIPoint(cam.WorldToScreenPoint(ChaosIndicator.transform.position));
                    
        // The rect is centred on that point, e.g. pos (400, 300) with an 80x40 indicator gives
        // Rect(360, 280, 80, 40).
        chaosTooltip = new Icon(IconType.GameObject, null, null, new Rect(pos.x - (chaosRect.rect.width/2), 
        pos.y - (chaosRect.rect.height/2), 
        chaosRect.rect.width, chaosRect.rect.height),
         "Chaotic Level", null, 0f);
        List<string> newChaosTExt = new List<string>();
        // The lone "[s]" entries add spacer lines around the attribute list.
        newChaosTExt.Add("[s]");
        foreach (MonsterModSaveAttribute chaosAttribute in MonsterModManager.MMC.getChaosAttributesByLevelId(levelId, isDungeon))
        {
            newChaosTExt.Add(string.Format("[s]{0}", MonsterModManager.MMC.getAttributeDescByType(chaosAttribute, chaosAttribute.quality, true)));
        }

        newChaosTExt.Add("[s]");
        newChaosTExt.Add("[s]Experience gained increased");
        newChaosTExt.Add("[s]Drop chance increased");
        chaosTooltip.icon_descOverride = newChaosTExt;

        ToolTipController.icons.Add(chaosTooltip);
    }

}
