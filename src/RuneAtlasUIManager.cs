/*
 * Rune atlas screen that lists runewords of one slot type in a grid and shows details for the
 * selected one. Enabling the screen loads the full runeword list and rebuilds the grid through
 * refresh, and each grid item's click calls selectRuneword. For a locked runeword, selectRuneword
 * reveals only as many runes as hints have been bought and offers a gold-priced hint purchase.
 * unlockHintforWord takes the gold and records the hint, and getHintUnlockPrice sets the price
 * from the hints already owned. Unlocked runewords show their title and attribute descriptions.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;

// RUNES ATLAS MAKES IT EASIER TO TRACK WHAT TYPES OF RUNES ARE AVAILABLE AS WELL AS RUNEWORDS
// THIS IS A SIMPLE VERSION
public class RuneAtlasUIManager : MonoBehaviour
{
    public ScreenManager ScreenManager;

    public GameObject RuneAtlasItemPreab;
    public GameObject CellPrefab;

    /// <summary>
    /// Holds the list assigned from SocketDataController.runeWords in initAtlas. filteredRunes is
    /// rebuilt from it on every refresh.
    /// </summary>
    private List<Runeword> fullRunes;
    private List<Runeword> filteredRunes;

    /// <summary>
    /// Starts at -1 and is passed by reference to the hover check each LateUpdate.
    /// </summary>
    public int selectedTooltipIndex = -1;

    /// <summary>
    /// Compared against the runeword's slot type cast to int. From the button highlighting, 0 is
    /// weapon, 1 is armor and 2 is accessory.
    /// </summary>
    private int currentSlotTypeFilter;
    public GameObject filterBtnSlotTypeWeapon;
    public GameObject filterBtnSlotTypeArmor;
    public GameObject filterBtnSlotTypeAccessory;

    public ScrollRect ScrollRect;
    public GridLayoutGroup Grid;
    public int MinRows;
    /// <summary>
    /// MinRows only takes effect when the grid uses a fixed column count.
    /// </summary>
    public int ViewportOffset;

    // item info properties, so we can selected and show info on the right panel
    public GameObject itemInfoContainer;
    public Runeword selectedRuneword;
    public Text Name;
    public TMPro.TextMeshProUGUI DescriptionTextMeshPro;
    public Sprite RUNE_BASE_ICON;
    public Sprite BtnSelectedBkg;
    public Sprite BtnUnSelectedBkg;

    public GameObject lockedContainer;
    public GameObject unlockedContainer;
    /// <summary>
    /// Both arrays are indexed by rune position, so each must have at least as many entries as the
    /// longest runeword has runes.
    /// </summary>
    public GameObject[] itemInfoRunesIcon;
    public GameObject[] itemInfoRunes;

    public GameObject ExtraInfoContainer;
    public Button PurchaseHintBtn;
    public Text PurchaseHintCostText;
    public Text PurchaseHintErrorText;

    private void OnEnable()
    {
        // initAtlas builds the grid and selects the first entry. resetFiltersState then clears
        // selectedRuneword and rebuilds the grid again with filter 0, so refresh runs twice on
        // each enable.
        initAtlas();
        resetFiltersState();
    }

    private void LateUpdate()
    {
        // Runs after Update so the description text for this frame is already set when hover over
        // its links is checked.
        UtilsManager.checkTalentLevelItemInfoHover(DescriptionTextMeshPro, ref selectedTooltipIndex, Camera.main, this.DescriptionTextMeshPro.GetComponent<RectTransform>());
    }

    public void resetFiltersState()
    {
        selectedRuneword = null;
        currentSlotTypeFilter = 0;
        refresh();
    }

    public void initAtlas()
    {
        fullRunes = SocketDataController.runeWords;

        /* 
        set up variables. I'll need these so it can re-calculate its state
        from its parents without any weird glitches
        */

        currentSlotTypeFilter = 0;
        ExtraInfoContainer.SetActive(false);
        PurchaseHintErrorText.text = string.Empty;

        // The true flag makes refresh select the first filtered runeword. This needs at least one
        // runeword of slot type 0.
        refresh(true);
    }

    public void refresh(bool init = false)
    {
        filterBtnSlotTypeWeapon.GetComponent<Image>().sprite = currentSlotTypeFilter == 0 ? BtnSelectedBkg : BtnUnSelectedBkg;
        filterBtnSlotTypeArmor.GetComponent<Image>().sprite = currentSlotTypeFilter == 1 ? BtnSelectedBkg : BtnUnSelectedBkg;
        filterBtnSlotTypeAccessory.GetComponent<Image>().sprite = currentSlotTypeFilter == 2 ? BtnSelectedBkg : BtnUnSelectedBkg;

        // Filtering and sorting by iLevel both produce new lists, so fullRunes keeps its order.
        filteredRunes = fullRunes.Where((runeWord) => {
            return (int)runeWord.slotType == currentSlotTypeFilter;
        }).ToList();

        // sort the filtered runes
        ScrollRect.gameObject.SetActive(true);
        filteredRunes = filteredRunes.OrderBy(item => item.iLevel).ToList();

        // destroy all childs firstly
        foreach (Transform child in Grid.transform)
        {
            Destroy(child.gameObject);
        }

        foreach (Runeword runeWord in filteredRunes)
        {
            GameObject RuneAtlasItem = Instantiate(RuneAtlasItemPreab, Grid.transform);

            bool isUnlocked = SocketDataController.isRuneWordUnlocked(runeWord);

            for (int i = 0; i < runeWord.runeKey.Length ; i++)
            {
                // The icon slots Rune0, Rune1 and so on must exist in the prefab up to the
                // runeword's length. Locked runewords show the slot but keep the prefab's own
                // sprite and colour.
                RuneAtlasItem.transform.Find("RuneIcons").Find("Rune" + i.ToString()).gameObject.SetActive(true);

                if (isUnlocked)
                {
                    RuneAtlasItem.transform.Find("RuneIcons").Find("Rune" + i.ToString()).GetComponent<Image>().sprite = MaterialDataController.MATDM.getMaterialByKey(runeWord.runeKey[i]).Icon;
                    RuneAtlasItem.transform.Find("RuneIcons").Find("Rune" + i.ToString()).GetComponent<Image>().color = OtherGameDataController.WhiteColor;
                }
            }

            // setup a click listener on the button
            Button btn = RuneAtlasItem.GetComponent<Button>();

            // then can do this.
            btn.onClick.AddListener(() => {

                // The lambda captures this iteration's runeWord, so each grid item selects its own
                // entry.
                selectRuneword(runeWord);

            });
        }

        // layout if griod
        if (Grid.constraint == GridLayoutGroup.Constraint.FixedColumnCount && MinRows > 0)
        {
            int columns = Grid.constraintCount;
            // For example, 7 runewords with 4 columns and MinRows 3 give ceil(7/4) = 2, raised to
            // 3 rows. Five empty cells, indices 7 to 11, then pad the grid.
            int rows = Mathf.Max(MinRows, Mathf.CeilToInt((float)filteredRunes.Count / (float)columns));

            for (int i = filteredRunes.Count; i < columns * rows; ++i)
            {
                Instantiate(CellPrefab, Grid.transform);
            }

            RectTransform scrollRecTransform = Grid.GetComponent<RectTransform>();
            float width = columns * Grid.cellSize.x + ((columns - 1) * Grid.spacing.x);
            // Height is the row count times the cell height plus spacing between rows. For 3 rows
            // of 100-unit cells with 10-unit spacing, that is 320.
            float height = rows * Grid.cellSize.y + ((rows - 1) * Grid.spacing.y);
            scrollRecTransform.sizeDelta = new Vector2(0, height);
        }

        // temporary solution for the issue where it does not
        // set the correct actor in the very first time
        if (init)
        {
            selectRuneword(filteredRunes[0]);
        }

    }

    /// <summary>
    /// Everything is hidden and blanked first, so switching from a longer runeword leaves no stale
    /// rune slots or text behind.
    /// </summary>
    public void selectRuneword(Runeword runeWord)
    {
        // reset state first
        selectedRuneword = runeWord;
        ExtraInfoContainer.SetActive(true);
        foreach (GameObject o in itemInfoRunesIcon)
        {
            o.SetActive(false);
        }
        foreach (GameObject o in itemInfoRunes)
        {
            o.SetActive(false);
        }

        Name.text = string.Empty;
        DescriptionTextMeshPro.text = string.Empty;
        bool isUnlocked = SocketDataController.isRuneWordUnlocked(runeWord);
        bool isFullyHinted = SocketDataController.isRuneWordFullyHinted(runeWord);

        // The purchase button appears only for locked runewords that still have hints left to
        // reveal.
        PurchaseHintBtn.gameObject.SetActive(!isUnlocked && !isFullyHinted);
        if (!isUnlocked)
        {
            int hintCost = getHintUnlockPrice(runeWord.title);
            bool isEnoughGoldToBuy = MaterialDataController.MATDM.getMaterialOwnedByKey("GOLD") >= hintCost;
            // The cost is formatted with thousands separators. It turns to the error colour, and
            // the button is disabled, when the owned gold is below the cost.
            PurchaseHintCostText.text = hintCost.ToString("n0");
            PurchaseHintCostText.color = isEnoughGoldToBuy ? OtherGameDataController.WhiteColor : OtherGameDataController.ErrorColor;
            PurchaseHintBtn.interactable = isEnoughGoldToBuy;
            PurchaseHintBtn.onClick.RemoveAllListeners();
            PurchaseHintBtn.onClick.AddListener(() => {
                unlockHintforWord(runeWord.title);
                // After buying, the same runeword is selected again so the revealed rune count,
                // price and gold check are redrawn from the new hint count.
                selectRuneword(runeWord);
            });
        }

        // get the current rune word hints
        int currentHintCount = SocketDataController.getNumOfRunewordHintsUnlocked(runeWord.title);

        // lets layout first
        for (int i = 0; i < runeWord.runeKey.Length; i++)
        {
            itemInfoRunesIcon[i].SetActive(true);
            itemInfoRunesIcon[i].GetComponent<Image>().sprite = MaterialDataController.MATDM.getMaterialByKey(runeWord.runeKey[i]).Icon;
            itemInfoRunesIcon[i].GetComponent<Image>().color = OtherGameDataController.WhiteColor;

            itemInfoRunes[i].SetActive(true);
            // A rune is revealed when the word is unlocked or its index is below the hint count.
            // For example, with 3 runes and 1 hint, rune 0 is shown and runes 1 and 2 show the
            // base icon, "????" and a dark tint.
            itemInfoRunes[i].GetComponent<Image>().sprite =  (isUnlocked || currentHintCount > i) ? MaterialDataController.MATDM.getMaterialByKey(runeWord.runeKey[i]).Icon : RUNE_BASE_ICON;
            itemInfoRunes[i].transform.Find("Desc").GetComponent<Text>().text = (isUnlocked || currentHintCount > i) ? MaterialDataController.MATDM.getMaterialByKey(runeWord.runeKey[i]).Name : "????";
            itemInfoRunes[i].GetComponent<Image>().color = (isUnlocked || currentHintCount > i) ? OtherGameDataController.WhiteColor : new Color32(31, 29, 29, 255);
        }

        unlockedContainer.SetActive(isUnlocked);
        lockedContainer.SetActive(!isUnlocked);

        // Locked runewords stop here, so their title and attributes stay blank.
        if (!isUnlocked)
        {
            return;
        }

        // we'll show these infos if rune is unlocked

        // set runes info
        for (int i = 0; i < runeWord.runeKey.Length; i++)
        {
            itemInfoRunes[i].SetActive(true);
            if (isUnlocked)
            {
                itemInfoRunes[i].GetComponent<Image>().sprite = MaterialDataController.MATDM.getMaterialByKey(runeWord.runeKey[i]).Icon;
                itemInfoRunes[i].transform.Find("Desc").GetComponent<Text>().text = MaterialDataController.MATDM.getMaterialByKey(runeWord.runeKey[i]).Name;
                itemInfoRunes[i].GetComponent<Image>().color = OtherGameDataController.WhiteColor;
            }
        }

        // set title
        Name.text = runeWord.title;

        // generate texts
        List<string> currentTextDescriptionList = new List<string>();

        foreach (ArtifactAttribute attr in runeWord.attributes)
        {
            // col 0 -> attributes present based on this current runes
            List<ArtifactSaveAttribute> attrBase = new List<ArtifactSaveAttribute>();
            // Each attribute is turned into one description line.
            currentTextDescriptionList.Add(AttributesManager.ATRM.getTextByAttribute(attr, 10, true, 1, false, AttributesManager.ATRM.isAttributeWeaponElemental(attr.attributeType), (attr.addedType == ArtifactAttribute.AddedType.ROLL_BASE && attrBase.Count >= 1) ? attrBase[0] : null));
        }

        // add special info too
        List<string> originalSpecialDesc = new List<string>(runeWord.specialDesc);
        // Special descriptions follow the attribute lines. The combined list gets hover tooltips
        // and is joined with one entry per line.
        currentTextDescriptionList = currentTextDescriptionList.Concat(originalSpecialDesc).ToList<string>();
        currentTextDescriptionList = UtilsManager.addHoverTooltip(currentTextDescriptionList);
        DescriptionTextMeshPro.text = string.Join(Environment.NewLine, currentTextDescriptionList.ToArray());
    }

    /// <summary>
    /// Used by the slot filter buttons. It rebuilds the grid, but the detail panel keeps showing
    /// the current selection.
    /// </summary>
    public void filterArtifactBySlotType(int slotType)
    {
        currentSlotTypeFilter = slotType;
        refresh();
    }

    public void unlockHintforWord(string wordName)
    {
        // check their gold
        int hintCost = getHintUnlockPrice(wordName);
        // The check is repeated here because the button's interactable state was set when the word
        // was selected.
        bool isEnoughGoldToBuy = MaterialDataController.MATDM.getMaterialOwnedByKey("GOLD") >= hintCost;
        if (!isEnoughGoldToBuy)
        {
            return;
        }

        // deduct the gold
        MaterialDataController.MATDM.acquireMaterial("GOLD", -1 * hintCost);

        // If the word already has a hint record, its count goes up by one and the method stops.
        // Otherwise a new record starting at 1 hint is appended.
        foreach (RunewordHintSaveInfo r in PlayerDataController.PDM.currentPlayerData.RunewordHintSaveInfo)
        {
            if (r.runeWordName == wordName)
            {
                r.numOfHints++;
                return;
            }
        }

        // even if null adds it in.
        RunewordHintSaveInfo hintSaveInfo = new RunewordHintSaveInfo();
        hintSaveInfo.runeWordName = wordName;
        hintSaveInfo.numOfHints = 1;
        PlayerDataController.PDM.currentPlayerData.RunewordHintSaveInfo.Add(hintSaveInfo);
    }

    /// <summary>
    /// Prices rise with the hints already bought: 0 hints costs 10000, 1 costs 50000 and 2 costs
    /// 200000. A word with no record is charged the 10000 base price.
    /// </summary>
    public int getHintUnlockPrice(string wordName)
    {
        foreach (RunewordHintSaveInfo r in PlayerDataController.PDM.currentPlayerData.RunewordHintSaveInfo)
        {
            if (r.runeWordName == wordName)
            {
                if (r.numOfHints == 0)
                {
                    return 10000;
                } else if (r.numOfHints == 1)
                {
                    return 50000;
                } else if (r.numOfHints == 2)
                {
                    return 200000;
                }
            }
        }

        return 10000;
    }
}
