/*
 * Holds the running player's save record in one long-lived component and gathers the operations
 * that read or change it: loading and migrating a record, writing it to a per-slot file,
 * rebuilding character stats, and bookkeeping for artifacts, loadouts, skills, talents,
 * experience, masteries, gold and achievements. Awake makes the first instance the shared PDM and
 * destroys later copies, and many methods act on PDM.currentPlayerData, so they assume that
 * instance exists and a record has been assigned, as LoadPlayerData does. LoadPlayerData repairs
 * and upgrades the record before other code reads it, and several lookups rely on that repair,
 * such as pruned loadout ids and padded skill bindings. ResetCharacterStats rebuilds stats in a
 * fixed order, because talent bonuses are scaled from the difference they make on top of the level
 * and artifact values. Changes reach disk through SavePlayerData, which some mutators call
 * themselves while others leave saving to their caller.
 */
using System;
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.InteropServices;
/// <summary>
/// Methods mix PDM.currentPlayerData and this instance's own currentPlayerData. The two are the
/// same object only when the method runs on the instance stored in PDM, which Awake arranges by
/// destroying any other copy.
/// </summary>
public class PlayerDataController : MonoBehaviour {

    // Public properties
    public static PlayerDataController PDM;
    public static float backwardCompVersion = 1;
    /// <summary>
    /// Version stamped on every record at the end of LoadPlayerData. A record whose version is
    /// below it goes through the compatibility blocks there; once stamped and saved, it skips them
    /// on later loads.
    /// </summary>
    public static float latestVersion = 4f;
    public static int maxAscensionPoint = 200;
    /// <summary>
    /// PasswordHash and SaltKey are the password and salt given to Rfc2898DeriveBytes in both
    /// Encrypt and Decrypt. Both methods must derive from the same values, so changing either makes
    /// text encrypted earlier unreadable.
    /// </summary>
    public static string PasswordHash = "PASSWORD_HASH_PLACEHOLDER";
    public static string SaltKey = "SALT_PLACEHOLDER";
    /// <summary>
    /// The ASCII bytes of VIKey are used directly as the CBC initialization vector, so the string
    /// must have as many ASCII characters as the cipher block has bytes, which is 16 for Rijndael's
    /// default 128-bit block.
    /// </summary>
    public static string VIKey = "IV_PLACEHOLDER16";
    /// <summary>
    /// The live save record. It is null until something assigns it, which OnApplicationQuit checks
    /// before saving.
    /// </summary>
    public PlayerData currentPlayerData;

    // Private Fields

    private int expNeeded = 0;


    /// <summary>
    /// Awake runs before any Start method of the loaded scene, so the singleton is settled before
    /// those methods read PDM.
    /// </summary>
    private void Awake() {
        MakeThisTheOnlyGameManager();
    }

    /// <summary>
    /// The first instance to wake is stored in PDM and kept across scene loads. A later instance,
    /// such as the copy in a reloaded scene, destroys its whole GameObject, so any other components
    /// on that object are destroyed with it.
    /// </summary>
    private void MakeThisTheOnlyGameManager() {
        if(PDM == null) {
            DontDestroyOnLoad(gameObject);
            PDM = this;
        } else if(PDM != this) {
            Destroy(gameObject);
        }

    }
    /// <summary>
    /// Saves on quit only when a record is loaded. SavePlayerData also skips records whose
    /// currentLevel is 0.
    /// </summary>
    private void OnApplicationQuit() {
        Debug.Log("PlayerDataController detected Application ending after " + Time.time + " seconds. Saving Data");
        if (PDM.currentPlayerData != null) {
            SavePlayerData();
        }

    }
    /// <summary>
    /// Assigns the record first and then repairs it in place, so if a later step throws, PDM still
    /// points at a partly repaired record and the catch only reports the message. The steps run in
    /// a fixed order: field defaults and null lists, pruning of stale loadout entries, mastery
    /// repair, skill-slot padding, version-gated migrations, material cleanup, then stamping
    /// latestVersion, saving and reapplying audio levels. fromWebDb reaches SavePlayerData negated.
    /// </summary>
    public void LoadPlayerData(PlayerData playerData, bool fromWebDb = true) {
        try {
            PDM.currentPlayerData = playerData;
            // Sound and music flags are forced on at every load, whatever the record held.
            if (!PDM.currentPlayerData.SFXOn) {
                PDM.currentPlayerData.SFXOn = true;
            }
            if (!PDM.currentPlayerData.MusicOn) {
                PDM.currentPlayerData.MusicOn = true;
            }
            // Negative gold is clamped to 0 here. addGold has no lower bound, so a negative
            // balance is only corrected at the next load.
            if (PDM.currentPlayerData.gold < 0) {
                PDM.currentPlayerData.gold = 0;
            }
            if (PDM.currentPlayerData.redeemedAchievementKeys == null) {
                PDM.currentPlayerData.redeemedAchievementKeys = new List<string>();
            }

            if (PDM.currentPlayerData.taroCards == null) {
                PDM.currentPlayerData.taroCards = new List<TaroCardSaveInfo>();
            }
            // An empty loadout list is replaced with seven empty loadouts.
            // selectedEquipmentSaveSlot and the equipmentSlot argument of
            // equipArtifactSaveInfoById index into this list, so it needs entries before those
            // run.
            if (PDM.currentPlayerData.artifactEquippedInfo.Count == 0) {
                PDM.currentPlayerData.artifactEquippedInfo = new List<ArtifactEquippedSaveIds>{new ArtifactEquippedSaveIds(),
                                                                                            new ArtifactEquippedSaveIds(),
                                                                                            new ArtifactEquippedSaveIds(),
                                                                                            new ArtifactEquippedSaveIds(),
                                                                                            new ArtifactEquippedSaveIds(),
                                                                                            new ArtifactEquippedSaveIds(),
                                                                                            new ArtifactEquippedSaveIds()
                                                                                            };
            }

            // For each difficulty, a best time under one second, including a stored 0, becomes -1.
            foreach (LevelCompleteionSaveInfo tempLevelSaveInfo in currentPlayerData.LevelSaveData) {
                if (tempLevelSaveInfo.normalBestTime < 1) {
                    tempLevelSaveInfo.normalBestTime = -1;
                }
                if (tempLevelSaveInfo.brutalBestTime < 1) {
                    tempLevelSaveInfo.brutalBestTime = -1;
                }
                if (tempLevelSaveInfo.insaneBestTime < 1) {
                    tempLevelSaveInfo.insaneBestTime = -1;
                }
            }


            // Loadout entries whose saveId has no matching artifact record are dropped from every
            // loadout. The inner loop walks backward so removing entry i does not shift entries
            // still to be checked. getEquippedArtifacts, isArtifactEquipped and the slot and
            // rarity counters dereference getArtifactSaveInfoById without a null check, so they
            // depend on this pruning.
            foreach (ArtifactEquippedSaveIds ids in currentPlayerData.artifactEquippedInfo) {
                for (int i = ids.saveInfos.Count - 1; i >= 0; i--) {
                    var artiSaveInfo = PDM.getArtifactSaveInfoById(ids.saveInfos[i].saveId);
                    if (artiSaveInfo == null) {
                        ids.saveInfos.Remove(ids.saveInfos[i]);
                    }
                }
            }

            // A DateTime still held in the old field is serialized through JsonDateTime into
            // lastTickDateTimeInt, and the field is then set to MinValue. As a result the
            // conversion happens once and later loads skip it.
            if (PDM.currentPlayerData.lastTickDateTime != DateTime.MinValue) {
                PDM.currentPlayerData.lastTickDateTimeInt = JsonUtility.ToJson((JsonDateTime)PDM.currentPlayerData.lastTickDateTime);
                PDM.currentPlayerData.lastTickDateTime = DateTime.MinValue;
            }

            // A record with no masteries gets three entries: one left at the class type's default
            // value, one Priest and one Occultist. Ascension node levels in the saved tree are
            // then zeroed, and the talent data is reloaded so the loaded talents match the edited
            // entries. FindTalentByKey is dereferenced directly, so every saved node key must
            // resolve to a talent.
            if (PDM.currentPlayerData.masteryInfo.Count == 0) {
                MasterySaveInfo info0 = new MasterySaveInfo();
                MasterySaveInfo info1 = new MasterySaveInfo();
                info1.classType = Talent.ClassType.Priest;
                MasterySaveInfo info2 = new MasterySaveInfo();
                info2.classType = Talent.ClassType.Occultist;
                PDM.currentPlayerData.masteryInfo.Add(info0);
                PDM.currentPlayerData.masteryInfo.Add(info1);
                PDM.currentPlayerData.masteryInfo.Add(info2);
                foreach (SkillTreeSaveInfo info in currentPlayerData.SkillTreeSaveData) {
                    if (TalentDataController.TDM.FindTalentByKey(info.skillTreeNodekey).Type == Talent.ClassType.Ascension) {
                        info.currentLevel = 0;
                    }
                }

                TalentDataController.TDM.LoadTalentData();
            }

            if (PDM.currentPlayerData.masteryInfo.Count == 0) {
                MasterySaveInfo info0 = new MasterySaveInfo();
                MasterySaveInfo info1 = new MasterySaveInfo();
                info1.classType = Talent.ClassType.Priest;
                MasterySaveInfo info2 = new MasterySaveInfo();
                info2.classType = Talent.ClassType.Occultist;
                PDM.currentPlayerData.masteryInfo.Add(info0);
                PDM.currentPlayerData.masteryInfo.Add(info1);
                PDM.currentPlayerData.masteryInfo.Add(info2);
                foreach (SkillTreeSaveInfo info in currentPlayerData.SkillTreeSaveData) {
                    if (TalentDataController.TDM.FindTalentByKey(info.skillTreeNodekey).Type == Talent.ClassType.Ascension) {
                        info.currentLevel = 0;
                    }
                }
            }
            // If any mastery has negative experience, all masteries are replaced with the same
            // three fresh entries. The break leaves the foreach at once, because clearing and
            // refilling the list being enumerated would make the next step of the loop throw.
            foreach (MasterySaveInfo info in currentPlayerData.masteryInfo) {
                if (info.currentExp < 0) {
                    PDM.currentPlayerData.masteryInfo.Clear();
                    MasterySaveInfo info0 = new MasterySaveInfo();
                    MasterySaveInfo info1 = new MasterySaveInfo();
                    info1.classType = Talent.ClassType.Priest;
                    MasterySaveInfo info2 = new MasterySaveInfo();
                    info2.classType = Talent.ClassType.Occultist;
                    PDM.currentPlayerData.masteryInfo.Add(info0);
                    PDM.currentPlayerData.masteryInfo.Add(info1);
                    PDM.currentPlayerData.masteryInfo.Add(info2);
                    break;
                }
            }
            //init skill leaning slots setting
            if (PDM.currentPlayerData.skillBindingInfo.Count < GlobalConfigManager.MAXIMUM_SKILL_SLOT) {
                // Pads the bindings with "NONE" up to MAXIMUM_SKILL_SLOT. For example, with a
                // maximum of 6 and 4 stored bindings, two "NONE" entries are added. Longer lists
                // are not trimmed. getSkillBindingByIndex and setSkillBindingKey index into this
                // list.
                int missingSlots = GlobalConfigManager.MAXIMUM_SKILL_SLOT - PDM.currentPlayerData.skillBindingInfo.Count;
                for (int i = 0; i < missingSlots; i++) {
                    PDM.currentPlayerData.skillBindingInfo.Add("NONE");
                }
            }

            //Backward Compatibility
            if (PDM.currentPlayerData.version < latestVersion) {

                // The version blocks below are independent ifs run in the order written, not in
                // ascending version order. A record passes through every block whose threshold is
                // above its version: a record at 1.9 runs the 2.27, 2.21, 2.2, 2.1, 2, 1.91, 1.95
                // and 1.97 blocks, but not 1.2, 1.84 or 1.86. The 2.27 block grants AUTO_RESTART
                // when all guardians are already defeated.
                if (PDM.currentPlayerData.version < 2.27) {
                    if (LevelDataController.LDM.hasDefeatedAllGuardians()) {
                        PDM.UnlockAchievement("AUTO_RESTART");
                    }
                }

                // Moves the two separate crystal counters into stackable materials. Each counter
                // is added to the first entry with the same key, or becomes a new entry, and both
                // counters are then zeroed. For example, a chaos counter of 5 and an existing
                // CHAOS_CRYSTAL entry owning 2 leave the entry at 7.
                if (PDM.currentPlayerData.version < 2.21) {
                    bool foundChaosCrystalInStack = false;
                    foreach (MaterialSaveInfo m in PDM.currentPlayerData.stackableMaterials) {
                        if (m.Key == "CHAOS_CRYSTAL") {
                            foundChaosCrystalInStack = true;
                            m.owned += PDM.currentPlayerData.chaosCrystalCount;
                            break;
                        }
                    }

                    if (!foundChaosCrystalInStack) {
                        MaterialSaveInfo newInfo = new MaterialSaveInfo();
                        newInfo.Key = "CHAOS_CRYSTAL";
                        newInfo.owned = PDM.currentPlayerData.chaosCrystalCount;
                        PDM.currentPlayerData.stackableMaterials.Add(newInfo);
                    }


                    bool foundMuationCrystalInStack = false;
                    foreach (MaterialSaveInfo m in PDM.currentPlayerData.stackableMaterials) {
                        if (m.Key == "MUTATION_CRYSTAL") {
                            foundMuationCrystalInStack = true;
                            m.owned += PDM.currentPlayerData.mutationCrystal;
                            break;
                        }
                    }

                    if (!foundMuationCrystalInStack) {
                        MaterialSaveInfo newInfo = new MaterialSaveInfo();
                        newInfo.Key = "MUTATION_CRYSTAL";
                        newInfo.owned = PDM.currentPlayerData.mutationCrystal;
                        PDM.currentPlayerData.stackableMaterials.Add(newInfo);
                    }
                    PDM.currentPlayerData.chaosCrystalCount = 0;
                    PDM.currentPlayerData.mutationCrystal = 0;

                }
                // Removes every saved attribute whose added type is MUTATION, on every artifact
                // record.
                if (PDM.currentPlayerData.version < 2.2) {
                    foreach (ArtifactSaveInfo info in PDM.currentPlayerData.ArtifactSaveData) {
                        info.SaveAttributes = info.SaveAttributes.Where(attr => {
                            return attr.addedType != ArtifactAttribute.AddedType.MUTATION;
                        }).ToList();
                    }
                }

                // Writes 2 into the resolution preference. This value lives in PlayerPrefs,
                // outside the save record.
                if (PDM.currentPlayerData.version < 2.1) {
                    PlayerPrefs.SetInt(OtherGameDataController.RESOLUTION_INDEX_KEY, 2);
                }
                // Keeps only stackable materials whose material type is not TAROTCARD.
                if (PDM.currentPlayerData.version < 2f) {
                    PDM.currentPlayerData.stackableMaterials = PDM.currentPlayerData.stackableMaterials.Where(
                        mat => {
                            return MaterialDataController.MATDM.getMaterialByKey(mat.Key).materialType != StackableMaterial.MaterialType.TAROTCARD;
                        }
                    ).ToList();
                }

                // Records before 1.2 lose their whole skill tree. Unspent ascension points are set
                // to the essence level and skill tree points to currentLevel - 1, so level 12
                // gives 11 points.
                if (PDM.currentPlayerData.version < 1.2f) {
                    PDM.currentPlayerData.SkillTreeSaveData = new List<SkillTreeSaveInfo>();
                    PDM.currentPlayerData.unspentAscensionPoint = PDM.currentPlayerData.currentEssenseLevel;
                    PDM.currentPlayerData.unspentSkillTreePoint = PDM.currentPlayerData.currentLevel - 1;
                }

                // Floors are zeroed for records below 1.84. Records below 1.86 are then capped at
                // floor 9 and attribute tier 12 in the next block; records below 1.84 pass through
                // both blocks.
                if (PDM.currentPlayerData.version < 1.84f) {
                    PDM.currentPlayerData.highestOrraFloor = 0;
                    PDM.currentPlayerData.highestMevorFloor = 0;
                    PDM.currentPlayerData.highestEdwinFloor = 0;
                }

                if (PDM.currentPlayerData.version < 1.86f) {
                    if (PDM.currentPlayerData.highestOrraFloor >= 9) {
                        PDM.currentPlayerData.highestOrraFloor = 9;
                    }
                    if (PDM.currentPlayerData.highestMevorFloor >= 9) {
                        PDM.currentPlayerData.highestMevorFloor = 9;
                    }
                    if (PDM.currentPlayerData.highestEdwinFloor >= 9) {
                        PDM.currentPlayerData.highestEdwinFloor = 9;
                    }
                    foreach (ArtifactSaveInfo info in PDM.currentPlayerData.ArtifactSaveData) {
                        foreach (ArtifactSaveAttribute attr in info.SaveAttributes) {
                            if (attr.tier >= 12) {
                                attr.tier = 12;
                            }
                        }
                    }
                }

                // This block and the 1.97 one both replace the loadout list with seven empty
                // loadouts, discarding every equipped entry held in the loadouts.
                if (PDM.currentPlayerData.version < 1.91f) {
                    PDM.currentPlayerData.artifactEquippedInfo = new List<ArtifactEquippedSaveIds>{new ArtifactEquippedSaveIds(),
                                                                                            new ArtifactEquippedSaveIds(),
                                                                                            new ArtifactEquippedSaveIds(),
                                                                                            new ArtifactEquippedSaveIds(),
                                                                                            new ArtifactEquippedSaveIds(),
                                                                                            new ArtifactEquippedSaveIds(),
                                                                                            new ArtifactEquippedSaveIds()
                                                                                        };
                }
                // Clears both unlocked and redeemed achievement keys for records below 1.95.
                if (PDM.currentPlayerData.version < 1.95f) {
                    PDM.currentPlayerData.unLockedAchievementKeys.Clear();
                    PDM.currentPlayerData.redeemedAchievementKeys.Clear();
                }
                if (PDM.currentPlayerData.version < 1.97f) {
                    PDM.currentPlayerData.artifactEquippedInfo = new List<ArtifactEquippedSaveIds>{new ArtifactEquippedSaveIds(),
                                                                                            new ArtifactEquippedSaveIds(),
                                                                                            new ArtifactEquippedSaveIds(),
                                                                                            new ArtifactEquippedSaveIds(),
                                                                                            new ArtifactEquippedSaveIds(),
                                                                                            new ArtifactEquippedSaveIds(),
                                                                                            new ArtifactEquippedSaveIds()
                                                                                        };
                }

            }


            //remove anything that does not exist anymore
            PDM.currentPlayerData.stackableMaterials = (
                PDM.currentPlayerData.stackableMaterials.Where(
                    mat => {
                        // Keeps only materials whose key still resolves in the material data. This
                        // runs for every record, migrated or not.
                        return MaterialDataController.MATDM.getMaterialByKey(mat.Key) != null;
                    }
                ).ToList()
            );

            //Fixing or Update existing Data
            List<MaterialSaveInfo> cleanUpNestedMats = new List<MaterialSaveInfo>();
            // Merges entries that share a key into one entry, summing owned, amountUsed and
            // timeUsed; the first occurrence sets the position. For example, two CHAOS_CRYSTAL
            // entries owning 3 and 4 become one owning 7. The merged entries are new objects, so
            // references to the old entries held elsewhere no longer point into the record.
            foreach (MaterialSaveInfo tempMat in PDM.currentPlayerData.stackableMaterials) {
                bool found = false;
                foreach (MaterialSaveInfo tempCleanMat in cleanUpNestedMats) {
                    if (tempCleanMat.Key == tempMat.Key) {
                        tempCleanMat.owned += tempMat.owned;
                        tempCleanMat.amountUsed += tempMat.amountUsed;
                        tempCleanMat.timeUsed += tempMat.timeUsed;
                        found = true;
                    }
                }
                if (!found) {
                    MaterialSaveInfo cleanMat = new MaterialSaveInfo();
                    cleanMat.Key = tempMat.Key;
                    cleanMat.owned = tempMat.owned;
                    cleanMat.amountUsed = tempMat.amountUsed;
                    cleanMat.timeUsed = tempMat.timeUsed;
                    cleanUpNestedMats.Add(cleanMat);
                }
            }

            PDM.currentPlayerData.stackableMaterials = cleanUpNestedMats;

            // Negative owned counts are clamped after merging, so a negative duplicate first
            // offsets its positive twin. Entries of 5 and -2 become 3, not 5.
            foreach (MaterialSaveInfo mat in PDM.currentPlayerData.stackableMaterials) {
                if (mat.owned < 0) {
                    mat.owned = 0;
                }
            }

            Debug.Log("player's version is now up to date");
            // Stamped before saving so the written record carries latestVersion and skips the
            // migration blocks on its next load.
            PDM.currentPlayerData.version = latestVersion;

            SavePlayerData(!fromWebDb);

            // Audio levels are reapplied after the flags were forced on above.
            AudioManager.ADUM.adjustBGMLevel();
            AudioManager.ADUM.adjustSFXLevel();

        } catch (System.Exception e) {
            // An exception anywhere above ends the load here and skips the remaining steps,
            // including the version stamp and the save. Edits already made stay on the assigned
            // record.
            PlatformSafeMessage("Failed to Load: " + e.Message);
        }
    }
    /// <summary>
    /// Both imports are resolved from code linked into the player itself through "__Internal", so
    /// they work only in a build that provides these entry points.
    /// </summary>
    [DllImport("__Internal", EntryPoint = "SyncFiles")]
    static extern void SyncFiles();

