/*
 * Manages artifact sockets and rune words. A single persistent instance is kept by Awake, which
 * also rebuilds the static runeWords catalogue from the rune-key definitions at the bottom,
 * attaching titles, attribute ranges, description lines, slot types and battle handlers. Socket
 * rolling trims an artifact's rolled attributes to make room for sockets. Socketing moves gems
 * between the material store and an artifact's save info, refreshing the search map afterwards.
 * Lookups match the rune sockets of a saved artifact, in order, against the catalogue, and the
 * handler methods further down apply each rune word's effect when equip or battle events fire.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class SocketDataController : MonoBehaviour
{
    /// <summary>
    /// Single live instance, set by the first controller to wake; getDecrapificationAuraEffect
    /// reads its sprite, so that method needs it set before it runs.
    /// </summary>
    public static SocketDataController SDC;
    /// <summary>
    /// Icon for the aura debuff built in getDecrapificationAuraEffect; as a public field on a
    /// MonoBehaviour it is assigned in the Unity inspector.
    /// </summary>
    public Sprite Decrapification;
    private void Awake()
    {
        // Singleton setup also rebuilds runeWords, so the catalogue is filled once any controller
        // has woken.
        MakeThisTheOnlyGameManager();
    }

    /// <summary>
    /// The first instance becomes SDC and survives scene loads; any later one rebuilds the
    /// catalogue and then destroys itself, so SDC stays the original object. Both branches call
    /// RefreshRunewordData, which clears the list first, so repeated wake-ups never duplicate
    /// entries.
    /// </summary>
    private void MakeThisTheOnlyGameManager()
    {
        // if theres no runtimed version of game data controller
        if (SDC == null)
        {
            // make the game data controller the runtimed version
            DontDestroyOnLoad(gameObject);
            SDC = this;
            RefreshRunewordData();
        }
        else if (SDC != this) //if theres a runtime version of game data controller that is not equal to this (which should be never)
        {
            // Refreshing replaces every catalogue entry with a new Runeword object, so references
            // kept to old entries no longer match by identity; comparisons by key string, as in
            // isRuneWordEquipped, still work.
            RefreshRunewordData();
            Destroy(gameObject); // because theres no point reloading the game data controller when its the same data as the previous
        }
    }

    /// <summary>
    /// Returns the gem key stored in one socket, or an empty string when the index is past the last
    /// socket: with 2 sockets, index 2 gives 1 &lt; 2 and returns empty.
    /// </summary>
    public static string getGemByArtifactSaveInfo(ArtifactSaveInfo saveInfo, int index)
    {
        if (saveInfo.sockets.Count - 1 < index)
        {
            return string.Empty;
        }

        var socket = saveInfo.sockets[index];
        return socket.gemKey;
    }

    static int rollNumOfSockets(Artifact artifact)
    {
        // 35% chance of 0 sockets
        // 30% chance of 1 sockets
        // 20% chance of 2 sockets
        // 14% chance of 3 sockets

        int rolledSockets;

        // Keys are socket counts and values their weights; the value rollGenericAmountMap returns
        // from this map is used directly as the socket count.
        var weightedNum = new Dictionary<int, float>();
        weightedNum.Add(0, 35f);
        weightedNum.Add(1, 30f);
        weightedNum.Add(2, 20f);
        weightedNum.Add(3, 14f);

        rolledSockets = UtilsManager.rollGenericAmountMap(weightedNum);

        return rolledSockets;
    }

    /// <summary>
    /// Rolls fresh sockets for an artifact's pending roll and makes room for them by dropping
    /// trailing rolled attributes, writing both results back into the same artifact it returns.
    /// </summary>
    public static Artifact addSocketToArtifact(Artifact artifact)
    {
        // When attributes have already been rolled, the level derived from them replaces the
        // hidden item level for the threshold check below.
        int artifactItemLevel= artifact.getHiddenItemLevel();
        if(artifact.tempRolledSavedAttributes.Count > 0)
        {
            artifactItemLevel = AttributesManager.ATRM.getREArtifactItemLevelByAttributes(artifact.tempRolledSavedAttributes);
        }

        // below shield item level, no slots/runewords
        if (artifactItemLevel < 20)
        {
            // Returned untouched, so any sockets from an earlier roll stay in tempRolledSockets.
            return artifact;
        }

        if(artifact.tempRolledSockets.Count > 0)
        {
            // Empties the previous list object; a new list is assigned to the field at the end
            // either way.
            artifact.tempRolledSockets.Clear();
        }

        // Legendary artifacts always get zero sockets and so keep all of their rolled attributes.
        var rolledSockets = artifact.getRarity() == Artifact.RarityType.Legendary? 0 : rollNumOfSockets(artifact); //SL do not roll

        List<ArtifactSaveAttribute> savedAttributes = new List<ArtifactSaveAttribute>();
        // Sockets cost attributes from the end of the list: 3 sockets drop two, 2 sockets drop
        // one, 0 or 1 drop none. With 5 rolled attributes and 3 sockets, only the first 3 are
        // kept.
        int totalAttributeToAdd = artifact.tempRolledSavedAttributes.Count;
        if (rolledSockets >= 3)
        {
            totalAttributeToAdd -= 2; //minus 2 normal attributes
        }
        else if(rolledSockets >= 2)
        {
            totalAttributeToAdd -= 1; //minus 1 normal attributes
        }

        // If the count went negative, say 1 attribute and 3 sockets giving -1, the loop does not
        // run and the artifact keeps no attributes.
        for (int i = 0; i < totalAttributeToAdd; i++)
        {
            savedAttributes.Add(artifact.tempRolledSavedAttributes[i]);
        }

        List<Socket> allSockets = new List<Socket>(); 
        for (int i = 0; i < rolledSockets; i++)
        {
            // Only Uncommon artifacts can get rune sockets, each with an independent 50% chance;
            // every socket rolled for other rarities is a jewel socket. Rune words are matched
            // only from rune sockets, so other rarities rolled here cannot form one.
            if(artifact.getRarity() == Artifact.RarityType.Uncommon && Random.value < 0.5f)
            {
                allSockets.Add(new Socket(StackableMaterial.MaterialType.RUNE));
            }
            else
            {
                allSockets.Add(new Socket(StackableMaterial.MaterialType.JEWEL));
            }

        }

        // Both lists are replaced with new objects rather than edited in place.
        artifact.tempRolledSockets = allSockets;
        artifact.tempRolledSavedAttributes = savedAttributes;

        return artifact;
    }

    /// <summary>
    /// Puts a gem into one socket: an occupied socket is emptied through UnSocketArtifact first, so
    /// the old gem is refunded before the new one is taken. The new gem's material count then drops
    /// by one, its key is stored, and the search map entry is refreshed. An out-of-range index
    /// returns before anything is consumed.
    /// </summary>
    public static void SocketArtifact(ArtifactSaveInfo saveInfo, string gemKey, int index)
    {
        if (saveInfo.sockets.Count - 1 < index)
        {
            return;
        }

        var socket = saveInfo.sockets[index];

        

        // When the socket is occupied, the unequip sound and a search-map refresh also happen
        // here, ahead of the equip sound below.
        if (socket.gemKey != string.Empty)
        {
            // unsocket the previous gem first if theres one
            UnSocketArtifact(saveInfo, index);
        }

        //remove from material DM
        MaterialDataController.MATDM.acquireMaterial(gemKey, -1, false);

        //set the sockets
        socket.gemKey = gemKey;

        // audio
        AudioManager.PlayOneShotAudio("ARMORY_EQUIP_ACCESSORY");

        //refresh artifactsaveinfo
        UtilsManager.addorRefreshArtifactToSearchMap(saveInfo);
    }

    /// <summary>
    /// Empties one socket and returns its gem to the material store with a count of +1; an
    /// out-of-range index returns before any sound plays.
    /// </summary>
    public static void UnSocketArtifact(ArtifactSaveInfo saveInfo, int index)
    {
        if (saveInfo.sockets.Count - 1 < index)
        {
            return;
        }

        // audio
        AudioManager.PlayOneShotAudio("ARMORY_UNEQUIP");

        // The refund reads socket.gemKey, so it must happen before the key is cleared.
        var socket = saveInfo.sockets[index];

        //refund the socketed item back into materialDM
        MaterialDataController.MATDM.acquireMaterial(socket.gemKey, 1, false);
        socket.gemKey = string.Empty;

        //refresh artifactsaveinfo
        UtilsManager.addorRefreshArtifactToSearchMap(saveInfo);
    }

    /// <summary>
    /// Rebuilds the runeWords catalogue: each static definition supplies only its rune keys, and a
    /// new Runeword gets its title, attributes, description and handlers looked up by the key
    /// string. Clearing first keeps the list from growing on every call. Contradiction is not in
    /// this list, so it never enters the catalogue and getRunewordByArtifactSaveInfo can never
    /// return it.
    /// </summary>
    public static void RefreshRunewordData()
    {
        runeWords.Clear();

        var allFBRunewords = new List<Runeword>() { Greed, Triumph, Bliss, Percison, Flow, Endurance, Repentance, Decrepification, Aubade, Vitalize, Hornet, Replica, Reversal, Purgatory, Interval, Patience, Chaos };
        foreach (var fbRunewords in allFBRunewords)
        {
            Runeword value = new Runeword();
            var runeKeyString = fbRunewords.getRuneKeyString();
            value.title = getRunewordsName(runeKeyString);
            value.runeKey = fbRunewords.runeKey;
            value.attributes = getRunewordsAttributes(runeKeyString);
            value.specialDesc = getRunewordsSpecialDesc(runeKeyString);
            // getRunewordEffect attaches handlers to this new object and returns the same
            // instance.
            value = getRunewordEffect(value);

            // Slot type is chosen by comparing against the static definitions by reference: five
            // rune words are weapon, six armor and six accessory, covering all seventeen in the
            // list. getRunewordByArtifactSaveInfo requires an artifact's slot type to equal this
            // value.
            if (fbRunewords == Greed)
            {
                value.slotType = Artifact.ArtifactSlotType.WEAPON;
            }
            else if (fbRunewords == Decrepification)
            {
                value.slotType = Artifact.ArtifactSlotType.WEAPON;
            }
            else if (fbRunewords == Aubade)
            {
                value.slotType = Artifact.ArtifactSlotType.WEAPON;
            }
            else if (fbRunewords == Hornet)
            {
                value.slotType = Artifact.ArtifactSlotType.WEAPON;
            }
            else if (fbRunewords == Purgatory)
            {
                value.slotType = Artifact.ArtifactSlotType.WEAPON;
            }
            else if (fbRunewords == Triumph)
            {
                value.slotType = Artifact.ArtifactSlotType.ARMOR;
            }
            else if (fbRunewords == Bliss)
            {
                value.slotType = Artifact.ArtifactSlotType.ARMOR;
            }
            else if (fbRunewords == Endurance)
            {
                value.slotType = Artifact.ArtifactSlotType.ARMOR;
            }
            else if (fbRunewords == Patience)
            {
                value.slotType = Artifact.ArtifactSlotType.ARMOR;
            }
            else if (fbRunewords == Reversal)
            {
                value.slotType = Artifact.ArtifactSlotType.ARMOR;
            }
            else if (fbRunewords == Chaos)
            {
                value.slotType = Artifact.ArtifactSlotType.ARMOR;
            }
            else if (fbRunewords == Repentance)
            {
                value.slotType = Artifact.ArtifactSlotType.ACCESSORY;
            }
            else if (fbRunewords == Percison)
            {
                value.slotType = Artifact.ArtifactSlotType.ACCESSORY;
            }
            else if (fbRunewords == Flow)
            {
                value.slotType = Artifact.ArtifactSlotType.ACCESSORY;
            }
            else if (fbRunewords == Vitalize)
            {
                value.slotType = Artifact.ArtifactSlotType.ACCESSORY;
            }
            else if (fbRunewords == Replica)
            {
                value.slotType = Artifact.ArtifactSlotType.ACCESSORY;
            }
            else if (fbRunewords == Interval)
            {
                value.slotType = Artifact.ArtifactSlotType.ACCESSORY;
            }

            runeWords.Add(value);
        }
    }
    /// <summary>
    /// Finds the catalogue rune word formed by an artifact's rune sockets. Their gem keys are
    /// joined in socket order, and the first catalogue entry whose key string equals the result and
    /// whose slot type equals the artifact's is returned; otherwise null, including for null save
    /// info or sockets. Rune order therefore decides the match.
    /// </summary>
    public static Runeword getRunewordByArtifactSaveInfo(ArtifactSaveInfo saveInfo)
    {
        if (saveInfo == null || saveInfo.sockets == null)
        {
            return null;
        }

        var socketGemKeys = new List<string>();
        // Only rune sockets count toward a rune word; jewel sockets contribute nothing, whatever
        // they hold.
        foreach (var socket in saveInfo.sockets)
        {
            if (socket.matType == StackableMaterial.MaterialType.RUNE)
            {
                socketGemKeys.Add(socket.gemKey);
            }
        }

        foreach (var runeWord in runeWords)
        {
            // Empty gem keys add nothing to the joined string, so rune sockets holding NEM, empty
            // and NEM join to NEMNEM. The artifact definition is looked up again for each entry
            // whose keys match.
            if (string.Join(string.Empty, socketGemKeys.ToArray()) == runeWord.getRuneKeyString()
                && ArtifactDataController.ADM.getArtifactByKey(saveInfo.ArtifactKey).SlotType == runeWord.slotType)
            {
                return runeWord;
            }
        }

        return null;
    }

    /// <summary>
    /// Compares by key string rather than by object, so a Runeword from any source matches its
    /// catalogue entry; returns true at the first equipped artifact whose sockets form that rune
    /// word.
    /// </summary>
    public static bool isRuneWordEquipped(Runeword runeWord)
    {
        foreach (var artifact in PlayerDataController.PDM.getEquippedArtifactSaveInfo())
        {
            Runeword runeword = getRunewordByArtifactSaveInfo(artifact);
            if (runeword != null && runeword.getRuneKeyString() == runeWord.getRuneKeyString())
            {
                return true;
            }
        }

        return false;
    }

    public static bool isRuneWordUnlocked(Runeword runeword)
    {
        // In the editor with FULL_ATLAS on, every rune word counts as unlocked regardless of save
        // data.
        if (Application.isEditor && GlobalConfigManager.GCM.FULL_ATLAS)
        {
            return true;
        }
        // Unlocks are stored as the rune keys concatenated with no separator, so Greed is kept as
        // GREED_RUNEGREED_RUNE, the same form unlockRuneWord writes.
        return PlayerDataController.PDM.currentPlayerData.unlockedRunewords.Contains(string.Join(string.Empty, runeword.runeKey));
    }

    public static void unlockRuneWord(Runeword runeword)
    {
        // Must join the keys the same way isRuneWordUnlocked does, or saved unlocks would stop
        // matching.
        PlayerDataController.PDM.currentPlayerData.unlockedRunewords.Add(string.Join(string.Empty, runeword.runeKey));
    }

    /// <summary>
    /// A rune word is fully hinted once it has at least one hint per rune: Endurance has three
    /// runes and needs three hints, Bliss needs two.
    /// </summary>
    public static bool isRuneWordFullyHinted(Runeword runeword)
    {
        int numOfRunes = runeword.runeKey.Length;
        // Hints are saved under the rune word's title, so changing a title in getRunewordsName
        // detaches its saved hints.
        int numOfHintsUnlocked = getNumOfRunewordHintsUnlocked(runeword.title);
        return numOfHintsUnlocked >= numOfRunes;
    }

    /// <summary>
    /// Returns the hint count of the first save entry with exactly this name, or 0 when there is
    /// none.
    /// </summary>
    public static int getNumOfRunewordHintsUnlocked(string wordName)
    {
        var allRwHints = PlayerDataController.PDM.currentPlayerData.RunewordHintSaveInfo;
        foreach (var hintSaveInfo in allRwHints)
        {
            if (hintSaveInfo.runeWordName == wordName)
            {
                return hintSaveInfo.numOfHints;
            }
        }
        return 0;
    }

    /// <summary>
    /// Builds a rune word's attribute list by taking each base attribute of a type and overriding
    /// its tier-one min and max. Keys without a branch here, such as Vitalize, Reversal and
    /// Contradiction, get an empty list. isNegative is set alongside every below-zero range in this
    /// method: Triumph's heal power, Aubade's ice and lightning, and both of Interval's attributes.
    /// </summary>
    static List<ArtifactAttribute> getRunewordsAttributes(string word)
    {
        var attributes = new List<ArtifactAttribute>();
        if (word == Greed.getRuneKeyString())
        {
            // attributes
            var healHPMin = 7;
            var healHPMax = 8;

            var elemResistMin = 4;
            var elemResistMax = 5;

            var goldMultiMin = 300;
            var goldMultiMax = 360;

            var healHPatr = new ArtifactAttribute();
            healHPatr = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_PERCENT);
            healHPatr.T1_MIN = healHPMin;
            healHPatr.T1_MAX = healHPMax;
            attributes.Add(healHPatr);

            var elemResist = new ArtifactAttribute();
            elemResist = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.INCREASE_ALL_ELE_RESISTS);
            elemResist.T1_MIN = elemResistMin;
            elemResist.T1_MAX = elemResistMax;
            attributes.Add(elemResist);


            var goldMulti = new ArtifactAttribute();
            goldMulti = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.GOLD_MULTI);
            goldMulti.T1_MIN = goldMultiMin;
            goldMulti.T1_MAX = goldMultiMax;
            attributes.Add(goldMulti);
        }
        else if (word == Triumph.getRuneKeyString())
        {
            // attributes
            var healPowerMin = -250;
            var healPowerMax = -250;

            var physMin = 2;
            var physMax = 3;

            var healHPatr = new ArtifactAttribute();
            healHPatr = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_FLAT);
            healHPatr.isNegative = true; //special case
            healHPatr.T1_MIN = healPowerMin;
            healHPatr.T1_MAX = healPowerMax;
            attributes.Add(healHPatr);

            var elemResist = new ArtifactAttribute();
            elemResist = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.INCREASE_ALL_PHYSICAL_RESIST);
            elemResist.T1_MIN = physMin;
            elemResist.T1_MAX = physMax;
            attributes.Add(elemResist);
        }
        else if (word == Repentance.getRuneKeyString())
        {
            // attributes
            var healPowerMin = 150;
            var healPowerMax = 170;

            var manaRegenMin = 1.1f;
            var manaRegenMax = 1.2f;

            var hpRegenMin = 130;
            var hpRegenMax = 135;

            var talentLevelMin = 4;
            var talentLevelMax = 4;

            var healHPatr = new ArtifactAttribute();
            healHPatr = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_FLAT);
            healHPatr.T1_MIN = healPowerMin;
            healHPatr.T1_MAX = healPowerMax;
            attributes.Add(healHPatr);

            var elemResist = new ArtifactAttribute();
            elemResist = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.MANA_REGEN_FLAT);
            elemResist.T1_MIN = manaRegenMin;
            elemResist.T1_MAX = manaRegenMax;
            attributes.Add(elemResist);

            var hpRegen = new ArtifactAttribute();
            hpRegen = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.INCREASE_ALL_HPREGEN_FLAT);
            hpRegen.T1_MIN = hpRegenMin;
            hpRegen.T1_MAX = hpRegenMax;
            attributes.Add(hpRegen);

            var talentLevel = new ArtifactAttribute();
            talentLevel = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.TALENT_LEVEL);
            // Ties this talent-level bonus to the CATACLYSM talent through refId.
            talentLevel.refId = "CATACLYSM";
            talentLevel.T1_MIN = talentLevelMin;
            talentLevel.T1_MAX = talentLevelMax;
            attributes.Add(talentLevel);
        }
        else if (word == Decrepification.getRuneKeyString())
        {
            var healPowerMin = 130;
            var healPowerMax = 135;

            var healHPatr = new ArtifactAttribute();
            healHPatr = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_FLAT);
            healHPatr.T1_MIN = healPowerMin;
            healHPatr.T1_MAX = healPowerMax;
            attributes.Add(healHPatr);
        }
        else if (word == Percison.getRuneKeyString())
        {
            // attributes
            var healPowerMin = 70;
            var healPowerMax = 85;

            var hpMin = 320;
            var hpMax = 458;

            var rapidShotDmgMin = 12;
            var rapidShotDmgMax = 13;

            var rapidShotArrowMin = 1;
            var rapidShotArrowMax = 1;

            var healHPatr = new ArtifactAttribute();
            healHPatr = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_FLAT);
            healHPatr.T1_MIN = healPowerMin;
            healHPatr.T1_MAX = healPowerMax;
            attributes.Add(healHPatr);

            // Despite the variable name, this object carries the 320 to 458 range as an
            // INCREASE_ALL_HP_FLAT attribute.
            var elemResist = new ArtifactAttribute();
            elemResist = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_FLAT);
            elemResist.T1_MIN = hpMin;
            elemResist.T1_MAX = hpMax;
            attributes.Add(elemResist);

            var rapidShotDmg = new ArtifactAttribute();
            rapidShotDmg = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.INCREASE_RAPID_SHOT_DAMAGE);
            rapidShotDmg.T1_MIN = rapidShotDmgMin;
            rapidShotDmg.T1_MAX = rapidShotDmgMax;
            attributes.Add(rapidShotDmg);

            var rapidShotArrow = new ArtifactAttribute();
            rapidShotArrow = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.INCREASE_RAPID_SHOT_ARROW);
            rapidShotArrow.T1_MIN = rapidShotArrowMin;
            rapidShotArrow.T1_MAX = rapidShotArrowMax;
            attributes.Add(rapidShotArrow);
        }
        else if (word == Bliss.getRuneKeyString())
        {
            // attributes
            var healPowerMin = 130;
            var healPowerMax = 135;

            var tankHPMin = 520;
            var tankHPMax = 658;

            var totalHPMin = 520;
            var totalHPMax = 1458;

            var elemalResist = 2;
            var elemalResist2 = 3;

            var healHPatr = new ArtifactAttribute();
            healHPatr = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_FLAT);
            healHPatr.T1_MIN = healPowerMin;
            healHPatr.T1_MAX = healPowerMax;
            attributes.Add(healHPatr);

            var elemResist = new ArtifactAttribute();
            elemResist = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.INCREASE_TANK_HP_FLAT);
            elemResist.T1_MIN = tankHPMin;
            elemResist.T1_MAX = tankHPMax;
            attributes.Add(elemResist);

            var totalHPatr = new ArtifactAttribute();
            totalHPatr = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_FLAT);
            totalHPatr.T1_MIN = totalHPMin;
            totalHPatr.T1_MAX = totalHPMax;
            attributes.Add(totalHPatr);

            var eleResist = new ArtifactAttribute();
            eleResist = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.INCREASE_ALL_ELE_RESISTS);
            eleResist.T1_MIN = elemalResist;
            eleResist.T1_MAX = elemalResist2;
            attributes.Add(eleResist);
        }
        else if (word == Endurance.getRuneKeyString())
        {
            // attributes
            var healPowerMin = 50;
            var healPowerMax = 75;

            var tankHPMin = 220;
            var tankHPMax = 258;

            var totalHPMin = 110;
            var totalHPMax = 218;

            var hpRegenMin = 140;
            var hpRegenMax = 155;

            var healHPatr = new ArtifactAttribute();
            healHPatr = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_FLAT);
            healHPatr.T1_MIN = healPowerMin;
            healHPatr.T1_MAX = healPowerMax;
            attributes.Add(healHPatr);

            var elemResist = new ArtifactAttribute();
            elemResist = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.INCREASE_TANK_HP_FLAT);
            elemResist.T1_MIN = tankHPMin;
            elemResist.T1_MAX = tankHPMax;
            attributes.Add(elemResist);

            var totalHPatr = new ArtifactAttribute();
            totalHPatr = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_FLAT);
            totalHPatr.T1_MIN = totalHPMin;
            totalHPatr.T1_MAX = totalHPMax;
            attributes.Add(totalHPatr);

            var hpRegen = new ArtifactAttribute();
            hpRegen = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.INCREASE_ALL_HPREGEN_FLAT);
            hpRegen.T1_MIN = hpRegenMin;
            hpRegen.T1_MAX = hpRegenMax;
            attributes.Add(hpRegen);
        }
        else if (word == Flow.getRuneKeyString())
        {
            // attributes
            var healPowerMin = 122;
            var healPowerMax = 141;

            var castSpdMin = 3;
            var castSpdMax = 4;

            var totalHPMin = 2;
            var totalHPMax = 3;

            var manaMin = 100;
            var manaMax = 110;

            var shieldEffectMin = 7;
            var shieldEffectMax = 8;

            var healHPatr = new ArtifactAttribute();
            healHPatr = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_FLAT);
            healHPatr.T1_MIN = healPowerMin;
            healHPatr.T1_MAX = healPowerMax;
            attributes.Add(healHPatr);

            var castSpd = new ArtifactAttribute();
            castSpd = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.INCREASE_CASTSPD_PERCENT);
            castSpd.T1_MIN = castSpdMin;
            castSpd.T1_MAX = castSpdMax;
            attributes.Add(castSpd);

            var totalHPatr = new ArtifactAttribute();
            totalHPatr = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_PERCENT);
            totalHPatr.T1_MIN = totalHPMin;
            totalHPatr.T1_MAX = totalHPMax;
            attributes.Add(totalHPatr);

            // This object carries the mana range, 100 to 110, as INCREASE_MANA_FLAT; the next one
            // carries the shield-effect range of 7 to 8.
            var shieldEffect = new ArtifactAttribute();
            shieldEffect = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.INCREASE_MANA_FLAT);
            shieldEffect.T1_MIN = manaMin;
            shieldEffect.T1_MAX = manaMax;
            attributes.Add(shieldEffect);

            var manaAtr = new ArtifactAttribute();
            manaAtr = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.INCREASE_ALL_SHIELD_EFFECT);
            manaAtr.T1_MIN = shieldEffectMin;
            manaAtr.T1_MAX = shieldEffectMax;
            attributes.Add(manaAtr);
        }
        else if (word == Aubade.getRuneKeyString())
        {
            // attributes
            var fireDmgMin = 35;
            var fireDmgMax = 38;

            // Min equals max, so this attribute has a fixed value of -15 rather than a roll range.
            var iceDmgMin = -15;
            var iceDmgMax = -15;

            var lightningMin = -15;
            var lightningMax = -15;

            var fireDmg = new ArtifactAttribute();
            fireDmg = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.INCREASE_ALL_FIRE_DAMAGE_MULTI);
            fireDmg.T1_MIN = fireDmgMin;
            fireDmg.T1_MAX = fireDmgMax;
            attributes.Add(fireDmg);

            var iceDmg = new ArtifactAttribute();
            iceDmg = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.INCREASE_ALL_ICE_DAMAGE_MULTI);
            iceDmg.isNegative = true;
            iceDmg.T1_MIN = iceDmgMin;
            iceDmg.T1_MAX = iceDmgMax;
            attributes.Add(iceDmg);

            var lightningDmg = new ArtifactAttribute();
            lightningDmg = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.INCREASE_ALL_LIGHTNING_DAMAGE_MULTI);
            lightningDmg.isNegative = true;
            lightningDmg.T1_MIN = lightningMin;
            lightningDmg.T1_MAX = lightningMax;
            attributes.Add(lightningDmg);

        }
        else if (word == Hornet.getRuneKeyString())
        {
            // attributes
            var poisonMin = 15;
            var poisonMax = 20;

            var spiritOrbMin = 13;
            var spiritOrbMax = 15;

            var poisonDamage = new ArtifactAttribute();
            poisonDamage = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.POISON_DAMAGE);
            poisonDamage.T1_MIN = poisonMin;
            poisonDamage.T1_MAX = poisonMax;
            attributes.Add(poisonDamage);

            var spiritOrbEffect = new ArtifactAttribute();
            spiritOrbEffect = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.SPIRIT_ORB_EFFECT);
            spiritOrbEffect.T1_MIN = spiritOrbMin;
            spiritOrbEffect.T1_MAX = spiritOrbMax;
            attributes.Add(spiritOrbEffect);
        }
        else if (word == Replica.getRuneKeyString())
        {
            // attributes
            var spiritOrbMin = 20;
            var spiritOrbMax = 22;

            var spiritOrbEffect = new ArtifactAttribute();
            spiritOrbEffect = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.SPIRIT_ORB_EFFECT);
            spiritOrbEffect.T1_MIN = spiritOrbMin;
            spiritOrbEffect.T1_MAX = spiritOrbMax;
            attributes.Add(spiritOrbEffect);
        }
        else if (word == Purgatory.getRuneKeyString())
        {
            // attributes
            var siphonMin = 17;
            var siphonMax = 22;

            var spiritOrbEffect = new ArtifactAttribute();
            spiritOrbEffect = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.SIPHON_LIFE_DAMAGE);
            spiritOrbEffect.T1_MIN = siphonMin;
            spiritOrbEffect.T1_MAX = siphonMax;
            attributes.Add(spiritOrbEffect);
        }
        else if (word == Patience.getRuneKeyString())
        {
            // attributes
            var healingMin = 20;
            var healingMax = 25;

            var spiritOrbEffect = new ArtifactAttribute();
            spiritOrbEffect = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.NATURE_GIFT_EFFECT);
            spiritOrbEffect.T1_MIN = healingMin;
            spiritOrbEffect.T1_MAX = healingMax;
            attributes.Add(spiritOrbEffect);
        }
        else if (word == Interval.getRuneKeyString())
        {
            // attributes
            var castSpdMin = -10;
            var castSpdMax = -10;

            var manaRegenMin = -1.5f;
            var manaRegenMax = -1.5f;

            var castSpd = new ArtifactAttribute();
            castSpd = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.INCREASE_CASTSPD_PERCENT);
            castSpd.isNegative = true;
            castSpd.T1_MIN = castSpdMin;
            castSpd.T1_MAX = castSpdMax;
            attributes.Add(castSpd);

            var manaRegen = new ArtifactAttribute();
            manaRegen = AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.MANA_REGEN_FLAT);
            manaRegen.isNegative = true;
            manaRegen.T1_MIN = manaRegenMin;
            manaRegen.T1_MAX = manaRegenMax;
            attributes.Add(manaRegen);
        }
        return attributes;
    }

    /// <summary>
    /// Maps a joined rune key to its display title, or an empty string for an unknown key. The
    /// first two branches assign and fall through to the final return while the rest return
    /// directly; the result is the same.
    /// </summary>
    static string getRunewordsName(string wordKey)
    {
        var name = string.Empty;
        if (wordKey == Greed.getRuneKeyString())
        {
            name = "Greed"; 
        }
        else if (wordKey == Triumph.getRuneKeyString())
        {
            name = "Triumph";
        }
        else if (wordKey == Repentance.getRuneKeyString())
        {
            return "Repentance";
        }
        else if (wordKey == Bliss.getRuneKeyString())
        {
            return "Bliss";
        }
        else if (wordKey == Percison.getRuneKeyString())
        {
            return "Precision";
        }
        else if (wordKey == Flow.getRuneKeyString())
        {
            return "Flow";
        }
        else if (wordKey == Endurance.getRuneKeyString())
        {
            return "Endurance";
        }
        else if (wordKey == Decrepification.getRuneKeyString())
        {
            return "Decrepification";
        }
        else if (wordKey == Aubade.getRuneKeyString())
        {
            return "Aubade";
        }
        else if (wordKey == Vitalize.getRuneKeyString())
        {
            return "Vitalize";
        }
        else if (wordKey == Hornet.getRuneKeyString())
        {
            return "Hornet";
        }
        else if (wordKey == Patience.getRuneKeyString())
        {
            return "Patience";
        }
        else if (wordKey == Contradiction.getRuneKeyString())
        {
            return "Contradiction";
        }
        else if (wordKey == Replica.getRuneKeyString())
        {
            return "Replica";
        }
        else if (wordKey == Reversal.getRuneKeyString())
        {
            return "Reversal";
        }
        else if (wordKey == Purgatory.getRuneKeyString())
        {
            return "Purgatory";
        }
        else if (wordKey == Interval.getRuneKeyString())
        {
            return "Interval";
        }
        else if (wordKey == Chaos.getRuneKeyString())
        {
            return "Chaos";
        }

        return name;
    }

    /// <summary>
    /// Returns the extra description lines for a rune word, each starting with a newline; Greed,
    /// Contradiction and unknown keys give an empty list. Fractional constants from
    /// ArtifactDataController are multiplied by 100 to print as percentages, so a stored 0.25 shows
    /// as 25.
    /// </summary>
    static List<string> getRunewordsSpecialDesc(string wordKey)
    {
        var specialDesc = new List<string>();
        if (wordKey == Greed.getRuneKeyString())
        {
        }
        else if (wordKey == Vitalize.getRuneKeyString())
        {
            specialDesc.Add(string.Format("\nTALENT_FOREST_BLESSING also restores {0}% of missing mana", (ArtifactDataController.VITALIZE_MANA * 100)));
        }
        else if (wordKey == Hornet.getRuneKeyString())
        {
            specialDesc.Add(string.Format("\nRanger's basic attacks will guarentee to TALENT_POISON the target if she has maximum SKILL_SPIRIT_ORB stack on her"));
        }
        else if (wordKey == Contradiction.getRuneKeyString())
        {
        }
        else if (wordKey == Replica.getRuneKeyString())
        {
            specialDesc.Add(string.Format("\nWhenever any party member gain a SKILL_SPIRIT_ORB , they have a {0}% chance of gaining an additional SKILL_SPIRIT_ORB", (ArtifactDataController.REPLICA_SPIRIT_ORB_CHANCE * 100)));
        }
        else if (wordKey == Reversal.getRuneKeyString())
        {
            specialDesc.Add(string.Format("\nBlocking counts as dodging and dodging counts as blocking instead"));
        }
        else if (wordKey == Purgatory.getRuneKeyString())
        {
            specialDesc.Add(string.Format("\nSKILL_SIPHON_LIFE can now critically heal and critically strike"));
        }
        else if (wordKey == Interval.getRuneKeyString())
        {
            specialDesc.Add(string.Format("\n+1 level to all skills"));
        }
        else if (wordKey == Patience.getRuneKeyString())
        {
            specialDesc.Add(string.Format("\nEvery tick of SKILL_NATURE_GIFT now increases subsequent tick's healing by 1% throughout the duration"));
        }
        else if (wordKey == Chaos.getRuneKeyString())
        {
            // The interval shown comes from CHAOS_TRIGGER_TIME, while getRunewordEffect sets
            // Chaos's procCooldown to a literal 7, so the text and the behaviour are kept in step
            // by hand.
            specialDesc.Add(string.Format("\nEvery {0} seconds a random party member will receive the current level of one buff from the following - SKILL_RESTORATION , SKILL_TOUGHEN , or SKILL_MIND_RUSH", ArtifactDataController.CHAOS_TRIGGER_TIME));
            specialDesc.Add(string.Format("\nThe cooldown is reduced by {0} second every time you spend {1} mana", ArtifactDataController.CHAOS_TRIGGER_TIME_REDUCTION, ArtifactDataController.CHAOS_TRIGGER_TIME_REDUCTION_MANA));
        }
        else if (wordKey == Triumph.getRuneKeyString())
        {
            // These figures are literal text; the behaviour comes from procCooldown 3 in
            // getRunewordEffect and the 0.005 in OnBattleProcTriumph.
            specialDesc.Add("\nAll party members are healed for 0.5% of their maximum health every 3 seconds");
        }
        else if (wordKey == Decrepification.getRuneKeyString())
        {
            specialDesc.Add("\nGains OTHER_DECREPIFICATION_AURA");
        }
        else if (wordKey == Bliss.getRuneKeyString())
        {
            specialDesc.Add("\nIncrease the duration of TALENT_SALVATION by 1 second");
        }
        else if (wordKey == Percison.getRuneKeyString())
        {
            specialDesc.Add("\nTALENT_RAPID_SHOT can not be blocked or dodged");
        }
        else if (wordKey == Endurance.getRuneKeyString())
        {
            specialDesc.Add("\nWhenever a party member is stunned, he/she gains 30% all resistances for the stunned duration");
        }
        else if (wordKey == Flow.getRuneKeyString())
        {
            specialDesc.Add("\nWhenever Healer is shielded, gain 2 mana per second");
        }
        else if (wordKey == Aubade.getRuneKeyString())
        {
            // The 30% chance and 30% amount correspond to the 0.7 skip threshold and 0.3
            // multiplier in OnEnemyPreTakeDamageAubade.
            specialDesc.Add("\nLightning Damage and Ice Damage has a 30% chance to deal extra Fire Damage equal to 30% of the damage dealt to all enemies");
            specialDesc.Add("\nDoes not work on converted damages");

        }


        return specialDesc;
    }

    /// <summary>
    /// Attaches equip and battle handlers to a catalogue entry based on its key string and returns
    /// the same object; rune words without a branch get no handlers. Each lambda forwards to a
    /// static method below, so the behaviour lives in those methods rather than in the Runeword.
    /// </summary>
    static Runeword getRunewordEffect(Runeword runeWord)
    {
        // effects
        if (runeWord.getRuneKeyString() == Triumph.getRuneKeyString())
        {
            // Both cooldown fields start at the same value.
            runeWord.procCooldown = 3; //sec
            runeWord.procCooldownRemaining = 3;
            runeWord.OnBattleTimeProc += battlemanager => OnBattleProcTriumph(battlemanager);
        }
        else if (runeWord.getRuneKeyString() == Chaos.getRuneKeyString())
        {
            runeWord.procCooldown = 7; //sec
            runeWord.procCooldownRemaining = 7;
            runeWord.OnBattleTimeProc += battlemanager => OnBattleProcChaos(battlemanager);
            // The event passes the runeword in, and it is forwarded so OnManaSpent_Chaos can
            // shorten that object's remaining cooldown.
            runeWord.OnManaSpent += (manaSpent, associatedSkillKey, runeWordInput , battleManager) => OnManaSpent_Chaos(manaSpent, associatedSkillKey, runeWordInput, battleManager);
        }
        else if (runeWord.getRuneKeyString() == Decrepification.getRuneKeyString())
        {
            runeWord.OnEngage += battlemanager => OnEngageDecrapificationAura(battlemanager);
        }
        else if (runeWord.getRuneKeyString() == Aubade.getRuneKeyString())
        {
            runeWord.OnEnemyPreTakeDamage += (attacker, target, damageData, battlemanager) => OnEnemyPreTakeDamageAubade(attacker, target, damageData, battlemanager);
        }
        else if (runeWord.getRuneKeyString() == Bliss.getRuneKeyString())
        {
            runeWord.OnEngage += battlemanager => OnEngageBliss(battlemanager);
        }
        else if (runeWord.getRuneKeyString() == Purgatory.getRuneKeyString())
        {
            // These two act on equip rather than in battle, changing shared skill data.
            runeWord.OnEquip += () => OnEquipPurgatory();
        }
        else if (runeWord.getRuneKeyString() == Interval.getRuneKeyString())
        {
            runeWord.OnEquip += () => OnEquipInterval();
        }

        return runeWord;
    }

    /// <summary>
    /// Turns on critical healing for the SIPHON_LIFE skill object returned by the skill controller.
    /// </summary>
    public static void OnEquipPurgatory()
    {
        var siphonLife = SkillDataController.SDM.getSkillByKey("SIPHON_LIFE");
        siphonLife.canCriticallyHeal = true;
    }

    /// <summary>
    /// Raises additionalLevel by one on every castable skill; each call adds another level, so two
    /// calls give +2. ToList takes a snapshot of the matching skills before the loop changes them.
    /// </summary>
    public static void OnEquipInterval()
    {
        var skills = SkillDataController.SDM.skillData.Skills.Where(skill => skill.isCastable).ToList();

        foreach (var skill in skills)
        {
            skill.additionalLevel++;
        }
    }

    /// <summary>
    /// Adds one second to the shared salvation bonus on InitalStatsDataController each time it
    /// runs, so repeated engagements keep adding to the same value.
    /// </summary>
    public static void OnEngageBliss(BattleManager battlemanager)
    {
        InitalStatsDataController.ISM.SALVATION_BONUS_DURATION = InitalStatsDataController.ISM.SALVATION_BONUS_DURATION + 1;
    }

    /// <summary>
    /// Heals each current character for 0.5% of max health via Mathf.RoundToInt, which sends halves
    /// to the even integer: 1000 max health heals 5, 300 heals 2 since 1.5 rounds up, and 100 heals
    /// 0 since 0.5 rounds down.
    /// </summary>
    public static void OnBattleProcTriumph(BattleManager battleManager)
    {
        var healingPercent = 0.005f;
        foreach (var chara in battleManager.currentCharacters)
        {
            var healingAmount = Mathf.RoundToInt(chara.maxHealth * healingPercent);
            chara.heal(healingAmount);
        }
    }

    /// <summary>
    /// Accumulates spent mana in a counter held on InitalStatsDataController, shared by any Chaos
    /// instance. Once it reaches the threshold, the runeword's remaining cooldown drops by one
    /// reduction step and the counter resets to zero, dropping any excess: with a threshold of 100,
    /// a counter at 80 plus 50 spent gives 130, one reduction, and the extra 30 is lost.
    /// </summary>
    public static void OnManaSpent_Chaos(int manaSpent, string associatedSkillKey, Runeword runeword, BattleManager battleManager)
    {

       InitalStatsDataController.ISM.CHAOS_RUNEWORD_MANA_COUNTER = InitalStatsDataController.ISM.CHAOS_RUNEWORD_MANA_COUNTER + manaSpent;

        // At-or-above, so spending exactly the threshold triggers a reduction.
        if (InitalStatsDataController.ISM.CHAOS_RUNEWORD_MANA_COUNTER >= ArtifactDataController.CHAOS_TRIGGER_TIME_REDUCTION_MANA)
        {
            runeword.procCooldownRemaining = runeword.procCooldownRemaining - ArtifactDataController.CHAOS_TRIGGER_TIME_REDUCTION;
            InitalStatsDataController.ISM.CHAOS_RUNEWORD_MANA_COUNTER = 0;
        }
    }

    /// <summary>
    /// Builds the three buff effects afresh on each proc from the current MIND_RUSH, RESTORATION
    /// and TOUGHEN skills, then gives one, chosen uniformly, to one uniformly chosen current
    /// character.
    /// </summary>
    public static void OnBattleProcChaos(BattleManager battleManager)
    {

        var buffList = new List<EffectData> () { SkillDataController.SDM.getMindRushEffect(SkillDataController.SDM.getSkillByKey("MIND_RUSH")),
            SkillDataController.SDM.getBlessingOfGaiaEffect(SkillDataController.SDM.getSkillByKey("RESTORATION")),
            SkillDataController.SDM.getToughenEffect(SkillDataController.SDM.getSkillByKey("TOUGHEN"))};

        // Random.Range with int arguments excludes the upper bound, so each index runs from 0 to
        // Count - 1.
        var randomBuffType = buffList[Random.Range(0, buffList.Count)];
        var randomCharacter = battleManager.currentCharacters[Random.Range(0, battleManager.currentCharacters.Count)];
        randomCharacter.AddOngoingEffect(randomBuffType);

    }

    /// <summary>
    /// Gives each enemy container that has a boss object its own new aura effect; containers
    /// without one are skipped.
    /// </summary>
    public static void OnEngageDecrapificationAura(BattleManager battlemanager)
    {
        foreach (var enemy in battlemanager.allEnemiesContainers)
        {
            if (enemy.BossCharacterObj)
            {
                enemy.BossCharacterObj.AddOngoingEffect(getDecrapificationAuraEffect());
            }
        }
    }

    /// <summary>
    /// Creates a permanent aura debuff using the icon held on SDC, so a controller must have woken
    /// first.
    /// </summary>
    public static EffectData getDecrapificationAuraEffect()
    {

        var decrapify = UtilsManager.getGenericSkillEffect(new Skill
        {
            SkillName = "Decrepification Aura",
            Key = "Decrapification_Aura",
            Icon = SDC.Decrapification
        }, EffectData.EffectType.Debuff, isPermanent: true);
        decrapify.characterisic = EffectData.EffectCharacterisic.Aura;

        // Reductions are computed once, when the effect is built, and captured by both handlers,
        // so the end handler restores exactly what the begin handler removed even if
        // AllAuraEffectiveness changes in between. At an effectiveness of 1.5, block and dodge
        // chance drop by 0.15 and each resistance by 15.
        float blockChanceReduction = 0.1f * OtherGameDataController.AllAuraEffectiveness;
        float dodgeChanceReduction = 0.1f * OtherGameDataController.AllAuraEffectiveness;
        float resReduction = 10 * OtherGameDataController.AllAuraEffectiveness;

        decrapify.OnBeginEffect += (character, currentEnemies, currentCharacters, battleManager, effect) => {
            character.enemyBlockChance -= blockChanceReduction;
            character.enemyDodgeChance -= dodgeChanceReduction;
            character.PhysicalResist -= resReduction;
            character.FireResist -= resReduction;
            character.IceResist -= resReduction;
            character.LightningResist -= resReduction;
            character.NemesisResist -= resReduction; 
        };

        // Mirror of the begin handler; any stat added or changed above needs the matching reversal
        // here.
        decrapify.OnEndEffect += (character, currentEnemies, currentCharacters, battleManager, effect) => {
            character.enemyBlockChance += blockChanceReduction;
            character.enemyDodgeChance += dodgeChanceReduction;
            character.PhysicalResist += resReduction;
            character.FireResist += resReduction;
            character.IceResist += resReduction;
            character.LightningResist += resReduction;
            character.NemesisResist += resReduction;
        };

        return decrapify;
    }

    /// <summary>
    /// Proceeds only for unconverted ice or lightning damage, and then only when Random.value is at
    /// least 0.7, about a 30% chance. Each enemy container with a boss object, which can include
    /// the target itself, then takes a fire copy of the hit at 30% of its amount.
    /// </summary>
    public static void OnEnemyPreTakeDamageAubade(Character attacker, Character target, DamageData damageData, BattleManager battleManager)
    {
        if (damageData.converted
            || (damageData.element != DamageData.DamageElement.Ice && damageData.element != DamageData.DamageElement.Lightning)
            || Random.value < 0.7f)
        {
            return;
        }

        foreach (var enemy in battleManager.allEnemiesContainers)
        {
            if (enemy.BossCharacterObj)
            {
                // The copy is marked converted, so if it raises this handler again the first check
                // returns at once and it cannot chain.
                var newdmgData = new DamageData(damageData);
                // RoundToInt sends halves to the even integer; a 45-point ice hit gives 13.5,
                // which rounds to 14.
                newdmgData.Amount = Mathf.RoundToInt(damageData.Amount * 0.3f);
                newdmgData.element = DamageData.DamageElement.Fire;
                newdmgData.converted = true;
                enemy.BossCharacterObj.damage(newdmgData);
            }
        }
    }

    /// <summary>
    /// Rune-key arrays, in order, are the recipes; RefreshRunewordData reads only their keys, and
    /// the other lookups compare against their key strings. These initializers run before any
    /// static method of the class.
    /// </summary>
    static Runeword Bliss = new Runeword(new string[] { "NEM", "TUM" });
    public static Runeword Percison = new Runeword(new string[] { "TUM", "GREED_RUNE" });
    public static Runeword Flow = new Runeword(new string[] { "BAL", "NEM" });
    public static Runeword Endurance = new Runeword(new string[] { "BAL", "BAL", "BAL" });

    public static Runeword Greed = new Runeword(new string[] { "GREED_RUNE", "GREED_RUNE" });
    public static Runeword Triumph = new Runeword(new string[] { "GREED_RUNE", "BAL" });
    public static Runeword Repentance = new Runeword(new string[] { "PEM", "GREED_RUNE", "BAL" });
    public static Runeword Decrepification = new Runeword(new string[] { "PEM", "OUI", "NEM" });

    public static Runeword Aubade = new Runeword(new string[] { "RA", "NEM", "BAL" });
    public static Runeword Vitalize = new Runeword(new string[] { "NEM", "NEM", "BAL" });

    public static Runeword Hornet = new Runeword(new string[] { "GREED_RUNE", "PEM", "BAL" });
    public static Runeword Patience = new Runeword(new string[] { "PEM", "TUM" });

    /// <summary>
    /// Has a title in getRunewordsName but is absent from RefreshRunewordData's list, so it is
    /// never added to runeWords.
    /// </summary>
    public static Runeword Contradiction = new Runeword(new string[] { "NEM", "PEM", "NEM" });

    public static Runeword Replica = new Runeword(new string[] { "NEM", "NEM" });
    public static Runeword Reversal = new Runeword(new string[] { "BAL", "GREED_RUNE", "OUI" });

    public static Runeword Purgatory = new Runeword(new string[] { "OUI", "NEM", "BAL" });
    public static Runeword Interval = new Runeword(new string[] { "TUM", "OUI" });

    public static Runeword Chaos = new Runeword(new string[] { "NEM", "OUI", "GREED_RUNE" });
    /// <summary>
    /// The catalogue filled by RefreshRunewordData; empty until a controller has woken or the
    /// refresh has been called.
    /// </summary>
    public static List<Runeword> runeWords = new List<Runeword>();
}
