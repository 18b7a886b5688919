/*
 * Builds a dark altar request screen for whichever of three characters LevelDataController holds.
 * On enable it sets the title, the intro text and highestFloor from that character's saved
 * progress, shows a mirrored display copy of the character's prefab, fills a scrolling list of
 * reward rows and lays out nine floor buttons. highestFloor and selectedDAType must be set in
 * OnEnable before generateRewardRows and displayOverView read them. Picking a floor highlights its
 * button and stores the number in OtherGameDataController.GDM.currentDarkAltarFloor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TrioRewardRow
{
    public string title;
    public string description;
    public Sprite icon;
    /// <summary>
    /// The only constructor always replaces this with an opaque colour; r, g and b default to 255,
    /// so untinted rows leave the icon's own colours unchanged.
    /// </summary>
    public Color32 color = new Color32(255, 255, 255, 100);
    public TrioRewardRow(string _title, string _description, Sprite _icon, Byte r = 255, Byte g = 255, Byte b = 255)
    {
        title = _title;
        description = _description;
        icon = _icon;
        color = new Color32(r, g, b, 255);

    }
}
public class TrioDescriptionController : MonoBehaviour
{
    public Sprite HammerIcon, ChaosSlotIcon, UpgradeIcon;
    public GameObject RewardRowPrefab;
    public GameObject OverView;
    public Sprite BtnSelectedBkg, BtnUnSelectedBkg;
    public Text Title, Description;
    public GameObject LevelModalBossModelPlace;
    public GameObject OrraBossPrefab, MevorBossPrefab, EdwinBossPrefab;
    OtherGameDataController.DarkAltarType selectedDAType = OtherGameDataController.DarkAltarType.Mevor;
    public GameObject TrioRewardScrollViewContent;
    int highestFloor = 1;
    void OnEnable()
    {
        selectedDAType = LevelDataController.LDM.DAType;
        // Any type not matched by the Mevor or Edwin branches falls back to the Orra model.
        GameObject DAPrefab = OrraBossPrefab;
        if (selectedDAType == OtherGameDataController.DarkAltarType.Orra)
        {
            Title.text = "Orra Hammerstone's Request";
            Description.text = "Orra: Hey you! If you can heal me while I fight this thing, I will give you something in return. Don't let me die!";
            highestFloor = PlayerDataController.PDM.currentPlayerData.highestOrraFloor;
        }
        else if (selectedDAType == OtherGameDataController.DarkAltarType.Mevor)
        {
            Title.text = "Mevor Shadowguard's Request";
            Description.text = "Mevor: Psst, I'll give you something in return if you help me take down this Golem. I will take care of everything, just make sure you don't die!";
            highestFloor = PlayerDataController.PDM.currentPlayerData.highestMevorFloor;
            DAPrefab = MevorBossPrefab;

        }
        else if (selectedDAType == OtherGameDataController.DarkAltarType.Edwin)
        {
            Title.text = "Edwin Lightwarden's Request";
            Description.text = "Edwin: Greetings! You seem like someone who can assist me with this Golem. I can only protect you for a limited amount of time, we need to take the golem down before the time runs out!";
            highestFloor = PlayerDataController.PDM.currentPlayerData.highestEdwinFloor;
            DAPrefab = EdwinBossPrefab;
        }
        // Destroy takes effect at the end of the frame, so this clears the previous model before
        // the next one is added.
        foreach (Transform child in LevelModalBossModelPlace.transform)
        {
            GameObject.Destroy(child.gameObject);
        }

        GameObject visitbossModal = GameObject.Instantiate(DAPrefab);
        Vector3 gameobjectLocalPosition = Vector3.zero;
        visitbossModal.transform.rotation = Quaternion.identity;
        // With no Rigidbody2D, the physics engine can't move the display copy out of its slot.
        if (visitbossModal.GetComponent<Rigidbody2D>())
        {
            Destroy(visitbossModal.GetComponent<Rigidbody2D>());
        }
        visitbossModal.transform.localPosition = gameobjectLocalPosition;
        float bossFlipX = 1;
        // bossFlipX of 1 gives a scale of (-1, 1, 1), mirroring the model horizontally at normal
        // size.
        visitbossModal.transform.localScale = new Vector3(-bossFlipX, Mathf.Abs(bossFlipX), Mathf.Abs(bossFlipX));
        // Passing false keeps the zero local position and mirrored scale relative to the
        // placeholder instead of converting them from world space.
        visitbossModal.transform.SetParent(LevelModalBossModelPlace.transform, false);


        generateRewardRows();
        displayOverView();
    }

    public void generateRewardRows()
    {
        var orraAchievements = new List<TrioRewardRow>()
                           {
                               new TrioRewardRow("Level 1", "Unlock Orra in Armory crafting view", HammerIcon),
                               new TrioRewardRow("Level 3", "Unlock more Orra crafting attributes", UpgradeIcon),
                               new TrioRewardRow("Level 5", "Unlock more Orra crafting attributes", UpgradeIcon),
                               new TrioRewardRow("Level 7", "Unlock Master of Equipments achievement with Level 7 Mevor and Level 7 Edwin", ChaosSlotIcon, 140, 71, 25),
                               new TrioRewardRow("Level 8", "Unlock more Orra crafting attributes", UpgradeIcon),
                               new TrioRewardRow("Level 9", "Unlock more Orra crafting attributes", UpgradeIcon)
                           };

        var mevorAchievements = new List<TrioRewardRow>()
                              {
                                new TrioRewardRow("Level 1", "Unlock Mevor in Armory crafting view", HammerIcon),
                                new TrioRewardRow("Level 3", "Unlock more Mevor crafting attributes", UpgradeIcon),
                                new TrioRewardRow("Level 5", "Unlock more Mevor crafting attributes", UpgradeIcon),
                                new TrioRewardRow("Level 7", "Unlock Master of Equipments achievement with Level 7 Orra and Level 7 Edwin", ChaosSlotIcon,140,71,25),
                                new TrioRewardRow("Level 8", "Unlock more Mevor crafting attributes", UpgradeIcon),
                                new TrioRewardRow("Level 9", "Unlock more Mevor crafting attributes", UpgradeIcon)


                           };
        var edwinAchievements = new List<TrioRewardRow>()
                                {
                                   new TrioRewardRow("Level 1", "Unlock Edwin in Armory crafting view", HammerIcon),
                                    new TrioRewardRow("Level 3", "Unlock more Edwin crafting attributes", UpgradeIcon),
                                    new TrioRewardRow("Level 5", "Unlock more Edwin crafting attributes", UpgradeIcon),
                                    new TrioRewardRow("Level 7", "Unlock Master of Equipments achievement with Level 7 Orra and Level 7 Mevor", ChaosSlotIcon, 140,71,25),
                                    new TrioRewardRow("Level 8", "Unlock more Edwin crafting attributes", UpgradeIcon),
                                    new TrioRewardRow("Level 9", "Unlock more Edwin crafting attributes", UpgradeIcon)
                                };


        foreach (Transform child in TrioRewardScrollViewContent.transform)
        {
            GameObject.Destroy(child.gameObject);
        }
        // Rows are 70 units apart and start 35 down, so the first row is centred in its slot: with
        // six rows the centres fall at -35, -105, ... -385.
        Vector3 nextPos = Vector3.zero;
        nextPos.y -= 35;
        int count = 0;
        // Orra and Mevor get their own lists; any other type uses the Edwin list.
        foreach (TrioRewardRow rewardRow in selectedDAType == OtherGameDataController.DarkAltarType.Orra ? orraAchievements : (selectedDAType == OtherGameDataController.DarkAltarType.Mevor) ? mevorAchievements : edwinAchievements)
        {
            var go = Instantiate(RewardRowPrefab, nextPos, Quaternion.identity);
            go.transform.position = nextPos;
            // With false, the position set above becomes the local position inside the scroll
            // content.
            go.transform.SetParent(TrioRewardScrollViewContent.transform, false);
            go.transform.Find("Icon").Find("Sprite").GetComponent<Image>().sprite = rewardRow.icon;
            go.transform.Find("Icon").Find("Sprite").GetComponent<Image>().color = rewardRow.color;
            go.transform.Find("Title").GetComponent<Text>().text = rewardRow.title;
            go.transform.Find("Description").GetComponent<Text>().text = rewardRow.description;
            nextPos.y -= 70;
            count += 1;
        }
        // The content grows to fit the rows, for example 6 rows × 70 = 420, so the scroll view can
        // reach the last one.
        int newContentHeight = count * 70;
        RectTransform size = TrioRewardScrollViewContent.GetComponent(typeof(RectTransform)) as RectTransform;
        size.sizeDelta = new Vector2(size.sizeDelta.x, newContentHeight);
    }
    public void displayOverView()
    {
        updateOverView();
        // Preselects the next floor to attempt: progress 0 selects floor 1, 9 stays on 9, and any
        // other value n selects n + 1, for example 4 selects 5.
        setDAFloor(highestFloor == 0 ? 1 : highestFloor == 9 ? 9 : highestFloor + 1);
    }
    public void updateOverView()
    {
        // Expects children named StartFromFloorBtn_1 to StartFromFloorBtn_9 under OverView;
        // Transform.Find returns null for a missing name and the next call throws.
        for (int i = 1; i < 10; i++)
        {
            // A floor opens once the one before it is cleared and gets a crown once it is cleared
            // itself: with highestFloor 3, floors 1 to 4 are open, 1 to 3 have crowns and 5 to 9
            // are locked.
            bool isAvailable = highestFloor >= (i - 1);

            bool isCompleted = highestFloor >= (i);
            OverView.transform.Find(string.Format("StartFromFloorBtn_{0}", i)).Find("Locked").gameObject.SetActive(!isAvailable);
            OverView.transform.Find(string.Format("StartFromFloorBtn_{0}", i)).Find("Unlocked").gameObject.SetActive(isAvailable);

            OverView.transform.Find(string.Format("StartFromFloorBtn_{0}", i)).Find("Unlocked").Find("Crown").gameObject.SetActive(isCompleted);
            OverView.transform.Find(string.Format("StartFromFloorBtn_{0}", i)).Find("Unlocked").Find("Text").gameObject.GetComponent<Text>().text = i.ToString();
            // Removing old listeners first stops handlers from piling up each time the screen is
            // enabled again.
            OverView.transform.Find(string.Format("StartFromFloorBtn_{0}", i)).GetComponent<Button>().onClick.RemoveAllListeners();
            // Each lambda needs its own copy, since capturing the shared loop variable would make
            // every button pass 10.
            int floor = i;
            if (isAvailable)
            {
                OverView.transform.Find(string.Format("StartFromFloorBtn_{0}", i)).GetComponent<Button>().onClick.AddListener(() => setDAFloor(floor)); ;
            }
        }
    }
    /// <summary>
    /// Gives the chosen button the selected background and every other button the unselected one,
    /// then stores the floor for later use.
    /// </summary>
    public void setDAFloor(int floor)
    {
        for (int i = 1; i < 10; i++)
        {
            bool isSelected = (i == floor);
            OverView.transform.Find(string.Format("StartFromFloorBtn_{0}", i)).gameObject.GetComponent<Image>().sprite = isSelected ? BtnSelectedBkg : BtnUnSelectedBkg;
        }
        OtherGameDataController.GDM.currentDarkAltarFloor = floor;
    }




}