    [DllImport("__Internal", EntryPoint = "WindowAlert")]
    static extern void WindowAlert(string message);

    /// <summary>
    /// Writes the record's string form to the file for the record's own saveSlot. Nothing is
    /// written while currentLevel is 0. The last argument to DataSaver.saveData is true for
    /// Hardcore records. Failures are reported through PlatformSafeMessage and not rethrown, so
    /// callers cannot tell a failed save from a successful one.
    /// </summary>
    public void SavePlayerData(bool loadFromSave = false) {
        int currentLoadFileIndex = currentPlayerData.saveSlot;

        if (currentPlayerData.currentLevel == 0) {
            return;
        }
        try {
            DataSaver.saveData<string>(PDM.currentPlayerData.SaveToString(), getSaveFilePath(currentLoadFileIndex), PDM.currentPlayerData.gameMode == PlayerData.GameMode.Hardcore);
        } catch (System.Exception e) {
            PlatformSafeMessage("Failed to Save: " + e.Message);
        }
    }
    /// <summary>
    /// Slot 2 gives persistentDataPath/player2, or persistentDataPath/Beta/player2 when the beta
    /// flag is set, so beta saves and regular saves are kept in separate files.
    /// </summary>
    public string getSaveFilePath(int saveSlot) {
        if (GlobalConfigManager.GCM.IS_BETA_BRANCH) {
            return String.Format("{0}/Beta/player{1}", Application.persistentDataPath, saveSlot);
        }
        return String.Format("{0}/player{1}", Application.persistentDataPath, saveSlot);
    }

    /// <summary>
    /// Rescales only the part of each class's HP and damage multiplier added since the PRE_TALENT
    /// snapshots. The delta is taken back out and re-added times HEALTH_PERCENT_FROM_TALENT_MULTI,
    /// so each multiplier ends at pre + delta * factor. For example, pre 1.5, current 1.8 and a
    /// factor of 2 give a delta of 0.3 and a final 1.5 + 0.6 = 2.1. The result holds only when the
    /// snapshots were taken just before the talents were learned, as in ResetCharacterStats.
    /// </summary>
    public void AddTalentExtraBonuses(float PRE_TALENT_currentTankHPMulti,
                                      float PRE_TALENT_currentBerzerkerHPMulti,
                                      float PRE_TALENT_currentRangerHPMulti,
                                      float PRE_TALENT_currentHealerHPMulti,
                                      float PRE_TALENT_currentTankDamageMulti,
                                      float PRE_TALENT_currentBerzerkerDamageMulti,
                                      float PRE_TALENT_currentRangerDamageMulti,
                                      float PRE_TALENT_currentHealerDamageMulti) {
        float tankHPDelta = OtherGameDataController.currentTankHPMulti - PRE_TALENT_currentTankHPMulti;
        float berzHPDelta = OtherGameDataController.currentBerzerkerHPMulti - PRE_TALENT_currentBerzerkerHPMulti;
        float rangerHPDelta = OtherGameDataController.currentRangerHPMulti - PRE_TALENT_currentRangerHPMulti;
        float healerHPDelta = OtherGameDataController.currentHealerHPMulti - PRE_TALENT_currentHealerHPMulti;

        float TalentHPBonusTank = tankHPDelta * OtherGameDataController.HEALTH_PERCENT_FROM_TALENT_MULTI;
        float TalentHPBonusBerz = berzHPDelta * OtherGameDataController.HEALTH_PERCENT_FROM_TALENT_MULTI;
        float TalentHPBonusRanger = rangerHPDelta * OtherGameDataController.HEALTH_PERCENT_FROM_TALENT_MULTI;
        float TalentHPBonusHealer = healerHPDelta * OtherGameDataController.HEALTH_PERCENT_FROM_TALENT_MULTI;

        OtherGameDataController.currentTankHPMulti -= tankHPDelta;
        OtherGameDataController.currentBerzerkerHPMulti -= berzHPDelta;
        OtherGameDataController.currentRangerHPMulti -= rangerHPDelta;
        OtherGameDataController.currentHealerHPMulti -= healerHPDelta;

        OtherGameDataController.currentTankHPMulti += TalentHPBonusTank;
        OtherGameDataController.currentBerzerkerHPMulti += TalentHPBonusBerz;
        OtherGameDataController.currentRangerHPMulti += TalentHPBonusRanger;
        OtherGameDataController.currentHealerHPMulti += TalentHPBonusHealer;

        //damage stats

        float tankDmgDelta = OtherGameDataController.currentTankDamageMulti - PRE_TALENT_currentTankDamageMulti;
        float berzDmgDelta = OtherGameDataController.currentBerzerkerDamageMulti - PRE_TALENT_currentBerzerkerDamageMulti;
        float rangerDmgDelta = OtherGameDataController.currentRangerDamageMulti - PRE_TALENT_currentRangerDamageMulti;
        float healerDmgDelta = OtherGameDataController.currentHealerDamageMulti - PRE_TALENT_currentHealerDamageMulti;

        float TalentDmgBonusTank = tankDmgDelta * OtherGameDataController.HEALTH_PERCENT_FROM_TALENT_MULTI;
        float TalentDmgBonusBerz = berzDmgDelta * OtherGameDataController.HEALTH_PERCENT_FROM_TALENT_MULTI;
        float TalentDmgBonusRanger = rangerDmgDelta * OtherGameDataController.HEALTH_PERCENT_FROM_TALENT_MULTI;
        float TalentDmgBonusHealer = healerDmgDelta * OtherGameDataController.HEALTH_PERCENT_FROM_TALENT_MULTI;

        OtherGameDataController.currentTankDamageMulti -= tankDmgDelta;
        OtherGameDataController.currentBerzerkerDamageMulti -= berzDmgDelta;
        OtherGameDataController.currentRangerDamageMulti -= rangerDmgDelta;
        OtherGameDataController.currentHealerDamageMulti -= healerDmgDelta;

        OtherGameDataController.currentTankDamageMulti += TalentDmgBonusTank;
        OtherGameDataController.currentBerzerkerDamageMulti += TalentDmgBonusBerz;
        OtherGameDataController.currentRangerDamageMulti += TalentDmgBonusRanger;
        OtherGameDataController.currentHealerDamageMulti += TalentDmgBonusHealer;
    }

