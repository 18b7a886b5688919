/*
 * Runs the dungeon-depth screen. With no active depth it lists the player's owned key materials in
 * a bag, and selecting a key opens a depth modal for that key's tier. With an active depth it
 * shows the current floor prefab, a floor-progress slider, effect status icons with tooltips and a
 * chaos indicator. EnterDepth builds every floor up front, stores the depth in
 * DepthDataManager.currentDepth and fades to its stored floor. Refresh redraws everything, and
 * floor changes and exiting change depth state only after the fade-out reaches full alpha.
 */
using Assets.FantasyInventory.Scripts.Data;
using Assets.FantasyInventory.Scripts.Enums;
using Assets.FantasyInventory.Scripts.Interface.Elements;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DepthUIManager : MonoBehaviour
{
    public WorldUIManager WorldUIManager;
    /// <summary>
    /// EnterDepth picks one template at random for each floor, so this list needs at least one
    /// entry before a depth is entered.
    /// </summary>
    public List<GameObject> DepthFloorTemplates = new List<GameObject>();
    public GameObject DepthFloorSpawnPoint;
    /// <summary>
    /// Live instance of the current floor's template under DepthFloorSpawnPoint;
    /// DisplayCurrentFloor replaces it and fadeAndExitDepth destroys it.
    /// </summary>
    public GameObject currentFloor;
    public GameObject InDepthContainer;
    public GameObject notInDepthContainer;
    public GameObject Door;

    public Text monsterSoulFillAmountText;
    public Slider mosnterSoulSlider;

    public Button ExitDepthBtn;
    public GUIController ToolTipController;

    public Camera cam;
    public GameObject StatusIconContainer;
    public GameObject StatusIconPrefab;
    public ChaosLevelIndicator ChaosLevelIndicator;

    /// <summary>
    /// Rebuilt from the player's stackable materials on every refreshKeyInventory call and handed
    /// to Bag.Initialize by reference.
    /// </summary>
    private List<Item> currentInventory = new List<Item>();

    public List<NPC> NPCs = new List<NPC>();

    /// <summary>
    /// True from the start of a floor fade until the fade-out completes; GoPreviousFloor and
    /// GoNextFloor return early while it is set.
    /// </summary>
    public bool isChangingFloor;
    public bool isEnteringRoom;
    public ScrollInventory Bag;

    void Awake()
    {
        // Draws the initial state; OnEnable refreshes again so a re-shown screen reflects depth
        // changes made while it was hidden.
        Refresh();
    }

    private void OnEnable()
    {
        Refresh();
        MaterialDataController.MaterialChange += MaterialChange;
        // The static InventoryItem callbacks are shared, so any handlers left by another screen
        // are dropped; only selection is routed here, and double-click, right-click and drag do
        // nothing on keys.
        InventoryItem.OnDoubleClick = null;
        InventoryItem.OnRightClick = null;
        InventoryItem.OnDragStarted = null;
        InventoryItem.OnDragFinished = null;
        InventoryItem.OnDragCompleted = null;
        InventoryItem.OnItemSelected = SelectItem;
    }

    private void OnDisable()
    {
        // Clearing the tooltip icon list on disable keeps this screen's effect tooltips from
        // outliving it.
        ToolTipController.icons.Clear();
        MaterialDataController.MaterialChange -= MaterialChange;
        InventoryItem.OnDoubleClick = null;
        InventoryItem.OnRightClick = null;
        InventoryItem.OnDragStarted = null;
        InventoryItem.OnDragFinished = null;
        InventoryItem.OnDragCompleted = null;
        InventoryItem.OnItemSelected = null;
    }

    private void MaterialChange()
    {
        // Any material change rebuilds the key bag so the keys shown and their owned counts stay
        // current.
        refreshKeyInventory();
    }

    public void SelectItem(Item item)
    {
        AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");
        // Only KEY-type materials open a depth; other items, and keys not matched below, just play
        // the click sound. The three known key strings map to tiers 1, 2 and 3.
        if (item.StackableMaterial != null && item.StackableMaterial.materialType == StackableMaterial.MaterialType.KEY)
        {
            switch (item.StackableMaterial.Key)
            {
                case "KEY_OF_LOWMORE":
                    SelectDepthTier(1);
                    break;

                case "KEY_OF_ABYSS":
                    SelectDepthTier(2);
                    break;

                case "KEY_OF_INFINITY":
                    SelectDepthTier(3);
                    break;
            }
        }
    }

    public void Refresh()
    {
        var isInDepth = DepthDataManager.currentDepth != null;
        refreshKeyInventory();
        InDepthContainer.SetActive(isInDepth);
        notInDepthContainer.SetActive(!isInDepth);
        ExitDepthBtn.gameObject.SetActive(isInDepth);

        if (isInDepth)
        {
            // Floors are zero-based, so 1 is added on both sides; floor 2 of max 4 gives 3 / 5 =
            // 0.6 and the text "3 / 5". The float casts avoid integer division, which would give 0
            // here.
            mosnterSoulSlider.value = (float)(DepthDataManager.currentDepth.currentDepthFloor + 1) / (float)(DepthDataManager.currentDepth.currentMaxDepthFloor + 1);
            monsterSoulFillAmountText.text = string.Format("{0} / {1}", DepthDataManager.currentDepth.currentDepthFloor + 1, DepthDataManager.currentDepth.currentMaxDepthFloor + 1);
        }

        // Both calls return early when no depth is active.
        DisplayCurrentFloor();
        setUpTotalStatusIcon();
    }

    private void updateChaosIndicator()
    {
        if (DepthDataManager.currentDepth == null)
        {
            return;
        }
        // Chaos data comes from the save info of the current depth's tier; the indicator is hidden
        // unless its chaos tier is above zero.
        var depthSaveInfo = DepthDataManager.getDepthSaveInfoByTier(DepthDataManager.currentDepth.currentTier);

        var currentChaosTier = depthSaveInfo.currentChaosTier;

        ChaosLevelIndicator.ToolTipController = ToolTipController;
        ChaosLevelIndicator.attributes = depthSaveInfo.chaosAttributes;
        ChaosLevelIndicator.gameObject.SetActive((currentChaosTier > 0));
    }

    private void refreshKeyInventory()
    {
        // Cleared first so repeated refreshes do not duplicate entries.
        currentInventory.Clear();

        var keys = PlayerDataController.PDM.currentPlayerData.stackableMaterials;

        foreach (MaterialSaveInfo key in keys)
        {
            StackableMaterial material = MaterialDataController.MATDM.getMaterialByKey(key.Key);
            // Materials the lookup cannot find, non-key materials and keys with zero owned are
            // skipped; each remaining key becomes one Item carrying its owned count.
            if (material != null && material.materialType == StackableMaterial.MaterialType.KEY && key.owned > 0)
            {
                Item generatedItem = new Item(ItemId.Undefined, key.owned, material);
                currentInventory.Add(generatedItem);
            }
        }
        Bag.Initialize(ref currentInventory);
    }

    public void DisplayCurrentFloor()
    {
        var isInDepth = DepthDataManager.currentDepth != null;
        if (!isInDepth)
        {
            return;
        }

        // remove previous floor
        if (currentFloor != null)
        {
            // Destroy takes effect at the end of the frame, so the old floor lingers briefly while
            // the new one is spawned.
            Destroy(currentFloor);
            currentFloor = null;
        }

        var currentDepthFloor = DepthDataManager.getCurrentDepthFloor();

        // spawn dungeon template
        var spawnedFloor = Instantiate(currentDepthFloor.chosenTemplate, DepthFloorSpawnPoint.transform) as GameObject;
        currentFloor = spawnedFloor;

        // generate and spawn room cards
        DepthFloorUIManager spawnedDepthManager = spawnedFloor.GetComponent<DepthFloorUIManager>();
        // The spawned floor's DepthFloorUIManager is given the floor data, camera, tooltip
        // controller and both managers before its Refresh call.
        spawnedDepthManager.currentFloor = currentDepthFloor;
        spawnedDepthManager.cam = cam;
        spawnedDepthManager.DepthUIManager = this;
        spawnedDepthManager.ToolTipController = ToolTipController;
        spawnedDepthManager.WorldUIManager = WorldUIManager;
        spawnedDepthManager.Refresh();

        // Runs after the new floor exists, so the chaos indicator follows every floor display.
        updateChaosIndicator();
    }

    public void EnterDepth(Depth newDepth)
    {
        var generatedFloors = new List<DepthRoom>();

        // for each floor, pick next floor positions and assign to dungeon
        for (int i = 0; i <= newDepth.currentMaxDepthFloor; i++)
        {
            // create floor obj template
            var tempplateFloor = new DepthFloor();
            // Each floor rolls its own template, so floors of one depth can use different layouts.
            GameObject depthTemplate = DepthFloorTemplates[UnityEngine.Random.Range(0, DepthFloorTemplates.Count)];

            tempplateFloor.chosenTemplate = depthTemplate;

            // Rooms are rolled per floor index; entrance and exit rooms are appended to this same
            // list below before placement.
            var rolledRooms = DepthDataManager.RollDepthFloor(newDepth, i);
            generatedFloors = generatedFloors.Concat(rolledRooms).ToList();

            // build template floor
            var entrance = new DepthRoom();
            entrance.roomType = DepthRoom.RoomType.Entrance;
            var exit = new DepthRoom();
            exit.roomType = DepthRoom.RoomType.Exit;
            // Outside the editor every generated exit starts locked.
            if (!Application.isEditor)
            {
                exit.locked = true;
            }

            // add entrances and exits
            if (i > 0)
            {
                // The first floor gets no entrance and the last no exit; with max floor 2, floor 0
                // has only an exit, floor 1 both, floor 2 only an entrance.
                rolledRooms.Add(entrance);
            }
            if (i < newDepth.currentMaxDepthFloor)
            {
                rolledRooms.Add(exit);
            }
            foreach (var deathFloorRoom in rolledRooms)
            {
                var roomPrefab = DepthDataManager.DDM.getRoomPrefabByRoomType(deathFloorRoom);

                // Placement uses the template prefab's DepthFloorUIManager and the spawn infos
                // already placed on this floor; a room with no returned SpawnInfo is not added to
                // the floor.
                SpawnInfo spawnInfo = tempplateFloor.chosenTemplate.GetComponent<DepthFloorUIManager>().pickSpawnPoint(deathFloorRoom, roomPrefab, tempplateFloor.spawnedObject);
                if (spawnInfo != null)
                {
                    tempplateFloor.spawnedObject.Add(spawnInfo);
                }
            }
            // Floors are appended in index order, so floors[currentDepthFloor] is the floor being
            // shown.
            newDepth.floors.Add(tempplateFloor);
        }


        WorldUIManager.hideAllModal();

        // The depth becomes current only after all floors exist; the fade with move 0 then
        // displays whatever floor index the depth already holds.
        DepthDataManager.currentDepth = newDepth;
        DepthDataManager.DDM.currentDepthDebug = newDepth;
        StartCoroutine(fadeAndChangeFloor(0));
    }

    public void EnterRoom(DepthRoom room)
    {
        isEnteringRoom = true;
        StartCoroutine(enterDepthBattle());
    }

    IEnumerator enterDepthBattle()
    {
        // Switches the door animator on and waits 0.2 seconds before the scene fade to the battle
        // scene starts.
        Door.GetComponent<Animator>().SetBool("on", true);
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(WorldUIManager.fadeAndChangeScene("1_battle"));

    }


    public void GoPreviousFloor()
    {
        // Floor 0 is the lower bound; requests during a fade are ignored.
        if (DepthDataManager.currentDepth.currentDepthFloor == 0 || isChangingFloor)
        {
            return;
        }
        StartCoroutine(fadeAndChangeFloor(-1));
    }
    public void GoNextFloor()
    {
        // The max floor is the upper bound. Leaving a floor marks all its AbandonedWealth rooms
        // completed.
        if (DepthDataManager.currentDepth.currentDepthFloor == DepthDataManager.currentDepth.currentMaxDepthFloor || isChangingFloor)
        {
            return;
        }
        var currentDepthFloor = DepthDataManager.getCurrentDepthFloor();
        foreach (var spawnInfo in currentDepthFloor.spawnedObject)
        {
            if (spawnInfo.depthRoom.roomType == DepthRoom.RoomType.AbandonedWealth)
            {
                spawnInfo.depthRoom.completed = true;
            }
        }

        StartCoroutine(fadeAndChangeFloor(1));
    }


    public void ActivateAltar(DepthRoom room)
    {
        // CompleteDepthRoom takes no room argument, so currentRoom must be set first; status icons
        // are rebuilt afterwards to show any effect change.
        DepthDataManager.currentDepth.currentRoom = room;
        DepthDataManager.CompleteDepthRoom();
        SpriteManager.SPM.SpawnVFXInterface(room.roomObj.transform, SpriteManager.SPM.VFX_COMMON_BUFF_PURPLE, 1);
        setUpTotalStatusIcon();
        AudioManager.PlayOneShotAudio("UI_DEPTH_ALTAR");
    }

    public void TakeWealth(DepthRoom room)
    {
        DepthDataManager.currentDepth.currentRoom = room;
        DepthAbadonwealthDataManager.openWealthRoom(room);
        WorldUIManager.showDepthAbandonWealthModal();
        // The tooltip controller is switched off while the wealth modal opens; the room is
        // completed only after the modal is requested.
        ToolTipController.enabled = false;
        DepthDataManager.CompleteDepthRoom();
        setUpTotalStatusIcon();
        AudioManager.PlayOneShotAudio("UI_DEPTH_ABANDON_TREASURE_OPEN");
    }

    public void TakeCursedPotion(DepthRoom room)
    {

        var hasSpawnedNewBattleRoom = false;
        // Walks spawnedObject backwards because entries are removed during the loop. The first
        // Battle room met (the last in the list) is re-rolled as a cursed battle room in the same
        // spawn slot, and later ones are removed; with battles at 1, 3 and 5, slot 5 is replaced
        // and 3 and 1 removed.
        for (var i = DepthDataManager.currentDepth.floors[DepthDataManager.currentDepth.currentDepthFloor].spawnedObject.Count - 1; i >= 0; i--)
        {
            var spawnInfo = DepthDataManager.currentDepth.floors[DepthDataManager.currentDepth.currentDepthFloor].spawnedObject[i];
            if (spawnInfo.depthRoom.roomType == DepthRoom.RoomType.Battle)
            {
                // The effect is placed on the room's parent at the room's local position because
                // the room object is destroyed on the next line.
                SpriteManager.SPM.SpawnVFXInterface(spawnInfo.depthRoom.roomObj.transform.parent, SpriteManager.SPM.VFX_CURSED_POTION_OPEN_DOOR, 3, null, spawnInfo.depthRoom.roomObj.transform.localPosition.x, spawnInfo.depthRoom.roomObj.transform.localPosition.y);
                Destroy(spawnInfo.depthRoom.roomObj);
                if (!hasSpawnedNewBattleRoom)
                {
                    DepthRoom subBattleRoom = DepthBattleDataManager.RollDepthCursedBattleRoom(DepthDataManager.currentDepth);
                    spawnInfo.depthRoom = subBattleRoom;
                    currentFloor.GetComponent<DepthFloorUIManager>().SpawnAndDisplayDepthRoom(spawnInfo);

                    hasSpawnedNewBattleRoom = true;
                }
                else
                {
                    DepthDataManager.currentDepth.floors[DepthDataManager.currentDepth.currentDepthFloor].spawnedObject.Remove(spawnInfo);
                }
            }
            else if (spawnInfo.depthRoom.roomType == DepthRoom.RoomType.Exit)
            {
                // Every Exit on the floor is relocked and its card refreshed to show the locked
                // state.
                spawnInfo.depthRoom.locked = true;
                spawnInfo.depthRoom.roomObj.GetComponent<DepthRoomCardUI>().Refresh();
            }
        }

        AudioManager.PlayOneShotAudio("UI_DEPTH_ALTAR");

        SpriteManager.SPM.SpawnVFXInterface(room.roomObj.transform, SpriteManager.SPM.VFX_CURSED_POTION_OPEN, 5);
    }

    public void ExitDepth()
    {
        StartCoroutine(fadeAndExitDepth());
    }

    public void SelectDepthTier(int tier)
    {
        // The modal receives a fresh base depth for the tier; NPC BoxCollider2D components are
        // disabled where present and the key bag is hidden.
        WorldUIManager.showDepthModal(DepthDataManager.generateNewDepthBase(tier));
        foreach (NPC npc in NPCs)
        {
            if (npc.gameObject.GetComponent<BoxCollider2D>() != null)
            {
                npc.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            }
        }
        Bag.gameObject.SetActive(false);
    }


    public void setUpTotalStatusIcon()
    {

        if (DepthDataManager.currentDepth == null)
        {
            return;
        }

        // Old tooltips and icon objects are removed first so the rebuild does not stack
        // duplicates.
        removeAllEffectTooltip();
        foreach (Transform child in StatusIconContainer.transform)
        {
            Destroy(child.gameObject);
        }

        float statusiconScale = 1.5f;

        int buffCounter = 0;
        int debuffCounter = 0;


        float gap = 38;

        int countPositiveStacked = 0;
        int countNegativeStacked = 0;

        List<EffectData> listEffect = DepthDataManager.currentDepth.currentEffects;
        // Sorts the depth's own effect list in place by ascending sortOrder, so icon order follows
        // sortOrder.
        listEffect.Sort(SortByEffectOrder);

        List<string> usedSkillKeys = new List<string>();
        foreach (EffectData effectData in listEffect)
        {
            // One icon per parent skill key; later effects with a key already shown and effects
            // that hide their icon are skipped.
            if (usedSkillKeys.Contains(effectData.ParentSkill.Key) || !effectData.shouldShowIcon)
            {
                continue;
            }

            var stackCount = 1;
            if (effectData.trackStacksTogether)
            {
                // With trackStacksTogether the effect's own currentStack is shown; otherwise the
                // count is 1 plus the other effects of the same skill with a different
                // AppliedTime, so three applications at distinct times show 3.
                stackCount = effectData.currentStack;
            }
            else
            {
                foreach (var checkEffect in listEffect)
                {
                    if (checkEffect.ParentSkill.Key == effectData.ParentSkill.Key && checkEffect.AppliedTime != effectData.AppliedTime)
                    {
                        stackCount++;
                    }
                }
            }

            Vector3 iconPosition = Vector3.zero;
            if (effectData.type == EffectData.EffectType.Buff)
            {
                // Buffs form one column going down 38 units per icon; debuffs form a second column
                // shifted 76 units right when any buff exists, so the second debuff sits at (76,
                // -38).
                iconPosition.y -= gap * buffCounter;
                buffCounter++;
            }
            else
            {
                iconPosition.y -= gap * debuffCounter;
                if (UtilsManager.hasBuffs(DepthDataManager.currentDepth.currentEffects))
                {
                    iconPosition.x += gap * 2;
                }
                debuffCounter += 1;
            }

            GameObject newStatus = Instantiate(StatusIconPrefab, iconPosition, Quaternion.identity) as GameObject;
            if (effectData.StatusIcon != null)
            {
                // An effect that already had an icon from an earlier rebuild gets its new icon's
                // animator disabled, so only effects shown for the first time keep the animator
                // running.
                newStatus.GetComponent<Animator>().enabled = false;
            }
            newStatus.transform.position = iconPosition;
            newStatus.transform.localScale = new Vector3(statusiconScale, statusiconScale, statusiconScale);


            var ringColorGameObject = newStatus.transform.Find("Solid").gameObject;

            var ringBorder = newStatus.transform.Find("Border").gameObject;
            var ringBorderImg = ringBorder.GetComponent<Image>();
            //set border color
            ringBorderImg.color = OtherGameDataController.EpicColor;
            if (effectData.type == EffectData.EffectType.Buff)
            {
                ringBorderImg.color = OtherGameDataController.GDM.buffBorderColor;
            }
            else if (effectData.type == EffectData.EffectType.Debuff)
            {
                ringBorderImg.color = OtherGameDataController.GDM.debuffBorderColor_CANNOTDISPEL;
            }


            ringColorGameObject.GetComponent<Image>().sprite = effectData.EffectIcon;

            // SetParent with worldPositionStays false keeps the computed position as a local
            // offset inside the container.
            newStatus.transform.SetParent(StatusIconContainer.transform, false);

            if (stackCount > 1)
            {
                newStatus.transform.Find("Text").gameObject.SetActive(true);
                newStatus.transform.Find("Text").GetComponent<Text>().text = stackCount.ToString();
            }

            // setUpToolTip finds icons through this reference.
            effectData.StatusIcon = newStatus;

            if (stackCount > 1 && effectData.type == EffectData.EffectType.Buff)
            {
                countPositiveStacked += 20;
            }
            else if (stackCount > 1 && effectData.type == EffectData.EffectType.Debuff)
            {
                countNegativeStacked += 20;
            }

            usedSkillKeys.Add(effectData.ParentSkill.Key);
        }

        // Tooltips are built after every icon exists, since their rectangles come from icon
        // positions.
        setUpToolTip();



    }

    public void removeAllEffectTooltip()
    {
        if (DepthDataManager.currentDepth == null)
        {
            return;
        }

        foreach (EffectData effectData in DepthDataManager.currentDepth.currentEffects)
        {
            if (effectData.Tooltip != null)
            {
                // Only tooltips linked to current effects are removed; other icons in the
                // controller's list stay.
                ToolTipController.icons.Remove(effectData.Tooltip);
            }
        }
    }

    public void setUpToolTip()
    {
        if (DepthDataManager.currentDepth == null)
        {
            return;
        }

        foreach (EffectData eff in DepthDataManager.currentDepth.currentEffects)
        {
            // The UnityEngine.Object bool check also skips icons already destroyed by an earlier
            // rebuild.
            if (!eff.StatusIcon)
            {
                continue;
            }

            RectTransform myRectTransform = eff.StatusIcon.GetComponent<RectTransform>();
            // The icon's world position goes to screen space through cam and then to GUI space for
            // the tooltip hit rectangle.
            Vector3 ct = UtilsManager.UTILM.ScreenToGUIPoint(cam.WorldToScreenPoint(eff.StatusIcon.transform.position));

            // The rectangle is 1.5 times the icon's rect, matching the 1.5 scale applied when the
            // icon was created.
            Icon icon1 = new Icon(IconType.GameObject, null, null, new Rect(ct.x, ct.y, myRectTransform.rect.width * 1.5f, myRectTransform.rect.height * 1.5f), eff.ParentSkill.SkillName, null, 0);
            icon1.icon_descOverride = eff.descriptionOverride;
            icon1.icon_idOverride = eff.idOverride;
            eff.Tooltip = icon1;
            ToolTipController.icons.Add(icon1);
        }
    }
    public static int SortByEffectOrder(EffectData ef1, EffectData ef2)
    {
        return ef1.sortOrder.CompareTo(ef2.sortOrder);
    }

    public IEnumerator fadeAndChangeFloor(int move)
    {
        isChangingFloor = true;
        // Polls every 0.2 seconds until the fade reaches full alpha; the floor index changes only
        // while the screen is covered.
        var fadeTime = GetComponent<Fading>().BeginFade(1, false);
        AudioManager.PlayOneShotAudio("UI_WHOOSH");
        while (GetComponent<Fading>().alpha < 1)
        {
            yield return new WaitForSeconds(0.2f);
        }
        isChangingFloor = false;
        //do loading here
        DepthDataManager.currentDepth.currentRoom = null;
        // move is -1, 0 or 1 from the callers; from floor 3, -1 shows floor 2. currentRoom is
        // cleared first so no room from the old floor stays selected.
        DepthDataManager.currentDepth.currentDepthFloor += move;
        Refresh();

        GetComponent<Fading>().BeginFade(-1, false);
    }

    public IEnumerator fadeAndExitDepth()
    {
        var fadeTime = GetComponent<Fading>().BeginFade(1, false);
        AudioManager.PlayOneShotAudio("UI_WHOOSH");
        while (GetComponent<Fading>().alpha < 1)
        {
            yield return new WaitForSeconds(0.2f);
        }
        //do loading here
        DepthDataManager.ExitDepth();
        ToolTipController.icons.Clear();
        if (currentFloor != null)
        {
            Destroy(currentFloor);
            currentFloor = null;
        }
        Refresh();
        GetComponent<Fading>().BeginFade(-1, false);
    }
}
