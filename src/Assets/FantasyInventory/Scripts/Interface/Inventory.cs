/*
 * Runs the armory inventory screen. It loads the player's saved artifacts into a bag list and an
 * equipped list. It shows them through the Bag and Equipment views, and routes the static drag,
 * drop, double-click and right-click callbacks of InventoryItem into equip, swap, unequip, socket
 * and sell actions. Most actions first change player data through PlayerDataController and then
 * call Refresh, which applies the slot filter, the flag filters, the search text and the sort
 * order before rebuilding both views. SelectedItemObj is the state most actions share, and it is
 * kept in step with CraftingManager.selectedArtifactItem. OnEnable has to run before any
 * interaction, because it installs the callbacks and starts the first load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.FantasyInventory.Scripts.Data;
using Assets.FantasyInventory.Scripts.Enums;
using Assets.FantasyInventory.Scripts.Interface.Elements;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.FantasyInventory.Scripts.Interface
{
    /// <summary>
    /// Refresh overrides the base workspace method and is the one place where both views are
    /// rebuilt from currentInventory and currentEquippedItems. Nothing in this class assigns the
    /// view, button and manager references, so they must be set before OnEnable runs, since
    /// OnEnable reads several of them.
    /// </summary>
    public class Inventory : ItemWorkspace
    {
        /// <summary>
        /// Equipment is always given currentEquippedItems unchanged, while Bag is given a filtered
        /// and sorted copy built in Refresh, so the bag view and currentInventory can hold
        /// different items.
        /// </summary>
        public Equipment Equipment;
        public ScrollInventory Bag;

        /// <summary>
        /// SelectItem decides, for each selected artifact, whether these action buttons are shown
        /// and whether they can be clicked. initInventoryCO hides all of them until an item is
        /// selected again.
        /// </summary>
        public Button UpgradeButton;
        public Button MutateButton;
        public Button InitAugmentButton;
        public Button AugmentButton;
        public Button LockAugmentButton;

        /// <summary>
        /// SelectItem shows exactly one of the two sell containers, the artifact one or the
        /// material one, depending on item.isArtifact. Their sell labels are written with the same
        /// price.
        /// </summary>
        public GameObject craftNSellContainer_ARTIFACT;
        public Button craftNSellContainer_ARTIFACT_CRAFT_BTN;
        public Button craftNSellContainer_ARTIFACT_BACK_BTN;
        public Button craftNSellContainer_ARTIFACT_SELL_BTN;

        public GameObject craftNSellContainer_MATERIAL;
        public Button craftNSellContainer_MATERIAL_CRAFT_BTN;
        public Button craftNSellContainer_MATERIAL_BACK_BTN;
        public Button craftNSellContainer_MATERIAL_SELL_BTN;
        public Button craftNSellContainer_MATERIAL_SELL_ALL_BTN;
        public Button craftNSellContainer_MATERIAL_UPGRADE_BTN;
        


        /// <summary>
        /// showCraftView and showInventoryView switch these two views in opposite directions,
        /// together with the craft and back buttons of both containers.
        /// </summary>
        public GameObject CraftView;
        public GameObject InventoryView;

        public Text InventorySpaceText;

        /// <summary>
        /// Holds the unequipped artifacts of the current loadout. Equip replaces this list with a
        /// new instance instead of removing from it, so any other reference to the old list does
        /// not see the change.
        /// </summary>
        public List<Item> currentInventory;
        /// <summary>
        /// Holds one Item per artifact equipped in the selected loadout. Equip, UnEquip, Remove,
        /// Swap and UnEquipAll move Items between this list and currentInventory so the two lists
        /// never have to be rebuilt from save data.
        /// </summary>
        public List<Item> currentEquippedItems;
        public ScreenManager ScreenManager;
        public Button Sort_RarityBtn;
        public Button Sort_ItemLevel;
        public Button Sort_Latest;
        /// <summary>
        /// Refresh resets the colour of each slot-type filter button and then highlights the one
        /// that matches currentFilter.
        /// </summary>
        public Button Filter_WeaponBtn;
        public Button Filter_ArmorBtn;
        public Button Filter_AccessoryBtn;
        public Button Filter_MapBtn;
        public Button Filter_CurrencyBtn;
        public Button Filter_TarotCardBtn;
        public Button Filter_GemBtn;
        public Button Filter_OtherBtn;

        /// <summary>
        /// Each of these flags is flipped by its matching filter method. In Refresh the augmented,
        /// socket, mutated and upgraded flags narrow the list one after another, so when several
        /// are set only items meeting all of them remain.
        /// </summary>
        public Button Filter_AugmentedBtn;
        bool filter_augmented = false;
        public Button Filter_HasSocketBtn;
        bool filter_hasSocket = false;
        public Button Filter_UpgradedBtn;
        bool filter_upgraded = false;
        public Button Filter_MutatedBtn;
        bool filter_mutated = false;
        public Button Filter_CorruptedBtn;
        bool filter_corrupted = false;

        public GameObject ItemView;
        public GameObject CurrencyView;
        public GameObject TarotCardsView;
        public GameObject TarotCardInfoView;

        /// <summary>
        /// There are seven loadout selector buttons. UpdateEquipmentSlotsBtns maps
        /// selectedEquipmentSaveSlot 0 to 6 onto buttons 1 to 7.
        /// </summary>
        public GameObject Equipmentslot1Btn;
        public GameObject Equipmentslot2Btn;
        public GameObject Equipmentslot3Btn;
        public GameObject Equipmentslot4Btn;
        public GameObject Equipmentslot5Btn;
        public GameObject Equipmentslot6Btn;
        public GameObject Equipmentslot7Btn;

        /// <summary>
        /// OnEnable sets the lock overlay and the three fragment images from floor records and from
        /// the ASTRAL_FRAGMENT material count.
        /// </summary>
        public GameObject WeaponBonusSlot_Locked;
        public Image ASTRAL_FRAGMENT_LEFT;
        public Image ASTRAL_FRAGMENT_MID;
        public Image ASTRAL_FRAGMENT_RIGHT;
        public CraftingManager CraftingManager;

        /// <summary>
        /// Stores a SortType cast to int; with the enum's default values ItemLevel is 0, Rarity is
        /// 1 and Time is 2. It starts on Time, so the newest save ids come first.
        /// </summary>
        private int currentSortType = (int)SortType.Time;
        /// <summary>
        /// An empty string turns the text filter off; filterArtifactBySearchString sets it, and
        /// clearFilter does not reset it.
        /// </summary>
        private string searchString = string.Empty;


        /// <summary>
        /// Equip, UnEquip and Remove act only when this is Armory. DoubleClickEquip and canEquip
        /// also refuse any other type.
        /// </summary>
        public InventoryType inventoryType;

        /// <summary>
        /// The drag callbacks set and clear this flag. The right-click handler will not sell a bag
        /// artifact while it is true.
        /// </summary>
        public bool isDragging = false;

        /// <summary>
        /// The InventoryItem callbacks are assigned with "=", so this replaces any handlers that
        /// were installed before, and the Inventory enabled most recently receives every item
        /// event.
        /// </summary>
        public void OnEnable()
        {
            InventoryItem.OnItemSelected = SelectItem;
            // Dragging an artifact selects it first, so that the drop handler, Equip, Swap and
            // Remove, which all read SelectedItemObj, act on the artifact being dragged.
            InventoryItem.OnDragStarted = (item) =>
            {
                this.isDragging = true;
                // select item onclick if it's an artifact
                if(item.isArtifact)
                {
                    SelectItem(item);
                }
                
            };
            InventoryItem.OnDragFinished = (item) =>
            {
                this.isDragging = false;
            };
            // OnDrop
            InventoryItem.OnDragCompleted = (item) =>
            {
                // A non-artifact here is a stackable material being moved between the bag and a
                // socket of the selected artifact. Dropping it on the bag unsockets it using the
                // item's own socketIndex. Dropping it on a socket inserts one unit by material key
                // at the hovered socket index.
                if(!item.isArtifact)
                {
                    if(DragReceiver.isHoverBag)
                    {
                        SocketDataController.UnSocketArtifact(this.SelectedItemObj.ArtifactSaveInfo,item.socketIndex);
                    }
                    else if(DragReceiver.isHoverSocketDrop)
                    {
                        SocketDataController.SocketArtifact(this.SelectedItemObj.ArtifactSaveInfo,item.StackableMaterial.Key,DragReceiver.hoveredSocketIndex);
                    }

                    // After a socket change, the socket panels, the bag, the crafting inventory
                    // and the legendary-duplicate check are all refreshed. The return keeps the
                    // artifact branches below from running.
                    ItemInfo.refreshSockets(this.SelectedItemObj);
                    ItemInfo.refreshSocketDesc(this.SelectedItemObj);
                    Refresh();
                    CraftingManager.refreshInventory();
                    this.validateLegendary();
                    return;
                }
                else if(Bag.containsArtifact(item.ArtifactSaveInfo.savedArtifactId))
                {
                    // The hovered position is turned into a slot, and FindItem returns the item
                    // equipped there, or null when the slot is empty.
                    var newSlotType = Equipment.getItemSlotByPosition(DragReceiver.hoveredSlotPosition);
                    var slotItem = Equipment.FindItem( newSlotType );
    
                    if(slotItem == null)
                    {
                        Equip();
                    }
                    else if(slotItem != null)
                    {
                        Swap(slotItem);
                    }
                }
                else
                {
                    Debug.Log("Remove");
                    this.Remove();
                }
            };
            // Materials ignore double clicks. For artifacts, both DoubleClickEquip and Remove act
            // on SelectedItemObj rather than on the item passed in.
            InventoryItem.OnDoubleClick = (item) => {
                
                if(!item.isArtifact)
                    return;

                if(Bag.containsArtifact(item.ArtifactSaveInfo.savedArtifactId))
                    this.DoubleClickEquip();
                else
                    this.Remove();

             };
            // Right click on a material does one of two things. Outside sell mode, over a socket
            // of the selected artifact, it unsockets the material. In sell mode, away from
            // sockets, it sells one unit through SellMats with all set to false.
            InventoryItem.OnRightClick = (item) =>
            {
                if(!item.isArtifact)
                {
                    if(!CursorUIManager.CURSORUIM.isSelling && SelectedItemObj.isArtifact && DragReceiver.isHoverSocket)
                    {
                        // Unsocket from artifact from armory
                        SocketDataController.UnSocketArtifact(this.SelectedItemObj.ArtifactSaveInfo,item.socketIndex);
                        ItemInfo.Initialize(this.SelectedItemObj, this.SelectedItemObj.Params);
                        Refresh();
                    }
                    else if(CursorUIManager.CURSORUIM.isSelling && !item.isArtifact && !DragReceiver.isHoverSocket)
                    {
                         // sell all stackable from bag
                        SellMats(false, item);
                    }

                    return;
                }
                // In sell mode, a bag artifact is sold after its optional Animator plays the
                // Pressed trigger. Outside that case, an artifact found only in the equipment is
                // unequipped instead.
                if(Bag.containsArtifact(item.ArtifactSaveInfo.savedArtifactId) && CursorUIManager.CURSORUIM.isSelling && !this.isDragging)
                {
                    if(item.ItemGameObject.GetComponent<Animator>())
                        item.ItemGameObject.GetComponent<Animator>().SetTrigger("Pressed");
                    this.Sell(item);
                }
                else if(!Bag.containsArtifact(item.ArtifactSaveInfo.savedArtifactId) 
                && Equipment.containsArtifact(item.ArtifactSaveInfo.savedArtifactId))
                {
                    this.UnEquip(item);
                }
            };

            // Each of the three floor records is compared with the same tier. For example, with a
            // tier of 5 and records of 10, 10 and 3, the third check fails, so the locked overlay
            // stays visible; it hides only when all three records reach the tier.
            bool is_chaos1_available = PlayerDataController.PDM.currentPlayerData.highestOrraFloor >= GlobalConfigManager.CHAOS_SLOT_TRIO_TIER;
            bool is_chaos2_available = PlayerDataController.PDM.currentPlayerData.highestMevorFloor >= GlobalConfigManager.CHAOS_SLOT_TRIO_TIER;
            bool is_chaos3_available = PlayerDataController.PDM.currentPlayerData.highestEdwinFloor >= GlobalConfigManager.CHAOS_SLOT_TRIO_TIER;
            // The fragment count lights the three images from left to right. A count of 2 gives
            // white left and middle images and a dark grey right image; a count of 0 leaves all
            // three grey.
            float myFragNum = MaterialDataController.MATDM.getMaterialOwnedByKey("ASTRAL_FRAGMENT");
            ASTRAL_FRAGMENT_LEFT.color = myFragNum >= 1? OtherGameDataController.WhiteColor:OtherGameDataController.DarkGreyColor;
            ASTRAL_FRAGMENT_MID.color = myFragNum >= 2? OtherGameDataController.WhiteColor:OtherGameDataController.DarkGreyColor;
            ASTRAL_FRAGMENT_RIGHT.color = myFragNum >= 3? OtherGameDataController.WhiteColor:OtherGameDataController.DarkGreyColor;
            WeaponBonusSlot_Locked.gameObject.SetActive(!is_chaos1_available || !is_chaos2_available || !is_chaos3_available);
            
            // initInventory starts a coroutine, so the tutorial check runs before the lists and
            // views have finished rebuilding.
            this.initInventory();
            DisplayTUT();
        }

        /// <summary>
        /// The callbacks installed in OnEnable are left in place when the component is disabled.
        /// </summary>
        public void OnDisable()
        {
        }

        /// <summary>
        /// The tutorial modal is shown each time the screen is enabled while hasSeenArmoryTUT is
        /// false; this method never sets the flag.
        /// </summary>
        private void DisplayTUT()
        {
            if (!PlayerDataController.PDM.currentPlayerData.hasSeenArmoryTUT)
            {
                ScreenManager.showTutArmoryModal();
            }
        }


        /// <summary>
        /// The three sort buttons are recoloured every frame from currentSortType, so calling
        /// sort() is enough to move the highlight.
        /// </summary>
        public void Update()
        {
            Sort_Latest.GetComponent<UnityEngine.UI.Image>().color = (currentSortType == (int)SortType.Time) ? OtherGameDataController.mainBtnSelectedColor: OtherGameDataController.WhiteColor;
            Sort_RarityBtn.GetComponent<UnityEngine.UI.Image>().color = (currentSortType == (int)SortType.Rarity) ? OtherGameDataController.mainBtnSelectedColor: OtherGameDataController.WhiteColor;
            Sort_ItemLevel.GetComponent<UnityEngine.UI.Image>().color = (currentSortType == (int)SortType.ItemLevel) ? OtherGameDataController.mainBtnSelectedColor: OtherGameDataController.WhiteColor;

            
        }

        /// <summary>
        /// Builds one Item for every owned material whose type is not OTHER, with ItemId.Undefined
        /// and the owned amount as Count, despite the local name. Refresh uses this list in place
        /// of artifacts when the GEM filter is active. Materials with zero owned are skipped.
        /// </summary>
        public List<Item> updateMaterials()
        {
            List<Item> tarotCards = new List<Item>();

            foreach(var matSaveInfo in PlayerDataController.PDM.currentPlayerData.stackableMaterials)
            {
                StackableMaterial mat =  MaterialDataController.MATDM.getMaterialByKey(matSaveInfo.Key);
                if(matSaveInfo.owned >0 && mat.materialType != StackableMaterial.MaterialType.OTHER)
                {
                    Item tarot = new Item(
                        ItemId.Undefined,
                        matSaveInfo.owned,
                        mat
                    );
                    tarotCards.Add(tarot);
                }
            }
            return tarotCards;
        }

        /// <summary>
        /// Does the same as updateMaterials for OTHER materials only; the two lists together cover
        /// every material with a positive owned count.
        /// </summary>
        public List<Item> updateOtherMaterials()
        {
            List<Item> others = new List<Item>();

            foreach(var matSaveInfo in PlayerDataController.PDM.currentPlayerData.stackableMaterials)
            {
                StackableMaterial mat =  MaterialDataController.MATDM.getMaterialByKey(matSaveInfo.Key);
                if(matSaveInfo.owned >0 && mat.materialType == StackableMaterial.MaterialType.OTHER)
                {
                    Item item = new Item(
                        ItemId.Undefined,
                        matSaveInfo.owned,
                        mat
                    );
                    others.Add(item);
                }
            }
            return others;
        }

        /// <summary>
        /// Coroutine wrapper. Callers such as SelectEquipmentSlot and the bulk sells return before
        /// the equipped list and the views are rebuilt.
        /// </summary>
        private void initInventory(bool alsoRefresh = false)
        {
            StartCoroutine(initInventoryCO(alsoRefresh));
        }
        /// <summary>
        /// UpdateEquipmentSlotsBtns and the loop that refills currentInventory run at once. The
        /// nested coroutine then yields a frame, so the rebuild of currentEquippedItems, the views
        /// and the buttons happens at least one frame after the call.
        /// </summary>
        private IEnumerator initInventoryCO(bool alsoRefresh = false)
        {
            UpdateEquipmentSlotsBtns();
            yield return StartCoroutine(LoadCurrentInventoryFromSave(false));

            currentEquippedItems = LoadCurrentEquippedFromSave();

            // The bag first receives the unfiltered list. Refresh then applies filters and sort:
            // showInventoryView below always calls Refresh, so with alsoRefresh set, Refresh runs
            // twice.
            Bag.Initialize(ref currentInventory);
            Equipment.Initialize(ref currentEquippedItems);
            ItemInfo.Reset();

            if(alsoRefresh)
                Refresh();
            
            // Every action button is hidden here. The reselect below turns the right ones back on
            // when a valid artifact is still selected.
            UpgradeButton.gameObject.SetActive(false);
            MutateButton.gameObject.SetActive(false);
            InitAugmentButton.gameObject.SetActive(false);
            AugmentButton.gameObject.SetActive(false);
            LockAugmentButton.gameObject.SetActive(false);
            craftNSellContainer_ARTIFACT.gameObject.SetActive(false);
            craftNSellContainer_MATERIAL.gameObject.SetActive(false);

            this.showInventoryView();

            // The selection is reselected only if it is an artifact with save info and a non-empty
            // key. A selected material, or no selection, leaves the buttons hidden and the info
            // panel reset.
            if(this.SelectedItemObj !=null && this.SelectedItemObj.ArtifactObject!=null && this.SelectedItemObj.ArtifactSaveInfo!=null && this.SelectedItemObj.ArtifactObject.Key!=string.Empty)
                SelectItem(this.SelectedItemObj);

            // Shows the acquired-artifact count against the maximum, for example "37 / 100".
            InventorySpaceText.text = string.Format ("{0} / {1}", PlayerDataController.PDM.getNumberofAcquiredArtifacts() ,OtherGameDataController.maxInventorySpace);
            
            yield return null;
        }

        /// <summary>
        /// Skips save entries whose ArtifactKey does not resolve to an Artifact. Unless
        /// includeEquipped is set, it also skips ids equipped in the current loadout, so with the
        /// false used here an artifact is never in both the bag and the equipment lists.
        /// </summary>
        private IEnumerator LoadCurrentInventoryFromSave(bool includeEquipped = false )
        {
            currentInventory.Clear();

            foreach(var artifactinfo in PlayerDataController.PDM.currentPlayerData.ArtifactSaveData)
            {
                Artifact currentArtifact =  ArtifactDataController.ADM.getArtifactByKey(artifactinfo.ArtifactKey);
                if(currentArtifact!= null && (!PlayerDataController.PDM.getCurrentlyEquippedArtifactSaveIds().Contains(artifactinfo.savedArtifactId) || includeEquipped ))
                {
                    Item item = new Item(
                        currentArtifact.ItemId,
                        1,
                        currentArtifact,
                        artifactinfo
                    );
                    // Only bag items get this flag; items built by LoadCurrentEquippedFromSave
                    // keep the default.
                    item.perfectParticleVisibleInsideMask = true;
                    currentInventory.Add(item);
                }
            }

            yield return null;
        }

        /// <summary>
        /// Builds one Item per equipped save id, with a count of 1, in the order the ids are
        /// returned for the selected loadout.
        /// </summary>
        public List<Item> LoadCurrentEquippedFromSave()
        {
            List<Item> items = new List<Item>();
            
            foreach(int saveArtifactId in PlayerDataController.PDM.getCurrentlyEquippedArtifactSaveIds())
            {
                ArtifactSaveInfo aSaveInfo =  PlayerDataController.PDM.getArtifactSaveInfoById(saveArtifactId);
                Artifact currentArtifact =  ArtifactDataController.ADM.getArtifactByKey(aSaveInfo.ArtifactKey);
                Item item = new Item(
                        currentArtifact.ItemId,
                        1,
                        currentArtifact,
                        aSaveInfo
                 );
                items.Add(item);
            }

            return items;
        }

        /// <summary>
        /// Searches the bag first and then the equipment, and returns the first match or null.
        /// ItemId comes from the Artifact definition, so two copies of the same artifact share an
        /// id and the bag copy is returned.
        /// </summary>
        public Item getItemById(ItemId id)
        {
            foreach( Item item in this.currentInventory)
            {
                if(item.Id == id)
                    return item;
            }

            foreach( Item item in this.currentEquippedItems)
            {
                if(item.Id == id)
                    return item;
            }

            return null;
        }

        /* Code Section: Events (selecting, equiping, sorting, filtering) */
        public void SelectItem(Item item)
        {
            // The selection is also given to CraftingManager, or cleared there for materials, and
            // the crafting panels are refreshed before the info panel is initialised for the item.
            SelectedItemObj = item;
            if(item.isArtifact)
            {
                this.CraftingManager.selectedArtifactItem = item;
            }
            else
            {
                this.CraftingManager.selectedArtifactItem = null;
            }
            this.CraftingManager.refreshInventory();
            this.CraftingManager.refreshOverview();
            this.CraftingManager.showOverView();
            this.CraftingManager.initTrioCraftingState();
            ItemInfo.Initialize(item, item.Params);

            // Exactly one of the two containers is visible after this: the artifact container for
            // artifacts, the material container for materials.
            craftNSellContainer_ARTIFACT.gameObject.SetActive(item.isArtifact);
            craftNSellContainer_MATERIAL.gameObject.SetActive(!item.isArtifact);

            if(item.isArtifact)
            {
                // Sell enabled
                craftNSellContainer_ARTIFACT_SELL_BTN.gameObject.SetActive(true);
                craftNSellContainer_MATERIAL_SELL_BTN.gameObject.SetActive(true);
                craftNSellContainer_ARTIFACT_CRAFT_BTN.gameObject.SetActive(true);
                craftNSellContainer_MATERIAL_CRAFT_BTN.gameObject.SetActive(true);

                this.TarotCardInfoView.SetActive(false);

                // The same base sell price labels both sell buttons, formatted with group
                // separators, so 12500 shows as "12,500" in an English culture.
                int sellGold = OtherGameDataController.getBaseSellGoldByArtifactSaveInfo(item.ArtifactSaveInfo);
                this.craftNSellContainer_ARTIFACT_SELL_BTN.transform.Find("CoinContainer").Find("Text").GetComponent<Text>().text =  sellGold.ToString("n0");
                this.craftNSellContainer_MATERIAL_SELL_BTN.transform.Find("CoinContainer").Find("Text").GetComponent<Text>().text =  sellGold.ToString("n0");
                
                // These are hidden for now and re-shown further down once their conditions are
                // known. Mutate is always shown again, the sell buttons only when sellGold is
                // above zero, and upgrade only below five upgrades.
                UpgradeButton.gameObject.SetActive(false);
                craftNSellContainer_ARTIFACT_SELL_BTN.gameObject.SetActive(false);
                craftNSellContainer_MATERIAL_SELL_BTN.gameObject.SetActive(false);
                MutateButton.gameObject.SetActive(false);

                // LockAugmentButton keeps this visibility, shown whenever the artifact has at
                // least one augmentation. AugmentButton's visibility, label and interactable state
                // are set again below from its gold cost.
                AugmentButton.gameObject.SetActive(AttributesManager.ATRM.getNumberofAugmentationBySaveInfo(SelectedItemObj.ArtifactSaveInfo) > 0);
                LockAugmentButton.gameObject.SetActive(AttributesManager.ATRM.getNumberofAugmentationBySaveInfo(SelectedItemObj.ArtifactSaveInfo) > 0);
                AugmentButton.transform.Find("CoinContainer").Find("Text").GetComponent<Text>().text =  OtherGameDataController.getBaseEssenceRerollCostBySaveInfo(SelectedItemObj.ArtifactSaveInfo).ToString();
                if(PlayerDataController.PDM.currentPlayerData.accumulatedEssenceEXP < OtherGameDataController.getBaseEssenceRerollCostBySaveInfo(SelectedItemObj.ArtifactSaveInfo))
                {
                    AugmentButton.GetComponent<Button>().interactable = false;
                }
                else
                {
                    AugmentButton.GetComponent<Button>().interactable = true;
                }
                // With all three augmentations locked there is nothing left to reroll, so the
                // reroll button is hidden.
                if(AttributesManager.ATRM.getNumberofLockedAugmentationBySaveInfo(SelectedItemObj.ArtifactSaveInfo) == 3)
                {
                    AugmentButton.gameObject.SetActive(false);
                }
                // With numOfUpgrade at 4 the button shows the next gold cost; at 5 it is hidden.
                // If the cost is 1000 and the player holds 900 gold, the button is visible but
                // cannot be clicked.
                if(item.ArtifactSaveInfo.numOfUpgrade < 5) // max upgrades per gear
                {
                    UpgradeButton.gameObject.SetActive(true);
                    int cost = OtherGameDataController.getBaseGoldUpgradeByArtifactSaveInfo(item.ArtifactSaveInfo);
                    UpgradeButton.transform.Find("CoinContainer").Find("Text").GetComponent<Text>().text =  cost.ToString();
                    if(PlayerDataController.PDM.currentPlayerData.gold < cost) 
                    {
                        UpgradeButton.GetComponent<Button>().interactable = false;
                    }
                    else
                    {
                        UpgradeButton.GetComponent<Button>().interactable = true;
                    }
                }
                else
                {
                    UpgradeButton.gameObject.SetActive(false);
                }

                // The init button shows only while the item has no augmentation at all, and the
                // reroll button only after it has one, not all three locked. At most one of the two
                // is ever visible.
                InitAugmentButton.gameObject.SetActive(AttributesManager.ATRM.getNumberofAugmentationBySaveInfo(item.ArtifactSaveInfo) == 0);
                // The init cost is always written and checked, even when the button is hidden, so
                // its label is current if the artifact loses its augmentations.
                int initAugmentcost = OtherGameDataController.getInitAugmentCostByArtifact(item.ArtifactObject, item.ArtifactSaveInfo) ;
                InitAugmentButton.transform.Find("CoinContainer").Find("Text").GetComponent<Text>().text = initAugmentcost.ToString();
                if(PlayerDataController.PDM.currentPlayerData.gold <  initAugmentcost) 
                {
                    InitAugmentButton.GetComponent<Button>().interactable = false;
                }
                else
                {
                    InitAugmentButton.GetComponent<Button>().interactable = true;
                }
                // The reroll button is shown when the artifact has augmentations and fewer than
                // three of them are locked. It can be clicked only while gold covers
                // getREAugmentCostByArtifact.
                AugmentButton.gameObject.SetActive(AttributesManager.ATRM.getNumberofAugmentationBySaveInfo(item.ArtifactSaveInfo) > 0 && AttributesManager.ATRM.getNumberofLockedAugmentationBySaveInfo(item.ArtifactSaveInfo) != 3);
                int reAugmentcost = OtherGameDataController.getREAugmentCostByArtifact(item.ArtifactObject, item.ArtifactSaveInfo);
                AugmentButton.transform.Find("CoinContainer").Find("Text").GetComponent<Text>().text = reAugmentcost.ToString();
                if(PlayerDataController.PDM.currentPlayerData.gold < reAugmentcost) 
                {
                    AugmentButton.GetComponent<Button>().interactable = false;
                }
                else
                {
                    AugmentButton.GetComponent<Button>().interactable = true;
                }
                // Mutation needs at least one MUTATION_CRYSTAL. The button stays visible for every
                // artifact, but cannot be clicked without a crystal.
                if(MaterialDataController.MATDM.getMaterialOwnedByKey("MUTATION_CRYSTAL") < 1) 
                {
                    MutateButton.GetComponent<Button>().interactable = false;
                }
                else
                {
                    MutateButton.GetComponent<Button>().interactable = true;
                }
                MutateButton.gameObject.SetActive(true);
                craftNSellContainer_ARTIFACT_SELL_BTN.gameObject.SetActive(sellGold > 0);
                craftNSellContainer_MATERIAL_SELL_BTN.gameObject.SetActive(sellGold > 0);
            }
            else
            {
                // Tarot card details appear only for materials of type TAROTCARD; other materials
                // hide that view and both craft buttons.
                this.TarotCardInfoView.SetActive(item.StackableMaterial.materialType == StackableMaterial.MaterialType.TAROTCARD);
                
                craftNSellContainer_ARTIFACT_CRAFT_BTN.gameObject.SetActive(false);
                craftNSellContainer_MATERIAL_CRAFT_BTN.gameObject.SetActive(false);

                // The sell-all price is the unit price times the stack count, rounded; 15 gold
                // times a Count of 7 gives 105. The sell-all button is shown only when that total
                // is positive.
                int sellGold = item.StackableMaterial.sellGold;
                int sellAllGold = Mathf.RoundToInt(item.StackableMaterial.sellGold * item.Count);
                this.craftNSellContainer_ARTIFACT_SELL_BTN.transform.Find("CoinContainer").Find("Text").GetComponent<Text>().text =  sellGold.ToString("n0");
                this.craftNSellContainer_MATERIAL_SELL_BTN.transform.Find("CoinContainer").Find("Text").GetComponent<Text>().text =  sellGold.ToString("n0");
                craftNSellContainer_ARTIFACT_SELL_BTN.gameObject.SetActive(sellGold > 0);
                craftNSellContainer_MATERIAL_SELL_BTN.gameObject.SetActive(sellGold > 0);
                craftNSellContainer_MATERIAL_SELL_ALL_BTN.gameObject.SetActive(sellAllGold>0);
                this.craftNSellContainer_MATERIAL_SELL_ALL_BTN.transform.Find("CoinContainer").Find("Text").GetComponent<Text>().text =  sellAllGold.ToString("n0");

                // The upgrade button shows the material's own icon and the number needed. It can
                // be clicked only when that many are owned; for example, needing 3 while owning 2
                // leaves it disabled.
                this.craftNSellContainer_MATERIAL_UPGRADE_BTN.transform.Find("CoinContainer").Find("Icon").GetComponent<Image>().sprite = item.StackableMaterial.Icon;
                this.craftNSellContainer_MATERIAL_UPGRADE_BTN.transform.Find("CoinContainer").Find("Text").GetComponent<Text>().text =  item.StackableMaterial.upgradeCount.ToString( "n0" );
                this.craftNSellContainer_MATERIAL_UPGRADE_BTN.gameObject.SetActive(item.StackableMaterial.isUpgradeable);
                this.craftNSellContainer_MATERIAL_UPGRADE_BTN.interactable = MaterialDataController.MATDM.getMaterialOwnedByKey(item.StackableMaterial.Key) >=  item.StackableMaterial.upgradeCount;
            }
        }

        /// <summary>
        /// The loadout index is saved first, so every later call that reads
        /// selectedEquipmentSaveSlot sees the new loadout. While the screen is active a full reload
        /// runs. Otherwise only the equipped list and the selection, restored from
        /// CraftingManager.PreviouslySelectedItemObj, are updated, since OnEnable reloads
        /// everything later anyway.
        /// </summary>
        public void SelectEquipmentSlot(int index)
        {
            PlayerDataController.PDM.currentPlayerData.selectedEquipmentSaveSlot = index;
             if(this.gameObject.activeInHierarchy==true)
             {
                //Load current inventory from user save data
                this.initInventory(true);
             }
             else
             {
                this.UpdateEquipmentSlotsBtns();

                //Load current inventory from user save data
                currentEquippedItems = LoadCurrentEquippedFromSave();
                Equipment.Initialize(ref currentEquippedItems);
                SelectedItemObj = this.CraftingManager.PreviouslySelectedItemObj;
                if(SelectedItemObj != null)
                { 
                    ItemInfo.Initialize(SelectedItemObj, SelectedItemObj.Params);
                }
                else
                {
                    ItemInfo.Reset();
                } 
             }   
        }

        /// <summary>
        /// All seven buttons are reset to the unselected colour, and then the one matching
        /// selectedEquipmentSaveSlot is highlighted. An index outside 0 to 6 leaves none
        /// highlighted.
        /// </summary>
        public void UpdateEquipmentSlotsBtns()
        {
            this.Equipmentslot1Btn.GetComponent<Image>().color = OtherGameDataController.mainBtnUnSelectedColor;
            this.Equipmentslot2Btn.GetComponent<Image>().color = OtherGameDataController.mainBtnUnSelectedColor;
            this.Equipmentslot3Btn.GetComponent<Image>().color = OtherGameDataController.mainBtnUnSelectedColor;
            this.Equipmentslot4Btn.GetComponent<Image>().color = OtherGameDataController.mainBtnUnSelectedColor;
            this.Equipmentslot5Btn.GetComponent<Image>().color = OtherGameDataController.mainBtnUnSelectedColor;
            this.Equipmentslot6Btn.GetComponent<Image>().color = OtherGameDataController.mainBtnUnSelectedColor;
            this.Equipmentslot7Btn.GetComponent<Image>().color = OtherGameDataController.mainBtnUnSelectedColor;

            if(PlayerDataController.PDM.currentPlayerData.selectedEquipmentSaveSlot == 0)
                this.Equipmentslot1Btn.GetComponent<Image>().color = OtherGameDataController.mainBtnSelectedColor;
            else if(PlayerDataController.PDM.currentPlayerData.selectedEquipmentSaveSlot == 1)
                this.Equipmentslot2Btn.GetComponent<Image>().color = OtherGameDataController.mainBtnSelectedColor;
            else if(PlayerDataController.PDM.currentPlayerData.selectedEquipmentSaveSlot == 2)
                this.Equipmentslot3Btn.GetComponent<Image>().color = OtherGameDataController.mainBtnSelectedColor;
            else if(PlayerDataController.PDM.currentPlayerData.selectedEquipmentSaveSlot == 3)
                this.Equipmentslot4Btn.GetComponent<Image>().color = OtherGameDataController.mainBtnSelectedColor;
             else if(PlayerDataController.PDM.currentPlayerData.selectedEquipmentSaveSlot == 4)
                this.Equipmentslot5Btn.GetComponent<Image>().color = OtherGameDataController.mainBtnSelectedColor;
             else if(PlayerDataController.PDM.currentPlayerData.selectedEquipmentSaveSlot == 5)
                this.Equipmentslot6Btn.GetComponent<Image>().color = OtherGameDataController.mainBtnSelectedColor;
             else if(PlayerDataController.PDM.currentPlayerData.selectedEquipmentSaveSlot == 6)
                this.Equipmentslot7Btn.GetComponent<Image>().color = OtherGameDataController.mainBtnSelectedColor;
        }


        /// <summary>
        /// The bag is scanned and then the equipment. SelectItem runs for every artifact with that
        /// save id, so the last match wins; if nothing matches, the current selection stays as it
        /// is.
        /// </summary>
        public void SelectItemBySaveId(int saveId)
        {
            foreach( Item i in this.Bag.Items)
            {
                if(!i.isArtifact)
                    continue;
                if(i.ArtifactSaveInfo.savedArtifactId==saveId)
                    SelectItem(i);
            }

            foreach( Item i in this.Equipment.Items)
            {
                if(!i.isArtifact)
                    continue;
                if(i.ArtifactSaveInfo.savedArtifactId==saveId)
                    SelectItem(i);
            }
        }

        /// <summary>
        /// First the selected artifact goes into the first empty slot of its own type, in Slots
        /// order. If none is found, it goes into an empty CHAOS slot, but only when bonusWeaponSlot
        /// is non-zero. Equip still applies canEquip, so a legendary name clash can still block it.
        /// </summary>
        public void DoubleClickEquip()
        {
            Artifact.ArtifactSlotType  equippingTag = SelectedItemObj.ArtifactObject.SlotType;
            
            if(inventoryType != InventoryType.Armory || !SelectedItemObj.ArtifactObject.isEquippable || Equipment.slotTypeisFull(equippingTag))
                return;

            foreach(ItemSlot slot in Equipment.Slots ){
                if(( Equipment.FindItem(slot) == null && slot.slotType == SelectedItemObj.ArtifactObject.SlotType) ){
                     Equip((int)slot.SlotPosiion);
                     return;
                }
            }
            

            foreach(ItemSlot slot in Equipment.Slots ){
                if(( Equipment.FindItem(slot) == null && slot.slotType == Artifact.ArtifactSlotType.CHAOS) &&(PlayerDataController.PDM.currentPlayerData.bonusWeaponSlot!=0 )){
                     Equip((int)slot.SlotPosiion);
                     return;
                }
            }
        }

        /// <summary>
        /// Uses the override when one is given, otherwise the selection. A legendary artifact is
        /// refused if any equipped item has the same getArtifactName; for example, a second copy of
        /// a legendary already worn returns false.
        /// </summary>
        public bool canEquip(Item itemOverride = null  )
        {
            Item equippingItem = SelectedItemObj;
            if(itemOverride != null)
                equippingItem = itemOverride;
            Artifact.ArtifactSlotType  equippingTag = equippingItem.ArtifactObject.SlotType;
            
            if(inventoryType != InventoryType.Armory || !equippingItem.ArtifactObject.isEquippable || Equipment.slotTypeisFull(equippingTag))
                return false;

            // Check Legendary
            if(equippingItem.ArtifactObject.getRarity(equippingItem.ArtifactSaveInfo) == Artifact.RarityType.Legendary)
            {
                foreach(Item i in Equipment.Items)
                {
                    if(i.ArtifactObject.getArtifactName(i.ArtifactSaveInfo) == equippingItem.ArtifactObject.getArtifactName(equippingItem.ArtifactSaveInfo))
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Stops after the first legendary that shares a name with another equipped artifact of a
        /// different save id, and unequips that legendary. A call therefore removes at most one
        /// item. It runs after socket changes.
        /// </summary>
        public void validateLegendary()
        {
            foreach(Item i in Equipment.Items)
            {
                if(i==null ||i.ArtifactObject == null)
                    continue;
                if(i.ArtifactObject.getRarity(i.ArtifactSaveInfo) == Artifact.RarityType.Legendary)
                {
                    foreach(Item j in Equipment.Items)
                    {
                        if(j.ArtifactSaveInfo.savedArtifactId == i.ArtifactSaveInfo.savedArtifactId)
                            continue;
                        if(j.ArtifactObject.getArtifactName(j.ArtifactSaveInfo) == i.ArtifactObject.getArtifactName(i.ArtifactSaveInfo)) 
                        {
                            UnEquip(i);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The target slot is the hovered drop position, unless a non-negative override is passed
        /// as it is by DoubleClickEquip and Swap. The sound is chosen by slot type: the WEAPON
        /// sound, the ARMOR sound, or the accessory sound for everything else.
        /// </summary>
        public void Equip(int slotPositionOrverride =  -1 ,Item itemOverride = null)
        {
            Item selectedItem = SelectedItemObj;
            if(itemOverride!=null)
                selectedItem = itemOverride;
            Artifact.ArtifactSlotType  equippingTag = selectedItem.ArtifactObject.SlotType;
            
            // The override is passed through only when one was given; otherwise canEquip falls
            // back to SelectedItemObj, the same item chosen above.
            if(!canEquip(itemOverride!=null?itemOverride:null))
                return;

            AudioManager.PlayOneShotAudio(selectedItem.ArtifactObject.SlotType == Artifact.ArtifactSlotType.WEAPON?"ARMORY_EQUIP_WEAPON":
                (selectedItem.ArtifactObject.SlotType == Artifact.ArtifactSlotType.ARMOR?"ARMORY_EQUIP_ARMOR":"ARMORY_EQUIP_ACCESSORY"));

            
            int slotPosition = -1;
            slotPosition = (int)DragReceiver.hoveredSlotPosition;
            if(slotPositionOrverride !=  -1)
                slotPosition = slotPositionOrverride;

            // The artifact is written to the currently selected loadout first; the two lists are
            // then updated to match without reloading from save data.
            PlayerDataController.PDM.equipArtifactSaveInfoById(selectedItem.ArtifactSaveInfo.savedArtifactId, slotPosition,PlayerDataController.PDM.currentPlayerData.selectedEquipmentSaveSlot);
            currentEquippedItems.Add(selectedItem);
            
            //Remove item from inventory
            currentInventory = currentInventory.Where(item => (item.ArtifactSaveInfo.savedArtifactId != selectedItem.ArtifactSaveInfo.savedArtifactId)).ToList();
            Refresh();
        }

        /// <summary>
        /// Clears isEquipped on every artifact equipped in the selected loadout. It then replaces
        /// the record of the target save slot, which is the override when one is given, with an
        /// empty one and saves. The lists are then emptied in memory.
        /// </summary>
        public void UnEquipAll(int saveSlotOverride = -1)
        {
            int saveSlot = PlayerDataController.PDM.currentPlayerData.selectedEquipmentSaveSlot;
            if(saveSlotOverride != -1)
                saveSlot = saveSlotOverride;

            foreach(int artifactId in PlayerDataController.PDM.getCurrentlyEquippedArtifactSaveIds())
            {
                ArtifactSaveInfo asi = PlayerDataController.PDM.getArtifactSaveInfoById(artifactId);
                asi.isEquipped = false;
            }
            
            //Empty the Save List
            PlayerDataController.PDM.currentPlayerData.artifactEquippedInfo[saveSlot] = new ArtifactEquippedSaveIds();
            PlayerDataController.PDM.SavePlayerData();
            
            // Iterating from the end lets each Remove shrink the list without skipping the next
            // element.
            for(int i = currentEquippedItems.Count - 1; i >= 0; i--)
            {
                Item item = currentEquippedItems[i];
                currentEquippedItems.Remove(item);
                currentInventory.Add(item);
            }
            
            AudioManager.PlayOneShotAudio("ARMORY_UNEQUIP");
            Refresh();
        }

        /// <summary>
        /// droppedSlotItem is the artifact that already occupies the hovered slot. It goes back to
        /// the bag first, which frees the slot. If the selected artifact still cannot be equipped,
        /// for example because of a legendary name clash, the displaced artifact is put back into
        /// the same slot.
        /// </summary>
        public void Swap(Item droppedSlotItem)
        {
            if(droppedSlotItem == null)
                return;
            Artifact.ArtifactSlotType equippingTag = SelectedItemObj.ArtifactObject.SlotType;
            // Unequip dropped item && put on to inventory bag
            PlayerDataController.PDM.unequipArtifactSaveInfoById(droppedSlotItem.ArtifactSaveInfo.savedArtifactId);
            
            this.currentEquippedItems.Remove(droppedSlotItem);
            this.currentInventory.Add(droppedSlotItem);
            if(!this.canEquip())
                this.Equip((int)DragReceiver.hoveredSlotPosition,droppedSlotItem);
            else
            {
                this.Equip((int)DragReceiver.hoveredSlotPosition);
                // On a successful swap, Equip has already played the selected artifact's sound,
                // and this plays a second one matching the displaced artifact's slot type.
                AudioManager.PlayOneShotAudio(droppedSlotItem.ArtifactObject.SlotType == Artifact.ArtifactSlotType.WEAPON?"ARMORY_EQUIP_WEAPON":
                        (droppedSlotItem.ArtifactObject.SlotType == Artifact.ArtifactSlotType.ARMOR?"ARMORY_EQUIP_ARMOR":"ARMORY_EQUIP_ACCESSORY"));
            }
        }

        /// <summary>
        /// Returns the selected artifact from the equipment to the bag. The drop handler and the
        /// double-click handler rely on the drag start or the click having set the selection to the
        /// dragged item.
        /// </summary>
        public void Remove()
        {
            if(inventoryType != InventoryType.Armory)
                return;
            if(SelectedItemObj==null)
                return;
            AudioManager.PlayOneShotAudio("ARMORY_UNEQUIP");
            // Unequip selected item && put on to inventory bag
            PlayerDataController.PDM.unequipArtifactSaveInfoById(SelectedItemObj.ArtifactSaveInfo.savedArtifactId);
            
            this.currentEquippedItems.Remove(SelectedItemObj);
            this.currentInventory.Add(SelectedItemObj);
            
            Refresh();
        }

        /// <summary>
        /// Does the same as Remove, but for an explicit item; Sell and validateLegendary use it for
        /// items that may not be selected.
        /// </summary>
        public void UnEquip(Item itemOverride)
        {
            if( inventoryType != InventoryType.Armory)
                return;
            AudioManager.PlayOneShotAudio("ARMORY_UNEQUIP");
            PlayerDataController.PDM.unequipArtifactSaveInfoById(itemOverride.ArtifactSaveInfo.savedArtifactId);
            
            this.currentEquippedItems.Remove(itemOverride);
            this.currentInventory.Add(itemOverride);
            
            Refresh();
        }

        /// <summary>
        /// Lets a UI button sell from the current selection, since the button cannot pass an Item.
        /// </summary>
        public void SellCurrentMats(bool all = false)
        {
            SellMats(all, null);
        }

        /// <summary>
        /// Selling one unit pays sellGold. Selling all pays sellGold times Count, rounded, and
        /// removes the rounded Count; 12 gold with a Count of 4 pays 48 and removes 4 units. Count
        /// is lowered in memory too, and Refresh drops the selection once the owned amount reaches
        /// zero.
        /// </summary>
        public void SellMats(bool all = false, Item itemOverride = null)
        {
            Item materialItem = SelectedItemObj;
            if(itemOverride != null)
                materialItem = itemOverride;
            if(materialItem.isArtifact) return;
            int earningGold = materialItem.StackableMaterial.sellGold;
            int sellNumber = 1;
            if(all)
            {
                earningGold = Mathf.RoundToInt(earningGold *materialItem.Count);
                sellNumber = Mathf.RoundToInt(materialItem.Count);
            }
            PlayerDataController.PDM.addGold(earningGold);
            MaterialDataController.MATDM.acquireMaterial(materialItem.StackableMaterial.Key, -sellNumber);

            materialItem.Count -=  sellNumber;
            
            AudioManager.PlayOneShotAudio("ARMORY_SELL");
            Refresh();
            this.CraftingManager.refreshInventory();
        }

        /// <summary>
        /// Uses up upgradeCount units and grants one unit of upgradedMatKey when that key resolves
        /// to a material; for example, 3 units become 1 of the upgraded material. Callers must make
        /// sure enough units are owned; the upgrade button's interactable state in SelectItem and
        /// Refresh checks this.
        /// </summary>
        public void UpgradeCurrentMats()
        {
            if(SelectedItemObj.isArtifact || !SelectedItemObj.StackableMaterial.isUpgradeable){
                return;
            }
            MaterialDataController.MATDM.acquireMaterial(SelectedItemObj.StackableMaterial.Key, -SelectedItemObj.StackableMaterial.upgradeCount);
            //add upgrade stackable material
            if(MaterialDataController.MATDM.getMaterialByKey(SelectedItemObj.StackableMaterial.upgradedMatKey) != null)
                MaterialDataController.MATDM.acquireMaterial(SelectedItemObj.StackableMaterial.upgradedMatKey, 1);

            SelectedItemObj.Count -= SelectedItemObj.StackableMaterial.upgradeCount;
            AudioManager.PlayOneShotAudio("ARMORY_UPGRADE_GEM");
            CraftingManager.refreshInventory();
            Refresh();
        }

        /// <summary>
        /// Pays the base sell price and clears the selection if it is this artifact. An equipped
        /// artifact is unequipped while its save info still exists. Then the save entries are
        /// removed, the item's GameObject is destroyed, and the item leaves the bag list without a
        /// full Refresh.
        /// </summary>
        public void Sell(Item item)
        {
            if(item == null)
                return;
            //Sell
            int earningGold = OtherGameDataController.getBaseSellGoldByArtifactSaveInfo(item.ArtifactSaveInfo);
            PlayerDataController.PDM.addGold(earningGold);
            
            AudioManager.PlayOneShotAudio("ARMORY_SELL");
            if( SelectedItemObj!=null &&
            SelectedItemObj.ArtifactSaveInfo != null &&  item.ArtifactSaveInfo!=null
            && SelectedItemObj.ArtifactSaveInfo.savedArtifactId == item.ArtifactSaveInfo.savedArtifactId)
            {
                SelectedItemObj = null;
                this.CraftingManager.selectedArtifactItem = null;
            }
            if(Equipment.containsArtifact(item.ArtifactSaveInfo.savedArtifactId)) 
            {
                UnEquip(item);
            }
            PlayerDataController.PDM.removeArtifactSaveInfoById(item.ArtifactSaveInfo.savedArtifactId);
            PlayerDataController.PDM.removeArtifactSaveInfoId(item.ArtifactSaveInfo.savedArtifactId);

            Destroy(item.ItemGameObject);
            this.currentInventory.Remove(item);

            this.ScreenManager.hideAllModal();
            this.craftNSellContainer_ARTIFACT_SELL_BTN.gameObject.SetActive(false);
            this.craftNSellContainer_MATERIAL_SELL_BTN.gameObject.SetActive(false);

            InventorySpaceText.text = string.Format ("{0} / {1}", PlayerDataController.PDM.getNumberofAcquiredArtifacts() ,OtherGameDataController.maxInventorySpace);
        }

        /// <summary>
        /// Sells every artifact of Uncommon rarity that is not a map, not equipped and not
        /// favorited. Every other save entry is copied to a kept list that replaces
        /// ArtifactSaveData after the loop, so the list being enumerated is not changed while it is
        /// read here.
        /// </summary>
        public void SellAllCommon()
        {
            List<ArtifactSaveInfo> savedArtifact = new List<ArtifactSaveInfo>();

            // Stays true unless the selected artifact is among the kept entries; the selection is
            // cleared only when that artifact was sold.
            bool willUnSelected = true;

            foreach(ArtifactSaveInfo aInfo in PlayerDataController.PDM.currentPlayerData.ArtifactSaveData)
            {
                Artifact currentArtifact = ArtifactDataController.ADM.getArtifactByKey(aInfo.ArtifactKey);
                if(currentArtifact.getRarity(aInfo) != Artifact.RarityType.Uncommon
                || currentArtifact.Type == Artifact.ArtifactType.MAP || aInfo.isEquipped || aInfo.isFavorited)
                {
                    if(SelectedItemObj!=null && SelectedItemObj.ArtifactSaveInfo!=null && SelectedItemObj.ArtifactSaveInfo.savedArtifactId ==  aInfo.savedArtifactId)
                        willUnSelected =false;

                    savedArtifact.Add(aInfo);
                    continue;
                }
                // Sell all common item, but not artifact map
                int earningGold = OtherGameDataController.getBaseSellGoldByArtifactSaveInfo(aInfo);
                PlayerDataController.PDM.addGold(earningGold);
                PlayerDataController.PDM.removeArtifactSaveInfoId(aInfo.savedArtifactId);
            }
            PlayerDataController.PDM.currentPlayerData.ArtifactSaveData = savedArtifact;
            PlayerDataController.PDM.SavePlayerData();
            
            if(willUnSelected)
            {
                SelectedItemObj = null;
                this.CraftingManager.selectedArtifactItem = null;
            }
            
            AudioManager.PlayOneShotAudio("ARMORY_SELL");
            initInventory(true);
            this.ScreenManager.hideAllModal();
        }

        /// <summary>
        /// Keeps artifacts whose hiddenQuality minus numOfUpgrade reaches MaxQuality, plus maps,
        /// equipped and favorited ones. If MaxQuality were 100, hiddenQuality 103 with 3 upgrades
        /// gives 100 and is kept, while 102 with 3 upgrades gives 99 and is sold.
        /// </summary>
        public void SellAllNonPerfect()
        {
            List<ArtifactSaveInfo> savedArtifact = new List<ArtifactSaveInfo>();

            bool willUnSelected = true;
            foreach(ArtifactSaveInfo aInfo in PlayerDataController.PDM.currentPlayerData.ArtifactSaveData)
            {
                if((aInfo.hiddenQuality-aInfo.numOfUpgrade) >= OtherGameDataController.MaxQuality || 
                    ArtifactDataController.ADM.getArtifactByKey(aInfo.ArtifactKey).Type == Artifact.ArtifactType.MAP
                    || aInfo.isEquipped || aInfo.isFavorited)
                {
                    if(SelectedItemObj!=null && SelectedItemObj.ArtifactSaveInfo!=null && SelectedItemObj.ArtifactSaveInfo.savedArtifactId ==  aInfo.savedArtifactId)
                        willUnSelected =false;

                    savedArtifact.Add(aInfo);
                    continue;
                }
                int earningGold = OtherGameDataController.getBaseSellGoldByArtifactSaveInfo(aInfo);
                PlayerDataController.PDM.removeArtifactSaveInfoId(aInfo.savedArtifactId);
                PlayerDataController.PDM.addGold(earningGold);
            }
            // As in the other bulk sells, the kept list replaces the save data, the data is saved,
            // and initInventory(true) rebuilds the lists, from a frame later.
            PlayerDataController.PDM.currentPlayerData.ArtifactSaveData = savedArtifact;
            PlayerDataController.PDM.SavePlayerData();
            
            if(willUnSelected)
            {
                SelectedItemObj = null;
                this.CraftingManager.selectedArtifactItem = null;
            }

            
            AudioManager.PlayOneShotAudio("ARMORY_SELL");
            initInventory(true);
            this.ScreenManager.hideAllModal();
        }

        public void SellAllCorrupted()
        {
            List<ArtifactSaveInfo> savedArtifact = new List<ArtifactSaveInfo>();

            // Despite the name, every artifact that is not favorited, equipped or a map is sold
            // here. The selection survives only if the selected artifact is kept, and initInventory
            // rebuilds the lists.
            bool willUnSelected = true;
            foreach(ArtifactSaveInfo aInfo in PlayerDataController.PDM.currentPlayerData.ArtifactSaveData)
            {
                if(aInfo.isFavorited || aInfo.isEquipped || ArtifactDataController.ADM.getArtifactByKey(aInfo.ArtifactKey).Type == Artifact.ArtifactType.MAP)
                {
                    if(SelectedItemObj!=null && SelectedItemObj.ArtifactSaveInfo!=null && SelectedItemObj.ArtifactSaveInfo.savedArtifactId ==  aInfo.savedArtifactId)
                        willUnSelected =false;

                    savedArtifact.Add(aInfo);
                    continue;
                }
                int earningGold = OtherGameDataController.getBaseSellGoldByArtifactSaveInfo(aInfo);
                 PlayerDataController.PDM.removeArtifactSaveInfoId(aInfo.savedArtifactId);
                PlayerDataController.PDM.addGold(earningGold);
            }
            PlayerDataController.PDM.currentPlayerData.ArtifactSaveData = savedArtifact;
            PlayerDataController.PDM.SavePlayerData();
            
            if(willUnSelected)
            {
                SelectedItemObj = null;
                this.CraftingManager.selectedArtifactItem = null;
            }

            AudioManager.PlayOneShotAudio("ARMORY_SELL");
            initInventory(true);
            this.ScreenManager.hideAllModal();
        }

        /// <summary>
        /// Keeps exactly the same entries as SellAllCorrupted, namely favorited, equipped and map
        /// artifacts, and sells the rest.
        /// </summary>
        public void SellAllNoneFavorited()
        {
            List<ArtifactSaveInfo> savedArtifact = new List<ArtifactSaveInfo>();

            bool willUnSelected = true;
             foreach(ArtifactSaveInfo aInfo in PlayerDataController.PDM.currentPlayerData.ArtifactSaveData)
            {
                // If not favorite, not a map, remove from data, and add the gold
                if(aInfo.isFavorited || aInfo.isEquipped || ArtifactDataController.ADM.getArtifactByKey(aInfo.ArtifactKey).Type == Artifact.ArtifactType.MAP)
                {
                    if(SelectedItemObj!=null && SelectedItemObj.ArtifactSaveInfo!=null && SelectedItemObj.ArtifactSaveInfo.savedArtifactId ==  aInfo.savedArtifactId)
                        willUnSelected =false;

                    savedArtifact.Add(aInfo);
                    continue;
                }
                int earningGold = OtherGameDataController.getBaseSellGoldByArtifactSaveInfo(aInfo);
                PlayerDataController.PDM.removeArtifactSaveInfoId(aInfo.savedArtifactId);
                PlayerDataController.PDM.addGold(earningGold);
            }
            PlayerDataController.PDM.currentPlayerData.ArtifactSaveData = savedArtifact;
            PlayerDataController.PDM.SavePlayerData();
            
            if(willUnSelected)
            {
                SelectedItemObj = null;
                this.CraftingManager.selectedArtifactItem = null;
            }

            AudioManager.PlayOneShotAudio("ARMORY_SELL");
            initInventory(true);
            this.ScreenManager.hideAllModal();
        }

        /// <summary>
        /// Gold is taken before the upgrade, with no balance check, so callers must rely on the
        /// upgrade button being clickable only when gold covers the cost.
        /// </summary>
        public void Upgrade()
        {
            if( SelectedItemObj == null)
                return;

            // The cost is read before upgradeArtifactBySaveId, so the amount logged below is the
            // price paid and not the price of the next level.
            int goldCost = OtherGameDataController.getBaseGoldUpgradeByArtifactSaveInfo(SelectedItemObj.ArtifactSaveInfo);
            PlayerDataController.PDM.addGold(goldCost * -1);
            PlayerDataController.PDM.upgradeArtifactBySaveId(SelectedItemObj.ArtifactSaveInfo.savedArtifactId);
            Refresh();
            this.ScreenManager.hideAllModal();
             this.craftNSellContainer_ARTIFACT_SELL_BTN.gameObject.SetActive(false);
             this.craftNSellContainer_MATERIAL_SELL_BTN.gameObject.SetActive(false);
            // Reselecting rewrites the upgrade cost label and hides the upgrade button once
            // numOfUpgrade reaches 5. It also re-shows the sell buttons that were just hidden when
            // the price is positive.
            SelectItem(SelectedItemObj);

            PlayerDataController.PDM.getArtifactSaveInfoById(SelectedItemObj.ArtifactSaveInfo.savedArtifactId).logUseMaterial("GOLD", goldCost);
            MaterialDataController.MATDM.globalLogUseMaterial("GOLD", goldCost);
            
            ItemInfo.StartVFX(SpriteManager.SPM.VFX_UPGRADE);
            
            AudioManager.PlayOneShotAudio("ARMORY_UPGRADE");
            
        }

        /// <summary>
        /// With init set, this returns if the artifact already has augmentations and charges the
        /// init cost; without it, it charges the reroll cost. The types of the current
        /// augmentations are collected and passed as an exclusion list, so neither a new roll nor a
        /// reroll is asked to repeat a type the artifact already has.
        /// </summary>
        public void Augment(bool init = true)
        {
            if(SelectedItemObj == null)
                return;
            bool isAugmented = AttributesManager.ATRM.getNumberofAugmentationBySaveInfo(SelectedItemObj.ArtifactSaveInfo) != 0;
            if(init && isAugmented)
                return;

            int artifactSaveId = SelectedItemObj.ArtifactSaveInfo.savedArtifactId;

            // Update my gold and material
            int goldCost = OtherGameDataController.getInitAugmentCostByArtifact(SelectedItemObj.ArtifactObject, SelectedItemObj.ArtifactSaveInfo) ;
            if(!init)
            {
                goldCost = OtherGameDataController.getREAugmentCostByArtifact(SelectedItemObj.ArtifactObject, SelectedItemObj.ArtifactSaveInfo);
            }
            PlayerDataController.PDM.addGold(goldCost * -1);

            PlayerDataController.PDM.getArtifactSaveInfoById(SelectedItemObj.ArtifactSaveInfo.savedArtifactId).logUseMaterial("GOLD", goldCost);
            MaterialDataController.MATDM.globalLogUseMaterial("GOLD", goldCost);


            // Remove all atrribute and new random
            List<Enum> attributedEnumCache = new List<Enum>();
            List<ArtifactAttribute> attris =  AttributesManager.ATRM.getAugmentationAttributesBySaveInfo(SelectedItemObj.ArtifactSaveInfo);
            foreach(ArtifactAttribute n in attris)
            {
                attributedEnumCache.Add(n.attributeType);
            }
            if(init)
            {
                // A first augmentation draws three tier-1 attributes, adding each new type to the
                // exclusion list before the next draw.
                for (var i = 0; i < 3; i++)
                {
                    var attribute = AttributesManager.ATRM.getRandomAugmentationAttribute(1, attributedEnumCache);
                    attributedEnumCache.Add(attribute.attributeType);
                    AttributesManager.ATRM.addAttributes(SelectedItemObj.ArtifactSaveInfo.savedArtifactId,attribute);
                }  
            }
            else
            {
                // During a reroll, locked augmentations are copied unchanged and unlocked ones are
                // replaced by a fresh draw of the same tier. Positions stay in their original
                // order, which LockAugment's 1 to 3 numbering depends on.
                List<ArtifactSaveAttribute> tmpSavedAttri = new List<ArtifactSaveAttribute>();
                foreach(ArtifactSaveAttribute att in SelectedItemObj.ArtifactSaveInfo.SaveAttributes)
                {
                    if(att.addedType == ArtifactAttribute.AddedType.AUGMENTATION )
                    {
                        if(att.isLocked)
                        {
                            tmpSavedAttri.Add(att);
                        }
                        else
                        {
                            var attribute = AttributesManager.ATRM.getRandomAugmentationAttribute(att.tier, attributedEnumCache);
                            attributedEnumCache.Add(attribute.attributeType);

                            ArtifactSaveAttribute s = new ArtifactSaveAttribute();
                            s.attributeType = attribute.attributeType;
                            s.addedType = attribute.addedType;
                            s.tier = attribute.tier;
                            s.quality = attribute.quality;
                            tmpSavedAttri.Add(s);
                        }
                    }
                }

                AttributesManager.ATRM.removeAugmentationAttribute(SelectedItemObj.ArtifactSaveInfo.savedArtifactId, ArtifactAttribute.AttriubteType.INCREASE_TANK_PHYSICAL_DAMAGE_FLAT, true);
                AttributesManager.ATRM.addAllAugAttributes(SelectedItemObj.ArtifactSaveInfo.savedArtifactId, tmpSavedAttri);
                
            }

            // Counts every augment or reroll and rechecks achievements. The save id captured above
            // is used to reselect the artifact after the info panel is reset.
            PlayerDataController.PDM.currentPlayerData.numAugmented++;
            AchievementDataController.ACHIDM.checkAugMutAchievements();

            // Reload and Refresh
            Refresh();
            ItemInfo.Reset();
            SelectItemBySaveId(artifactSaveId);
        }

        /// <summary>
        /// num picks the nth augmentation attribute in SaveAttributes order, 1 to 3, and flips its
        /// isLocked flag; with three augmentations, num 2 flips the second. The flag is changed on
        /// the stored save info directly, with no save call here.
        /// </summary>
        public void LockAugment(int num)
        {
            if(SelectedItemObj == null)
                return;
            int artifactSaveId = SelectedItemObj.ArtifactSaveInfo.savedArtifactId;
            int pos = 1;
            foreach(ArtifactSaveAttribute att in PlayerDataController.PDM.getArtifactSaveInfoById(SelectedItemObj.ArtifactSaveInfo.savedArtifactId).SaveAttributes)
            {
                
                if(att.addedType == ArtifactAttribute.AddedType.AUGMENTATION)
                {
                    if(pos == 1 && num == 1)
                        att.isLocked =! att.isLocked;
                    if(pos == 2 && num == 2)
                        att.isLocked =! att.isLocked;
                    if(pos == 3 && num == 3)
                        att.isLocked =! att.isLocked;
                    AudioManager.PlayOneShotAudio(att.isLocked?"ARMORY_UNLOCK_AUG":"ARMORY_LOCK_AUG");
                    pos ++;
                }
            } 
            ScreenManager.refreshLockAugmentationModal();
            Refresh();
            ItemInfo.Reset();
            SelectItemBySaveId(artifactSaveId);
        }

        /// <summary>
        /// Expects an int value of SortType (0 ItemLevel, 1 Rarity, 2 Time). Refresh applies it and
        /// Update moves the highlight.
        /// </summary>
        public void sort(int sortType)
        {
            currentSortType = sortType;
            Refresh();
        }

        /// <summary>
        /// These comparers order in descending order by passing p2 first. For example, a favorited
        /// p1 against an unfavorited p2 gives false.CompareTo(true) = -1, so the favorited item
        /// sorts first.
        /// </summary>
        private static int SortByFavorite(Item p1, Item p2)
        {
            return p2.ArtifactSaveInfo.isFavorited.CompareTo(p1.ArtifactSaveInfo.isFavorited);
        }
        private static int SortById(Item p1, Item p2)
        {
            return p2.ArtifactSaveInfo.savedArtifactId.CompareTo(p1.ArtifactSaveInfo.savedArtifactId);
        }

         private static int SortByRarity(Item p1, Item p2)
        {
            return p2.ArtifactObject.getRarity(p2.ArtifactSaveInfo).CompareTo(p1.ArtifactObject.getRarity(p1.ArtifactSaveInfo));
        }

        private static int SortByItemLevel(Item p1, Item p2)
        {
            return p2.ArtifactObject.HiddenItemLevel.CompareTo(p1.ArtifactObject.HiddenItemLevel);
        }

        private static int SortByItemKey(Item p1, Item p2)
        {
            return p2.ArtifactSaveInfo.savedArtifactId.CompareTo(p1.ArtifactSaveInfo.ArtifactKey);
        }

        /// <summary>
        /// Resets the slot filter to -1 (show all) and every flag filter, but keeps searchString.
        /// </summary>
        public void clearFilter()
        {
            this.filter_augmented = false;
            this.filter_hasSocket = false;
            this.filter_mutated = false;
            this.filter_upgraded = false;
            this.filter_corrupted = false;
            this.currentFilter = -1;
            this.Refresh();
        }

        /// <summary>
        /// -1 means no slot filter, -99 shows the currency view, and any other value is an
        /// ArtifactSlotType cast to int.
        /// </summary>
        public int currentFilter;

        /// <summary>
        /// Choosing the active filter again clears it; pressing WEAPON twice goes from WEAPON back
        /// to -1.
        /// </summary>
        public void filterBy(int filterType)
        {
            if(currentFilter == filterType)
                currentFilter = -1;
            else
                currentFilter = filterType;
            
            Refresh();
        }

        /// <summary>
        /// Each flag toggle flips its state and refreshes immediately, so a second press removes
        /// that filter.
        /// </summary>
        public void filterAllAugmented()
        {
            filter_augmented = !filter_augmented;
            Refresh();
        }

        public void filterHasSocket()
        {
            filter_hasSocket = !filter_hasSocket;
            Refresh();
        }

        public void filterAllMutated()
        {
            filter_mutated = !filter_mutated;
            Refresh();
        }

        public void filterAllUpgraded()
        {
            filter_upgraded = !filter_upgraded;
            Refresh();
        }

        public void filterAllCorrupted()
        {
            filter_corrupted = !filter_corrupted;
            Refresh();
        }

        public void showCraftView()
        {
            this.CraftView.SetActive(true);
            this.InventoryView.SetActive(false);
            this.craftNSellContainer_ARTIFACT_CRAFT_BTN.gameObject.SetActive(false);
            this.craftNSellContainer_MATERIAL_CRAFT_BTN.gameObject.SetActive(false);
            this.craftNSellContainer_ARTIFACT_BACK_BTN.gameObject.SetActive(true);
            this.craftNSellContainer_MATERIAL_BACK_BTN.gameObject.SetActive(true);
        }
        /// <summary>
        /// Restores the inventory side and the craft buttons; refresh defaults to true, so
        /// initInventoryCO's call also reruns Refresh.
        /// </summary>
        public void showInventoryView(bool refresh = true)
        {
            this.CraftView.SetActive( false);
            this.InventoryView.SetActive(true);
            this.craftNSellContainer_ARTIFACT_CRAFT_BTN.gameObject.SetActive(true);
            this.craftNSellContainer_MATERIAL_CRAFT_BTN.gameObject.SetActive(true);
            this.craftNSellContainer_ARTIFACT_BACK_BTN.gameObject.SetActive(false);
            this.craftNSellContainer_MATERIAL_BACK_BTN.gameObject.SetActive(false);
            
            if(refresh)
                this.Refresh();
        }

        /// <summary>
        /// The text is matched in Refresh as a case-insensitive substring of each artifact's entry
        /// in UtilsManager.artifactSaveIdSearchStringMap.
        /// </summary>
        public void filterArtifactBySearchString(string searchStringInput)
        {
            this.searchString = searchStringInput;
            this.Refresh();
        }
        

        /// <summary>
        /// Runs in this order: filter button colours, slot-type filter, clearing a sold-out
        /// material selection, swapping in material lists for GEM or OTHER, flag and search
        /// filters, view switching, sort, view rebuild, then the selection's button state.
        /// </summary>
        public override void Refresh()
        {
            //reset filterBtnsColors
            Filter_AccessoryBtn.GetComponent<UnityEngine.UI.Image>().color = OtherGameDataController.mainBtnUnSelectedColor;
            Filter_ArmorBtn.GetComponent<UnityEngine.UI.Image>().color = OtherGameDataController.mainBtnUnSelectedColor;
            Filter_WeaponBtn.GetComponent<UnityEngine.UI.Image>().color = OtherGameDataController.mainBtnUnSelectedColor;
            Filter_MapBtn.GetComponent<UnityEngine.UI.Image>().color = OtherGameDataController.mainBtnUnSelectedColor;
            Filter_CurrencyBtn.GetComponent<UnityEngine.UI.Image>().color = OtherGameDataController.mainBtnUnSelectedColor;
            Filter_TarotCardBtn.GetComponent<UnityEngine.UI.Image>().color = OtherGameDataController.mainBtnUnSelectedColor;
            Filter_GemBtn.GetComponent<UnityEngine.UI.Image>().color = OtherGameDataController.mainBtnUnSelectedColor;
            Filter_OtherBtn.GetComponent<UnityEngine.UI.Image>().color = OtherGameDataController.mainBtnUnSelectedColor;

            // Filter Equipment items
            List<Item> inventory = currentInventory;


            // The slot-type filter compares each bag artifact's SlotType as an int with
            // currentFilter.
            if(currentFilter != -1)
            {
                inventory = currentInventory.Where(
                    x => ( ((int)x.ArtifactObject.SlotType == currentFilter )  )
                ).ToList();
            }

            if(currentFilter == (int)Artifact.ArtifactSlotType.ACCESSORY)
            {
                Filter_AccessoryBtn.GetComponent<UnityEngine.UI.Image>().color = OtherGameDataController.mainBtnSelectedColor;
            }
            else if(currentFilter == (int)Artifact.ArtifactSlotType.ARMOR)
            {
                Filter_ArmorBtn.GetComponent<UnityEngine.UI.Image>().color = OtherGameDataController.mainBtnSelectedColor;
            }
            else if(currentFilter == (int)Artifact.ArtifactSlotType.WEAPON)
            {
                Filter_WeaponBtn.GetComponent<UnityEngine.UI.Image>().color = OtherGameDataController.mainBtnSelectedColor;
            }
            else if(currentFilter == (int)Artifact.ArtifactSlotType.MAP)
            {
                Filter_MapBtn.GetComponent<UnityEngine.UI.Image>().color = OtherGameDataController.mainBtnSelectedColor;
            }
            else if(currentFilter == (int)Artifact.ArtifactSlotType.TAROT)
            {
                Filter_TarotCardBtn.GetComponent<UnityEngine.UI.Image>().color = OtherGameDataController.mainBtnSelectedColor;
            }
            else if(currentFilter == (int)Artifact.ArtifactSlotType.GEM)
            {
                Filter_GemBtn.GetComponent<UnityEngine.UI.Image>().color = OtherGameDataController.mainBtnSelectedColor;
            }
            else if(currentFilter == (int)Artifact.ArtifactSlotType.OTHER)
            {
                Filter_OtherBtn.GetComponent<UnityEngine.UI.Image>().color = OtherGameDataController.mainBtnSelectedColor;
            }
            else if(currentFilter == -99)
            {
                Filter_CurrencyBtn.GetComponent<UnityEngine.UI.Image>().color = OtherGameDataController.mainBtnSelectedColor;
            }

            // A selected material whose owned amount has reached zero, for example after SellMats
            // with all set, is deselected and its container hidden.
            if(SelectedItemObj !=null && !SelectedItemObj.isArtifact && SelectedItemObj.StackableMaterial!=null && MaterialDataController.MATDM.getMaterialOwnedByKey(SelectedItemObj.StackableMaterial.Key) <= 0)
            {
                SelectedItemObj = null;
                this.CraftingManager.selectedArtifactItem = null;
                ItemInfo.Reset();
                craftNSellContainer_MATERIAL.gameObject.SetActive(false);
            }

            // For GEM and OTHER the artifact list is replaced by material items, and the flag
            // filter buttons are hidden. The flag filters and the search apply only in the last
            // branch, so they are skipped for materials.
            if(  currentFilter == (int)Artifact.ArtifactSlotType.GEM )
            {
                inventory = updateMaterials();
                Filter_AugmentedBtn.gameObject.SetActive(false);
                Filter_HasSocketBtn.gameObject.SetActive(false);
                Filter_MutatedBtn.gameObject.SetActive(false);
                Filter_UpgradedBtn.gameObject.SetActive(false);
                
            }
            else if(  currentFilter == (int)Artifact.ArtifactSlotType.OTHER )
            {
                inventory = updateOtherMaterials();

                Filter_AugmentedBtn.gameObject.SetActive(false);
                Filter_HasSocketBtn.gameObject.SetActive(false);
                Filter_MutatedBtn.gameObject.SetActive(false);
                Filter_UpgradedBtn.gameObject.SetActive(false);
            }
            else
            {
                Filter_AugmentedBtn.gameObject.SetActive(true);
                Filter_HasSocketBtn.gameObject.SetActive(true);
                Filter_MutatedBtn.gameObject.SetActive(true);
                Filter_UpgradedBtn.gameObject.SetActive(true);
                Filter_AugmentedBtn.GetComponent<UnityEngine.UI.Image>().color = OtherGameDataController.mainBtnUnSelectedColor;
                Filter_HasSocketBtn.GetComponent<UnityEngine.UI.Image>().color = OtherGameDataController.mainBtnUnSelectedColor;
                Filter_MutatedBtn.GetComponent<UnityEngine.UI.Image>().color = OtherGameDataController.mainBtnUnSelectedColor;
                Filter_UpgradedBtn.GetComponent<UnityEngine.UI.Image>().color = OtherGameDataController.mainBtnUnSelectedColor;

                // The filters chain; with augmented and upgraded both on, only artifacts with at
                // least one augmentation and at least one upgrade remain.
                if(filter_augmented)
                {
                    Filter_AugmentedBtn.GetComponent<UnityEngine.UI.Image>().color = OtherGameDataController.mainBtnSelectedColor;
                    inventory = inventory.Where(
                        x => ( AttributesManager.ATRM.getNumberofAugmentationBySaveInfo(x.ArtifactSaveInfo) > 0 )
                    ).ToList();
                }
                if(filter_hasSocket)
                {
                    Filter_HasSocketBtn.GetComponent<UnityEngine.UI.Image>().color = OtherGameDataController.mainBtnSelectedColor;
                    inventory = inventory.Where(
                        x => (   x.ArtifactSaveInfo != null && x.ArtifactSaveInfo.sockets.Count>0))
                    .ToList();
                }
                if(filter_mutated)
                {
                     Filter_MutatedBtn.GetComponent<UnityEngine.UI.Image>().color = OtherGameDataController.mainBtnSelectedColor;
                    inventory = inventory.Where(
                        x => ( AttributesManager.ATRM.getNumberofMutationBySaveInfo(x.ArtifactSaveInfo) > 0  )
                    ).ToList();
                }
                if(filter_upgraded)
                {      
                    Filter_UpgradedBtn.GetComponent<UnityEngine.UI.Image>().color = OtherGameDataController.mainBtnSelectedColor;
                    inventory = inventory.Where(
                        x => ( x.ArtifactSaveInfo.numOfUpgrade > 0  )
                    ).ToList();
                }

                // Each artifact is looked up by its save id as a string. An artifact with no entry
                // in the map is dropped while a search is active.
                if (searchString != string.Empty && searchString != string.Empty )
                {
                    inventory = inventory.Where(item => {
                            string key = item.ArtifactSaveInfo.savedArtifactId.ToString();

                            if (!UtilsManager.artifactSaveIdSearchStringMap.ContainsKey (key))
                                    return false;
                            
                            return UtilsManager.artifactSaveIdSearchStringMap[key].ToLower ().Contains (searchString.ToLower ());
                    }).ToList ();
                }

            }
            

            // -99 shows only the currency view. TAROT shows the tarot view and hides both the item
            // grid and the info panel; every other value shows the item grid.
            CurrencyView.SetActive( currentFilter == -99 );

            ItemView.SetActive(currentFilter != -99 && currentFilter!= (int)Artifact.ArtifactSlotType.TAROT);
            TarotCardsView.SetActive(currentFilter == (int)Artifact.ArtifactSlotType.TAROT);
            ItemInfo.gameObject.SetActive(currentFilter != (int)Artifact.ArtifactSlotType.TAROT);

            SortType sortType = (SortType)currentSortType;
            // The key is the save id under Time, the rarity as int under Rarity, and
            // getHiddenItemLevel under ItemLevel, each only for items with save info. Otherwise it
            // is the material type as int, or Count when there is no material. Ties go by artifact
            // or material key in ascending order, so two materials of the same type are listed by
            // key.
            inventory = inventory.OrderByDescending(item => (( (currentSortType == (int)SortType.Time && item.ArtifactSaveInfo!=null)? (item.ArtifactSaveInfo.savedArtifactId): ( (currentSortType == (int)SortType.Rarity && item.ArtifactSaveInfo!=null)? ( (int) item.ArtifactObject.getRarity(item.ArtifactSaveInfo)) :( currentSortType == (int)SortType.ItemLevel && item.ArtifactSaveInfo!=null ?(item.ArtifactObject.getHiddenItemLevel(item.ArtifactSaveInfo)):
            ( item.StackableMaterial!=null)?( (int)item.StackableMaterial.materialType ): item.Count  )))))
            .ThenBy(item=>item.ArtifactObject!=null?item.ArtifactObject.Key:( ( item.StackableMaterial!=null )? item.StackableMaterial.Key:  string.Empty)).ToList();



            // The bag shows the filtered, sorted copy, while the equipment is rebuilt from the
            // full equipped list.
            Bag.Initialize(ref inventory);
            Equipment.Initialize(ref currentEquippedItems);

            // With no selection, the info panel and the craft, sell and back buttons are cleared.
            // With a selected material, the sell prices and the upgrade button are recalculated
            // from the current Count; selling one of 5 units at 10 gold changes the sell-all label
            // from 50 to 40.
            if(SelectedItemObj==null)
            {
                ItemInfo.Reset();
                craftNSellContainer_ARTIFACT_CRAFT_BTN.gameObject.SetActive(false);
                craftNSellContainer_ARTIFACT_SELL_BTN.gameObject.SetActive(false);
                craftNSellContainer_ARTIFACT_BACK_BTN.gameObject.SetActive(false);

                craftNSellContainer_MATERIAL_CRAFT_BTN.gameObject.SetActive(false);
                craftNSellContainer_MATERIAL_BACK_BTN.gameObject.SetActive(false);
                craftNSellContainer_MATERIAL_SELL_BTN.gameObject.SetActive(false);
            }
            else if(SelectedItemObj!=null && SelectedItemObj.StackableMaterial!=null)
            {
                this.craftNSellContainer_ARTIFACT_CRAFT_BTN.gameObject.SetActive(false);
                this.craftNSellContainer_MATERIAL_CRAFT_BTN.gameObject.SetActive(false);
                
                int sellGold = SelectedItemObj.StackableMaterial.sellGold;
                int sellAllGold = Mathf.RoundToInt(SelectedItemObj.StackableMaterial.sellGold * SelectedItemObj.Count);
                this.craftNSellContainer_ARTIFACT_SELL_BTN.transform.Find("CoinContainer").Find("Text").GetComponent<Text>().text =  sellGold.ToString("n0");
                this.craftNSellContainer_MATERIAL_SELL_BTN.transform.Find("CoinContainer").Find("Text").GetComponent<Text>().text =  sellGold.ToString("n0");
                craftNSellContainer_ARTIFACT_SELL_BTN.gameObject.SetActive(sellGold > 0);
                craftNSellContainer_MATERIAL_SELL_BTN.gameObject.SetActive(sellGold > 0);
                this.craftNSellContainer_MATERIAL_SELL_ALL_BTN.transform.Find("CoinContainer").Find("Text").GetComponent<Text>().text =  sellAllGold.ToString("n0");
                this.craftNSellContainer_MATERIAL_UPGRADE_BTN.interactable = MaterialDataController.MATDM.getMaterialOwnedByKey(SelectedItemObj.StackableMaterial.Key) >=  SelectedItemObj.StackableMaterial.upgradeCount;
            }
        }


        /// <summary>
        /// The declaration order fixes the int values that sort() and currentSortType use: 0, 1 and
        /// 2.
        /// </summary>
        public enum SortType
        {
            ItemLevel,
            Rarity,
            Time
        }

        /// <summary>
        /// Armory is the only value this class checks; it enables equip, unequip and remove.
        /// </summary>
        public enum InventoryType
        {
            Normal,
            Armory,
            Augmentation,
            DarkAltarMap,
        }

        /// <summary>
        /// Adds up Count over equipped items of the given ItemType. When the total equals max, it
        /// moves one item back to the bag: the last one that is not the selection, or the last one
        /// of all if only the selection matches. With max 2 and two matching items of Count 1, one
        /// is moved.
        /// </summary>
        private void AutoRemove(ItemType itemType, int max)
        {
            var pot = Equipment.Items.Where(i => i.Params.Type == itemType).ToList();
            long count = 0;
            foreach (var item in pot)
                count += item.Count;

            if (count == max)
                MoveItem(pot.LastOrDefault(i => i.ArtifactSaveInfo.savedArtifactId!=SelectedItemObj.ArtifactSaveInfo.savedArtifactId) ?? pot.Last(), Equipment, Bag);
        }

        /// <summary>
        /// SnapTo uses these to work out the distance it must scroll.
        /// </summary>
        public RectTransform contentPanel;
        public ScrollRect scrollRect;

        /// <summary>
        /// Both positions are converted into the scroll rect's local space, and their vertical
        /// difference is passed negated to Bag.ScrollTo. With the content at y 0 and the target at
        /// y -300, the difference is 300 and the scroll target is -300. The canvases are then
        /// updated at once.
        /// </summary>
        public void SnapTo(RectTransform target) {
            float relativePosition = scrollRect.transform.InverseTransformPoint(contentPanel.position).y - scrollRect.transform.InverseTransformPoint(target.position).y;
            
            StartCoroutine(Bag.ScrollTo(-relativePosition));
            Canvas.ForceUpdateCanvases();
        }

        
    }
}