    /// <summary>
    /// reset players stats gained from artifacts, ascensions and levels
    /// </summary>
    public void ResetCharacterStats(bool artifactOnly = false) {

        // Base stats are reset and every data controller is reloaded first, so nothing from the
        // previous build remains. With artifactOnly, the rebuild stops after the two artifact
        // passes. Otherwise it applies, in order: level buffs, artifact bonuses, talents, the
        // talent rescale, class masteries, achievements, depth effects, and finally the artifact
        // last-bonus pass.
        Debug.Log("Resetting All Data");
        InitalStatsDataController.reset();
        OtherGameDataController.ResetCharacterStats();
        TalentDataController.TDM.LoadTalentData();
        SkillDataController.SDM.RefreshSkillData();
        BossDataController.BDM.RefreshBossData();
        LevelDataController.LDM.LoadLevelData();


        if (artifactOnly) {
            applyArtifactBonues();
            applyArtifactLastBonus();
            return;
        }

        OtherGameDataController.buffHealpowerfromLevel();

        OtherGameDataController.buffHPfromLevel();

        OtherGameDataController.buffDamagefromLevel();

        applyArtifactBonues();

        // The snapshots must be taken after the level and artifact bonuses and before any talent
        // is learned, so that AddTalentExtraBonuses scales only the talent contribution. Moving
        // them changes the final multipliers.
        float PRE_TALENT_currentTankHPMulti = OtherGameDataController.currentTankHPMulti;
        float PRE_TALENT_currentBerzerkerHPMulti = OtherGameDataController.currentBerzerkerHPMulti;
        float PRE_TALENT_currentRangerHPMulti = OtherGameDataController.currentRangerHPMulti;
        float PRE_TALENT_currentHealerHPMulti = OtherGameDataController.currentHealerHPMulti;

        float PRE_TALENT_currentTankDamageMulti = OtherGameDataController.currentTankDamageMulti;
        float PRE_TALENT_currentBerzerkerDamageMulti = OtherGameDataController.currentBerzerkerDamageMulti;
        float PRE_TALENT_currentRangerDamageMulti = OtherGameDataController.currentRangerDamageMulti;
        float PRE_TALENT_currentHealerDamageMulti = OtherGameDataController.currentHealerDamageMulti;

        // Talents are applied in two passes: every PreLearn runs before any Learn, so each Learn
        // sees the effects of all PreLearns. Non-Ascension talents with at least one level are
        // included, and SACRIFICE is included whatever its type or level.
        foreach (Talent talent in TalentDataController.TDM.talentData.Talents) {
            if (talent.Type != Talent.ClassType.Ascension && talent.currentLevel > 0) {
                talent.PreLearn(null, talent);
            } else if (talent.Key == "SACRIFICE") {
                talent.PreLearn(null, talent);
            }
        }

        foreach (Talent talent in TalentDataController.TDM.talentData.Talents) {
            if (talent.Type != Talent.ClassType.Ascension && talent.currentLevel > 0) {
                talent.Learn(null, talent);
                talent.QualityLearn(null, talent);
            } else if (talent.Key == "SACRIFICE") {
                talent.Learn(null, talent);
                talent.QualityLearn(null, talent);
            }
        }

        AddTalentExtraBonuses(PRE_TALENT_currentTankHPMulti,
                            PRE_TALENT_currentBerzerkerHPMulti,
                            PRE_TALENT_currentRangerHPMulti,
                            PRE_TALENT_currentHealerHPMulti,
                            PRE_TALENT_currentTankDamageMulti,
                            PRE_TALENT_currentBerzerkerDamageMulti,
                            PRE_TALENT_currentRangerDamageMulti,
                            PRE_TALENT_currentHealerDamageMulti);

        TalentDataController.TDM.addClassMasteryBonues();

        // Each unlocked achievement key that resolves to a non-deleted achievement is equipped;
        // unknown keys are skipped.
        foreach (string key in PDM.currentPlayerData.unLockedAchievementKeys) {
            Achievement achieve = AchievementDataController.ACHIDM.getAchievementByKey(key);
            if (achieve != null) {
                if (!achieve.deleted) {
                    achieve.Equip(achieve);
                }
            }
        }

        // Depth effect attributes apply only while a depth is active and the current level is a
        // depth room. Each uses its own quality, with 1 where artifact attributes pass their tier,
        // and the AUGMENTATION added type.
        if (DepthDataManager.currentDepth != null) {
            if (LevelDataController.LDM.CurrentLevel != null) {
                if (LevelDataController.LDM.CurrentLevel.isDepthRoom) {
                    foreach (EffectData effectData in DepthDataManager.currentDepth.currentEffects) {
                        foreach (ArtifactAttribute attr in effectData.attributes) {
                            AttributesManager.ATRM.applyAttributBonustoChar(attr, attr.quality, 1, false, false, null, null, null, ArtifactAttribute.AddedType.AUGMENTATION);
                        }
                    }
                }
            }
        }

        applyArtifactLastBonus();


    }
    /// <summary>
    /// DANCING_FENCER disables shields, and GLUTTONY disables body armor with GLUTTONY itself added
    /// as an exception; both checks run before the loop, so the filter inside already honours them.
    /// An artifact passes the filter when its type is not disabled or it is a type exception, and
    /// likewise for its slot. For each passing artifact, bonuses are applied in this order: the
    /// artifact itself, its completed runeword, base attributes, saved attributes, enhancement
    /// attributes, then socketed materials.
    /// </summary>
    public void applyArtifactBonues() {
        if (PDM.isArtifactEquipped("DANCING_FENCER")) {
            OtherGameDataController.disabledArtifactType.Add(Artifact.ArtifactType.SHIELD);
        }
        if (PDM.isArtifactEquipped("GLUTTONY")) {
            OtherGameDataController.disabledArtifactType.Add(Artifact.ArtifactType.BODYARMOR);
            OtherGameDataController.disabledArtifactTypeException.Add("GLUTTONY");
        }
        foreach (int saveId in getCurrentlyEquippedArtifactSaveIds()) {
            ArtifactSaveInfo artifactSave = PDM.getArtifactSaveInfoById(saveId);
            if (artifactSave == null) {
                return;
            }
            Artifact artifact = ArtifactDataController.ADM.getArtifactByKey(artifactSave.ArtifactKey);
            if (artifact == null) {
                return;
            }
            if ((!OtherGameDataController.disabledArtifactType.Contains(artifact.Type) || OtherGameDataController.disabledArtifactTypeException.Contains(artifact.Key)) &&
                (!OtherGameDataController.disabledArtifactSlot.Contains(artifact.SlotType) || OtherGameDataController.disabledArtifactSlotException.Contains(artifact.Key))) {
                //Equip primary artifact.
                artifact.Equip(artifact, AttributesManager.ATRM.getTotallQualityBySaveInfo(artifactSave), artifactSave);

                //Equip Runeword, if runeword is completed
                Runeword runeword = SocketDataController.getRunewordByArtifactSaveInfo(artifactSave);
                if (runeword != null) {
                    runeword.Equip();
                }

                //equip everything on base attribute
                if (artifact != null) {
                    List<ArtifactAttribute> baseAttr = AttributesManager.ATRM.getArtifactBaseAttributes(artifact, artifactSave, false, false);
                    foreach (ArtifactAttribute attr in baseAttr) {
                        // Base attributes use the artifact's total quality plus the number of
                        // upgrades recorded for that attribute type under BASE. For example, a
                        // total of 10 with 2 such upgrades gives 12.
                        int totalQuality = AttributesManager.ATRM.getTotallQualityBySaveInfo(artifactSave) + artifactSave.getNumOfAttrUpgradeByTypeAndAddedType(ArtifactAttribute.AddedType.BASE, attr.attributeType);
                        AttributesManager.ATRM.applyAttributBonustoChar(attr, totalQuality, 1, false, false, null, artifact, artifactSave, ArtifactAttribute.AddedType.AUGMENTATION);
                    }
                }


                //Equip everything on SaveAttributes
                foreach (ArtifactSaveAttribute saveAttr in artifactSave.SaveAttributes) {
                    // Saved attributes add their own upgrade count in the same way, except
                    // TRIO_CRAFT and AUGMENTATION attributes, which use their stored quality and
                    // ignore the artifact's quality.
                    int totalQuality = AttributesManager.ATRM.getTotallQualityBySaveInfo(artifactSave) + artifactSave.getNumOfAttrUpgradeByTypeAndAddedType(saveAttr.addedType, saveAttr.attributeType);
                    if (saveAttr.addedType == ArtifactAttribute.AddedType.TRIO_CRAFT || saveAttr.addedType == ArtifactAttribute.AddedType.AUGMENTATION) {
                        totalQuality = saveAttr.quality;
                    }
                    AttributesManager.ATRM.applyAttributBonustoChar(AttributesManager.ATRM.getBaseAttributByType(saveAttr.attributeType), totalQuality, saveAttr.tier, true, false, saveAttr, artifact, artifactSave, saveAttr.addedType);
                }

                //Equip everything on Enhancement Attributes
                foreach (ArtifactSaveAttribute enhancementAttribute in artifactSave.enhancementAttr) {
                    // Enhancement attributes always use their stored quality and tier.
                    AttributesManager.ATRM.applyAttributBonustoChar(AttributesManager.ATRM.getBaseAttributByType(enhancementAttribute.attributeType), enhancementAttribute.quality, enhancementAttribute.tier, true, false, enhancementAttribute, artifact, artifactSave, enhancementAttribute.addedType);
                }

                //Equip Materials on Sockets
                Runeword r = SocketDataController.getRunewordByArtifactSaveInfo(artifactSave);
                // Socketed gems whose key has no material are skipped. Runes are also skipped when
                // the artifact completes a runeword, because the runeword was equipped above.
                foreach (Socket s in artifactSave.sockets) {
                    StackableMaterial mat = MaterialDataController.MATDM.getMaterialByKey(s.gemKey);
                    if (mat == null || (mat.materialType == StackableMaterial.MaterialType.RUNE && r != null)) {
                        continue;
                    }
                    mat.Equip(mat, artifact);
                }
            }
        }
    }
    /// <summary>
    /// Makes two passes over the selected loadout so that every AddCurrentBonus call finishes
    /// before any AddCurrentBonusLast call. Unlike applyArtifactBonues, each artifact must also
    /// have isEquipped set on its save record, besides passing the same disabled type and slot
    /// filter.
    /// </summary>
    public void applyArtifactLastBonus() {
        foreach (int saveId in getCurrentlyEquippedArtifactSaveIds()) {
            ArtifactSaveInfo artifactSaveInfo = PDM.getArtifactSaveInfoById(saveId);
            if (artifactSaveInfo == null) {
                return;
            }
            Artifact artifact = ArtifactDataController.ADM.getArtifactByKey(artifactSaveInfo.ArtifactKey);
            if (artifact == null) {
                return;
            }
            if (artifactSaveInfo.isEquipped) {
                if ((!OtherGameDataController.disabledArtifactType.Contains(artifact.Type) || OtherGameDataController.disabledArtifactTypeException.Contains(artifact.Key)) &&
                (!OtherGameDataController.disabledArtifactSlot.Contains(artifact.SlotType) || OtherGameDataController.disabledArtifactSlotException.Contains(artifact.Key)))
                {
                    artifact.AddCurrentBonus(artifact, AttributesManager.ATRM.getTotallQualityBySaveInfo(artifactSaveInfo), artifactSaveInfo);
                }
            }
        }

        foreach (int saveId in getCurrentlyEquippedArtifactSaveIds()) {
            ArtifactSaveInfo artifactSaveInfo = PDM.getArtifactSaveInfoById(saveId);
            if (artifactSaveInfo == null) {
                return;
            }
            Artifact artifact = ArtifactDataController.ADM.getArtifactByKey(artifactSaveInfo.ArtifactKey);
            if (artifact == null) {
                return;
            }
            if (artifactSaveInfo.isEquipped) {
                if ((!OtherGameDataController.disabledArtifactType.Contains(artifact.Type) || OtherGameDataController.disabledArtifactTypeException.Contains(artifact.Key)) &&
                (!OtherGameDataController.disabledArtifactSlot.Contains(artifact.SlotType) || OtherGameDataController.disabledArtifactSlotException.Contains(artifact.Key)))
                {
                    artifact.AddCurrentBonusLast(artifact, AttributesManager.ATRM.getTotallQualityBySaveInfo(artifactSaveInfo), artifactSaveInfo);
                }
            }
        }
    }

    //calculate Essence level from Character accumulated exp
    public void loadEssenceDataFromAccumulatedExp() {
        // Recomputes essence level and leftover experience from the lifetime total by spending it
        // level by level from level 1. For example, 15 accumulated: level 1 needs 2 (13 left,
        // level 2), level 2 needs 10 (3 left, level 3), and level 3 needs 31, so the result is
        // level 3 with 3 experience. A total of 0 leaves the stored level untouched, and the
        // record is saved either way.
        long tempAccuExp = PDM.currentPlayerData.accumulatedEssenceEXP;
        if (PDM.currentPlayerData.accumulatedEssenceEXP != 0) {
            int tempLevel = 1;
            while (true) {
                if (tempAccuExp >= getEssenceExpNeededForLvlUp(tempLevel)) {
                    tempAccuExp -= getEssenceExpNeededForLvlUp(tempLevel);
                    tempLevel++;
                } else {
                    break;
                }
            }
            PDM.currentPlayerData.currentEssenseLevel = tempLevel;
            PDM.currentPlayerData.currentEssenseExperience = tempAccuExp;
        }
        PDM.SavePlayerData();
    }


    private int ToInt(long? value) {
        if (value.HasValue) {
            return Convert.ToInt32(value);
        } else {
            return 0;
        }
    }

