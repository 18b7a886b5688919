/*
 * Drives one room card: it shows an outline on hover, sends clicks to DepthUIManager by room type,
 * and keeps a tooltip Icon in ToolTipController.icons. Clicks and hovers are ignored while any
 * child of ModalCanvas is active, and Update turns off the card's collider while the
 * disabled-modal overlay shows. Setroom and Refresh rebuild the tooltip from four text builders:
 * content, rewards, description and type label. The old Icon is removed on refresh, disable and
 * destroy, so the controller holds no stale entry for this card.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DepthRoomCardUI : MonoBehaviour {
    public DepthRoom room;
    public DepthUIManager DepthUIManager;
    public Camera cam;
    public GUIController ToolTipController;
    public Icon RoomTooltip;
    public GameObject ModalCanvas;
    /// <summary>
    /// When assigned, this collider is switched on or off each frame to follow isClickable.
    /// </summary>
    public Collider2D mouseCollider;

    /// <summary>
    /// Shows the "Outline" child only for a valid room with no modal child active.
    /// </summary>
    void OnMouseEnter() {
        if (!room.isValid()) {
            return;
        }
        foreach(Transform c in ModalCanvas.transform) {
            if (c.gameObject.activeInHierarchy) {
                return;
            }
        }
        foreach (Transform c in transform) {
            if (c.name == "Outline") {
                c.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Plays the hover sound and hides the outline for every child named "Outline", whether or not
    /// the outline was showing.
    /// </summary>
    void OnMouseExit() {
        foreach (Transform c in transform) {
            if (c.name == "Outline") {
                AudioManager.PlayOneShotAudio("UI_OUTLINE_HOVER");
                c.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Does nothing for an invalid room, while a room is being entered, or while any modal child is
    /// active; otherwise it acts by room type.
    /// </summary>
    void OnMouseUp() {
        if (!room.isValid() || this.DepthUIManager.isEnteringRoom) {
            return;
        }

        foreach (Transform c in ModalCanvas.transform) {
            if (c.gameObject.activeInHierarchy) {
                return;
            }
        }

        switch (room.roomType) {
            case DepthRoom.RoomType.Battle:
                bool D = !(DepthDataManager.currentDepth == null);
                
                // A battle needs an active depth and no floor change in progress.
                if (!D || this.DepthUIManager.isChangingFloor) {
                    return;
                }

                // Blocks entry once the acquired artifact count reaches the inventory limit. With
                // a limit of 30, a count of 30 leaves no free slot, so the modal is shown.
                if(PlayerDataController.PDM.getNumberofAcquiredArtifacts() >= OtherGameDataController.maxInventorySpace) {
                    this.DepthUIManager.WorldUIManager.showMessageModal(string.Format("Your Armory is full, please make sure to have at least 1 empty slot in the Armory"));
                    return;
                }
                // Sets the current depth room, level, Normal difficulty and a null dungeon before
                // either path, so the level modal and EnterRoom both read the same state.
                DepthDataManager.currentDepth.currentRoom = this.room;
                LevelDataController.LDM.currentSelectedDifficulty = Level.DifficultyData.Normal;
                LevelDataController.LDM.CurrentLevel = room.level;
                LevelDataController.LDM.CurrentDungeon = null;
                if (room.showDetail) {
                    LevelDataController.LDM.currentSelectedDifficulty = Level.DifficultyData.Normal;
                    this.DepthUIManager.WorldUIManager.showLevelModal(room.level, true);
                }
                else {
                    this.DepthUIManager.EnterRoom(room);
                }
                break;
            case DepthRoom.RoomType.AbandonedWealth:
                this.DepthUIManager.TakeWealth(room);
                break;
            case DepthRoom.RoomType.Altar:
                this.DepthUIManager.ActivateAltar(room);
                break;
            // Marks the room completed and refreshes its card through the roomObj set by
            // SpawnAndDisplayDepthRoom. The tooltip then reads "Completed" before the potion takes
            // effect.
            case DepthRoom.RoomType.CursedPotion:
                room.completed = true;
                room.roomObj.GetComponent<DepthRoomCardUI>().Refresh();
                this.DepthUIManager.TakeCursedPotion(room);
                break;
            case DepthRoom.RoomType.Entrance:
                this.DepthUIManager.GoPreviousFloor();
                break;
            case DepthRoom.RoomType.Exit:
                this.DepthUIManager.GoNextFloor();
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// Takes this card's tooltip out of the shared list so it stops showing once the card is gone.
    /// </summary>
    void OnDestroy() {
        if (RoomTooltip != null && ToolTipController != null) {
            ToolTipController.icons.Remove(RoomTooltip);
        }
    }

    /// <summary>
    /// Disabling also removes the tooltip; it is not added back on enable unless Refresh runs
    /// again.
    /// </summary>
    void OnDisable() {
        if (RoomTooltip != null && ToolTipController != null) {
            ToolTipController.icons.Remove(RoomTooltip);
        }
    }

    /// <summary>
    /// Polled every frame so the collider follows the overlay without any event wiring.
    /// </summary>
    void Update() {
        if (mouseCollider != null) {
            mouseCollider.enabled = isClickable();
        }
    }

    bool isClickable() {
        if (this.DepthUIManager.WorldUIManager.ModalDisabledOverlay.activeInHierarchy) {
            return false;
        }
        return true;
    }

    public void Setroom(DepthRoom depthRoom) {
        this.room = depthRoom;
        Refresh();
    }

    /// <summary>
    /// With no room set, it returns without touching the tooltip. Otherwise it removes the previous
    /// Icon before adding a new one, so repeated refreshes leave one entry per card.
    /// </summary>
    public void Refresh() {
        if (room == null) {
            return;
        }
        
        if (RoomTooltip != null && ToolTipController != null) {
            ToolTipController.icons.Remove(RoomTooltip);
        }
        setUpRoomToolTip(this);
    }

    /// <summary>
    /// Returns tooltip lines describing what the room holds. A completed room of any type gets only
    /// the "Completed" line.
    /// </summary>
    public List<string> getRoomContentDescByRoomType(DepthRoom depthRoom) {
        if (depthRoom.completed) {
            List<string> completedDesc = new List<string>();
            completedDesc.Add("[s]Completed");
            return completedDesc;
        }
        switch (depthRoom.roomType) {
            case DepthRoom.RoomType.Battle:
                List<string> roomContentDesc = new List<string>();

                // Uses the first difficulty entry only. More than two bosses, for example three,
                // adds the "more monsters" line.
                bool hasMonsters = depthRoom.level.Difficulties[0].Bosses.Count > 2;
                if (hasMonsters) {
                    roomContentDesc.Add("[s]Contains more monsters[6]");
                }

                bool containsStronger = MonsterModManager.MMC.getNumOfAttributesByCategory(depthRoom.monsterModsAttributes, MonsterModAttribute.DepthModCategory.STRONGER) > 0;
                if (containsStronger) {
                    string depenModDesc1 = string.Format("[s]{0}[6]", MonsterModManager.MMC.getDepthModDescriptionByCategory(MonsterModAttribute.DepthModCategory.STRONGER));
                    roomContentDesc.Add(depenModDesc1);
                }
                bool containsEnchanted = MonsterModManager.MMC.getNumOfAttributesByCategory(depthRoom.monsterModsAttributes, MonsterModAttribute.DepthModCategory.ENCHANTED) > 0;
                if (containsEnchanted) {
                    string depenModDesc1 = string.Format("[s]{0}[6]", MonsterModManager.MMC.getDepthModDescriptionByCategory(MonsterModAttribute.DepthModCategory.ENCHANTED));
                    roomContentDesc.Add(depenModDesc1);
                }
                bool containsEnhanced = MonsterModManager.MMC.getNumOfAttributesByCategory(depthRoom.monsterModsAttributes, MonsterModAttribute.DepthModCategory.ENHANCED) > 0;
                if (containsEnhanced) {
                    string depenModDesc1 = string.Format("[s]{0}[6]", MonsterModManager.MMC.getDepthModDescriptionByCategory(MonsterModAttribute.DepthModCategory.ENHANCED));
                    roomContentDesc.Add(depenModDesc1);
                }
                // Adds a blank "[s]" spacer before the environmental-effect lines, but only when
                // at least one effect exists.
                if (depthRoom.level.Difficulties[0].EnvironmentalEffects.Count > 0) {
                    roomContentDesc.Add("[s]");
                }
                foreach (string key in depthRoom.level.Difficulties[0].EnvironmentalEffects) {
                    string effectDesc = string.Format("[s]Has {0} environmental effect[6]", UtilsManager.getEnvEffectByKey(key).ParentSkill.SkillName);
                    roomContentDesc.Add(effectDesc);
                }

                bool isBoss = depthRoom.battleRoomType.Contains(DepthRoom.BattleRoomType.DepthBoss);
                if (isBoss) {
                    // For a depth boss, names the first boss object of the first difficulty.
                    roomContentDesc.Add(string.Format("[s]Contains {0}[6]", depthRoom.level.Difficulties[0].BossesObj[0].BossName));
                }
                return roomContentDesc;
            case DepthRoom.RoomType.AbandonedWealth:
                List<string> attributeDescs = DepthDataManager.getDescriptionTextByAttributes(depthRoom.negativeEffect.attributes);
                foreach (OtherGameDataController.MaterialAcquiredData matAcquired in depthRoom.requriedMats) {
                    // Compares owned against required material counts. Needing 500 while owning
                    // 300 ends the line with "[1]"; owning 500 or more ends it with "[3]".
                    bool m = MaterialDataController.MATDM.getMaterialOwnedByKey(matAcquired.key) >= matAcquired.num;
                    attributeDescs.Add(
                        string.Format("[s]Requires {0} {1} to open{2}", matAcquired.num.ToString("n0"), MaterialDataController.MATDM.getMaterialByKey(matAcquired.key).Name, m ? "[3]" : "[1]")
                        );
                }
                return attributeDescs;
            case DepthRoom.RoomType.Altar:
                List<string> attributeDescs2 = new List<string>();
                foreach (string desc in DepthDataManager.getDescriptionTextByAttributes(depthRoom.negativeEffect.attributes)) {
                    attributeDescs2.Add(string.Format("[s]{0}[1]", desc));
                }
                return attributeDescs2;
            case DepthRoom.RoomType.Exit:
                List<string> attributeDescs3 = new List<string>();
                // The locked check reads this card's own room field; an unlocked exit gives an
                // empty list.
                if (room.locked) {
                    attributeDescs3.Add(string.Format("[s]{0}[1]", "The exit to the next floor is locked"));
                    attributeDescs3.Add(string.Format("[s]{0}[1]", "Complete at least one Monster Room to unlock"));
                    attributeDescs3.Add(string.Format("[s]{0}[1]", "Moving to the next floor will complete all Abandoned Wealth on the current floor"));
                }
                return attributeDescs3;
            default:
                return new List<string>();
        }
    }

    public List<string> getRoomRewardDescriptionByRoomType(DepthRoom depthRoom) {
        List<string> rewardDesc = new List<string>();
        switch (depthRoom.roomType) {
            case DepthRoom.RoomType.Battle:
                // The three bonus percentages appear only when the room has at least one monster
                // mod; reward attributes are listed either way.
                if(depthRoom.monsterModsAttributes.Count > 0) {
                    string expBonus = string.Format("[s]+{0}% EXP Gained[0]", MonsterModManager.MMC.getTotalEXPIncreaseByAttributes(depthRoom.monsterModsAttributes));
                    string goldBonus = string.Format("[s]+{0}% Gold Gained[0]", MonsterModManager.MMC.getTotalGOLDIncreaseByAttributes(depthRoom.monsterModsAttributes));
                    string dropRateBonus = string.Format("[s]+{0}% Drop Rate[0]", MonsterModManager.MMC.getTotalDROPRATEIncreaseByAttributes(depthRoom.monsterModsAttributes));
                    rewardDesc.Add(expBonus);
                    rewardDesc.Add(goldBonus);
                    rewardDesc.Add(dropRateBonus);

                }

                List<string> attributeDescs = DepthDataManager.getDescriptionTextByAttributes(depthRoom.rewardAttributes);
                foreach (string desc in attributeDescs) {
                    rewardDesc.Add(string.Format("[s]{0}[0]", desc));
                }
                break;
            case DepthRoom.RoomType.Altar:
                List<string> attributeDescs2 = DepthDataManager.getDescriptionTextByAttributes(depthRoom.rewardEffect.attributes);
                foreach (string desc in attributeDescs2) {
                    rewardDesc.Add(string.Format("[s]{0}[0]", desc));
                }
                break;
            case DepthRoom.RoomType.AbandonedWealth:
                foreach (WealthAttribute wa in depthRoom.abandonedWealthAttributes) {
                    rewardDesc.Add(string.Format("[s]{0}[0]", wa.label));
                }
                break;
            case DepthRoom.RoomType.Entrance:
                rewardDesc.Add(string.Format("[s]Go back to the previous floor"));
                break;
            case DepthRoom.RoomType.Exit:
                rewardDesc.Add(string.Format("[s]Descend to the next floor"));
                break;
        }
        return rewardDesc;
    }

    /// <summary>
    /// Entrance, Exit and any other type fall through to an empty string.
    /// </summary>
    public string getRoomDescriptionByRoomType(DepthRoom depthRoom) {
        switch (depthRoom.roomType) {
            case DepthRoom.RoomType.Battle:
                if (depthRoom.isBoss) {
                    return "Fight monsters to complete the depth";
                }
                return "Fight monsters to move deeper into the depth";
            case DepthRoom.RoomType.AbandonedWealth:
                return "Acquire lost treasures at a cost of gold and time";
            case DepthRoom.RoomType.Altar:
                return "Gain a buff and a debuff for the rest of the depth";
            case DepthRoom.RoomType.CursedPotion:
                return "Replaces all monster rooms with a single cursed room on this level";
        }
        return string.Empty;
    }

    /// <summary>
    /// Any type not listed gets the generic label "Room".
    /// </summary>
    public string getRoomTypeLabelByRoomType(DepthRoom depthRoom) {
        switch (depthRoom.roomType) {
            case DepthRoom.RoomType.Battle:
                return "Monster Room";
            case DepthRoom.RoomType.AbandonedWealth:
                return "Abandoned Wealth";
            case DepthRoom.RoomType.Altar:
                return "Altar";
            case DepthRoom.RoomType.Entrance:
                return "Entrance";
            case DepthRoom.RoomType.CursedPotion:
                return "Cursed Potion";
            case DepthRoom.RoomType.Exit:
                return "Next Floor";
        }
        return "Room";
    }

    /// <summary>
    /// Builds the tooltip Icon, stores it in RoomTooltip and registers it with ToolTipController.
    /// It reads cam and ToolTipController from this component, so both must be set before the first
    /// call.
    /// </summary>
    public Icon setUpRoomToolTip(DepthRoomCardUI DepthRoomCardUI) {


        RectTransform rt = DepthRoomCardUI.GetComponent<RectTransform>();
        // Turns the card's world position into a screen point, then into GUI coordinates, and uses
        // that as the centre of the hover rectangle.
        Vector3 screenPos = UtilsManager.UTILM.ScreenToGUIPoint(cam.WorldToScreenPoint(DepthRoomCardUI.transform.position));

        // Abs keeps the rectangle's size positive when the card is scaled by a negative factor.
        float width = Mathf.Abs(rt.rect.width * rt.transform.localScale.x);
        float height = Mathf.Abs(rt.rect.height * rt.transform.localScale.y);

        Icon icon = new Icon(IconType.GameObject, null, null, new Rect(screenPos.x - width / 2, screenPos.y - height / 2, width, height), DepthRoomCardUI.getRoomTypeLabelByRoomType(DepthRoomCardUI.room));

        // Union keeps only distinct strings. Duplicate content lines collapse, and at the reward
        // merge below, the two "[s]" spacers collapse into one and any reward line equal to an
        // earlier line is dropped.
        icon.icon_descOverride = icon.icon_descOverride.Union(DepthRoomCardUI.getRoomContentDescByRoomType(DepthRoomCardUI.room)).ToList();
        icon.icon_descOverride.Add("[s]");
        icon.icon_descOverride.Add("[s]");

        icon.icon_descOverride = icon.icon_descOverride.Union(DepthRoomCardUI.getRoomRewardDescriptionByRoomType(DepthRoomCardUI.room)).ToList();
        icon.icon_descOverride.Add("[s]");
        icon.icon_descOverride.Add("[s]");
        icon.icon_descOverride.Add(string.Format("[s]{0}[2]", DepthRoomCardUI.getRoomDescriptionByRoomType(DepthRoomCardUI.room)));

        // Kept so Refresh, OnDisable and OnDestroy can remove exactly this Icon later.
        DepthRoomCardUI.RoomTooltip = icon;

        ToolTipController.icons.Add(icon);

        return icon;
    }
}
