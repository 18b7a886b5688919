/*
 * Runs a dice shop screen. Each roll fills a list with masked artifact items that have buy prices,
 * and shows them in a scroll bag where the player can buy, sell, favorite, or buy or sell in bulk.
 * Refresh, called on enable, rolls the stock, rebuilds the bag and recomputes the bulk totals.
 * SelectItem binds the purchase, sell and favorite buttons to one item, and Update uses that
 * item's masked state each frame to choose which of purchase or sell is visible. The InventoryItem
 * callbacks are static, so this class installs its own on enable and clears them on disable, and
 * the filter buttons share the slot filter list with the next roll.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.FantasyInventory.Scripts.Data;
using Assets.FantasyInventory.Scripts.Enums;
using Assets.FantasyInventory.Scripts.Interface.Elements;
using UnityEngine;
using UnityEngine.UI;

public class DiceOfGreedUIManager : MonoBehaviour
{
    public Button purchaseButton;
    public Text purchaseText;
    
    public Button purchaseAllButton;
    public Text purchaseAllText;
    
    public Button sellButton;
    public Text sellText;
    
    public Button sellAllButton;
    public Text sellAllText;
    
    public Button refreshButton;
     
    public Button FavoriteBtn;
    
    public Button WeaponsOnlyBtn;
    public Button ArmorsOnlyBtn;
    public Button AccessoryOnlyBtn;
    /// <summary>
    /// Slot types toggled by the filter buttons. An empty list means every slot type may be rolled.
    /// Changing it only restyles the buttons and takes effect from the next roll.
    /// </summary>
    private List<Artifact.ArtifactSlotType> filteredSlots = new List<Artifact.ArtifactSlotType>();
    
    public ScrollInventory Bag;

    public GameObject placeHolderText;
    
    public ItemInfo itemInfo;
    
    /// <summary>
    /// Item shown in the info panel; while it is null, Update hides both the purchase and sell
    /// buttons.
    /// </summary>
    private Item selectItem;

    /// <summary>
    /// The rolled stock shown in the bag. Purchased items stay in it, unmasked, until they are sold
    /// or the stock is rerolled.
    /// </summary>
    private List<Item> currentInventory = new List<Item>();

    public int testLevel = 0;

    /// <summary>
    /// Runs every frame so the buttons follow the selected item after a purchase flips isMasked. A
    /// masked item shows purchase with its dice price; an unmasked one shows sell with its base
    /// sell gold.
    /// </summary>
    private void Update()
    {
        if (selectItem != null)
        {
            purchaseButton.gameObject.SetActive(selectItem.isMasked);
            purchaseText.text = selectItem.dicePurchasePrice.ToString("n0");
            sellButton.gameObject.SetActive(!selectItem.isMasked);
            sellText.text = OtherGameDataController.getBaseSellGoldByArtifactSaveInfo(selectItem.ArtifactSaveInfo).ToString("n0");
        }
        else
        {
            purchaseButton.gameObject.SetActive(false);
            sellButton.gameObject.SetActive(false);
        }
        
    }

    private void OnEnable()
    {
        // Refresh already calls ResetListeners, so the second call clears the selection and
        // rebinds the callbacks again after the bag has been built.
        Refresh();
        ResetListeners();
    }

    private void OnDisable()
    {
        ResetListeners(false);
    }

    /// <summary>
    /// Clears every static InventoryItem callback and the purchase and sell listeners, rebinds the
    /// three filter toggles, shows the placeholder and drops the selection. With false, as on
    /// disable, the callbacks stay null so clicks from other screens are not routed here.
    /// </summary>
    private void ResetListeners(bool attachDiceListeners = true)
    {
        //clear
        InventoryItem.OnDoubleClick = null;
        InventoryItem.OnRightClick = null;
        InventoryItem.OnDragStarted = null;
        InventoryItem.OnDragCompleted = null;
        InventoryItem.OnItemSelected = null;
        placeHolderText.SetActive(true);
        purchaseButton.onClick.RemoveAllListeners();
        sellButton.onClick.RemoveAllListeners();
        WeaponsOnlyBtn.onClick.RemoveAllListeners();
        ArmorsOnlyBtn.onClick.RemoveAllListeners();
        AccessoryOnlyBtn.onClick.RemoveAllListeners();

        WeaponsOnlyBtn.onClick.AddListener(() =>
        {
            filterRolledArtifactType(Artifact.ArtifactSlotType.WEAPON);
        });
        
        ArmorsOnlyBtn.onClick.AddListener(() =>
        {
            filterRolledArtifactType(Artifact.ArtifactSlotType.ARMOR);
        });
        
        AccessoryOnlyBtn.onClick.AddListener(() =>
        {
            filterRolledArtifactType(Artifact.ArtifactSlotType.ACCESSORY);
        });
        
        refreshFilterBtns();


        selectItem = null;

        if (attachDiceListeners)
        {
            InventoryItem.OnItemSelected = (item) =>
            {
                SelectItem(item);
            };

            // Double-click buys directly; purchaseItem itself ignores items that are already
            // unmasked or that the player cannot afford.
            InventoryItem.OnDoubleClick = (Item item) =>
            {
                if (!item.isArtifact) return;
                
                purchaseItem(item);
            };


            // Right-click sells only unmasked, owned items, and only while the cursor is in
            // selling mode.
            InventoryItem.OnRightClick = (Item item) =>
            {
                if(!item.isMasked && CursorUIManager.CURSORUIM.isSelling) sellItem(item);
            };
        }
    }

    /// <summary>
    /// Adds the slot type if it is absent and removes it if present; for example, pressing Weapons
    /// twice returns to an empty list, which means no filter.
    /// </summary>
    public void filterRolledArtifactType(Artifact.ArtifactSlotType slotType)
    {
        if (filteredSlots.Contains(slotType))
        {
            filteredSlots.Remove(slotType);
        }
        else
        {
            filteredSlots.Add(slotType);
        }
        
        refreshFilterBtns();

    }

    /// <summary>
    /// Each button shows the selected background when its slot type is in the filter list. With an
    /// empty list all three show unselected, even though all types are allowed.
    /// </summary>
    public void refreshFilterBtns()
    {
        WeaponsOnlyBtn.GetComponent<Image>().sprite =
            filteredSlots.Contains(Artifact.ArtifactSlotType.WEAPON)
                ? OtherGameDataController.GDM.BtnSelectedBkg
                : OtherGameDataController.GDM.BtnUnSelectedBkg;
        
        ArmorsOnlyBtn.GetComponent<Image>().sprite =
            filteredSlots.Contains(Artifact.ArtifactSlotType.ARMOR)
                ? OtherGameDataController.GDM.BtnSelectedBkg
                : OtherGameDataController.GDM.BtnUnSelectedBkg;
        
        AccessoryOnlyBtn.GetComponent<Image>().sprite =
            filteredSlots.Contains(Artifact.ArtifactSlotType.ACCESSORY)
                ? OtherGameDataController.GDM.BtnSelectedBkg
                : OtherGameDataController.GDM.BtnUnSelectedBkg;
    }

    /// <summary>
    /// Rolls new stock, resets the info panel and rebuilds the bag from currentInventory before
    /// recomputing the bulk totals, so any earlier selection is lost.
    /// </summary>
    public void Refresh()
    {
        ResetListeners();
        
        InventoryItem.OnItemSelected = (item) =>
        {
            SelectItem(item);
        };
        
        //Rebuild bag

        refreshDiceArtifact();

        itemInfo.Reset();
        Bag.Initialize(ref currentInventory);

        refrehsBtns();

    }

    /// <summary>
    /// Sums the buy prices of masked items and the sell gold of unmasked, non-favorited items; for
    /// example, two masked items at 300 and 450 give a buy-all total of 750. A zero sum hides the
    /// matching button, and buy-all is disabled while gold is below its total.
    /// </summary>
    private void refrehsBtns()
    {
        int totalDicePriceSum = 0;
        
        int totalSellPriceSum = 0;
        
        foreach (var item in currentInventory)
        {
            if (!item.isMasked)
            {
                if (!item.ArtifactSaveInfo.isFavorited)
                {
                    totalSellPriceSum +=
                        OtherGameDataController.getBaseSellGoldByArtifactSaveInfo(item.ArtifactSaveInfo);
                }
            }
            else
            {
                totalDicePriceSum += Convert.ToInt32(item.dicePurchasePrice);
            }
        }
        
        purchaseAllButton.gameObject.SetActive(totalDicePriceSum > 0);
        long goldBalance = MaterialDataController.MATDM.getMaterialOwnedByKey("GOLD");
        purchaseAllButton.interactable = goldBalance >= totalDicePriceSum;
        purchaseAllText.text = totalDicePriceSum.ToString("n0");


        sellAllButton.gameObject.SetActive(totalSellPriceSum > 0);
        sellAllText.text = totalSellPriceSum.ToString("n0");
    }

    /// <summary>
    /// Rebuilds currentInventory from scratch in three passes: roll a count of artifacts, turn each
    /// into an Item with generated save info, then mask and price every item.
    /// </summary>
    private void refreshDiceArtifact()
    {
        //Weight and rolling
        
        currentInventory.Clear();
        
        //Get number of items to dice
        int numberOfGeneratedItems = UtilsManager.rollGenericAmountMap(GlobalConfigManager.NUM_OF_GENERATED_ITEMS);
        
        int currentLevel = PlayerDataController.PDM.currentPlayerData.currentLevel;

        var allowWeapon = filteredSlots.Count == 0 || filteredSlots.Contains(Artifact.ArtifactSlotType.WEAPON);
        var allowArmor = filteredSlots.Count == 0 || filteredSlots.Contains(Artifact.ArtifactSlotType.ARMOR);
        var allowAccessory = filteredSlots.Count == 0 || filteredSlots.Contains(Artifact.ArtifactSlotType.ACCESSORY);

        var testArtifacts = new List<Artifact>();
        
        for (int i = 0; i < numberOfGeneratedItems; i++)
        {
            // A roll of 1 picks from the legendary pool; any other value rolls a modular artifact
            // limited to the allowed slot types.
            var isLegendary = UtilsManager.rollGenericAmountMap(GlobalConfigManager.DICE_LEGENDARY_CHANCE);

            if (isLegendary == 1)
            {
                //Get LegendaryPool
                var uniqlegendaryList = new List<Artifact>(ArtifactDataController.ADM.artifactData.Artifacts);

                // An artifact enters the pool only if it is discoverable, unlocked and in an
                // allowed slot, and its hidden item level is strictly above currentLevel minus
                // LEGENDARY_ITEMLEVEL_RANGE. For example, at level 30 with a range of 5, only item
                // level 26 and up qualify.
                uniqlegendaryList = uniqlegendaryList
                    .Where(possibleArtifact => possibleArtifact.isDiscoverable)
                    .Where(possibleArtifact => ArtifactDataController.isArtifactUnlocked(possibleArtifact)).Where(possibleArtifact => possibleArtifact.getHiddenItemLevel(null) > currentLevel - GlobalConfigManager.LEGENDARY_ITEMLEVEL_RANGE)
                    .Where(possibleArtifact => filteredSlots.Count == 0 || filteredSlots.Contains(possibleArtifact.SlotType)).ToList();
                
                // Every candidate gets the same weight of 10, so the pick is uniform.
                // Dictionary.Add throws if two candidates share a Key.
                var legendaryIds = new Dictionary<string, float>();

                foreach (var legendaryArtifact in uniqlegendaryList)
                {
                    legendaryIds.Add(legendaryArtifact.Key, 10f);
                }

                // An empty pool adds nothing, so the stock can end up with fewer items than
                // numberOfGeneratedItems.
                if(legendaryIds.Count > 0)
                {
                    var rolledLegendaryId = UtilsManager.rollGenericStringMap(legendaryIds);
                    
                    testArtifacts.Add(ArtifactDataController.ADM.getArtifactByKey(rolledLegendaryId));
                }
                
            }
            else
            {
                //Roll gear to allowed gear types only
                var testArtifact = LootTableManager.LTM.rollArtifactModular(1, GlobalConfigManager.getAttributeTierTableByPlayerLevel(currentLevel), currentLevel, GlobalConfigManager.getNumOfAttrMinByPlayerLevel(currentLevel), GlobalConfigManager.getNumOfAttrMaxByPlayerLevel(currentLevel), 1, 10, false, allowWeapon, allowArmor, allowAccessory, false)[0];
                
                testArtifacts.Add(new Artifact(testArtifact));
            }
            
           
        }

        //Apply rest of attributes
        foreach (var testArtifact in testArtifacts)
        {
                
            //Mod rolled attribute values
            var attrs = new List<ArtifactSaveAttribute>();
            // Fills attrs through ref from the artifact; whether anything was added decides which
            // save-info branch runs below.
            LootTableManager.LTM.modRolledAttributesBasedOnArtifact(ref attrs, testArtifact);

            //Roll quality
            var rolledQuality = UnityEngine.Random.Range(1, 11);
            // The integer overload of Random.Range excludes its upper bound, so quality falls in 1
            // to 10.
            var tier = 1;

            // Artifacts with any attributes get sockets added and a save info that carries the
            // merged attributes, the rarity and an item level computed from those attributes.
            // Others get a save info with only key, quality, tier, sprite and sockets.
            if (attrs.Count > 0 || testArtifact.tempRolledSavedAttributes.Count > 0)
            {
                // Union drops entries that appear in both the modded and the pre-rolled
                // attributes.
                var attributes = attrs.Union(testArtifact.tempRolledSavedAttributes).ToList();

                var artifactWithSocket = SocketDataController.addSocketToArtifact(testArtifact);
                
                var artifactSaveInfo = PlayerDataController.PDM.generateArtifactSaveInfoFromArtifact(new Dictionary<string, object>
                {
                    { PlayerDataController.OPT_ART_GEN_KEY, artifactWithSocket.Key },
                    { PlayerDataController.OPT_ART_GEN_QUALITY, rolledQuality },
                    { PlayerDataController.OPT_ART_GEN_SAVEATTRIBUTES, attributes },
                    { PlayerDataController.OPT_ART_GEN_TIER, tier },
                    { PlayerDataController.OPT_ART_GEN_SPRITEINDEX, artifactWithSocket.spriteIndex },
                    { PlayerDataController.OPT_ART_GEN_RARITY, (int)artifactWithSocket.getRarity(null) },
                    { PlayerDataController.OPT_ART_GEN_HIDDENITEMLEVEL, AttributesManager.ATRM.getREArtifactItemLevelByAttributes(attributes) },
                    { PlayerDataController.OPT_ART_GEN_SOCKETS, artifactWithSocket.tempRolledSockets}
                });
                
                var goldReward = OtherGameDataController.getBaseSellGoldByArtifactSaveInfo(artifactSaveInfo);
                
                var item = new Item(ItemId.Undefined, 1, artifactWithSocket, artifactSaveInfo);
                
                currentInventory.Add(item);


            }
            else
            {
                //Generate a item in bag 
                var artifactSaveInfo = PlayerDataController.PDM.generateArtifactSaveInfoFromArtifact(new Dictionary<string, object>{
                    { PlayerDataController.OPT_ART_GEN_KEY, testArtifact.Key },
                    { PlayerDataController.OPT_ART_GEN_QUALITY, rolledQuality },
                    { PlayerDataController.OPT_ART_GEN_TIER, tier },
                    { PlayerDataController.OPT_ART_GEN_SPRITEINDEX, testArtifact.spriteIndex },
                    { PlayerDataController.OPT_ART_GEN_SOCKETS, testArtifact.tempRolledSockets }
                });
                
                var item = new Item(ItemId.Undefined, 1, testArtifact, artifactSaveInfo);
                
                currentInventory.Add(item);

            }
        }

        // Every rolled item starts masked, gets a random masked sprite for its type and is not
        // flagged as new. Its price is its base sell gold times a random multiplier, rounded; for
        // example, 200 gold at 1.5 costs 300.
        foreach (var rolledItem in currentInventory)
        { 
            var goldReward = OtherGameDataController.getBaseSellGoldByArtifactSaveInfo(rolledItem.ArtifactSaveInfo);

            var percent = UnityEngine.Random.Range(GlobalConfigManager.PURCHASE_GOLD_MULTI_MIN, GlobalConfigManager.PURCHASE_GOLD_MULTI_MAX);

            rolledItem.isMasked = true;
            rolledItem.maskedSprite =
                LootTableManager.LTM.getMaskedSpriteFromSpriteIndex(rolledItem.ArtifactObject.Type,
                    LootTableManager.LTM.rollSpriteMaskIndex(rolledItem.ArtifactObject.Type));
            rolledItem.ArtifactSaveInfo.isNew = false;
            rolledItem.dicePurchasePrice = UnityEngine.Mathf.RoundToInt(goldReward * percent);
        }
    }

    /// <summary>
    /// Binds the purchase, sell and favorite buttons to this item, replacing earlier bindings, and
    /// enables purchase only when gold covers the price. Update then decides whether purchase or
    /// sell is visible.
    /// </summary>
    public void SelectItem(Item item)
    {
        //open panel
        itemInfo.Initialize(item, item.Params, false, true, true, true);
        selectItem = item;
        placeHolderText.SetActive(false);
        
        AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");

        long goldBalance = MaterialDataController.MATDM.getMaterialOwnedByKey("GOLD");
        purchaseButton.interactable = goldBalance >= selectItem.dicePurchasePrice;
        //reset listeners
        purchaseButton.onClick.RemoveAllListeners();
        sellButton.onClick.RemoveAllListeners();
        FavoriteBtn.onClick.RemoveAllListeners();
        
        //listen for button
        purchaseButton.onClick.AddListener(() =>
        {
            purchaseItem(item);
        });
        
        sellButton.onClick.AddListener(() =>
        {
            sellItem(item);
        });
        
        FavoriteBtn.onClick.AddListener(() =>
        {
            favorite(item);
        });
        
        refrehsBtns();

    }


    /// <summary>
    /// Charges the dice price, unmasks the item and replaces its save info with the one returned by
    /// acquireAritfact, then redraws the bag and panel. Masked-off or unaffordable cases return
    /// before any change.
    /// </summary>
    public void purchaseItem(Item item)
    {
        if(!item.isMasked) return;
        
        //check cost
        //take currency
        long goldBalance = MaterialDataController.MATDM.getMaterialOwnedByKey("GOLD");

        if (goldBalance < item.dicePurchasePrice)
        {
            //not enough gold
            return;
        }

        MaterialDataController.MATDM.acquireMaterial("GOLD", -Convert.ToInt32(item.dicePurchasePrice), false);
        item.isMasked = false;

        var artifactSaveInfo = PlayerDataController.PDM.acquireAritfact(item.ArtifactSaveInfo);

        item.ArtifactSaveInfo = artifactSaveInfo;
      
        Bag.Initialize(ref currentInventory);
        
        //update view
        itemInfo.Initialize(item, item.Params, false, true, true, true);

        //trigger VFX
        itemInfo.StartVFX(item.ArtifactObject.getRarity(null) == Artifact.RarityType.Uncommon ? SpriteManager.SPM.VFX_DICE_PURCHASE_GREEN :
            item.ArtifactObject.getRarity(null) == Artifact.RarityType.Rare ? SpriteManager.SPM.VFX_DICE_PURCHASE_BLUE :
            item.ArtifactObject.getRarity(null) == Artifact.RarityType.Epic ? SpriteManager.SPM.VFX_DICE_PURCHASE_PURPLE : SpriteManager.SPM.VFX_DICE_PURCHASE_ORGANGE);
        
        AudioManager.PlayOneShotAudio("UI_DICE_PURCHASE", -1f, false);
        
        refrehsBtns();
    }

    /// <summary>
    /// Removes the item from the stock and from the player's save data by its saved id, then pays
    /// the base sell gold computed from the item's own save info and clears the panel.
    /// </summary>
    public void sellItem(Item item)
    {
        currentInventory.Remove(item);
        selectItem = null;
        //sell item
        PlayerDataController.PDM.removeArtifactSaveInfoById(item.ArtifactSaveInfo.savedArtifactId);
        PlayerDataController.PDM.removeArtifactSaveInfoId(item.ArtifactSaveInfo.savedArtifactId);

        var goldReward = OtherGameDataController.getBaseSellGoldByArtifactSaveInfo(item.ArtifactSaveInfo);
        PlayerDataController.PDM.addGold(goldReward);

        Bag.Initialize(ref currentInventory);
        itemInfo.Reset();
        AudioManager.PlayOneShotAudio("ARMORY_SELL", -1f, false);
        
        
        refrehsBtns();
        
    }

    /// <summary>
    /// Buys every masked item in the list, deducting each price and storing the save info that
    /// comes back. Reselecting the current item refreshes the panel and button bindings for its new
    /// state.
    /// </summary>
    public void purchaseAll()
    {
        
        foreach (var item in currentInventory)
        {
            if (!item.isMasked) continue;

            var artifactSaveInfo = PlayerDataController.PDM.acquireAritfact(item.ArtifactSaveInfo);

            item.isMasked = false;

            item.ArtifactSaveInfo = artifactSaveInfo;
            
            MaterialDataController.MATDM.acquireMaterial("GOLD", -Convert.ToInt32(item.dicePurchasePrice), false);
        }
        
        Bag.Initialize(ref currentInventory);
        
        if(selectItem != null)
        {
            SelectItem(selectItem);
        }
        
        AudioManager.PlayOneShotAudio("UI_DICE_PURCHASE", -1f, false);

        refrehsBtns();
        
    }
    
    public void sellAll()
    {

        // Walks backwards so that removing an entry does not shift the ones not yet visited.
        // Masked and favorited items are skipped.
        for (int i = currentInventory.Count - 1; i >= 0; i--)
        {
            var item = currentInventory[i];
            
            if(!item.isMasked)
            {
                if (item.ArtifactSaveInfo.isFavorited)
                {
                    continue;
                }
                
                currentInventory.Remove(item);
                //sell item
                PlayerDataController.PDM.removeArtifactSaveInfoById(item.ArtifactSaveInfo.savedArtifactId);
                PlayerDataController.PDM.removeArtifactSaveInfoId(item.ArtifactSaveInfo.savedArtifactId);

                var goldReward = OtherGameDataController.getBaseSellGoldByArtifactSaveInfo(item.ArtifactSaveInfo);
                PlayerDataController.PDM.addGold(goldReward);
            }
            
        }
        
        //refresh loop
        refreshDiceArtifact();
        // refreshDiceArtifact has just cleared currentInventory, so the favorited items skipped
        // above also leave this list, and the screen shows a fresh masked roll.
        Bag.Initialize(ref currentInventory);
        selectItem = null;
        itemInfo.Reset();
        AudioManager.PlayOneShotAudio("ARMORY_SELL", -1f, false);
        
        refrehsBtns();
        
    }

    /// <summary>
    /// Lets the info panel toggle the favorite flag, then recomputes the totals because favorited
    /// items are left out of sell-all.
    /// </summary>
    public void favorite(Item item)
    {
        itemInfo.Favorite(item);
        refrehsBtns();
    }
    
}
