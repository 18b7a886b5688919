/*
 * A menu hotspot whose behaviour depends on the `view` string. It works out whether the matching
 * feature is unlocked from level save info or quest state, then shows or hides its Image and
 * "Light" child to match. For "MUTZ" it also rebuilds a quest emote under EmoteRect. Hovering
 * registers a tooltip Icon in the shared ToolTipController list and lights an "Outline" child with
 * a sound; a mouse-up opens the matching menuUIManager view or, for "MUTZ", runs a quest dialog.
 * Both paths are gated by isUnlocked and isClickable, and the outline and click stop early while
 * any child of mainViewContainer or menuModalContainer is active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuButtonHoverOutline : MonoBehaviour{

    /// <summary>
    /// Key compared against hard-coded strings in isUnlocked, refreshEmote, OnMouseUp and
    /// setUpToolTip. A value matching none of them is locked, opens nothing and gets an empty
    /// tooltip label.
    /// </summary>
    public string view = "SETTINGS";

    public MenuUIManager menuUIManager;
    public ScreenManager screenManager;
    public GameObject mainViewContainer;
    public GameObject menuModalContainer;
    public GameObject TooltipRect;

    public GUIController ToolTipController;
    public Collider2D mouseCollider;
    public Camera cam;

    /// <summary>
    /// The Icon this button last added to ToolTipController.icons, kept so removeTooltip can take
    /// out exactly that entry before a new one is added or when a hover is refused.
    /// </summary>
    public Icon HomeItemTooltip;

    /// <summary>
    /// Container whose children refreshEmote destroys and rebuilds; when it is null no emote is
    /// ever shown.
    /// </summary>
    public GameObject EmoteRect;

    void OnEnable()
    {
        // Runs each time the object is enabled, so unlock state and the emote reflect progress
        // made while the menu was hidden.
        refresh();
    }

    void Update(){
        // Disabling the collider stops Unity's OnMouse callbacks from reaching this button while a
        // dialog or modal overlay is up; checking every frame lets it follow overlays as they open
        // and close.
        if(mouseCollider!=null){
            mouseCollider.enabled = isClickable();
        }
    }


    public void refresh(){
        bool unlocked = isUnlocked();

        // In Explorer mode the achievements button deactivates itself, but the rest of refresh
        // still runs on the now inactive object.
        if(view == "ACHIEVEMENTS" && PlayerDataController.PDM.currentPlayerData.gameMode==PlayerData.GameMode.Explorer){
            this.gameObject.SetActive(false);
        }


        // A locked button stays in the hierarchy but its Image and "Light" child are hidden, while
        // the mouse collider remains under isClickable's control.
        if(this.GetComponent<Image>()!=null){
            this.GetComponent<Image>().enabled = unlocked;
        }

        if(this.transform.Find("Light") != null){
            this.transform.Find("Light").gameObject.SetActive(unlocked);
        }
        refreshEmote();
    }

    void refreshEmote(){
        if(EmoteRect==null){
            return;
        }
        // Hidden and emptied first so an emote from an earlier quest state never lingers; Destroy
        // is deferred to the end of the frame, so destroying inside this foreach does not disturb
        // the iteration.
        EmoteRect.SetActive(false);

        foreach(Transform child in EmoteRect.transform) {
            Destroy(child.gameObject);
        }

        // Only "MUTZ" gets an emote; every other view leaves EmoteRect hidden and empty.
        switch (view){
            case "MUTZ":{
                List<string> availQuests = QuestDataManager.getAllAvailiableQuestsByGiver(Quest.Giver.MUTZ);
                List<string> inProgressQuests = QuestDataManager.getAllInProgressQuestsByGiver(Quest.Giver.MUTZ);
                List<string> completedQuests = QuestDataManager.getAllCompletedQuestsByGiver(Quest.Giver.MUTZ);

                // Priority is available, then completed, then in progress; with one available and
                // one completed quest the QUEST_START emote wins. The final branch also shows
                // QUEST_PENDING when there are no quests at all.
                if(availQuests.Count>0){
                    EmoteRect.SetActive(true);
                    GameObject go = EmotesManager.getEmotePrefabByKey(EmotesManager.Emote.QUEST_START);
                    GameObject newEmote = UnityEngine.Object.Instantiate<GameObject>(go);
                    newEmote.transform.SetParent(EmoteRect.transform, false);
                }else if(completedQuests.Count>0){
                    EmoteRect.SetActive(true);
                    GameObject go = EmotesManager.getEmotePrefabByKey(EmotesManager.Emote.QUEST_COMPLETE);
                    GameObject newEmote = UnityEngine.Object.Instantiate<GameObject>(go);
                    newEmote.transform.SetParent(EmoteRect.transform, false);
                }else if(inProgressQuests.Count>0){
                    EmoteRect.SetActive(true);
                    GameObject go = EmotesManager.getEmotePrefabByKey(EmotesManager.Emote.QUEST_PENDING);
                    GameObject newEmote = UnityEngine.Object.Instantiate<GameObject>(go);
                    newEmote.transform.SetParent(EmoteRect.transform, false);
                }else{
                    EmoteRect.SetActive(true);
                    GameObject go = EmotesManager.getEmotePrefabByKey(EmotesManager.Emote.QUEST_PENDING);
                    GameObject newEmote = UnityEngine.Object.Instantiate<GameObject>(go);
                    newEmote.transform.SetParent(EmoteRect.transform, false);
                }
                break;
            }

            default:{
                break;
            }

        }
    }


    /// <summary>
    /// False while a dialog is running or while either manager's ModalDisabledOverlay is active in
    /// the hierarchy; screenManager and menuUIManager must both be assigned.
    /// </summary>
    bool isClickable(){
        if (DialogManager.DDM.isInDialog){
            return false;
        }

        if (screenManager.ModalDisabledOverlay.activeInHierarchy){
            return false;
        }

        if (menuUIManager.ModalDisabledOverlay.activeInHierarchy){
            return false;
        }

        return true;
    }

    /// <summary>
    /// Each view is either always open or gated on a level save entry for a fixed id, where a null
    /// entry counts as locked; CHAOS checks InsaneDone where the others check NormalDone, and
    /// unknown views are locked.
    /// </summary>
    bool isUnlocked(){
        switch (view)
        {
            case "MUTZ":
            {
                return true;
            }
            case "SETTINGS":
            {
                return true;
            }
            case "ATLAS":
            {
                bool done = PlayerDataController.PDM.getLevelSaveInfoByid(3)!=null &&  PlayerDataController.PDM.getLevelSaveInfoByid(3).NormalDone;
                return done;
            }
            case "ACHIEVEMENTS":
            {
                return true;
            }
            case "STATS":
            {
                return true;
            }
            case "ARMORY":
            {
                bool done = PlayerDataController.PDM.getLevelSaveInfoByid(2)!=null && PlayerDataController.PDM.getLevelSaveInfoByid(2).NormalDone;
                return done;
            }
            case "SKILLS":
            {
                bool done = PlayerDataController.PDM.getLevelSaveInfoByid(4)!=null && PlayerDataController.PDM.getLevelSaveInfoByid(4).NormalDone;
                return done;
            }
            case "TALENTS":
            {
                return true;
            }
            case "WORLD":
            {
                // Any of the three states counts, so WORLD unlocks when the quest is taken and
                // stays unlocked after it is finished.
                bool questInProgress = QuestDataManager.isQuestInProgress("QUEST_MAP_FRAG_SOUL_QUARTER");
                bool questComplete = QuestDataManager.isQuestCompleted("QUEST_MAP_FRAG_SOUL_QUARTER");
                bool questFinished = QuestDataManager.isQuestFinished("QUEST_MAP_FRAG_SOUL_QUARTER");

                return questInProgress || questComplete || questFinished;
            }
            case "CHAOS":
            {
                bool done = PlayerDataController.PDM.getLevelSaveInfoByid(5)!=null && PlayerDataController.PDM.getLevelSaveInfoByid(5).InsaneDone;
                return done;
            }
            case "DICE_OF_GREED":
            {
                bool done = PlayerDataController.PDM.getLevelSaveInfoByid(10)!=null && PlayerDataController.PDM.getLevelSaveInfoByid(10).NormalDone;
                return done;
            }
            default:
            {
                return false;
            }
        }
    }

    /// <summary>
    /// The tooltip is set up before the container checks, so it can appear while a view is open,
    /// whereas the outline and sound need both containers to have no active child.
    /// </summary>
    void OnMouseEnter(){
        if(!isUnlocked() || !isClickable()){
            removeTooltip();
            return;
        }
        // setUpToolTip contains no yield return, so the coroutine runs to completion inside this
        // call.
        StartCoroutine(setUpToolTip());

        foreach (Transform child in mainViewContainer.transform) {
            if(child.gameObject.activeInHierarchy){
                return;
            }
        }

        foreach (Transform child in menuModalContainer.transform) {
            if(child.gameObject.activeInHierarchy){
                return;
            }
        }

        // Every child named "Outline" is activated, and the hover sound plays once per such child
        // through this object's AudioSource.
        foreach (Transform child in transform) {
            if(child.name=="Outline"){
                child.gameObject.SetActive(true);
                AudioSource source = this.GetComponent<AudioSource>();
                AudioManager.PlayOneShotAudio(source,"UI_OUTLINE_HOVER");
            }
        }
    }

    /// <summary>
    /// Hides the outline unconditionally, so it clears even if the lock or modal state changed
    /// after the hover began.
    /// </summary>
    void OnMouseExit(){
        foreach (Transform child in transform) {
            if(child.name=="Outline"){
                child.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Repeats the hover gates because state can change between enter and release.
    /// </summary>
    void OnMouseUp(){
        if(!isUnlocked() || !isClickable()){
            return;
        }
        foreach (Transform child in mainViewContainer.transform) {
            if(child.gameObject.activeInHierarchy){
                return;
            }
        }

        foreach (Transform child in menuModalContainer.transform) {
            if(child.gameObject.activeInHierarchy){
                return;
            }
        }

        switch (view)
        {
            case "MUTZ":
            {
                // Same priority as refreshEmote; only the first key of the winning list is acted
                // on, and a key with no Quest does nothing.
                List<string> availQuests = QuestDataManager.getAllAvailiableQuestsByGiver(Quest.Giver.MUTZ);
                List<string> inProgressQuests = QuestDataManager.getAllInProgressQuestsByGiver(Quest.Giver.MUTZ);
                List<string> completedQuests = QuestDataManager.getAllCompletedQuestsByGiver(Quest.Giver.MUTZ);
                if(availQuests.Count>0){
                    Quest foundQuest = QuestDataManager.getQuestByKey(availQuests[0]);
                    if(foundQuest!=null){
                        DialogManager.DDM.OnDialogEnd = null;


                        // Runs when the dialog ends: it acquires the quest, so the emote moves off
                        // QUEST_START. For the map-fragment quest it also shows the haven door,
                        // and that same quest is what unlocks WORLD.
                        DialogManager.DDM.OnDialogEnd = () => {
                            QuestDataManager.acquireQuest(foundQuest.key);
                            refreshEmote();
                            if(foundQuest.key=="QUEST_MAP_FRAG_SOUL_QUARTER"){
                                menuUIManager.showHavenMonsterDoor();
                            }
                        };

                        // The callback is assigned before showDialog so it is in place when the
                        // dialog starts.
                        DialogManager.DDM.showDialog(foundQuest.startDialogKey);
                    }
                }else if(completedQuests.Count>0){
                    Quest foundQuest = QuestDataManager.getQuestByKey(completedQuests[0]);
                    if(foundQuest!=null){
                        DialogManager.DDM.OnDialogEnd = null;
                        DialogManager.DDM.OnDialogEnd = () => {
                            // Finishing moves the quest out of the completed list, so the next
                            // click or emote falls through to later branches.
                            QuestDataManager.finishQuest(foundQuest.key);
                            refreshEmote();
                        };

                        DialogManager.DDM.showDialog(foundQuest.completeDialogKey);
                    }
                }else if(inProgressQuests.Count>0){
                    Quest foundQuest = QuestDataManager.getQuestByKey(inProgressQuests[0]);
                    if(foundQuest!=null){
                        DialogManager.DDM.OnDialogEnd = null;
                        DialogManager.DDM.OnDialogEnd = () => {
                            refreshEmote();
                        };
                        DialogManager.DDM.showDialog(foundQuest.inProgressDialogKey);
                    }
                }else{
                    // No OnDialogEnd is assigned on this path.
                    DialogManager.DDM.showDialog("DIALOG_MUZ_IDLE");
                }
                break;
            }
            case "SETTINGS":
            {
                menuUIManager.showSettingView();
                break;
            }
            case "ACHIEVEMENTS":
            {
                menuUIManager.showAchievementView();
                break;
            }
            case "ATLAS":
            {
                menuUIManager.showAtlasView();
                break;
            }
            case "STATS":
            {
                menuUIManager.showStatsView();
                break;
            }
            case "ARMORY":
            {
                menuUIManager.showArmoryView();
                break;
            }
            case "SKILLS":
            {
                menuUIManager.showSkillSetupView();
                break;
            }
            case "DICE_OF_GREED":
            {
                menuUIManager.showDiceOfGreedView();
                break;
            }
            case "TALENTS":
            {
                menuUIManager.showSkillTreeView();
                break;
            }
            case "WORLD":
            {
                menuUIManager.showWaypointView();
                break;
            }
            case "CHAOS":
            {
                menuUIManager.showChaosCrystalView();
                break;
            }
            default:
            {
                break;
            }
        }
    }


    /// <summary>
    /// Removes this button's icon by reference; HomeItemTooltip keeps pointing at it afterwards.
    /// </summary>
    void removeTooltip(){
        if(HomeItemTooltip !=null && ToolTipController!=null){
            ToolTipController.icons.Remove(HomeItemTooltip);
        }
    }

    /// <summary>
    /// The rect is centred on the button's GUI position and sized by TooltipRect scaled by the
    /// button's and its parent's scale. A 100x40 rect with local scale 2 and parent scale 0.5 stays
    /// 100x40, and at GUI point (300,200) it starts at (250,180). Needs cam, ToolTipController and
    /// a parent transform.
    /// </summary>
    public IEnumerator setUpToolTip(){
        removeTooltip();

        if(TooltipRect==null){
            yield break;
        }
        RectTransform rectTransform = TooltipRect.GetComponent<RectTransform>();
        // The world position goes to screen space through cam, then UtilsManager converts it to
        // GUI coordinates.
        Vector3 screenCoords =  UtilsManager.UTILM.ScreenToGUIPoint(cam.WorldToScreenPoint(transform.position));

		// Abs keeps a mirrored (negative) scale from producing a negative width or height.
		float width = rectTransform.rect.width * Mathf.Abs(transform.localScale.x) * Mathf.Abs(transform.parent.localScale.x);
		float height = rectTransform.rect.height * Mathf.Abs(transform.localScale.y) * Mathf.Abs(transform.parent.localScale.y);


        string viewName = string.Empty;

        // Display label per view; "ACHIEVEMENTS" shows as "Trophies" and an unknown view gets an
        // empty label.
        switch (view)
        {
            case "MUTZ":
            {
                viewName = "Mutz";
                break;
            }
            case "SETTINGS":
            {
                viewName = "Settings";
                break;
            }
            case "ACHIEVEMENTS":
            {
                viewName = "Trophies";
                break;
            }
            case "ATLAS":
            {
                viewName = "Atlas";
                break;
            }
            case "STATS":
            {
                viewName = "Stats and Info";
                break;
            }
            case "ARMORY":
            {
                viewName = "Armory";
                break;
            }
            case "SKILLS":
            {
                viewName = "Skill Room";
                break;
            }
            case "TALENTS":
            {
                viewName = "Talent Room";
                break;
            }
            case "WORLD":
            {
                viewName = "Vault Waypoints";
                break;
            }
            case "CHAOS":
            {
                viewName = "Chaos Crystal";
                break;
            }
            case "DICE_OF_GREED":{
                viewName = "Dice of Greed";
                break;
            }

            default:
            {
                viewName = string.Empty;
                break;
            }
        }




        // The label is viewName and no textures are set; the rect computed above fixes where the
        // tooltip is placed.
        Icon toolTipPack = new Icon(IconType.GameObject,
                            (Texture2D) null,
                            (Texture2D) null,
                            new Rect(screenCoords.x - width / 2, screenCoords.y - height / 2,
                                width, height),
                            viewName,
                            (Texture2D) null,
                            0f);
        
        toolTipPack.icon_descOverride = new List<string>();
        ToolTipController.icons.Add(toolTipPack);
        // Kept so the next removeTooltip call removes this exact instance.
        HomeItemTooltip = toolTipPack;

    }

}
