/*
 * Drives one tab button of a level description modal. Update reapplies the locked tint every
 * frame, and the visibility of activeObjs and inActiveObjs, from isLocked and isActive. Those
 * flags are set elsewhere. Hovering shows an Outline child, and a click routes by view to the
 * chaos, loot or boss info display of whichever modal is assigned.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelDescriptionModalBtn : MonoBehaviour {

	public LevelDescriptionModalController LevelDescriptionModalController;

	public DepthLevelDescriptionModal DepthLevelDescriptionModal;

	public string view = "BOSS_INFO";

	public List<SpriteRenderer> baseSprites = new List<SpriteRenderer>();

	public List<GameObject> activeObjs = new List<GameObject>();

	public List<GameObject> inActiveObjs = new List<GameObject>();

	public HoverTooltip HoverTooltip;

	public bool isLocked = false;

	public bool isSelected = false;

	public bool isActive = false;

	/// <summary>
	/// Sets the tooltip only for the three known view names; any other value leaves tooltipText
	/// unchanged.
	/// </summary>
	void Start(){
		if(this.view == "BOSS_INFO_VIEW"){
			this.HoverTooltip.tooltipText = string.Format("<color=#FF911F>Boss Journal</color> - Contains information about the boss or level");
		} else if(this.view == "CHAOS_VIEW"){
			this.HoverTooltip.tooltipText = string.Format("<color=#FF911F>Chaos Pillar</color> - Use it to increase the difficulty of the boss or level");
		} else if(this.view == "LOOT_VIEW"){
			this.HoverTooltip.tooltipText = string.Format("<color=#FF911F>Loot</color> - Contains information about the boss or the level's loot");
		}
	}

	void Update(){
		// Locked buttons are tinted dark grey and unlocked ones white; the loot branch below can
		// override this in the same frame.
		foreach(SpriteRenderer sprite in this.baseSprites){
			sprite.color = this.isLocked ? OtherGameDataController.DarkGreyColor : OtherGameDataController.WhiteColor;
		}

		// activeObjs are shown only while isActive and inActiveObjs only while it is false;
		// SetActive is called only on a mismatch.
		foreach(GameObject obj in this.activeObjs){
			if(!this.isActive && obj.activeInHierarchy){
				obj.SetActive(false);
			}

			if(this.isActive && !obj.activeInHierarchy){
				obj.SetActive(true);
			}
		}

		foreach(GameObject obj in this.inActiveObjs){
			if(this.isActive && obj.activeInHierarchy){
				obj.SetActive(false);
			}

			if(!this.isActive && !obj.activeInHierarchy){
				obj.SetActive(true);
			}
		}


		// Unlocked loot buttons end the frame light purple when active and white otherwise.
		if(this.view == "LOOT_VIEW" && !this.isLocked){
			foreach(SpriteRenderer sprite in this.baseSprites){
				if(!this.isActive && sprite.color != OtherGameDataController.WhiteColor){
					sprite.color = OtherGameDataController.WhiteColor;
				}
				if(this.isActive && sprite.color != OtherGameDataController.LightPurpleColor){
					sprite.color = OtherGameDataController.LightPurpleColor;
				}
			}
		}
	}

	private void OnMouseEnter(){		
       // Every child named Outline is shown, with one hover sound per such child.
       foreach(Transform child in transform){
			if(child.name == "Outline"){
				child.gameObject.SetActive(true);
				AudioManager.PlayOneShotAudio("UI_OUTLINE_HOVER", -1f, false);
			}
		}
	}

    private void OnMouseExit(){
		foreach(Transform child in transform){
			if(child.name == "Outline"){
				child.gameObject.SetActive(false);
			}
		}
    }

	private void OnMouseUp(){
		switch(this.view){
			case "BOSS_INFO_VIEW":
				AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK_SECONDARY", -1f, false);
				this.LevelDescriptionModalController.displayBossInfoView();
				break;
			case "CHAOS_VIEW":
				AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK_SECONDARY", -1f, false);
				// The depth modal takes priority when both are assigned; boss info always goes to
				// LevelDescriptionModalController.
				if(this.DepthLevelDescriptionModal != null){
					this.DepthLevelDescriptionModal.displayChaosView();
				} else if(this.LevelDescriptionModalController != null){
					this.LevelDescriptionModalController.displayChaosView();
				}
				break;
			case "LOOT_VIEW":
				AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK_SECONDARY", -1f, false);
				if(this.DepthLevelDescriptionModal != null){
					this.DepthLevelDescriptionModal.displayLootView();
				} else if(this.LevelDescriptionModalController != null){
					this.LevelDescriptionModalController.displayLootView();
				}
				break;
			default:
				break;
		}
	}
}
