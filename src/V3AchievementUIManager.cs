/*
 * Builds the achievement screen: a column of type filter buttons, a scrolling list of the selected
 * type's achievements, a total progress bar and a detail panel for the clicked achievement.
 * OnEnable redraws all of these, then runs a backfill that unlocks flagged achievements whose
 * progress has reached 100 and redraws the list again. Clicking a filter sets
 * selectedAchievementType and rebuilds the list. Clicking a row stores that achievement as
 * currentlySelectedAchievement and refreshes the detail panel. On each rebuild, rows and buttons
 * are destroyed and re-instantiated at fixed vertical steps, and the scroll content is resized to
 * fit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class V3AchievementUIManager : MonoBehaviour
{
    /// <summary>
    /// The type whose achievements fill the list; the enum's default value is the first one listed
    /// when the screen opens.
    /// </summary>
    public Achievement.AchievementType selectedAchievementType = default(Achievement.AchievementType);

    /// <summary>
    /// Null until a row is clicked, and the detail panel shows its empty state while it is null.
    /// Nothing shown here resets it, so it survives disable and enable.
    /// </summary>
    private Achievement currentlySelectedAchievement;

    public Material lockedMaterial;
    public Material unlockedMaterial;
    public Text TotalAchievementPercentText;
    public Text TotalAchievementInfo;
    public Slider TotalAchievementProgressSlider;
    public GameObject AchievementRowPrefab;
    public GameObject AchievementScrollview;

    public GameObject AchievementFilterButtonPrefab;
    public GameObject filterSubTypeScrollview;

    public GameObject SelectedAchievementEmptyContainer;
    public GameObject SelectedAchievementNoneEmptyContainer;

    public SpriteRenderer SelectedAchievementIcon;
    public Text SelectedAchievementName;
    public TextMeshProUGUI SelectedAchievementMicroCopy;
    public TextMeshProUGUI SelectedAchievementDescription;
    public TextMeshProUGUI SelectedAchievementRewards;
    public Text SelectedAchievementProgressText;

    /// <summary>
    /// Gold tint used for unlocked names in both the list and the detail panel.
    /// </summary>
    private Color32 achievementUnlockedColor = new Color32(184, 134, 0, 255);
    private Color selectedAchievementNameDefaultColor;

    void Awake()
    {
        // Read once in Awake, before any recolouring, as the colour to return to.
        selectedAchievementNameDefaultColor = SelectedAchievementName.color;
    }

    void OnEnable()
    {
        displayAchievemntData();
        refreshSelectedAchievement();
        refreshAchievementFilterButtons();
        /* ACHIEVEMENTS ARE BACK FILLED UPON VIEWING
         * IT IS DONE HERE BECAUSE THIS SCREEN REFRESHES THE DATA A LOT
         */
        StartCoroutine(TryAndBackfillAchievement());

    }

    /// <summary>
    /// StartCoroutine runs this body up to the first yield straight away, so the unlocks and the
    /// second redraw finish inside OnEnable; the yield only ends the coroutine. Only achievements
    /// with hasBackFillCheck are checked, and keys that are already unlocked are skipped.
    /// </summary>
    IEnumerator TryAndBackfillAchievement()
    {
        foreach (Achievement a in AchievementDataController.ACHIDM.achievementData.Achievements)
        {
            if (a.hasBackFillCheck == true)
            {
                // A progress value of 100 or more counts as complete.
                if (a.GetProgress(a) >= 100)
                {
                    if (!PlayerDataController.PDM.AchievementUnlocked(a.Key))
                    {
                        PlayerDataController.PDM.UnlockAchievement(a.Key);
                    }
                }
            }
        }
        displayAchievemntData();
        yield return null;
    }

    public void displayAchievemntData()
    {

        //first remove all the previous records from container
        foreach (Transform t in AchievementScrollview.transform)
        {
            Destroy(t.gameObject);
        }

        // The list is rebuilt from nothing on each call, so every row and its click listener are
        // new objects.
        Achievement[] AchievementData = AchievementDataController.ACHIDM.getAchievementDataByType(selectedAchievementType);
        int count = 0;

        //we CANNOT UTILIZE THE FOR EACH FUNCTION HERE BECAUSE WE REQUIRE A COUNT!
        for (var i = 0; i < AchievementData.Length; i++)
        {
            var achievement = AchievementData[i];
            // Row n sits at y = -10 - 60n; for example, the third row (count 2) is at -130.
            Vector3 position = this.getPosition(-10, -60, count);

            GameObject AchievementObject = Instantiate(AchievementRowPrefab, position, Quaternion.identity);

            bool AchievementUnlocked = PlayerDataController.PDM.AchievementUnlocked(achievement.Key);
            bool AchievementRedeemed = PlayerDataController.PDM.AchievementRedeemed(achievement.Key);

            AchievementObject.transform.position = position;

            AchievementObject.transform.SetParent(AchievementScrollview.transform, false);
            // achievement is declared inside the loop body, so each delegate captures its own
            // row's achievement rather than a shared loop variable.
            AchievementObject.GetComponent<Button>().onClick.AddListener(delegate { this.selectAchievement(achievement); });
            AchievementObject.transform.Find("Name").GetComponent<Text>().text = achievement.AchievementName;

            if (AchievementUnlocked)
            {
                AchievementObject.transform.Find("Name").GetComponent<Text>().color = achievementUnlockedColor;
            }

            //display icon
            AchievementObject.transform.Find("SelectedItem").Find("Icon").Find("Sprite").GetComponent<SpriteRenderer>().sprite = achievement.icon;
            // The check mark is hidden on every row.
            AchievementObject.transform.Find("CheckMark").gameObject.SetActive(false);

            // Unlocked icons get the unlocked material and, if the achievement has one, its colour
            // shift; locked icons get the locked material and no tint.
            if (AchievementUnlocked)
            {
                AchievementObject.transform.Find("SelectedItem").Find("Icon").Find("Sprite").GetComponent<SpriteRenderer>().material = unlockedMaterial;

                if (achievement.hasColorShift)
                {
                    setAcheivementColor(AchievementObject.transform.Find("SelectedItem").Find("Icon").Find("Sprite").GetComponent<SpriteRenderer>(),
                        achievement);
                }
            }
            else
            {
                AchievementObject.transform.Find("SelectedItem").Find("Icon").Find("Sprite").GetComponent<SpriteRenderer>().material = lockedMaterial;
            }

            // The row object is stored on the achievement itself and replaced on every rebuild.
            achievement.gameObject = AchievementObject;
            count++;
        }

        // Content height is 65 per row, and the content is moved up by the same amount; for
        // example, 4 rows give a height of 260 at y -260.
        int ScrollViewY = count * 65;
        RectTransform ScrollViewRectTransform = AchievementScrollview.GetComponent(typeof(RectTransform)) as RectTransform;
        ScrollViewRectTransform.sizeDelta = new Vector2(ScrollViewRectTransform.sizeDelta.x, ScrollViewY);
        ScrollViewRectTransform.position = new Vector3(ScrollViewRectTransform.position.x, ScrollViewY * -1, ScrollViewRectTransform.position.z);
        // The bar is refreshed after every rebuild, including the one at the end of the backfill.
        this.refreshAchievementProgressBar();

    }

    public void refreshAchievementProgressBar()
    {
        // total counts every achievement except deleted ones and, outside Hardcore mode, Hardcore
        // ones.
        Achievement[] TotalAchievementTemp = AchievementDataController.ACHIDM.achievementData.Achievements.Where(x =>
        {
            if (PlayerDataController.PDM.currentPlayerData.gameMode != PlayerData.GameMode.Hardcore && x.type == Achievement.AchievementType.Hardcore)
            {
                return false;
            }

            if (x.deleted == true)
            {
                return false;
            }
            return true;
        }).ToArray();

        int total = TotalAchievementTemp.Length; //switch the total goal based on game mode
        int completed = 0;

        // completed walks the full list, and each achievement adds at most one: for a redeemed key
        // when it is redeemable, or otherwise for an unlocked key.
        foreach (Achievement a in AchievementDataController.ACHIDM.achievementData.Achievements)
        {
            if (a.redemable == true && PlayerDataController.PDM.currentPlayerData.redeemedAchievementKeys.Contains(a.Key))
            {
                completed++;
            }
            else if (PlayerDataController.PDM.currentPlayerData.unLockedAchievementKeys.Contains(a.Key))
            {
                completed++;
            }
        }

        // For example, 30 completed out of 120 gives 0.25, shown as 25% and 30/120.
        float progress = (float)completed / (float)total;
        // Mathf.RoundToInt rounds halves to even, so a progress of 0.125 shows as 12%.
        this.TotalAchievementPercentText.text = Mathf.RoundToInt(progress * 100) + "%";
        // The n0 format adds the current culture's thousands separators, as in 1,200.
        this.TotalAchievementInfo.text = completed.ToString("n0") + "/" + total.ToString("n0") + "  total achievements completed";
        this.TotalAchievementProgressSlider.GetComponent<Slider>().value = progress;
    }

    public void selectAchievementType(GameObject button, Achievement.AchievementType achievementType)
    {
        // The list is rebuilt for the new type before any button is recoloured.
        this.selectedAchievementType = achievementType;
        this.displayAchievemntData();

        foreach (Transform t in this.filterSubTypeScrollview.transform)
        {
            // Buttons are compared by object identity, so the passed button must be one of the
            // filter children; it gets the selected colour and every other button the unselected
            // one.
            t.gameObject.transform.Find("Button").GetComponent<Image>().color =
                (t.gameObject == button ? OtherGameDataController.mainBtnSelectedColor : OtherGameDataController.mainBtnUnSelectedColor);
        }
    }

    public bool isAchievementRedeemed(Achievement achievement)
    {
        PlayerData playerData = PlayerDataController.PDM.currentPlayerData;
        // True only when the key is in the redeemed list; unlocked but unredeemed achievements
        // return false.
        if (playerData.redeemedAchievementKeys.Contains(achievement.Key))
        {
            // the achievement has been selected as a boon
            return true;
        }

        return false;
    }

    public void refreshAchievementFilterButtons()
    {
        //first remove all the previous records from container
        foreach (Transform t in this.filterSubTypeScrollview.transform)
        {
            Destroy(t.gameObject);
        }
        int count = 0;

        foreach (Achievement.AchievementType type in (Achievement.AchievementType[])Enum.GetValues(typeof(Achievement.AchievementType)))
        {
            // Types with no achievements get no button.
            var AchievementDataLength = AchievementDataController.ACHIDM.getAchievementDataByType(type).Length;
            if (AchievementDataLength == 0)
            {
                continue;
            }

            if (type == Achievement.AchievementType.Hardcore)
            {
                // The Hardcore filter appears only in Hardcore mode.
                if (PlayerDataController.PDM.currentPlayerData.gameMode != PlayerData.GameMode.Hardcore)
                {
                   continue;
                }

            }


            // Button n sits at y = -10 - 35n, and the content grows by 36 per button below.
            Vector3 position = this.getPosition(-10, -35, count);
            GameObject AchievementObject = Instantiate(AchievementFilterButtonPrefab, position, Quaternion.identity);
            AchievementObject.transform.position = position;
            AchievementObject.transform.SetParent(this.filterSubTypeScrollview.transform, false);
            // type and AchievementObject are fresh in each foreach iteration, so each listener
            // selects its own type and recolours its own button.
            AchievementObject.transform.Find("Button").GetComponent<Button>().onClick.AddListener(delegate { this.selectAchievementType(AchievementObject, type); });

            // The label is the enum name with underscores turned into spaces. Indexing GetNames by
            // (int)type relies on the enum values running 0, 1, 2 in declaration order.
            AchievementObject.transform.Find("Button").Find("Text").GetComponent<Text>().text = Enum.GetNames(typeof(Achievement.AchievementType))[(int)type].Replace("_", " "); ;
            // The initial colour follows the current selection, so the highlighted filter survives
            // a rebuild.
            AchievementObject.transform.Find("Button").GetComponent<Image>().color =
                (this.selectedAchievementType == type ? OtherGameDataController.mainBtnSelectedColor : OtherGameDataController.mainBtnUnSelectedColor);
            count++;
        }

        int ScrollViewY = count * 36;
        RectTransform ScrollViewRectTransform = this.filterSubTypeScrollview.GetComponent(typeof(RectTransform)) as RectTransform;
        ScrollViewRectTransform.sizeDelta = new Vector2(ScrollViewRectTransform.sizeDelta.x, ScrollViewY);
        ScrollViewRectTransform.position = new Vector3(ScrollViewRectTransform.position.x, ScrollViewY * -1, ScrollViewRectTransform.position.z);
    }


    public void selectAchievement(Achievement achievement)
    {
        // Called by row click listeners; the panel is redrawn from the stored achievement.
        this.currentlySelectedAchievement = achievement;
        this.refreshSelectedAchievement();
    }

    public void refreshSelectedAchievement()
    {
        if (currentlySelectedAchievement == null)
        {
            // With nothing selected, only the empty container is shown and no other field is
            // touched.
            SelectedAchievementEmptyContainer.SetActive(true);
            SelectedAchievementNoneEmptyContainer.SetActive(false);
            return;
        }
        else
        {
            SelectedAchievementEmptyContainer.SetActive(false);
            SelectedAchievementNoneEmptyContainer.SetActive(true);
        }

        bool AchievementUnlocked = PlayerDataController.PDM.AchievementUnlocked(currentlySelectedAchievement.Key);
        bool AchievementRedeemed = PlayerDataController.PDM.AchievementRedeemed(currentlySelectedAchievement.Key);

        SelectedAchievementIcon.sprite = currentlySelectedAchievement.icon;
        // Old colour-change components are removed with DestroyImmediate, because Destroy waits
        // until the end of the frame and the old effect would still be on the icon when a new one
        // is added. Without this removal, each selection would stack another component on the
        // reused icon.
        foreach (_2dxFX_ColorChange oldColor in SelectedAchievementIcon.gameObject.GetComponents<_2dxFX_ColorChange>())
        {
            DestroyImmediate(oldColor);
        }
        if (AchievementUnlocked)
        {
            this.SelectedAchievementIcon.material = unlockedMaterial;

            if (currentlySelectedAchievement.hasColorShift)
            {
                setAcheivementColor(SelectedAchievementIcon, currentlySelectedAchievement);
            }

        }
        else
        {
            this.SelectedAchievementIcon.material = lockedMaterial;
        }

        SelectedAchievementMicroCopy.text = string.Empty;
        bool hasWrittenCopy = false;
        // Tags are joined into one bracketed list; for example, Perfect and Chaos give "( Perfect,
        // Chaos )", and no tags leave the text empty.
        foreach (Achievement.AchievementMicroCopy copy in currentlySelectedAchievement.microCopy)
        {
            if (hasWrittenCopy == true)
            {
                this.SelectedAchievementMicroCopy.text += ", ";
            }
            else
            {
                this.SelectedAchievementMicroCopy.text += "( ";
            }

            this.SelectedAchievementMicroCopy.text += String.Format("{0}", getAchievementMicroCopyByTag(copy));
            hasWrittenCopy = true;
        }

        if (hasWrittenCopy == true)
        {
            this.SelectedAchievementMicroCopy.text += " )";
        }

        SelectedAchievementName.text = currentlySelectedAchievement.AchievementName;
        // Gold while unlocked, otherwise the name's original colour.
        if (AchievementUnlocked)
        {
            SelectedAchievementName.color = achievementUnlockedColor;
        }
        else
        {
            SelectedAchievementName.color = selectedAchievementNameDefaultColor;
        }
        SelectedAchievementDescription.text = currentlySelectedAchievement.AchievementDescription;

        List<AchievementAttribute> attlist = currentlySelectedAchievement.AchievementAttributes.ToList();
        // A non-empty reward override replaces the attribute list. Both paths colour the text grey
        // while the achievement is locked and orange once it is unlocked, with each entry ending
        // in a newline.
        if (currentlySelectedAchievement.AchievementRewardDescOverride != string.Empty)
        {
            this.SelectedAchievementRewards.text = currentlySelectedAchievement.AchievementRewardDescOverride;
            if (!PlayerDataController.PDM.AchievementUnlocked(currentlySelectedAchievement.Key))
            {
                this.SelectedAchievementRewards.text = string.Format("<color=#717171>{0}</color>\n", this.SelectedAchievementRewards.text);
            }
            else
            {
                this.SelectedAchievementRewards.text = string.Format("<color=#FF911F>{0}</color>\n", this.SelectedAchievementRewards.text);
            }
        }
        else if (attlist.Count == 0)
        {
            // An empty attribute list shows a fixed grey notice.
            this.SelectedAchievementRewards.text = "<color=#717171>No Bonus Availiable</color>";
        }
        else
        {
            List<string> stringList = new List<string>();
            foreach (AchievementAttribute attr in attlist)
            {
                // Each reward line formats the base attribute of that type, overlaid with this
                // achievement's pre text, post text, ref id and number.
                ArtifactAttribute Attribute = PlayerDataController.DeepClone(
                        AttributesManager.ATRM.getBaseAttributByType(attr.attriubteType)
                    );
                Attribute.preText = attr.preText;
                Attribute.postText = attr.postText;
                Attribute.refId = attr.refId;
                var achievementAttrubteText = AttributesManager.ATRM.getTextByAttribute(Attribute, 10, true, 1, false,
                    AttributesManager.ATRM.isAttributeWeaponElemental(Attribute.attributeType), null, null, null, ArtifactAttribute.AddedType.STAND_ALONE, attr.number);

                if (!PlayerDataController.PDM.AchievementUnlocked(currentlySelectedAchievement.Key))
                {
                    achievementAttrubteText = string.Format("<color=#717171>{0}</color>\n", achievementAttrubteText);
                }
                else
                {
                    achievementAttrubteText = string.Format("<color=#FF911F>{0}</color>\n", achievementAttrubteText);
                }

                stringList.Add(achievementAttrubteText);
                // The text is rejoined after every attribute, so after the loop it holds all
                // lines, separated by both the format's newline and the join's newline.
                this.SelectedAchievementRewards.text = string.Join(Environment.NewLine, stringList.ToArray());
            }
        }

        // The progress line is always left empty.
        this.SelectedAchievementProgressText.text = string.Empty;
    }

    private Vector3 getPosition(int startingY, int YIncrement, int count)
    {
        // Returns (0, startingY + YIncrement × count, 0); for example, (-10, -35, 3) gives y -115.
        int total = count;
        Vector3 position = new Vector3(0, startingY + (YIncrement * total), 0);
        return position;
    }

    private static void setAcheivementColor(SpriteRenderer achievementSpriteRenderer, Achievement achievement)
    {
        // Adds a new colour-change component on every call and copies the achievement's colour
        // settings onto it. List rows are fresh objects, but the detail icon is reused, which is
        // why refreshSelectedAchievement removes the old components first.
        _2dxFX_ColorChange color = achievementSpriteRenderer.gameObject.AddComponent<_2dxFX_ColorChange>();
        color._Alpha = achievement._Alpha;
        color._Tolerance = achievement._Tolerance;
        color._HueShift = achievement._HueShift;
        color._Saturation = achievement._Saturation;
        color._ValueBrightness = achievement._ValueBrightness;
        color._Color = achievement._Color;
    }

    public string getAchievementMicroCopyByTag(Achievement.AchievementMicroCopy copy)
    {
        switch (copy)
        {
            case Achievement.AchievementMicroCopy.Perfect:
                return "Perfect";
            case Achievement.AchievementMicroCopy.Chaos:
                return "Chaos";
            case Achievement.AchievementMicroCopy.Special:
                return "Special";
            // Any tag other than Perfect, Chaos and Special also reads as Perfect.
            default:
                return "Perfect";
        }
    }
}