    public void showExportSave() {
    }
    public void importSave(string saveString) {
    }
    /// <summary>
    /// Encrypts the UTF-8 bytes with Rijndael in CBC mode, using a 32-byte key derived from
    /// PasswordHash and SaltKey and the VIKey bytes as IV, and returns Base64. The last block is
    /// filled with zero bytes, which Decrypt strips, so a text that itself ends in NUL characters
    /// loses them on the round trip.
    /// </summary>
    public string Encrypt(string plainText) {
        var plainBytes = Encoding.UTF8.GetBytes(plainText);
        RijndaelManaged rijndaelManaged;
        // Rfc2898DeriveBytes given only a password and a salt uses its default iteration count and
        // hash. It yields the same 32 bytes for the same inputs, which is what lets Decrypt
        // rebuild the key.
        using (var password = new Rfc2898DeriveBytes(PasswordHash, Encoding.ASCII.GetBytes(SaltKey))) {
            var keyBytes = password.GetBytes(256 / 8);
            rijndaelManaged = new RijndaelManaged { Mode = CipherMode.CBC, Padding = PaddingMode.Zeros };
            var encryptor = rijndaelManaged.CreateEncryptor(keyBytes, Encoding.ASCII.GetBytes(VIKey));
            byte[] cipherTextBytes;
            using (var memoryStream = new MemoryStream()) {
                using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write)) {
                    cryptoStream.Write(plainBytes, 0, plainBytes.Length);
                    cryptoStream.FlushFinalBlock();
                    // The bytes are read after FlushFinalBlock has written the padded last block
                    // and before the streams are closed.
                    cipherTextBytes = memoryStream.ToArray();
                    cryptoStream.Close();
                }
                memoryStream.Close();
            }
            return Convert.ToBase64String(cipherTextBytes);
        }
    }
    /// <summary>
    /// Reverses Encrypt: decodes the Base64, derives the same key and IV, decrypts without removing
    /// any padding, then trims the trailing NUL bytes that Encrypt's zero padding added. The output
    /// buffer is as long as the ciphertext, which is enough because decryption never yields more
    /// bytes than it reads. Text that is not valid Base64 throws before any decryption.
    /// </summary>
    public string Decrypt(string encryptedText) {
        var cipherTextBytes = Convert.FromBase64String(encryptedText);
        using (var password = new Rfc2898DeriveBytes(PasswordHash, Encoding.ASCII.GetBytes(SaltKey))) {
            var keyBytes = password.GetBytes(256 / 8);
            var rijenMan = new RijndaelManaged { Mode = CipherMode.CBC, Padding = PaddingMode.None };
            var decrpt = rijenMan.CreateDecryptor(keyBytes, Encoding.ASCII.GetBytes(VIKey));
            var memoryStream = new MemoryStream(cipherTextBytes);
            var cryptoStream = new CryptoStream(memoryStream, decrpt, CryptoStreamMode.Read);

            byte[] plainTextBytes = new byte[cipherTextBytes.Length];

            // decryptedCount limits the decoded string to the bytes this single Read returned.
            int decryptedCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);
            memoryStream.Close();
            cryptoStream.Close();

            return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedCount).TrimEnd("\0".ToCharArray());
        }
    }


    /// <summary>
    /// Get artifact data by artifact save id 
    /// </summary>
    /// <returns>Artifact data from save</returns>
    public ArtifactSaveInfo getArtifactSaveInfoById(int saveId) {
        // Linear search by savedArtifactId that returns the first match or null. Many callers
        // dereference the result directly, so they expect ids taken from loadouts that
        // LoadPlayerData has pruned.
        foreach (ArtifactSaveInfo saveInfo in PDM.currentPlayerData.ArtifactSaveData) {
            if (saveInfo.savedArtifactId == saveId) {
                return saveInfo;
            }
        }
        return null;
    }

    /// <summary>
    /// Gets the artifact save info by key. NULL if does not exist.
    /// </summary>
    /// <returns>The artifact save bake info by key.</returns>
    public ArtifactSaveInfo getArtifactSaveInfoByKey(string artifactKey) {
        // acquireAritfact does not stop two records from sharing a key, so this returns only the
        // first record with that key.
        foreach (ArtifactSaveInfo saveInfo in PDM.currentPlayerData.ArtifactSaveData) {
            if (saveInfo.ArtifactKey == artifactKey) {
                return saveInfo;
            }
        }
        return null;
    }

    /// <summary>
    /// Get currently quipped artifacts saveID
    /// Artifact should be equipped first before being consider as equipped
    /// </summary>
    /// <returns>List of currently equipped artifact Id.</returns>
    public List<int> getCurrentlyEquippedArtifactSaveIds() {
        // Returns a new list of ids copied from the loadout at selectedEquipmentSaveSlot. An index
        // beyond the loadout list throws ArgumentOutOfRangeException.
        List<int> ids = new List<int>();

        foreach (ArtifactEquippedSaveInfo info in PDM.currentPlayerData.artifactEquippedInfo[PDM.currentPlayerData.selectedEquipmentSaveSlot].saveInfos) {
            ids.Add(info.saveId);
        }

        return ids;
    }
    /// <summary>
    /// Get currently quipped artifacts saveID
    /// Artifact should be equipped first before being consider as equipped
    /// </summary>
    /// <returns>List of currently equipped artifact Id.</returns>
    public List<ArtifactEquippedSaveInfo> getCurrentlyEquippedArtifactSaveInfos() {
        // Unlike the id list above, this returns the loadout's own list, so changes to it change
        // the record. unequipArtifactSaveInfoById replaces that list with a filtered copy instead
        // of editing it.
        return PDM.currentPlayerData.artifactEquippedInfo[PDM.currentPlayerData.selectedEquipmentSaveSlot].saveInfos;
    }

    /// <summary>
    /// Gets the slot number give the artifact save ID. Returns -1 if the artifact save id is not found in the save info
    /// </summary>
    /// <returns>The slot position by save Id.</returns>
    /// <param name="saveId">Save artifact Id.</param>
    public int getSlotPositionBySaveId(int saveId) {
        // Searches only the selected loadout, and returns the slot position stored on the loadout
        // entry, not the one on the artifact record.
        foreach (ArtifactEquippedSaveInfo info in PDM.currentPlayerData.artifactEquippedInfo[PDM.currentPlayerData.selectedEquipmentSaveSlot].saveInfos) {
            if (info.saveId == saveId) {
                return info.slotPosition;
            }
        }
        return -1;
    }
    /// <summary>
    /// Get all the equipped artifact's data
    /// </summary>
    /// <returns>a list of artifacts with essential data that do NOT require any save features.</returns>
    public List<Artifact> getEquippedArtifacts(bool displayOnly = false) {
        // Ids whose artifact key has no artifact data are skipped. With displayOnly, every
        // resolvable artifact is returned; otherwise only those passing the disabled type and slot
        // filter used by applyArtifactBonues are returned.
        List<Artifact> keys = new List<Artifact>();
        foreach (int saveArtifactId in getCurrentlyEquippedArtifactSaveIds()) {
            Artifact artifact = ArtifactDataController.ADM.getArtifactByKey(PDM.getArtifactSaveInfoById(saveArtifactId).ArtifactKey);

            if (artifact != null) {
                if(!displayOnly) {
                    if ((!OtherGameDataController.disabledArtifactType.Contains(artifact.Type) || OtherGameDataController.disabledArtifactTypeException.Contains(artifact.Key)) &&
                        (!OtherGameDataController.disabledArtifactSlot.Contains(artifact.SlotType) || OtherGameDataController.disabledArtifactSlotException.Contains(artifact.Key))) {
                            keys.Add(artifact);
                    } 
                }
                if(displayOnly) {
                    keys.Add(artifact);
                }
            }
        }
        return keys;
    }

    /// <summary>
    /// Get all the equipped artifact's save info.
    /// </summary>
    /// <returns>a list of artifacts's save info.</returns>
    public List<ArtifactSaveInfo> getEquippedArtifactSaveInfo() {
        // Returns records in loadout order; an id without a record adds null to the list.
        List<ArtifactSaveInfo> info = new List<ArtifactSaveInfo>();
        foreach (int saveArtifactId in getCurrentlyEquippedArtifactSaveIds()) {
            info.Add(PDM.getArtifactSaveInfoById(saveArtifactId));
        }
        return info;
    }


    /// <summary>
    /// Counts loadout entries, not distinct records, and ignores the disabled type and slot lists.
    /// </summary>
    public int getNumberofEquippedArtifactsByKey(string artifactKey) {
        int artifactCount = 0;
        foreach (int a in getCurrentlyEquippedArtifactSaveIds()) {
            ArtifactSaveInfo info = PDM.getArtifactSaveInfoById(a);
            if (info != null && info.ArtifactKey == artifactKey) {
                artifactCount++;
            }
        }

        return artifactCount;
    }

    /// <summary>
    /// Rarity comes from getRarity on each save record. Nothing is null-checked, so every id must
    /// resolve to a record and to artifact data. The disabled lists are ignored.
    /// </summary>
    public int getNumberofEquippedArtifactsByRarity(Artifact.RarityType rarity) {
        int artifactCount = 0;
        foreach (int a in getCurrentlyEquippedArtifactSaveIds()) {
            ArtifactSaveInfo info = PDM.getArtifactSaveInfoById(a);
            Artifact temp = ArtifactDataController.ADM.getArtifactByKey(info.ArtifactKey);
            if (temp.getRarity(info) == rarity) {
                artifactCount++;
            }
        }

        return artifactCount;
    }

    /// <summary>
    /// Counts by the slot type of the artifact data, ignoring the disabled lists. Every id must
    /// resolve to a record and to artifact data.
    /// </summary>
    public int getNumberofEquippedArtifactsBySlotType(Artifact.ArtifactSlotType slotType) {
        int artifactCount = 0;
        foreach (int a in getCurrentlyEquippedArtifactSaveIds()) {
            Artifact temp = ArtifactDataController.ADM.getArtifactByKey(PDM.getArtifactSaveInfoById(a).ArtifactKey);
            if (temp.SlotType == slotType) {
                artifactCount++;
            }
        }

        return artifactCount;
    }

    /// <summary>
    /// Counts every owned record, equipped or not.
    /// </summary>
    public int getNumberofAcquiredArtifacts() {
        return PDM.currentPlayerData.ArtifactSaveData.Count;
    }
    /// <summary>
    /// check if artifact of a specific artifact data
    /// </summary>
    /// <returns>if artifact is equipped</returns>
    public bool isArtifactEquipped(string artifactKey) {
        // True when the key appears in the selected loadout and that artifact passes the disabled
        // type and slot filter; a disabled copy does not count. The DANCING_FENCER and GLUTTONY
        // checks in applyArtifactBonues therefore depend on the disabled lists as they stand when
        // called.
        foreach (int saveArtifactId in getCurrentlyEquippedArtifactSaveIds()) {
            Artifact artifact = ArtifactDataController.ADM.getArtifactByKey(PDM.getArtifactSaveInfoById(saveArtifactId).ArtifactKey);
            if (artifact != null) {
                if (artifact.Key == artifactKey) {
                    if ((!OtherGameDataController.disabledArtifactType.Contains(artifact.Type) || OtherGameDataController.disabledArtifactTypeException.Contains(artifact.Key)) &&
                                        (!OtherGameDataController.disabledArtifactSlot.Contains(artifact.SlotType) || OtherGameDataController.disabledArtifactSlotException.Contains(artifact.Key))) {
                            return true;
                        }
                }
            }
        }


        return false;
    }

    /// <summary>
    /// Removes the id from the selected loadout only, leaving it in the other loadouts, and clears
    /// isEquipped on the record. An id without a record throws at the last line, after the loadout
    /// has already been filtered.
    /// </summary>
    public void unequipArtifactSaveInfoById(int saveId) {
        PDM.currentPlayerData.artifactEquippedInfo[PDM.currentPlayerData.selectedEquipmentSaveSlot].saveInfos = getCurrentlyEquippedArtifactSaveInfos().Where(info => {
            return info.saveId != saveId;
        }).ToList();
        PDM.getArtifactSaveInfoById(saveId).isEquipped = false;
    }

    /// <summary>
    /// Strips the id from every loadout but leaves the artifact record; removeArtifactSaveInfoById
    /// removes the record itself.
    /// </summary>
    public void removeArtifactSaveInfoId(int saveId) {
        foreach (var artifactEquippedSaveIds in PDM.currentPlayerData.artifactEquippedInfo) {
            artifactEquippedSaveIds.saveInfos = artifactEquippedSaveIds.saveInfos.Where(info => {
                return info.saveId != saveId;
            }).ToList();
        }
    }

    /// <summary>
    /// Marks the record as equipped with its slot position, appends an entry to loadout
    /// equipmentSlot, then saves. equipmentSlot need not be the selected loadout. The entry is
    /// appended even if the id is already in that loadout or has no record.
    /// </summary>
    public void equipArtifactSaveInfoById(int saveId, int slotPosition, int equipmentSlot) {
        foreach (ArtifactSaveInfo saveInfo in PDM.currentPlayerData.ArtifactSaveData) {
            if (saveInfo.savedArtifactId == saveId) {
                saveInfo.isEquipped = true;
                saveInfo.slotPosition = slotPosition;
                break;
            }
        }
        ArtifactEquippedSaveInfo info = new ArtifactEquippedSaveInfo();
        info.saveId = saveId;
        info.slotPosition = slotPosition;
        PDM.currentPlayerData.artifactEquippedInfo[equipmentSlot].saveInfos.Add(info);
        SavePlayerData();
    }
    //===================================Artifact Saving Functions==========================================//

    public bool isArtifactFavorited(int saveId) {
        // Unknown ids read as not favorited.
        foreach (ArtifactSaveInfo saveInfo in PDM.currentPlayerData.ArtifactSaveData) {
            if (saveInfo.savedArtifactId == saveId) {
                return saveInfo.isFavorited;
            }
        }
        return false;
    }
    /// <summary>
    /// Does not save; the change is written with the next SavePlayerData call.
    /// </summary>
    public void setFavoriteArtifactSaveInfoById(int saveId, bool isFavorite) {
        foreach (ArtifactSaveInfo saveInfo in PDM.currentPlayerData.ArtifactSaveData) {
            if (saveInfo.savedArtifactId == saveId) {
                saveInfo.isFavorited = isFavorite;
                break;
            }
        }
    }

    /// <summary>
    /// Unlike favoriting, clearing the new flag saves right away.
    /// </summary>
    public void removeNewFromArtifactSaveInfoById(int saveId) {
        foreach (ArtifactSaveInfo saveInfo in PDM.currentPlayerData.ArtifactSaveData) {
            if (saveInfo.savedArtifactId == saveId) {
                saveInfo.isNew = false;
                break;
            }
        }
        SavePlayerData();
    }

    /// <summary>
    /// Removing inside the foreach works only because the loop breaks right after; continuing would
    /// make the enumerator throw. Loadout entries are not touched here.
    /// </summary>
    public void removeArtifactSaveInfoById(int saveId) {
        foreach (ArtifactSaveInfo saveInfo in PDM.currentPlayerData.ArtifactSaveData) {
            if (saveInfo.savedArtifactId == saveId) {
                PDM.currentPlayerData.ArtifactSaveData.Remove(saveInfo);
                break;
            }
        }
    }

    /// <summary>
    /// Each upgrade raises both the upgrade count and hiddenQuality by one, then saves; an unknown
    /// id only triggers the save.
    /// </summary>
    public void upgradeArtifactBySaveId(int saveId) {
        foreach (ArtifactSaveInfo saveInfo in PDM.currentPlayerData.ArtifactSaveData) {
            if (saveInfo.savedArtifactId == saveId) {
                saveInfo.numOfUpgrade++;
                saveInfo.hiddenQuality++;
                break;
            }
        }
        SavePlayerData();
    }

    /// <summary>
    /// Option keys read by generateArtifactSaveInfoFromArtifact; any other key in the overrides is
    /// ignored there.
    /// </summary>
    public static string OPT_ART_GEN_KEY = "artifactKey";
    public static string OPT_ART_GEN_QUALITY = "quality";
    public static string OPT_ART_GEN_SAVEATTRIBUTES = "saveAttributes";
    public static string OPT_ART_GEN_TIER = "tier";
    public static string OPT_ART_GEN_SPRITEINDEX = "spriteIndex";
    public static string OPT_ART_GEN_RARITY = "rarityOverride";
    public static string OPT_ART_GEN_HIDDENITEMLEVEL = "hiddenItemLevel";
    public static string OPT_ART_GEN_SOCKETS = "sockets";
    public static string OPT_ART_GEN_ISCURSED = "isCursed";
    public static string OPT_ART_GEN_ISNEW = "isNew";
    public static string OPT_ART_GENERATE_RANDOM_ATTR = "OPT_GENERATE_RANDOM_ATTR";
    /// <summary>
    /// generat a artifact based on artifact data
    /// </summary>
    /// <returns>a artifact save info from artifact data</returns>
    public ArtifactSaveInfo generateArtifactSaveInfoFromArtifact(Dictionary<string, object> optionsOverride) {
        // Holds a default for every option. A value passed in optionsOverride must be boxed as the
        // same type as its default (int, bool, List), because it is later unboxed with a direct
        // cast; a long in place of an int throws InvalidCastException.
        Dictionary<string, object> defaults = new Dictionary<string, object>{{OPT_ART_GEN_KEY, string.Empty},
                                                                             {OPT_ART_GEN_QUALITY, 1},
                                                                             {OPT_ART_GEN_SAVEATTRIBUTES, new List<ArtifactSaveAttribute>()},
                                                                             {OPT_ART_GEN_TIER, 1},
                                                                             {OPT_ART_GEN_SPRITEINDEX, -1},
                                                                             {OPT_ART_GEN_RARITY, -1},
                                                                             {OPT_ART_GEN_HIDDENITEMLEVEL, -1},
                                                                             {OPT_ART_GEN_ISCURSED, false},
                                                                             {OPT_ART_GENERATE_RANDOM_ATTR, false},
                                                                             {OPT_ART_GEN_SOCKETS, new List<Socket>()},
                                                                             {OPT_ART_GEN_ISNEW, true},
        };

        Dictionary<string, object> options = new Dictionary<string, object>();

        // Only default keys are copied, each taking the override when one is present.
        foreach (KeyValuePair<string, object> def in defaults) {
            if (optionsOverride.ContainsKey(def.Key)) {
                options[def.Key] = optionsOverride[def.Key];
            }else {
                options[def.Key] = defaults[def.Key];
            }
        }
        
        // An empty key, which is the default, returns null without creating anything.
        if(options[OPT_ART_GEN_KEY].ToString() == string.Empty) {
            return null;
        }
        
        string artifactKey = options[OPT_ART_GEN_KEY].ToString();
        // The attribute list is used as given, not copied. Random rolls below are appended to the
        // list the caller put in optionsOverride, and that same list becomes the record's
        // SaveAttributes.
        List<ArtifactSaveAttribute> saveAttributes = (List<ArtifactSaveAttribute>)options[OPT_ART_GEN_SAVEATTRIBUTES];
        
        // Elemental damage and resistance attributes are rolled only when this option is set and
        // the artifact's matching min or max modifier is above zero. getArtifactByKey is
        // dereferenced, so the key must exist.
        if((bool)options[OPT_ART_GENERATE_RANDOM_ATTR]) {
            Artifact art = ArtifactDataController.ADM.getArtifactByKey(artifactKey);
            if(art.minEleDmgMod > 0 || art.maxEleDmgMod > 0) {
                saveAttributes.AddRange(AttributesManager.ATRM.rollAndGetElementalDamageByArtifact(art));
            }
            if(art.minEleResistMod > 0 || art.maxEleResistMod > 0) {
                saveAttributes.AddRange(AttributesManager.ATRM.rollAndGetElementalResistByArtifact(art));
            }
        }

        // The id stays -1 until acquireAritfact assigns a real one. isNew is set twice, and the
        // option value wins.
        ArtifactSaveInfo newSaveInfo = new ArtifactSaveInfo();
        newSaveInfo.savedArtifactId = -1;
        newSaveInfo.ArtifactKey = artifactKey;
        newSaveInfo.hiddenQuality = (int)options[OPT_ART_GEN_QUALITY];
        newSaveInfo.tier = (int)options[OPT_ART_GEN_TIER];
        newSaveInfo.isEquipped = false;
        newSaveInfo.isNew = true;
        newSaveInfo.isCursed = (bool)options[OPT_ART_GEN_ISCURSED];
        newSaveInfo.isNew = (bool)options[OPT_ART_GEN_ISNEW];
        newSaveInfo.spriteIndex = (int)options[OPT_ART_GEN_SPRITEINDEX];
        newSaveInfo.rarityOverride = (int)options[OPT_ART_GEN_RARITY];
        newSaveInfo.hiddenLevelOverride = (int)options[OPT_ART_GEN_HIDDENITEMLEVEL];
        newSaveInfo.SaveAttributes = saveAttributes;
        newSaveInfo.sockets = (List<Socket>)options[OPT_ART_GEN_SOCKETS];
        return newSaveInfo;
    }

    /// <summary>
    /// generate and acuire an artifact.
    /// </summary>
    public ArtifactSaveInfo acquireAritfact(ArtifactSaveInfo newArtifactSaveInfo) {
        // Picking up an unseen depth artifact marks it as seen, which resets
        // depthUnseenArtifactDropRateBonus to 0. Every other pickup, whether a seen depth artifact
        // or a non-depth one, raises the bonus by 20.
        if(ArtifactDataController.ADM.getArtifactByKey(newArtifactSaveInfo.ArtifactKey).isDepth && !isDepthArtifactSeen(newArtifactSaveInfo.ArtifactKey)) {
            seenDepthArtifact(newArtifactSaveInfo.ArtifactKey);
        } else {
            PDM.currentPlayerData.depthUnseenArtifactDropRateBonus += 20f;
        }
        // The record gets the highest existing id + 1 and is added to the save without saving. The
        // caller's own object is changed and returned.
        newArtifactSaveInfo.savedArtifactId = getNextArtifactSaveId();
        PDM.currentPlayerData.ArtifactSaveData.Add(newArtifactSaveInfo);
        
        UtilsManager.addorRefreshArtifactToSearchMap(newArtifactSaveInfo);
        return newArtifactSaveInfo;
    }
    /// <summary>
    /// True if any depth record for that tier has at least one completion.
    /// </summary>
    public static bool isDepthTierCompleted(int tier) {
        foreach(DepthSaveInfo info in PDM.currentPlayerData.DepthSaveInfo) {
            if(info.tier == tier && info.numOfCompletion > 0) {
                return true;
            }
        }
        return false;
    }
    public static bool isDepthArtifactSeen(string key) {
        return PDM.currentPlayerData.seenDepthArtifact.Contains(key);
    }
    /// <summary>
    /// Adds the key without a duplicate check and resets the drop-rate bonus; acquireAritfact calls
    /// it only for keys not yet seen.
    /// </summary>
    public static void seenDepthArtifact(string key) {
        PDM.currentPlayerData.seenDepthArtifact.Add(key);
        PDM.currentPlayerData.depthUnseenArtifactDropRateBonus = 0;
    }
    /// <summary>
    /// Ids 3, 7 and 5 give 8, and an empty list gives 1. Gaps below the maximum are never reused,
    /// but if the record with the highest id is removed, the next artifact takes that id again.
    /// </summary>
    public int getNextArtifactSaveId() {
        int maxVal = 0;
        foreach (ArtifactSaveInfo saveInfo in PDM.currentPlayerData.ArtifactSaveData) {
            if (saveInfo.savedArtifactId > maxVal) {
                maxVal = saveInfo.savedArtifactId;
            }
        }
        return maxVal + 1;
    }

    /// <summary>
    /// Keeps only records with at least one AUGMENTATION attribute and credits the base sell gold
    /// of every other record. The record list is replaced without touching loadouts and without
    /// saving; LoadPlayerData drops loadout entries that point to removed ids on the next load.
    /// </summary>
    public void removeAndSellAllNoneAugmentedArtifacts() {
        List<ArtifactSaveInfo> augmentedArtis = new List<ArtifactSaveInfo>();

        foreach (ArtifactSaveInfo saveInfo in PDM.currentPlayerData.ArtifactSaveData) {
            bool isAugmented = false;
            foreach (ArtifactSaveAttribute attr in saveInfo.SaveAttributes) {
                if (attr.addedType == ArtifactAttribute.AddedType.AUGMENTATION) {
                    augmentedArtis.Add(saveInfo);
                    isAugmented = true;
                    break;
                }
            }

            //Sell the none augmented.
            if (!isAugmented) {
                int goldAmount = OtherGameDataController.getBaseSellGoldByArtifactSaveInfo(saveInfo);
                PDM.addGold(goldAmount);
            }
        }

        PDM.currentPlayerData.ArtifactSaveData = augmentedArtis;
    }
    /// <summary>
    ///disgraceful,but working solution
    /// </summary> 
    public static T DeepClone<T>(T obj) {
        // Round-trips obj through BinaryFormatter in memory, so T and everything it references
        // must be serializable. Delegates are handled by DelegateSurrogate instead.
        using (var ms = new MemoryStream()) {
            var formatter = new BinaryFormatter();
            // .NET's formatter refuses delegates, which Mono's copied: each is carried over as it is
            formatter.SurrogateSelector = new DelegateSurrogate();
            // The context's list collects delegates during Serialize and is read by
            // DelegateReference during Deserialize. This works because the same formatter, and so
            // the same list, does both.
            formatter.Context = new StreamingContext(StreamingContextStates.Clone, new List<Delegate>());
            formatter.Serialize(ms, obj);
            // Rewinds the stream so Deserialize reads from the start of what was just written.
            ms.Position = 0;

            return (T)formatter.Deserialize(ms);
        }
    }

    /// <summary>
    /// Writes each delegate of a DeepClone as its place in the clone's list (the formatter's context), read back as the
    /// same delegate.
    /// </summary>
    class DelegateSurrogate : SurrogateSelector, ISerializationSurrogate {
        /// <summary>
        /// Answers only for delegate types; returning null for all other types lets the formatter
        /// serialize them normally.
        /// </summary>
        public override ISerializationSurrogate GetSurrogate(Type type, StreamingContext context, out ISurrogateSelector selector) {
            selector = this;
            return typeof(Delegate).IsAssignableFrom(type) ? this : null;
        }

        /// <summary>
        /// The position is taken before the add, so the first delegate met is written as index 0
        /// and read back as list[0], the second as 1, and so on.
        /// </summary>
        public void GetObjectData(object obj, SerializationInfo info, StreamingContext context) {
            var delegates = (List<Delegate>)context.Context;
            info.SetType(typeof(DelegateReference));
            info.AddValue("index", delegates.Count);
            delegates.Add((Delegate)obj);
        }

        public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector) {
            return obj;
        }
    }

    /// <summary>
    /// Must be serializable because the formatter creates and fills this placeholder during
    /// Deserialize.
    /// </summary>
    [Serializable]
    class DelegateReference : IObjectReference {
        /// <summary>
        /// Filled by the formatter from the "index" value written in GetObjectData, so the field
        /// name and that key must match.
        /// </summary>
        int index;

        /// <summary>
        /// Through IObjectReference, the formatter swaps this placeholder for the delegate returned
        /// here, so the clone holds the original delegate instance.
        /// </summary>
        public object GetRealObject(StreamingContext context) {
            return ((List<Delegate>)context.Context)[index];
        }
    }

    /// <summary>
    /// Get Levelcompletion data by Level Id. return null if not found.
    /// </summary>
    public LevelCompleteionSaveInfo getLevelSaveInfoByid(int Id, bool isDungeon = false) {
        // Levels and dungeons are kept apart: the same id can have one record with isDungeon false
        // and one with true, and the flag must match.
        foreach (LevelCompleteionSaveInfo info in currentPlayerData.LevelSaveData) {
            if (info.LevelId == Id && info.isDungeon == isDungeon) {
                return info;
            }
        }
        return null;
    }

    /// <summary>
    /// Get the number of experience needed to level up from next level
    /// </summary>
    public long getExpNeededForLvlUp(int level = -1, float ratioOverride = -1) {
        //bonus exp.
        int FirstLevelStage = 20;
        // The experience needed is 50 * ratio^level + 60 * level, rounded to a long, plus a bonus
        // of 20 for levels 2 to 6, 10 for levels 7 to 9, 5 for levels 10 to 12, and none at level
        // 1 or from 13 on. For example, level 5 with ratio 1.2: 50 * 2.48832 = 124.4, plus 300
        // gives 424.4, rounded to 424, plus 20 gives 444.
        int secondLevelStage = 10;
        int thirdLevelStage = 5;

        // A level of -1 means the stored level, and a ratio of -1 means expGrowth.
        int usedLevel = PDM.currentPlayerData.currentLevel;
        if (level != -1) {
            usedLevel = level;
        }
        float usedRatio = OtherGameDataController.expGrowth;
        if (ratioOverride != -1) {
            usedRatio = ratioOverride;
        }
        int initial = 50;
        // Convert.ToInt64 on a float rounds to the nearest whole number, with halves going to the
        // even neighbour, instead of truncating.
        long requiredexp = Convert.ToInt64(initial * Mathf.Pow(usedRatio, usedLevel) + usedLevel * 60);
        // convert Lower level exp to bonus exp
        if (usedLevel == 1) {

        } else if (usedLevel < 7) {
            requiredexp += FirstLevelStage;
        } else if (usedLevel < 10) {
            requiredexp += secondLevelStage;
        } else if (usedLevel < 13) {
            requiredexp += thirdLevelStage;
        }

        return requiredexp;
    }
    /// <summary>
    /// Get the number of experience needed for essence lvl up
    /// </summary>
    public long getEssenceExpNeededForLvlUp(int level = -1, float ratioOverride = -1) {

        // A level of -1 means the stored essence level, and a ratio of -1 means 1. The need is
        // (level^1.552 * ratio)^2 + 1, rounded: level 1 needs 2, level 2 needs 10, and level 3
        // needs 31.
        int currentLevel = PDM.currentPlayerData.currentEssenseLevel;
        if (level != -1) {
            currentLevel = level;
        }
        float ratio = 1;
        if (ratioOverride != -1) {
            ratio = ratioOverride;
        }
        float power = Mathf.Pow(currentLevel, 1.552f) * ratio;
        long exp = Convert.ToInt64(Mathf.Pow(power, 2) + 1);

        return exp;
    }
    /// <summary>
    /// Returns the percent of the current level's need, rounded to two decimals: 37 of 111 gives
    /// 33.33. With essense, the essence ratio replaces the player-level one.
    /// </summary>
    public float getCurrentExpPercentage(bool essense = false) {
        float percent = (float)PDM.currentPlayerData.currentExperience / PDM.getExpNeededForLvlUp() * 100;
        if (essense) {
            percent = (float)PDM.currentPlayerData.currentEssenseExperience / PDM.getEssenceExpNeededForLvlUp(PDM.currentPlayerData.currentEssenseLevel) * 100;
        }
        return Mathf.Round(percent * 100) / 100;
    }

    /// <summary>
    /// Rewards the experience and determines if player leveled up or not
    /// </summary>
    /// <returns><c>true</c>, if experience was rewarded, <c>false</c> otherwise.</returns>
    /// <param name="experience">Experience.</param>
    public bool rewardExperience(long experience, bool overflowToEssence = true) {
        // At or above MAX_LEVEL, nothing is added and false is returned.
        if (PDM.currentPlayerData.currentLevel >= OtherGameDataController.MAX_LEVEL) {
            return false;
        }
        bool leveledUp = false;
        PDM.currentPlayerData.currentExperience += experience;
        // Keeps leveling while the carried experience covers the need, so one reward can give
        // several levels. levelUp subtracts the need before raising the level, so each check
        // compares against the need for the level just reached.
        while (true) {
            if (PDM.currentPlayerData.currentExperience >= PDM.getExpNeededForLvlUp()) {
                PDM.levelUp(overflowToEssence);
                leveledUp = true;
            } else {
                break;
            }
        }

        return leveledUp;
    }
    /// <summary>
    /// function when level up is called.
    /// </summary>
    public void levelUp(bool overflowToEssence = true) {
        // The need is subtracted before the level rises, because getExpNeededForLvlUp reads
        // currentLevel. Each level adds one skill tree point to both the max and unspent counts,
        // runs the level achievements and the handlers of in-progress quests with the new level,
        // then saves; loadEssenceDataFromAccumulatedExp saves a second time.
        PDM.currentPlayerData.currentExperience -= PDM.getExpNeededForLvlUp();
        PDM.currentPlayerData.currentLevel++;
        AchievementDataController.ACHIDM.checkLevelAchievements();
        PDM.currentPlayerData.maxSkillTreePoint++;
        PDM.currentPlayerData.unspentSkillTreePoint++;
        foreach (var questInfo in PDM.currentPlayerData.QuestSaveInfos) {
            if (questInfo.completionStatus == Quest.CompletionStatus.IN_PROGRESS) {
                Quest quest = QuestDataManager.getQuestByKey(questInfo.key);
                if (quest != null) {
                    quest.LevelUpHandler(quest, PDM.currentPlayerData.currentLevel);
                }
            }
        }
        PDM.SavePlayerData();
        PDM.loadEssenceDataFromAccumulatedExp();

    }

    /// <summary>
    /// Updates the level save data.
    /// </summary>
    public void updateLevelSaveData(int LevelId, int chaosTier, Level.DifficultyData difficulty, float time, bool isDungeon = false) {

        // The first record for an id is created as a Normal clear with one kill, whatever
        // difficulty is passed, storing the time and chaos tier. Later calls update the record
        // matching the id and dungeon flag for the given difficulty. Normal raises the chaos tier
        // only for non-dungeon HoK or guardian levels, Insane always raises it, and Brutal never
        // does. Speed-run achievements are checked in every case.
        if (getLevelSaveInfoByid(LevelId, isDungeon) == null) {
            //Create a record for the level
            LevelCompleteionSaveInfo levelCompleteionSaveInfo = new LevelCompleteionSaveInfo();
            levelCompleteionSaveInfo.LevelId = LevelId;
            levelCompleteionSaveInfo.numOfNormalKills = 1;
            levelCompleteionSaveInfo.normalBestTime = time;
            levelCompleteionSaveInfo.NormalDone = true;
            levelCompleteionSaveInfo.BrutalDone = false;
            levelCompleteionSaveInfo.InsaneDone = false;
            levelCompleteionSaveInfo.highestNumOfChaosCrystalFedBeaten = chaosTier;
            levelCompleteionSaveInfo.isDungeon = isDungeon;
            PDM.currentPlayerData.LevelSaveData.Add(levelCompleteionSaveInfo);

        } else {
            if (difficulty == Level.DifficultyData.Normal) {
                foreach (LevelCompleteionSaveInfo info in currentPlayerData.LevelSaveData) {
                    if (info.LevelId == LevelId && info.isDungeon == isDungeon) {
                        info.NormalDone = true;
                        info.numOfNormalKills++;
                        info.normalBestTime = time;
                        if (!isDungeon) {
                            Level level = LevelDataController.LDM.getLevelbyId(LevelId);
                            if (level != null) {
                                if (level.isHoK || level.isGuardian) {
                                    if (chaosTier > info.highestNumOfChaosCrystalFedBeaten) {
                                        info.highestNumOfChaosCrystalFedBeaten = chaosTier;
                                    }
                                }
                            }
                        }
                        break;
                    }
                }

            }
            if (difficulty == Level.DifficultyData.Brutal) {
                foreach (LevelCompleteionSaveInfo info in currentPlayerData.LevelSaveData) {
                    if (info.LevelId == LevelId && info.isDungeon == isDungeon) {
                        info.BrutalDone = true;
                        info.numOfBrutalKills++;
                        info.brutalBestTime = time;
                        break;
                    }
                }
            }
            if (difficulty == Level.DifficultyData.Insane) {
                foreach (LevelCompleteionSaveInfo info in currentPlayerData.LevelSaveData) {
                    if (info.LevelId == LevelId && info.isDungeon == isDungeon) {
                        info.InsaneDone = true;
                        info.numOfInsaneKills++;
                        info.insaneBestTime = time;
                        if (chaosTier > info.highestNumOfChaosCrystalFedBeaten) {
                            info.highestNumOfChaosCrystalFedBeaten = chaosTier;
                        }
                        break;
                    }
                }
            }
        }
        AchievementDataController.ACHIDM.checkSpeedRunAchievements();


    }

    /// <summary>
    /// Adds each ascension's tier bonuses, divided by 100, to the shared multipliers. It adds to
    /// the current values, so calling it twice without a stats reset counts every ascension twice.
    /// </summary>
    public void buffStatsfromAscension() {
        foreach (int level in PDM.currentPlayerData.Ascendedlevel) {
            int tier = OtherGameDataController.getAscendTierFromLevel(level);
            OtherGameDataController.currentTankHPMulti += OtherGameDataController.getAscendTierHPBonus(tier) / 100;
            OtherGameDataController.currentBerzerkerHPMulti += OtherGameDataController.getAscendTierHPBonus(tier) / 100;
            OtherGameDataController.currentRangerHPMulti += OtherGameDataController.getAscendTierHPBonus(tier) / 100;
            OtherGameDataController.currentHealerHPMulti += OtherGameDataController.getAscendTierHPBonus(tier) / 100;

            OtherGameDataController.currentTankDamageMulti += OtherGameDataController.getAscendTierDamageBonus(tier) / 100;
            OtherGameDataController.currentBerzerkerDamageMulti += OtherGameDataController.getAscendTierDamageBonus(tier) / 100;
            OtherGameDataController.currentRangerDamageMulti += OtherGameDataController.getAscendTierDamageBonus(tier) / 100;
            OtherGameDataController.currentHealerDamageMulti += OtherGameDataController.getAscendTierDamageBonus(tier) / 100;
            OtherGameDataController.expMulti += OtherGameDataController.getAscendEXPBonus(tier) / 100;
            OtherGameDataController.goldMulti += OtherGameDataController.getAscendGoldBonus(tier) / 100;
            OtherGameDataController.currentHealPowerMulti += OtherGameDataController.getAscendHealpowerBonus(tier) / 100;
        }
    }
    /// <summary>
    /// Gets the skill key from binding Index. Returns NONE in failure.
    /// </summary>
    /// <returns>The binding by index.</returns>
    public string getSkillBindingByIndex(int index) {
        // An index past the end returns "NONE"; a negative index still throws.
        if (currentPlayerData.skillBindingInfo.Count <= index) {
            return "NONE";
        }
        return currentPlayerData.skillBindingInfo[index];
    }

    /// <summary>
    /// Gets the index of the skill binding by key. Returns -1 if the key does not exist in Skill bindings.
    /// </summary>
    /// <returns>The skill binding index by key.</returns>
    public int getSkillBindingIndexByKey(string skillKey) {
        // Returns the first slot holding the key, or -1.
        return currentPlayerData.skillBindingInfo.FindIndex(info => {
            return info == skillKey;
        });
    }

    /// <summary>
    /// Setups a skill by key.
    /// </summary>
    public void setSkillBindingKey(int index, string skillKey) {
        // No bounds check: the index must be below the list length, which LoadPlayerData pads to
        // MAXIMUM_SKILL_SLOT.
        currentPlayerData.skillBindingInfo[index] = skillKey;
    }

    /// <summary>
    /// Unsetup a skill. replace it with "NONE" when it is found in SkillBindings 
    /// </summary>
    public void unSetupSkillByKey(string skillKey) {
        // Only the first slot holding the key is set back to "NONE".
        if (currentPlayerData.skillBindingInfo.IndexOf(skillKey) == -1) {
            return;
        }
        currentPlayerData.skillBindingInfo[currentPlayerData.skillBindingInfo.IndexOf(skillKey)] = "NONE";
    }
    /// <summary>
    /// Get how many levels does a particular skill hast been upgraded.
    /// </summary>
    /// <returns> returns 1 by default.</returns>
    public int getCurrentSkillLevel(string skillKey, bool includeUpgraded = true) {
        // Starts at 1, adds the upgrade counts of every matching record and, when asked, the
        // skill's additionalLevel, then clamps the result to at least 1. For example, 2 upgrades
        // and an additionalLevel of -5 give 1 + 2 - 5 = -2, returned as 1. With includeUpgraded,
        // the key must resolve to a skill.
        int finalLevel = 1;
        foreach (SkillUpgradeSaveInfo skillUpgradeInfo in currentPlayerData.SkillUpgradeSaveInfo) {
            if (skillUpgradeInfo.skillKey == skillKey) {
                finalLevel += skillUpgradeInfo.numOfUpgrade;
            }
        }
        if (includeUpgraded) {
            Skill skill = SkillDataController.SDM.getSkillByKey(skillKey);
            finalLevel += skill.additionalLevel;
        }

        if (finalLevel < 1) {
            finalLevel = 1;
        }
        return finalLevel;
    }
    /// <summary>
    /// increment level of a particular skill 
    /// </summary>
    public void levelUpSkillLevel(Skill skill) {
        // Increments every record with the key, or adds a new record with one upgrade, then writes
        // the save.
        bool found = false;
        foreach (SkillUpgradeSaveInfo skillUpgradeInfo in currentPlayerData.SkillUpgradeSaveInfo) {
            if (skillUpgradeInfo.skillKey == skill.Key) {
                found = true;
                skillUpgradeInfo.numOfUpgrade += 1;
            }
        }
        if (!found) {
            SkillUpgradeSaveInfo newSkillUpgradeInfo = new SkillUpgradeSaveInfo();
            newSkillUpgradeInfo.skillKey = skill.Key;
            newSkillUpgradeInfo.numOfUpgrade = 1;
            currentPlayerData.SkillUpgradeSaveInfo.Add(newSkillUpgradeInfo);
        }
        SavePlayerData();
    }

    /// <summary>
    /// Sums the saved levels of all non-Ascension nodes across every class.
    /// </summary>
    public int getTotalPointsInvestedNonAscension() {
        int finalValue = 0;
        foreach (SkillTreeSaveInfo SaveInfo in currentPlayerData.SkillTreeSaveData) {
            if (TalentDataController.TDM.FindTalentByKey(SaveInfo.skillTreeNodekey).Type != Talent.ClassType.Ascension) {
                finalValue += SaveInfo.currentLevel;
            }
        }
        return finalValue;
    }
    /// <summary>
    /// For a non-Ascension class, sums the saved levels of that class's nodes, skipping keys with
    /// no talent. For Ascension, sums the downgrade points of each level held, from the current
    /// level down to 1, so a node at level 3 counts the points for levels 3, 2 and 1.
    /// saveInfoOverride replaces the live tree as the list being counted.
    /// </summary>
    public int getTotalPointsInvested(Talent.ClassType classType, List<SkillTreeSaveInfo> saveInfoOverride = null) {
        List<SkillTreeSaveInfo> targetSaveInfo = currentPlayerData.SkillTreeSaveData;
        if (saveInfoOverride != null) {
            targetSaveInfo = saveInfoOverride;
        }
        int finalValue = 0;
        if (classType != Talent.ClassType.Ascension) {
            foreach (SkillTreeSaveInfo SaveInfo in targetSaveInfo) {
                if (TalentDataController.TDM.FindTalentByKey(SaveInfo.skillTreeNodekey) != null){
                    if (TalentDataController.TDM.FindTalentByKey(SaveInfo.skillTreeNodekey).Type == classType) {
                        finalValue += SaveInfo.currentLevel;
                    }
                }
            }
        } else {
            foreach (SkillTreeSaveInfo SaveInfo in targetSaveInfo) {
                if (TalentDataController.TDM.FindTalentByKey(SaveInfo.skillTreeNodekey).Type == Talent.ClassType.Ascension) {
                    for (int x = SaveInfo.currentLevel; x > 0; x--) {
                        finalValue += TalentDataController.TDM.getTalentDowngradePoint(SaveInfo.skillTreeNodekey, x);
                    }
                }
            }
        }
        return finalValue;
    }

    /// <summary>
    /// Counts the saved levels of the class's nodes whose required points are below tier.
    /// </summary>
    public int getTotalPointsInvestedUnderTier(Talent.ClassType classType, int tier) {
        int finalValue = 0;
        foreach (SkillTreeSaveInfo SaveInfo in currentPlayerData.SkillTreeSaveData) {
            if (TalentDataController.TDM.FindTalentByKey(SaveInfo.skillTreeNodekey).Type == classType) {
                if (TalentDataController.TDM.FindTalentByKey(SaveInfo.skillTreeNodekey).getRequiredPoints() < tier) {
                    finalValue += SaveInfo.currentLevel;
                }
            }
        }
        return finalValue;
    }
    /// <summary>
    /// Get the highest tier from a tree class
    /// </summary>
    public int getTotalPointsNeededByType(Talent.ClassType classType) {
        // Returns the highest required-points value among the saved nodes of the class, or 0 when
        // there are none.
        int finalValue = 0;
        foreach (SkillTreeSaveInfo saveInfo in currentPlayerData.SkillTreeSaveData) {
            if (TalentDataController.TDM.FindTalentByKey(saveInfo.skillTreeNodekey).Type == classType) {
                if (TalentDataController.TDM.FindTalentByKey(saveInfo.skillTreeNodekey).getRequiredPoints() > finalValue) {
                    finalValue = TalentDataController.TDM.FindTalentByKey(saveInfo.skillTreeNodekey).getRequiredPoints();
                }
            }
        }
        return finalValue;
    }
    /// <summary>
    /// Gets the total invested point in tree. tier required.
    /// </summary>
    public int getTotalPointInvestedInHighestTierByType(Talent.ClassType classType) {
        // Finds the highest required-points value among the class's saved nodes, then sums the
        // levels of the nodes at that value. The levels come from the loaded Talent objects, not
        // the save entries, so they agree only after LoadTalentData.
        int highestTier = 0;
        foreach (SkillTreeSaveInfo saveInfo in currentPlayerData.SkillTreeSaveData) {
            if (TalentDataController.TDM.FindTalentByKey(saveInfo.skillTreeNodekey).Type == classType) {
                if (TalentDataController.TDM.FindTalentByKey(saveInfo.skillTreeNodekey).getRequiredPoints() > highestTier) {
                    highestTier = TalentDataController.TDM.FindTalentByKey(saveInfo.skillTreeNodekey).getRequiredPoints();
                }
            }
        }
        int finalValue = 0;
        foreach (SkillTreeSaveInfo saveInfo in currentPlayerData.SkillTreeSaveData) {
            if (TalentDataController.TDM.FindTalentByKey(saveInfo.skillTreeNodekey).Type == classType) {
                if (TalentDataController.TDM.FindTalentByKey(saveInfo.skillTreeNodekey).getRequiredPoints() == highestTier) {
                    finalValue += TalentDataController.TDM.FindTalentByKey(saveInfo.skillTreeNodekey).currentLevel;
                }
            }
        }
        return finalValue;
    }

    /// <summary>
    /// gets the talent number of upgrades for a given skill tree key
    /// </summary>
    public int getTalentCurrentLevel(string Key) {
        // Returns 0 when the key has no talent.
        int finalValue = 0;
        if (TalentDataController.TDM.FindTalentByKey(Key) != null) {
            finalValue = TalentDataController.TDM.FindTalentByKey(Key).currentLevel;
        }
        return finalValue;
    }

    /// <summary>
    /// returns talent save info from a given key
    /// </summary>
    public SkillTreeSaveInfo getTalentSaveInfoByKey(string Key) {
        // Returns the first save entry with the key, or null.
        foreach (SkillTreeSaveInfo saveInfo in currentPlayerData.SkillTreeSaveData) {
            if (saveInfo.skillTreeNodekey == Key) {
                return saveInfo;
            }
        }
        return null;
    }
    /// <summary>
    /// returns talent save info from a given key
    /// </summary>
    public TalentMasterySaveInfo getTalentMasterySaveInfoByKey(string Key) {
        foreach (TalentMasterySaveInfo saveInfo in currentPlayerData.TalentMasterySaveInfo) {
            if (saveInfo.talentKey == Key) {
                return saveInfo;
            }
        }
        return null;
    }

    /// <summary>
    /// Reset every talent point in every tree
    /// </summary>
    public void resetTalentSaveData() {
        // Zeroes every non-Ascension node and reloads the talent data so the loaded talents match.
        // No points are returned to the unspent counts here.
        foreach (SkillTreeSaveInfo info in currentPlayerData.SkillTreeSaveData) {
            if (TalentDataController.TDM.FindTalentByKey(info.skillTreeNodekey).Type != Talent.ClassType.Ascension) {
                info.currentLevel = 0;
            }
        }
        TalentDataController.TDM.LoadTalentData();
    }

    /// <summary>
    /// Adds the key once; repeated calls still leave a single entry.
    /// </summary>
    public void unlockSkill(string Key) {
        if (!PDM.currentPlayerData.UnlockedSkills.Contains(Key)) {
            PDM.currentPlayerData.UnlockedSkills.Add(Key);
        }
    }

    public bool isSkillUnlocked(string Key) {
        return PDM.currentPlayerData.UnlockedSkills.Contains(Key);
    }

    /// <summary>
    /// Returns the highest level id over all records, dungeon records included, or 0 when there are
    /// none.
    /// </summary>
    public int getHighestLevelid() {
        int levelId = 0;
        foreach (LevelCompleteionSaveInfo info in PDM.currentPlayerData.LevelSaveData) {
            if (info.LevelId > levelId) {
                levelId = info.LevelId;
            }
        }
        return levelId;
    }
    /// <summary>
    /// Try to automatically assign point in level order. HIGHLY INEFFICENT
    /// </summary>
    public void tryAutoAssignTalents() {
        // The outer loop runs once for each point unspent at the start. Each run finds the lowest
        // tier among favorite nodes below max level, then upgrades once every favorite node of
        // that tier that is below max level and whose class has at least its required points. The
        // talent data is reloaded after each upgrade so the next check sees it. When no favorite
        // can rise, currentTier stays 99 and the run does nothing.
        int pointLeft = PDM.currentPlayerData.unspentSkillTreePoint;

        for (int x = 0; x < pointLeft; x++) {

            int currentTier = 99;
            //Assign talent
            //assign favorite talents
            foreach (SkillTreeSaveInfo saveInfo in currentPlayerData.SkillTreeSaveData) {
                if (saveInfo.isFavorite) {
                    Talent found = TalentDataController.TDM.FindTalentByKey(saveInfo.skillTreeNodekey);
                    if (found.tier < currentTier) {
                        if (found.currentLevel < found.maxLevel) {
                            currentTier = TalentDataController.TDM.FindTalentByKey(saveInfo.skillTreeNodekey).tier;
                        }
                    }
                }
            }

            foreach (SkillTreeSaveInfo saveInfo in currentPlayerData.SkillTreeSaveData) {
                Talent found = TalentDataController.TDM.FindTalentByKey(saveInfo.skillTreeNodekey);
                if (saveInfo.isFavorite && found.tier == currentTier && found.currentLevel < found.maxLevel && PDM.getTotalPointsInvested(found.Type, null) >= found.getRequiredPoints()) {
                    PDM.currentPlayerData.UpgradeTalent(saveInfo.skillTreeNodekey, false);
                    TalentDataController.TDM.LoadTalentData();
                    continue;
                }

            }
        }
    }
    /// <summary>
    /// remove a load out by index. return its name. return empty string if not found.
    /// </summary>
    public string removeSkillTreeLoadOutByIndex(int index) {
        // Returns right after Remove, so the changed list is never enumerated further.
        // string.Empty means no loadout exists at that index.
        foreach (SkillTreeLoadOutInfo info in PDM.currentPlayerData.SkillTreeLoadOutInfo) {
            if (info.index == index) {
                string savedName = info.name;
                PDM.currentPlayerData.SkillTreeLoadOutInfo.Remove(info);
                return savedName;
            }
        }
        return string.Empty;
    }
    /// <summary>
    /// Save current Talent Loadout by slot
    /// </summary>
    /// <param name="index">Index to save to</param>
    public void saveSkillTreeLoadOutByIndex(int index) {
        // A replaced loadout keeps its old name; otherwise the name is "Saved Talent 3" for index
        // 3. The tree, masteries, talent masteries and bindings are deep clones, so later changes
        // to the live record don't alter the saved loadout. The new entry goes at the end of the
        // list, not at the old position.
        string name = PDM.removeSkillTreeLoadOutByIndex(index);
        SkillTreeLoadOutInfo info = new SkillTreeLoadOutInfo();
        if (name != string.Empty) {
            info.name = name;
        } else {
            info.name = "Saved Talent " + index;
        }

        info.index = index;
        info.SkillTreeSaveInfo = DeepClone(PDM.currentPlayerData.SkillTreeSaveData);
        info.masteryOverallSaveInfos = DeepClone(PDM.currentPlayerData.masteryInfo);
        info.masterySaveInfos = DeepClone(PDM.currentPlayerData.TalentMasterySaveInfo);
        info.skillBindingInfo = DeepClone(PDM.currentPlayerData.skillBindingInfo);
        PDM.currentPlayerData.SkillTreeLoadOutInfo.Add(info);
        PDM.SavePlayerData();
    }

    /// <summary>
    /// Indexes the equipment loadout list directly, so index must be within it.
    /// </summary>
    public void UpdateEquipmentLoadOutNameByIndex(string name, int index) {
        PDM.currentPlayerData.artifactEquippedInfo[index].name = name;
        PDM.SavePlayerData();
    }
    /// <summary>
    /// Renames the first loadout with that index, and saves even when none matched.
    /// </summary>
    public void UpdateSkillTreeLoadOutNameByIndex(string name, int index) {
        foreach (SkillTreeLoadOutInfo info in PDM.currentPlayerData.SkillTreeLoadOutInfo) {
            if (info.index == index) {
                info.name = name;
                break;
            }
        }
        PDM.SavePlayerData();
    }

    public SkillTreeLoadOutInfo getSkillTreeLoadOutByIndex(int index) {
        foreach (SkillTreeLoadOutInfo info in PDM.currentPlayerData.SkillTreeLoadOutInfo) {
            if (info.index == index) {
                return info;
            }
        }
        return null;
    }
    /// <summary>
    /// Load Player's current Talent Loadout in a save slot by index
    /// </summary>
    /// <param name="index">Index to save slot</param>
    public void loadSkillTreeLoadOutByIndex(int index) {
        // Resets the talents, then rebuilds the tree by upgrading each saved node one level at a
        // time, passing whether it is an Ascension node. An index with no loadout throws at the
        // first loop. Bindings are cloned and padded as in LoadPlayerData, and talent masteries
        // are cloned from the loadout.
        PDM.currentPlayerData.ResetTalents();
        SkillTreeLoadOutInfo info = PDM.getSkillTreeLoadOutByIndex(index);
        foreach (SkillTreeSaveInfo saveInfo in info.SkillTreeSaveInfo) {
            bool isAsc = TalentDataController.TDM.FindTalentByKey(saveInfo.skillTreeNodekey).Type == Talent.ClassType.Ascension;
            for (int x = 0; x < saveInfo.currentLevel; x++) {
                PDM.currentPlayerData.UpgradeTalent(saveInfo.skillTreeNodekey, isAsc);
            }
        }
        PDM.currentPlayerData.skillBindingInfo = DeepClone(info.skillBindingInfo);

        //init skill leaning slots setting
        if (PDM.currentPlayerData.skillBindingInfo.Count < GlobalConfigManager.MAXIMUM_SKILL_SLOT) {
            int missingSlots = GlobalConfigManager.MAXIMUM_SKILL_SLOT - PDM.currentPlayerData.skillBindingInfo.Count;
            for (int i = 0; i < missingSlots; i++) {
                PDM.currentPlayerData.skillBindingInfo.Add("NONE");
            }
        }
        PDM.currentPlayerData.TalentMasterySaveInfo = DeepClone(info.masterySaveInfos);
        // For each class, points earned since the loadout was saved are kept: the stored split of
        // spent and unspent points is copied and the surplus is added to unspent. For example, a
        // player total of 10 and a stored split of 6 spent and 1 unspent give 6 and 4. A class
        // missing from the loadout gets all its points unspent, and a class whose total is below
        // the stored total is left as it is.
        for (int x = 0; x < PDM.currentPlayerData.masteryInfo.Count; x++) {
            MasterySaveInfo currentSaveInfo = PDM.currentPlayerData.masteryInfo[x];
            MasterySaveInfo infoInSlot = info.masteryOverallSaveInfos.Find((MasterySaveInfo info1) => {
                return info1.classType == currentSaveInfo.classType;
            });
            int playerTotalPoints = currentSaveInfo.unSpentMasteryPoint + currentSaveInfo.spentMasteryPoint;
            if (infoInSlot == null) {
                PDM.currentPlayerData.masteryInfo[x].spentMasteryPoint = 0;
                PDM.currentPlayerData.masteryInfo[x].unSpentMasteryPoint = playerTotalPoints;
            } else {
                int infoInSlotTotalPoints = infoInSlot.unSpentMasteryPoint + infoInSlot.spentMasteryPoint;
                int delta = playerTotalPoints - infoInSlotTotalPoints;
                if (delta < 0) {
                    continue;
                }
                PDM.currentPlayerData.masteryInfo[x].spentMasteryPoint = infoInSlot.spentMasteryPoint;
                PDM.currentPlayerData.masteryInfo[x].unSpentMasteryPoint = infoInSlot.unSpentMasteryPoint;

                if (delta >= 0) {
                    // currentSaveInfo is the same object as masteryInfo[x], so this adds to the
                    // values just copied.
                    currentSaveInfo.unSpentMasteryPoint += delta;

                }
            }
        }
        TalentDataController.TDM.LoadTalentData();
    }

    /// <summary>
    /// Masteries open at player level 10.
    /// </summary>
    public bool isMasteryUnlocked() {
        return PDM.currentPlayerData.currentLevel >= 10;
    }

    /// <summary>
    /// gets the Mastery number of upgrades for a given skill tree key
    /// </summary>
    public int getCurrentTalentMasteryLevel(string Key) {
        // Returns 0 when no talent mastery record exists for the key.
        return PDM.getTalentMasterySaveInfoByKey(Key) != null ? PDM.getTalentMasterySaveInfoByKey(Key).currentLevel : 0;
    }

    /// <summary>
    /// gets the player mastery level for a given class type
    /// </summary>
    public int getMasteryCurrentLevelByClassType(Talent.ClassType classType) {
        // This lookup and the ones below dereference Find's result, so masteryInfo must contain
        // the class; LoadPlayerData supplies the three default entries.
        return PDM.currentPlayerData.masteryInfo.Find((MasterySaveInfo info) => { return info.classType == classType; }).level;
    }

    /// <summary>
    /// gets the player mastery level for a given class type
    /// </summary>
    public int getCurrentMasteryLevelByClassType(Talent.ClassType classType) {
        return PDM.currentPlayerData.masteryInfo.Find((MasterySaveInfo info) => { return info.classType == classType; }).level;
    }
    /// <summary>
    /// gets the player number of master point available for a given class type
    /// </summary>
    public int getCurrentMasteryAvailiablePointByClassType(Talent.ClassType classType) {
        return PDM.currentPlayerData.masteryInfo.Find((MasterySaveInfo info) => { return info.classType == classType; }).unSpentMasteryPoint;
    }

    /// <summary>
    /// gets the player number of master point currently invested for a given class type
    /// </summary>
    public int getCurrentMasterySpentPointsByClassType(Talent.ClassType classType) {
        return PDM.currentPlayerData.masteryInfo.Find((MasterySaveInfo info) => { return info.classType == classType; }).spentMasteryPoint;
    }

    /// <summary>
    /// gets the player current mastery experience for a given class type
    /// </summary>
    public long getCurrentMasteryExpByClassType(Talent.ClassType classType) {
        return PDM.currentPlayerData.masteryInfo.Find((MasterySaveInfo info) => { return info.classType == classType; }).currentExp;
    }

    /// <summary>
    /// gets the next level exp needed for a player mastery
    /// </summary>
    public long getCurrentMasteryExpNeededByLevel(int currentLevel) {
        // The need is 200 * growth^level, using the Hardcore or the normal growth constant; level
        // 0 always needs 200.
        int initial = 200;
        float growth = PDM.currentPlayerData.gameMode == PlayerData.GameMode.Hardcore ? TalentDataController.MASTERY_EXP_GROWTH_HARDCORE : TalentDataController.MASTERY_EXP_GROWTH_NORMAL;
        long requiredexp = Convert.ToInt64(initial * Mathf.Pow(growth, currentLevel));

        return requiredexp;
    }

    /// <summary>
    /// The cost is 1000 + 200 * coef^n, where n is the reset count capped at the player's level;
    /// with no resets it is 1200.
    /// </summary>
    public long getCurrentMasteryResetGoldNeeded() {
        float growth = TalentDataController.MASTERY_RESET_GOLD_COEF;
        int availableReset = PDM.currentPlayerData.masteryResetTotal;
        if(availableReset > PDM.currentPlayerData.currentLevel) {
            availableReset = PDM.currentPlayerData.currentLevel;
        }
        long requiredGold = 1000 + Convert.ToInt64(200 * Mathf.Pow(growth, availableReset));
        return requiredGold;
    }
    /// <summary>
    /// level up the player mastery of a specific class
    /// </summary>
    public void masteryLevelUp(Talent.ClassType classType) {
        // The need is read at the current level before the level rises, and the class also gains
        // one unspent mastery point.
        PDM.currentPlayerData.masteryInfo.Find((MasterySaveInfo info) => { return info.classType == classType; }).currentExp -= PDM.getCurrentMasteryExpNeededByLevel(PDM.currentPlayerData.masteryInfo.Find((MasterySaveInfo info) => { return info.classType == classType; }).level);
        PDM.currentPlayerData.masteryInfo.Find((MasterySaveInfo info) => { return info.classType == classType; }).level += 1;
        PDM.currentPlayerData.masteryInfo.Find((MasterySaveInfo info) => { return info.classType == classType; }).unSpentMasteryPoint += 1;
    }

    /// <summary>
    /// Rewards the mastery experience and determines if player leveled up or not
    /// </summary>
    /// <returns> number of points the mastery has rewarded. </returns>
    public int rewardMasteryExperience(Talent.ClassType classType, long experience) {
        // Adds the experience to both the current and the lifetime totals, then levels while the
        // current experience covers the need at the current level, returning the number of levels
        // gained. For example, at level 0 with 250 experience, 200 is spent, leaving level 1 with
        // 50 and one point; the loop then stops unless 50 covers the need at level 1.
        int leveledUp = 0;
        PDM.currentPlayerData.masteryInfo.Find((MasterySaveInfo info) => { return info.classType == classType; }).currentExp += experience;
        PDM.currentPlayerData.masteryInfo.Find((MasterySaveInfo info) => { return info.classType == classType; }).accumulatedExp += experience;
        while (true) {
            if (PDM.currentPlayerData.masteryInfo.Find((MasterySaveInfo info) => { return info.classType == classType; }).currentExp >= PDM.getCurrentMasteryExpNeededByLevel(PDM.currentPlayerData.masteryInfo.Find((MasterySaveInfo info) => { return info.classType == classType; }).level)) {
                PDM.masteryLevelUp(classType);
                leveledUp += 1;
            } else {
                break;
            }
        }

        return leveledUp;
    }

    /// <summary>
    /// No lower bound; a negative balance is clamped only at the next LoadPlayerData.
    /// </summary>
    public void addGold(long amount) {
        PDM.currentPlayerData.gold += amount;
    }
    /// <summary>
    /// Goes through the material system as MUTATION_CRYSTAL, then saves.
    /// </summary>
    public void addCrystal(int amount) {
        MaterialDataController.MATDM.acquireMaterial("MUTATION_CRYSTAL", amount, true);
        SavePlayerData();
    }
    /// <summary>
    /// Raises both the separate counter and the CHAOS_CRYSTAL material, sets the first-acquired
    /// flag, and does not save.
    /// </summary>
    public void addChaosCrystal(int amount) {
        PDM.currentPlayerData.chaosCrystalCount += amount;
        if(!PDM.currentPlayerData.firstChaosCrystalAcquried) {
            PDM.currentPlayerData.firstChaosCrystalAcquried = true;
        }
        MaterialDataController.MATDM.acquireMaterial("CHAOS_CRYSTAL", amount, true);
    }

    public int getNumOfAscension() {
        return PDM.currentPlayerData.Ascendedlevel.Count;
    }

    /// <summary>
    /// Returns 0 when there are no ascensions.
    /// </summary>
    public int getHightestAscendLevel() {
        int level = 0;
        foreach (int ascendedLevel in PDM.currentPlayerData.Ascendedlevel) {
            if (ascendedLevel > level) {
                level = ascendedLevel;
            }
        }
        return level;
    }

    /// <summary>
    /// Ascensions at level 45 or more give 5 points, those from 30 to 44 give 2, and lower ones are
    /// not counted. For example, ascensions at 50, 35 and 20 give 7.
    /// </summary>
    public int getMaxAscensionSkillPoint() {
        int available = 0;
        foreach (int ascendedLevel in PDM.currentPlayerData.Ascendedlevel) {
            if (ascendedLevel >= 45) {
                available += getAscensionSkillPointByLevel(ascendedLevel);

            } else if (ascendedLevel >= 30) {
                available += getAscensionSkillPointByLevel(ascendedLevel);

            }
        }
        return available;
    }

    /// <summary>
    /// returns the amount of ascension skill points available based on player's level
    /// </summary>
    public int getAscensionSkillPointByLevel(int level) {
        // Level 45 and up gives 5; every lower level gives 2.
        if (level >= 45) {
            return 5;

        } else if (level >= 30) {
            return 2;

        } else {
            return 2;
        }
    }

    /// <summary>
    /// The local named unspentPoint holds the invested ascension points, measured by downgrade
    /// cost; the unspent points are added to it.
    /// </summary>
    public int getTotalAscensionSkillPoints() {
        int unspentPoint = getTotalPointsInvested(Talent.ClassType.Ascension);
        int currentPoints = PDM.currentPlayerData.unspentAscensionPoint;
        return (unspentPoint + currentPoints);
    }

    public void addAscensionSkillPoint() {
        PDM.currentPlayerData.unspentAscensionPoint += 1;
    }

    /// <summary>
    /// Sums the HP bonus of each ascension's tier and rounds to two decimals, so 1.234 becomes
    /// 1.23. The damage and heal power totals below work the same way.
    /// </summary>
    public float getTotalHPBonusFromAscension() {
        float totalHP = 0;
        int tier = 0;
        foreach (int level in PDM.currentPlayerData.Ascendedlevel) {
            tier = OtherGameDataController.getAscendTierFromLevel(level);
            totalHP += OtherGameDataController.getAscendTierHPBonus(tier);
        }
        return Mathf.Round(totalHP * 100) / 100;
    }

    public float getTotalDmgBonusFromAscension() {
        float totalDmg = 0;
        int tier = 0;
        foreach (int level in PDM.currentPlayerData.Ascendedlevel) {
            tier = OtherGameDataController.getAscendTierFromLevel(level);
            totalDmg += OtherGameDataController.getAscendTierDamageBonus(tier);
        }
        return Mathf.Round(totalDmg * 100) / 100;
    }

    public float getTotalHealpowerBonusFromAscension() {
        float totaHealpower = 0;
        int tier = 0;
        foreach (int level in PDM.currentPlayerData.Ascendedlevel) {
            tier = OtherGameDataController.getAscendTierFromLevel(level);
            totaHealpower += OtherGameDataController.getAscendHealpowerBonus(tier);
        }
        return Mathf.Round(totaHealpower * 100) / 100;
    }

    /// <summary>
    /// A null list reads as not unlocked instead of throwing; the redeemed check below does the
    /// same.
    /// </summary>
    public bool AchievementUnlocked(string key) {
        if (currentPlayerData.unLockedAchievementKeys == null) {
            return false;
        }
        return currentPlayerData.unLockedAchievementKeys.Contains(key);
    }

    public bool AchievementRedeemed(string key) {
        if (currentPlayerData.redeemedAchievementKeys == null) {
            return false;
        }
        return currentPlayerData.redeemedAchievementKeys.Contains(key);
    }

    /// <summary>
    /// Does nothing for unknown keys or Explorer records. Otherwise it clears the achievement's
    /// unlockFlag, creates the key list if missing, and adds and saves only when the key is new, so
    /// repeated calls save once.
    /// </summary>
    public void UnlockAchievement(string key) {
        Achievement achievement = AchievementDataController.ACHIDM.getAchievementByKey(key);
        if(achievement == null) {
            return;
        }
        if (PDM.currentPlayerData.gameMode == PlayerData.GameMode.Explorer) {
            return;
        }
        achievement.unlockFlag = false;
        if (PDM.currentPlayerData.unLockedAchievementKeys == null) {
            PDM.currentPlayerData.unLockedAchievementKeys = new List<string>();
        }
        if (PDM.currentPlayerData.unLockedAchievementKeys.Contains(key)) {
            return;
        } else {
            PDM.currentPlayerData.unLockedAchievementKeys.Add(key);
            PDM.SavePlayerData();
        }
    }

    /// <summary>
    /// Removes the key and saves only when it was present.
    /// </summary>
    public void LockAchievement(string key) {
        if (PDM.currentPlayerData.unLockedAchievementKeys == null) {
            PDM.currentPlayerData.unLockedAchievementKeys = new List<string>();
        }
        if (!PDM.currentPlayerData.unLockedAchievementKeys.Contains(key)) {
            return;
        } else {
            PDM.currentPlayerData.unLockedAchievementKeys.Remove(key);
            PDM.SavePlayerData();
        }
    }

    /// <summary>
    /// On WebGL, two browser alerts are shown, a fixed notice first and then the actual message.
    /// Other platforms only log the message, so the imported WindowAlert is never called there.
    /// </summary>
    private static void PlatformSafeMessage(string message) {
        if (Application.platform == RuntimePlatform.WebGLPlayer) {
            WindowAlert("Your save file might be corrupted, please try to import from a save code" );
            WindowAlert(message);
        } else {
            Debug.Log(message);
        }
    }
}
