/*
 * Resolves artifact data for display and unlock checks, and supplies the static hook handlers that
 * give individual artifacts their battle effects. The lookups read `artifactData`: a key map, a
 * type-to-text table, slot icons, divine and non-divine pairs, and depth pools. The hook handlers
 * mostly wrap the artifact in a throwaway `Skill`, build an `EffectData` through
 * `UtilsManager.getGenericSkillEffect`, and attach closures to its begin, end, update or
 * stack-changed events. A begin handler and its end handler apply and undo the same modifier, so
 * they must stay paired. Several handlers change shared state directly, such as
 * `OtherGameDataController` statics or `Skill` objects held by `SkillDataController`.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public partial class ArtifactDataController : MonoBehaviour
{
    /// <summary>
    /// Returns the artifact stored under `Key` in `artifactsMap`, or null when the key is absent,
    /// so callers must null-check unknown keys.
    /// </summary>
    public Artifact getArtifactByKey(string Key)
    {
        if (artifactData.artifactsMap.ContainsKey(Key))
        {
            return artifactData.artifactsMap[Key];
        }
        return null;
    }

    /// <summary>
    /// Linearly interpolates an integer bonus from `min` to `max` by `quality` as a fraction of
    /// `MaxQuality`. For example, min 10 and max 20 at half of `MaxQuality` gives 10 + round(5) =
    /// 15. A quality above `MaxQuality` extrapolates past `max`, because nothing clamps it.
    /// </summary>
    public static int getQualityDelta(int min, int max, int quality)
    {
        // The float casts keep the quality ratio from collapsing to 0 under integer division.
        // `Mathf.RoundToInt` sends exact .5 values to the even integer, so min 1 and max 4 at half
        // quality gives 1 + round(1.5) = 3.
        int quantityBonus = min + Mathf.RoundToInt((((float)max - (float)min)) * (((float)quality / (float)OtherGameDataController.MaxQuality)));

        return quantityBonus;
    }

    /// <summary>
    /// Float counterpart of `getQualityDelta`, with the same linear interpolation between `min` and
    /// `max` by quality over `MaxQuality`.
    /// </summary>
    public static float getQualityDeltaFloat(float min, float max, int quality)
    {
        float quantityBonus = min + ((max - min) * ((float)quality / (float)OtherGameDataController.MaxQuality));

        // Rounds the result to two decimals. For example, min 0.1 and max 0.25 at a third of
        // `MaxQuality` gives 0.1 + 0.05 = 0.15.
        return Mathf.Round(quantityBonus * 100) / 100;
    }

    /// <summary>
    /// Picks an icon by slot type. Any slot other than weapon, armor or map falls through to
    /// `AccessoryIcon`.
    /// </summary>
    public Sprite getSpriteByArtifactType(Artifact artifact)
    {
        if(artifact.SlotType == Artifact.ArtifactSlotType.WEAPON)
        {
            return WeaponIcon;
        }
        else if(artifact.SlotType == Artifact.ArtifactSlotType.ARMOR)
        {
            return ArmorIcon;
        }
        else if(artifact.SlotType == Artifact.ArtifactSlotType.MAP)
        {
            return MapIcon;
        }

        return AccessoryIcon;
    }

    /// <summary>
    /// Builds a parenthesised tag list for an artifact. For example, a legendary cursed axe yields
    /// "(Axe, Unique, Cursed)". The Cursed and Runic tags need `saveInfo`, so with a null
    /// `saveInfo` only the type-level tags appear.
    /// </summary>
    public string getArtifactTypeDescByArtifact(Artifact artifact, ArtifactSaveInfo saveInfo = null)
    {
        string artifactName = "(";

        // An unmapped type adds an empty string here, so the result can begin with "(, " or be
        // just "()".
        artifactName += getArtifactTypeTextByArtifactType(artifact.Type);

        if (artifact.Rarity == Artifact.RarityType.Legendary)
        {
            artifactName += ", Unique";
        }
        
        if(saveInfo != null && saveInfo.isCursed)
        {
            artifactName += ", Cursed";
        }

        if (artifact.isUltraRare)
        {
            artifactName += ", Ultra Rare";
        }

        if (artifact.isChaotic)
        {
            artifactName += ", Chaotic";
        }

        // The artifact counts as Runic when `SocketDataController` resolves a runeword from its
        // saved socket data.
        if(saveInfo != null && SocketDataController.getRunewordByArtifactSaveInfo(saveInfo) != null)
        {
            artifactName += ", Runic";
        }


        artifactName += ")";
        return artifactName;
    }

    /// <summary>
    /// Maps each artifact type to its display word. `PANTS` shares "Armor" with `BODYARMOR`,
    /// `TRINKET` shares "Relic" with `RELIC`, and `MAP` shows as "Scroll".
    /// </summary>
    public string getArtifactTypeTextByArtifactType(Artifact.ArtifactType artifactType)
    {
        if (artifactType == Artifact.ArtifactType.AMULET)
        {
            return "Amulet";
        }
        else if (artifactType == Artifact.ArtifactType.ARROW)
        {
            return "Arrow";
        }
        else if (artifactType == Artifact.ArtifactType.AXE)
        {
            return "Axe";
        }
        else if (artifactType == Artifact.ArtifactType.BELT)
        {
            return "Belt";
        }
        else if (artifactType == Artifact.ArtifactType.BODYARMOR)
        {
            return "Armor";
        }
        else if (artifactType == Artifact.ArtifactType.BOOT)
        {
            return "Boot";
        }
        else if (artifactType == Artifact.ArtifactType.BOW)
        {
            return "Bow";
        }
        else if (artifactType == Artifact.ArtifactType.CLAW)
        {
            return "Claw";
        }
        else if (artifactType == Artifact.ArtifactType.DAGGER)
        {
            return "Dagger";
        }
        else if (artifactType == Artifact.ArtifactType.GLOVE)
        {
            return "Glove";
        }
        else if (artifactType == Artifact.ArtifactType.HAMMER)
        {
            return "Hammer";
        }
        else if (artifactType == Artifact.ArtifactType.HELM)
        {
            return "Helm";
        }
        else if (artifactType == Artifact.ArtifactType.PANTS)
        {
            return "Armor";
        }
        else if (artifactType == Artifact.ArtifactType.RELIC)
        {
            return "Relic";
        }
        else if (artifactType == Artifact.ArtifactType.RING)
        {
            return "Ring";
        }
        else if (artifactType == Artifact.ArtifactType.SHIELD)
        {
            return "Shield";
        }
        else if (artifactType == Artifact.ArtifactType.STAFF)
        {
            return "Staff";
        }
        else if (artifactType == Artifact.ArtifactType.SWORD)
        {
            return "Sword";
        }
        else if (artifactType == Artifact.ArtifactType.TRINKET)
        {
            return "Relic";
        }
        else if (artifactType == Artifact.ArtifactType.WAND)
        {
            return "Wand";
        }
        else if (artifactType == Artifact.ArtifactType.MAP)
        {
            return "Scroll";
        }

        // Any type not matched above yields an empty string rather than a placeholder.
        return string.Empty;
    }

    /// <summary>
    /// Gives the broader family label for a type, so related types share one text. `ARROW` is
    /// grouped with amulets and relics, and `CLAW` falls under "Sword".
    /// </summary>
    public string getArtifactTypeMaskTextByArtifactType(Artifact.ArtifactType artifactType)
    {
        switch (artifactType)
        {
            case Artifact.ArtifactType.RELIC:
            case Artifact.ArtifactType.ARROW:
            case Artifact.ArtifactType.AMULET:
                return "Amulet or Relic";
            case Artifact.ArtifactType.RING:
            case Artifact.ArtifactType.TRINKET:
                return "Ring or Relic";
            case Artifact.ArtifactType.AXE:
            case Artifact.ArtifactType.HAMMER:
                return "Axe or Hammer";
            case Artifact.ArtifactType.BODYARMOR:
            case Artifact.ArtifactType.HELM:
            case Artifact.ArtifactType.GLOVE:
            case Artifact.ArtifactType.BELT:
            case Artifact.ArtifactType.BOOT:
            case Artifact.ArtifactType.PANTS:
                return "Armor";
            case Artifact.ArtifactType.SWORD:
            case Artifact.ArtifactType.CLAW:
                return "Sword";
            case Artifact.ArtifactType.SHIELD:
                return "Shield";
            case Artifact.ArtifactType.WAND:
            case Artifact.ArtifactType.DAGGER:
            case Artifact.ArtifactType.STAFF:
                return "Staff, Dagger, or Wand";
            // `MAP` and any other type outside the groups above get an empty string.
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Returns the divine counterpart of an artifact. It matches by display name among discoverable
    /// divine artifacts and takes the first match in list order. It returns the input unchanged if
    /// it is already divine, and null if no counterpart exists.
    /// </summary>
    public Artifact getDivineVersion(Artifact artifactBase)
    {
        if (artifactBase.isDivine)
        {
            return artifactBase;
        }

        Artifact foundArti = artifactData.ArtifactList.Find(delegate (Artifact artifact) 
        {
            return artifact.isDivine && artifact.isDiscoverable && artifact.getArtifactName() == artifactBase.getArtifactName();
        });
        return foundArti;
    }

    /// <summary>
    /// Mirror of `getDivineVersion`: finds the first discoverable non-divine artifact with the same
    /// name. It returns the input if it is already non-divine, and null when none is found.
    /// </summary>
    public Artifact getNoneDivineVersion(Artifact artifactBase)
    {
        if (!artifactBase.isDivine)
        {
            return artifactBase;
        }

        Artifact foundArti = artifactData.ArtifactList.Find(delegate (Artifact artifact)
        {
            return !artifact.isDivine && artifact.isDiscoverable && artifact.getArtifactName() == artifactBase.getArtifactName();
        });
        return foundArti;
    }

    /// <summary>
    /// Collects the depth artifacts available at `tier`, meaning those whose minimum appear tier is
    /// at or below it. Depth-boss drops are excluded. `FindAll` returns an empty list when nothing
    /// qualifies.
    /// </summary>
    public List<Artifact> getDepthCommonArtifacts(int tier)
    {
        List<Artifact> foundArtifacts = artifactData.ArtifactList.FindAll(delegate (Artifact artifact) {
            return artifact.isDepth && tier >= artifact.depthAppearMinTier && !artifact.isFromDepthBoss;
        });
        return foundArtifacts;
    }


    /// <summary>
    /// Decides whether an artifact counts as unlocked. The artifact is first classed by where it
    /// drops (a level's loot, a dungeon's loot, or the depth pool), and then the player's save
    /// progress for that source is checked. In the editor, the `FULL_ATLAS` flag short-circuits the
    /// check to true.
    /// </summary>
    public static bool isArtifactUnlocked(Artifact artifact)
    {
        if(Application.isEditor && GlobalConfigManager.GCM.FULL_ATLAS)
        {
            return true;
        }

        bool isUnlocked = false;
        // A level drop takes priority: the dungeon lookup below runs only when no level contains
        // the key.
        Level foundLevel = LevelDataController.LDM.getLevelContainingArtifact(artifact.Key);

        bool shouldCheckSmallLevel = foundLevel == null;
        Dungeon foundSmallLevel = null;

        if (shouldCheckSmallLevel)
        {
            foundSmallLevel = LevelDataController.LDM.getDungeonContainingArtifact(artifact.Key);
        }

        // The three level classes depend on the `isHoK` and `isGuardian` flags. A level with both
        // flags set matches none of them, and because `isSmallLoot` also needs a null level, such
        // an artifact can only unlock through the depth check.
        bool isNormalLoot = foundLevel != null && !foundLevel.isHoK && !foundLevel.isGuardian;
        bool isCachedLoot = foundLevel != null && foundLevel.isHoK && !foundLevel.isGuardian;
        bool isBossLoot = foundLevel != null && !foundLevel.isHoK && foundLevel.isGuardian;
        bool isSmallLoot = foundLevel == null && foundSmallLevel != null;

        bool isDepthLoot = artifact.isDepth;

        if (isNormalLoot)
        {
            // The loop overwrites `foundDiff` on every match, so when several difficulties list
            // the key, the last one in `Difficulties` order decides. When none lists it, the
            // default is Normal.
            Level.DifficultyData foundDiff = Level.DifficultyData.Normal;
            foreach(LevelDifficultyData diffData in foundLevel.Difficulties)
            {
                if (diffData.Loot.Contains(artifact.Key))
                {
                    foundDiff = diffData.Difficulty;
                }
            }

            if(foundDiff == Level.DifficultyData.Normal)
            {
                // The `false` argument here and the `true` argument used for dungeons choose
                // between level and dungeon save records. A missing record means locked.
                LevelCompleteionSaveInfo foundSaveInfo = PlayerDataController.PDM.getLevelSaveInfoByid(foundLevel.Id, false);
                isUnlocked = foundSaveInfo != null && foundSaveInfo.NormalDone;
            }
            else if(foundDiff == Level.DifficultyData.Brutal)
            {
                LevelCompleteionSaveInfo foundSaveInfo = PlayerDataController.PDM.getLevelSaveInfoByid(foundLevel.Id, false);
                isUnlocked = foundSaveInfo != null && foundSaveInfo.BrutalDone;
            }
            else if(foundDiff == Level.DifficultyData.Insane)
            {
                LevelCompleteionSaveInfo foundSaveInfo = PlayerDataController.PDM.getLevelSaveInfoByid(foundLevel.Id, false);
                isUnlocked = foundSaveInfo != null && foundSaveInfo.InsaneDone;
            }
        }
        else if(isCachedLoot || isBossLoot)
        {
            // Cached and guardian loot ignore which difficulty holds the key: clearing the level
            // on any difficulty unlocks it.
            LevelCompleteionSaveInfo foundSaveInfo = PlayerDataController.PDM.getLevelSaveInfoByid(foundLevel.Id, false);

            //Boss loot should be granted on the first difficulty clear
            isUnlocked = foundSaveInfo != null && (foundSaveInfo.NormalDone || foundSaveInfo.BrutalDone || foundSaveInfo.InsaneDone);
        }
        else if (isSmallLoot)
        {
            // Dungeon loot needs only a Normal clear, read from the dungeon save record.
            int levelId = foundSmallLevel.Id;
            LevelCompleteionSaveInfo foundSaveInfo = PlayerDataController.PDM.getLevelSaveInfoByid(levelId, true);
            isUnlocked = foundSaveInfo != null && foundSaveInfo.NormalDone;
        }
        else if (isDepthLoot)
        {
            // Depth artifacts unlock once seen, or once they appear in the player's unlocked depth
            // list.
            isUnlocked = PlayerDataController.isDepthArtifactSeen(artifact.Key) || 
                         PlayerDataController.PDM.currentPlayerData.unlockedDepthArtifact.Contains(artifact.Key);
        }

        return isUnlocked;
    }

    //ON CHANNEL TICK
    public static void OnChannelTick_Worship(List<Character> characters, Artifact artifact, Character caster, List<Character> currentTargets, Skill skill, BattleManager battleManager)
    {
        //Declaring a skill from the artifact
        Skill DummySkill = new Skill();
        // On each channel tick, this adds a hidden, permanent, stackable global effect named and
        // keyed after the artifact. When its stack count reaches `WORSHIP_CHANNEL_PROC_TIME`, it
        // spawns the artifact VFX, removes the global effects carrying the artifact key so the
        // count starts again, and gives every current character a shield.
        DummySkill.SkillName = artifact.ArtifactName;
        DummySkill.Key = artifact.Key;
        DummySkill.Icon = artifact.Icon;

        EffectData chatgingChantEffect = UtilsManager.getGenericSkillEffect(DummySkill, EffectData.EffectType.BUFF, new Dictionary<string, object>
        {
            { UtilsManager.OPT_EFF_ISPERMANENT, true },
            { UtilsManager.OPT_EFF_TRACKSTACKSTGT, true },
            { UtilsManager.OPT_EFF_ISDISPELABLE , false },
            { UtilsManager.OPT_EFF_ISTACKABLE , true },
            { UtilsManager.OPT_EFF_SHOULDSHOWICON , false },
        });
        // The closure uses the `battleManager` passed to this method, not the `battleManagerInput`
        // argument, and it captures `artifact` and `caster` from this call.
        chatgingChantEffect.OnStackChanged += delegate (EffectData effect, Character character, BattleManager battleManagerInput, int oldNumOfStacks)
        {
            if(effect.currentStack >= WORSHIP_CHANNEL_PROC_TIME)
            {
                //Spawn VFX
                battleManager.spawnArtifactVFX(artifact);
                //Remove all channeling effect or not
                battleManager.removeAllGlobalEffectByKey(artifact.Key);

                //Healing
                foreach (Character healedChar in battleManager.currentCharacters)
                {
                    // The amount is recomputed for each character but depends only on the current
                    // heal power, so every character gets the same value, scaled by
                    // `WORSHIP_HEALPOWER_RATIO` and rounded.
                    int healAmount = Mathf.RoundToInt(OtherGameDataController.getCurrentHealPower() * WORSHIP_HEALPOWER_RATIO);

                    // The payoff is applied as a shield effect cast by `caster`, using the dummy
                    // skill's name, key, icon and duration.
                    EffectData healEffect = UtilsManager.UTILM.getGenericShieldEffect(caster, healedChar, DummySkill.SkillName, DummySkill.Key, DummySkill.Icon, DummySkill.duration, healAmount, new List<float>());
                    healedChar.AddOngoingEffect(healEffect);
                }
            }
        };

        // Registered as a global effect, so the stacks are tracked on the battle rather than on a
        // single character.
        battleManager.addOngoingGlobalEffect(chatgingChantEffect);
    }

    //ON ENGAGE FIGHT
    public static void OnEngage_CrossWind(List<Character> characters, Artifact artifact, BattleManager battleManager)
    {
        // Cross Wind is attached only to the battle's healer, when the fight is engaged.
        battleManager.Healer.AddOngoingEffect(getCrossWindEffect(artifact));
    }

    /// <summary>
    /// Builds a hidden, permanent tracker effect. Once the character has stood still for
    /// `CROSS_WIND_STILL_DURATION` seconds, it grants Gathered Wind. Moving afterwards swaps
    /// Gathered Wind for a timed Gust.
    /// </summary>
    public static EffectData getCrossWindEffect(Artifact artifact)
    {
        Skill DummySkill = new Skill {
            SkillName = artifact.ArtifactName,
            Key = artifact.Key,
            Icon = artifact.Icon,
        };

        EffectData hiddenEffect = UtilsManager.getGenericSkillEffect(DummySkill, EffectData.EffectType.BUFF, new Dictionary<string, object> {
            { UtilsManager.OPT_EFF_ISPERMANENT, true },
            { UtilsManager.OPT_EFF_TRACKSTACKSTGT, false },
            { UtilsManager.OPT_EFF_ISDISPELABLE , false },
            { UtilsManager.OPT_EFF_ISTACKABLE , false },
            { UtilsManager.OPT_EFF_SHOULDSHOWICON , false },
        });

        // `remainingCD` and `previousPos` are captured by the closures below, so each call to this
        // method gets its own timer and last-seen position, shared only by that effect's handlers.
        float remainingCD = CROSS_WIND_STILL_DURATION;
        Vector3 previousPos = Vector3.zero;

        hiddenEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // Seeding the position at begin keeps the first update from treating the jump from
            // `Vector3.zero` as movement.
            previousPos = character.characterModel.transform.position;
        };
        
        // Position is compared exactly each frame, so any change in the model's transform counts
        // as moving.
        hiddenEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {
            //Check if healer's position changed
            if (character.characterModel.transform.position == previousPos)
            {
                //If not, continue count to procc
                if(remainingCD > 0)
                {
                    // The timer only counts down while it is positive. After it reaches zero, no
                    // further Gathered Wind is added until movement resets it.
                    remainingCD -= deltaTime;

                    // This fires once, on the frame the timer crosses zero. For example, with a
                    // 3-second still duration at 1-second frames, it fires on the third still
                    // frame.
                    if(remainingCD <= 0)
                    {
                        //PROCCED, apply gathered wind
                        character.AddOngoingEffect(getGatheredWindEffect());
                    }
                }
            }
            else
            {
                //If target moved, reset both status and timer
                if (character.effectExist("GATHERED_WIND"))
                {
                    //Reset gathered wind and add gust wind
                    character.removeAllEffectByKey("GATHERED_WIND", true);
                    // Gust is granted only when Gathered Wind was present, so moving without
                    // having charged gives nothing.
                    character.AddOngoingEffect(getGustEffect());
                }

                // Any movement restarts the full still-time countdown, whether or not Gust was
                // granted.
                remainingCD = CROSS_WIND_STILL_DURATION;
            }

            // The position is stored after every update so the next frame compares against this
            // one.
            previousPos = character.characterModel.transform.position;
        };

        return hiddenEffect;
    }

    /// <summary>
    /// Builds the permanent, non-stackable marker buff keyed `"GATHERED_WIND"`. The Cross Wind
    /// tracker checks this key and removes it by the same key, so the key string must match there.
    /// </summary>
    public static EffectData getGatheredWindEffect()
    {
        Skill DummySkill = new Skill
        {
            SkillName = "Gathered Wind",
            Key = "GATHERED_WIND",
            useImgResourcePath = true,
        };

        EffectData gatheredWindEffect = UtilsManager.getGenericSkillEffect(DummySkill, EffectData.EffectType.BUFF, new Dictionary<string, object> {
            { UtilsManager.OPT_EFF_ISPERMANENT, true },
            { UtilsManager.OPT_EFF_TRACKSTACKSTGT, false },
            { UtilsManager.OPT_EFF_ISDISPELABLE , false },
            { UtilsManager.OPT_EFF_ISTACKABLE , false },
        });

        return gatheredWindEffect;
    }

    /// <summary>
    /// Builds the timed Gust buff. It lasts `CROSS_WIND_GUST_DURATION` and raises movement and
    /// healer cast speed while active.
    /// </summary>
    public static EffectData getGustEffect()
    {
        Skill DummySkill = new Skill
        {
            SkillName = "Gust",
            Key = "GUST",
            duration = CROSS_WIND_GUST_DURATION,
            useImgResourcePath = true,
        };

        EffectData gustEffect = UtilsManager.getGenericSkillEffect(DummySkill, EffectData.EffectType.BUFF, new Dictionary<string, object> {
            { UtilsManager.OPT_EFF_ISPERMANENT, false },
            { UtilsManager.OPT_EFF_TRACKSTACKSTGT, false },
            { UtilsManager.OPT_EFF_ISDISPELABLE , false },
            { UtilsManager.OPT_EFF_ISTACKABLE , false },
        });

        // The movement bonus goes on the affected character, but the cast-speed bonus goes on a
        // global static, so it applies no matter which character carries Gust.
        gustEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.movementSpdMulti += CROSS_WIND_GUST_MOV_SPD;
            OtherGameDataController.healerCastSpeedMulti += CROSS_WIND_GUST_CAST_SPD;
        };

        //Remove / Undo effect of gust wind
        gustEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // The end handler subtracts exactly the constants added at begin, keeping both
            // multipliers balanced once the effect expires.
            character.movementSpdMulti -= CROSS_WIND_GUST_MOV_SPD;
            OtherGameDataController.healerCastSpeedMulti -= CROSS_WIND_GUST_CAST_SPD;
        };

        return gustEffect;
    }

    /// <summary>
    /// Builds the permanent Immortality buff from the artifact stored under `"IMMORTALITY"`. While
    /// active, it adjusts the block chance for the carrier's character type.
    /// </summary>
    public static EffectData getImmortalityEffect()
    {
        //Declaring a skill from the artifact
        Artifact artilceRef = ArtifactDataController.ADM.getArtifactByKey("IMMORTALITY");
        Skill DummySkill = new Skill { SkillName = artilceRef.ArtifactName, Key = artilceRef.Key, Icon = artilceRef.Icon };

        EffectData resistEffect = UtilsManager.getGenericSkillEffect(DummySkill, EffectData.EffectType.BUFF, new Dictionary<string, object>
            {
                { UtilsManager.OPT_EFF_ISPERMANENT, true },
                { UtilsManager.OPT_EFF_TRACKSTACKSTGT, false },
                { UtilsManager.OPT_EFF_ISDISPELABLE , false },
                { UtilsManager.OPT_EFF_ISTACKABLE , false },
            });

        // Begin passes `IMMPORTALITY_BLOCK_CHANCE` and end passes its negation to
        // `setCurrentBlockChanceByChar`, so the two calls are meant to cancel out.
        resistEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            OtherGameDataController.setCurrentBlockChanceByChar(character.characterType, IMMPORTALITY_BLOCK_CHANCE);
        };

        resistEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            OtherGameDataController.setCurrentBlockChanceByChar(character.characterType, -IMMPORTALITY_BLOCK_CHANCE);
        };

        return resistEffect;
    }

    //ON HEAL
    public static int OnPreHeal_FleetingAid(Character healedCharacter, Artifact artifact, int healAmount, string associatedSkillKey, BattleManager battleManager)
    {
        // The bonus applies at or below `FLEETING_AID_THRESHOLD` of max HP, comparing against
        // whatever scale `getHPPercentage` returns.
        bool shouldBonus = healedCharacter.getHPPercentage() <= FLEETING_AID_THRESHOLD;

        // Divine copies use their own bonus constant.
        float healBonus = artifact.isDivine ? FLEETING_AID_DIVINE_BONUS : FLEETING_AID_BONUS;

        float healMulti = 1f;
        if (shouldBonus)
        {
            healMulti += healBonus;
        }

        // For example, a 100 heal on a qualifying target with a 0.5 bonus becomes round(100 × 1.5)
        // = 150. Above the threshold, the multiplier stays 1 and the heal is unchanged.
        healAmount = Mathf.RoundToInt(healAmount * healMulti);

        return healAmount;
    }

    //ON ENGAGE BATTLE
    public static void OnEngage_Clemency(List<Character> characters, Artifact artifact, BattleManager battleManager)
    {
        // Divine Clemency grants `CLEMENCY_DIVINE_BONUS` auras per character instead of
        // `CLEMENCY_BONUS`.
        int amount = artifact.isDivine ? CLEMENCY_DIVINE_BONUS : CLEMENCY_BONUS;
        foreach (Character targetCharacter in characters)
        {
            for(int i = 0; i < amount; i ++)
            {
                // Each aura gets an indexed key (`VOID_AURA_0`, `VOID_AURA_1`, and so on) so
                // several can coexist on one character as separate effects.
                string clemencyEffectKey = string.Format("VOID_AURA_{0}", i);
                // Keys already present are skipped, so engaging again only adds the missing
                // indices and never duplicates an aura.
                if (!targetCharacter.effectExist(clemencyEffectKey))
                {
                    //Declaring a skill from the artifact
                    Skill DummySkill = new Skill { SkillName = "Void Aura", Key = clemencyEffectKey };
                    DummySkill.Icon = SpriteManager.loadSpriteFromResource(string.Format("Image/Skills/VOID_AURA"));

                    EffectData resistEffect = UtilsManager.getGenericSkillEffect(DummySkill, EffectData.EffectType.BUFF, new Dictionary<string, object>
                    {
                        { UtilsManager.OPT_EFF_ISPERMANENT, true },
                        { UtilsManager.OPT_EFF_TRACKSTACKSTGT, false },
                        { UtilsManager.OPT_EFF_ISDISPELABLE , false },
                        { UtilsManager.OPT_EFF_ISTACKABLE , false },
                    });
                    // Marked as an Aura so code that filters by characteristic can treat it as
                    // one.
                    resistEffect.characterisic = EffectData.EffectCharacterisic.Aura;

                    // The damage bonus scales with the player's `AURA_MASTERY` talent level times
                    // `AuraMasteryRatio`, read when the effect begins. A talent level of 0 adds
                    // nothing.
                    resistEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters,
                        BattleManager battleManagerInput, EffectData effect)
                    {
                        //Data alment from level
                        character.damageMulti += PlayerDataController.PDM.getTalentCurrentLevel("AURA_MASTERY") * TalentDataController.AuraMasteryRatio;
                    };

                    // The end handler reads the talent level again and subtracts that product from
                    // `damageMulti`.
                    resistEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters,
                        BattleManager battleManagerInput, EffectData effect)
                    {
                        //Data alment from level
                        character.damageMulti -= PlayerDataController.PDM.getTalentCurrentLevel("AURA_MASTERY") * TalentDataController.AuraMasteryRatio;
                    };

                    targetCharacter.AddOngoingEffect(resistEffect);
                }
            }
        }
    }

    //ON EQUIP
    public static void OnEquip_Selflessness(Artifact artifact, int quality, ArtifactSaveInfo saveInfo)
    {
        // Changes the shared `CLEANSING_RAY` skill object in place, so every later use of that
        // skill sees a mana cost of 0.
        Skill skillRef = SkillDataController.SDM.getSkillByKey("CLEANSING_RAY");
        skillRef.manaCost = 0;
    }

    //ON ADD CURRENT BONUS
    public static void OnAddCurrentBonus_DemoicCloak(Artifact artifact, int quality, ArtifactSaveInfo saveInfo)
    {
        // Only castable skills are affected. Occultist skills gain levels, Druid and Priest
        // skills lose them, and other classes are left unchanged.
        foreach (Skill skill in SkillDataController.SDM.skillData.Skills.Where(x => x.isCastable == true))
        {
            // `additionalLevel` is changed in place, so each call adds to or subtracts from
            // whatever the skill already holds.
            if(skill.classType == Talent.ClassType.Occultist)
            {
                skill.additionalLevel += DEMONIC_CLOAK_OCCULT_SKILL;
            }
            else if(skill.classType == Talent.ClassType.Druid || skill.classType == Talent.ClassType.Priest)
            {
                skill.additionalLevel -= DEMONIC_CLOAK_OTHER_SKILL;
            }
        }
    }

    public static void OnChannelTick_StormWalker(List<Character> characters, Artifact artifact, Character caster, 
        List<Character> currentTargets, Skill skill, BattleManager battleManager)
    {
        // Without at least one level in the `TYPHOON` talent, the channel tick does nothing.
        if(PlayerDataController.PDM.getTalentCurrentLevel("TYPHOON") == 0)
        {
            return;
        }

        //Declaring a skill from the artifact
        Skill DummySkill = new Skill
        {
            SkillName = artifact.ArtifactName,
            Key = artifact.Key,
            Icon = artifact.Icon
        };

        // Uses the same channel-stack pattern as `OnChannelTick_Worship`: a hidden, permanent,
        // stackable global effect keyed by the artifact.
        EffectData chatgingChantEffect = UtilsManager.getGenericSkillEffect(DummySkill, EffectData.EffectType.BUFF, new Dictionary<string, object>
        {
            { UtilsManager.OPT_EFF_ISPERMANENT, true },
            { UtilsManager.OPT_EFF_TRACKSTACKSTGT, true },
            { UtilsManager.OPT_EFF_ISDISPELABLE , false },
            { UtilsManager.OPT_EFF_ISTACKABLE , true },
            { UtilsManager.OPT_EFF_SHOULDSHOWICON , false },
        });
        chatgingChantEffect.OnStackChanged += delegate (EffectData effect, Character character, BattleManager battleManagerInput, int oldNumOfStacks)
        {
            // At `STORM_WALKER_CHANNEL_TIME` stacks, it clears the artifact's global effects to
            // restart the count, then adds the Typhoon effect built from the player's `TYPHOON`
            // talent.
            if (effect.currentStack >= STORM_WALKER_CHANNEL_TIME)
            {
                //Spawn VFX
                battleManager.spawnArtifactVFX(artifact);
                //Remove all channeling effect or not
                battleManager.removeAllGlobalEffectByKey(artifact.Key);

                //Apply typhoon
                battleManagerInput.addOngoingGlobalEffect(TalentDataController.getTyphoonEffect(TalentDataController.TDM.FindTalentByKey("TYPHOON")));
            }
        };

        battleManager.addOngoingGlobalEffect(chatgingChantEffect);
    }

    /// <summary>
    /// Raises the level of every castable skill unless a non-staff, non-wand weapon is equipped.
    /// Having no weapon at all still grants the bonus.
    /// </summary>
    public static void OnAddCurrentBonus_TheSaint(Artifact artifact, int quality, ArtifactSaveInfo saveInfo)
    {
        bool shouldGainBonus = true;
        foreach (Artifact arti in PlayerDataController.PDM.getEquippedArtifacts())
        {
            // Only weapon-slot artifacts are checked. A staff or wand in a weapon slot does not
            // block the bonus.
            if(arti.SlotType == Artifact.ArtifactSlotType.WEAPON && (arti.Type != Artifact.ArtifactType.STAFF && arti.Type != Artifact.ArtifactType.WAND))
            {
                shouldGainBonus = false;
                break;
            }
        }

        if (shouldGainBonus)
        {
            foreach (Skill skill in SkillDataController.SDM.skillData.Skills.Where(skill => skill.isCastable == true))
            {
                // Like the other bonus hooks, this adds to `additionalLevel` in place, using the
                // divine amount for a divine copy.
                skill.additionalLevel += artifact.isDivine ? THE_SAINT_SKILL_LEVEL_DIVINE : THE_SAINT_SKILL_LEVEL;
            }
        }
    }

    public static void OnCast_ZUES_WRATH(List<Character> characters, Artifact artifact, Character characterInput, List<Character> targets,
        Skill skill, BattleManager battleManager)
    {
        // Only a `HEAVEN_MELODY` cast triggers it. Each enemy container with a boss gets its own
        // Smite cast from the healer.
        if(skill.Key == "HEAVEN_MELODY")
        {
            //Smite every boss
            foreach (EnemyContainer enemyCont in battleManager.allEnemiesContainers)
            {
                if(enemyCont.BossCharacterObj != null)
                {
                    //Cast smite on the boss
                    Character caster = battleManager.Healer;
                    List<Character> casterTargets = new List<Character>();
                    casterTargets.Add(enemyCont.BossCharacterObj);

                    // Smite is cast through `OnCast_SmiteOverride` with `ZUES_WRATH_SMITE_LEVEL`,
                    // targeting only that one boss.
                    SkillDataController.OnCast_SmiteOverride(caster, casterTargets, 
                        SkillDataController.SDM.getSkillByKey("SMITE"),
                        battleManager,
                        ZUES_WRATH_SMITE_LEVEL,
                        true);
                }
            }
        }
    }

    /// <summary>
    /// Every heal also strikes each living boss for physical damage sourced from the healer. For
    /// example, a 200 heal with a 0.1 ratio deals round(20) = 20 to each boss.
    /// </summary>
    public static void OnHeal_Allora(Character healedCharacter, Artifact artifact, int healAmount, string associatedSkillKey, BattleManager battleManager)
    {
        foreach (EnemyContainer enemyCont in battleManager.allEnemiesContainers)
        {
            // A fresh `DamageData` is built for each container, so no damage record is shared
            // between bosses.
            DamageData DealedDamage = new DamageData();
            DealedDamage.element = DamageData.DamageElement.Physical;
            DealedDamage.Amount = Mathf.RoundToInt(healAmount * ALLORA_HEAL_AMOUNT);
            DealedDamage.DamageSource = battleManager.Healer;

            // Containers without a boss, or whose boss is dead, are skipped.
            if (enemyCont.BossCharacterObj != null && !enemyCont.BossCharacterObj.isDead)
            {
                //Deal damage to boss
                enemyCont.BossCharacterObj.damage(DealedDamage, true);
            }
        }
    }

    /// <summary>
    /// Builds a timed, stackable buff, capped at `BURNING_SOUL_DMG_INCREASE_STACK`, that raises all
    /// five elemental damage multipliers by the same amount.
    /// </summary>
    public static EffectData getBurningSoulEffect(Artifact artifact)
    {
        //Declaring a skill from the artifact
        Skill DummySkill = new Skill { 
            SkillName = "Burning Soul", 
            Key = artifact.Key,
            Icon = artifact.getIcon(),
            duration = BURNING_SOUL_DMG_INCREASE_DURATION,
        };

        EffectData resistEffect = UtilsManager.getGenericSkillEffect(DummySkill, EffectData.EffectType.BUFF, new Dictionary<string, object>
            {
                { UtilsManager.OPT_EFF_ISPERMANENT, false },
                { UtilsManager.OPT_EFF_TRACKSTACKSTGT, false },
                { UtilsManager.OPT_EFF_ISDISPELABLE , false },
                { UtilsManager.OPT_EFF_ISTACKABLE , true },
                { UtilsManager.OPT_EFF_MAXSTACK , BURNING_SOUL_DMG_INCREASE_STACK },
            });

        // The bonus is fixed when the effect is created, so begin and end add and subtract the
        // same captured value.
        float bonus = artifact.isDivine ? BURNING_SOUL_DMG_INCREASE_DIVINE : BURNING_SOUL_DMG_INCREASE;

        resistEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, 
            BattleManager battleManager, EffectData effect)
        {
            character.basePhsyicalDmgMulti += bonus;
            character.baseFireDmgMulti += bonus;
            character.baseIceDmgMulti += bonus;
            character.baseLightningDmgMulti += bonus;
            character.baseNemesisDmgMulti += bonus;
        };

        resistEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters,
            BattleManager battleManager, EffectData effect)
        {
            character.basePhsyicalDmgMulti -= bonus;
            character.baseFireDmgMulti -= bonus;
            character.baseIceDmgMulti -= bonus;
            character.baseLightningDmgMulti -= bonus;
            character.baseNemesisDmgMulti -= bonus;
        };

        return resistEffect;
    }

    /// <summary>
    /// Only attacks by a Berzerker character apply the Interrogator debuff to the target.
    /// </summary>
    public static void OnAttack_Interrogator(List<Character> characters, Artifact artifact, Character attacker, 
        Character target, int damage, BattleManager battleManager, DamageData damageData)
    {
        if(attacker.characterType == OtherGameDataController.CharacterType.Berzerker)
        {
            battleManager.spawnArtifactVFX(artifact);
            target.AddOngoingEffect(getInterrogatorEffect(artifact));
        }
    }

    /// <summary>
    /// Builds a timed, stackable debuff that lowers the target's physical resist by
    /// `INTERROGATOR_PHYS_RES` per stack, up to `INTERROGATOR_STACK` stacks.
    /// </summary>
    public static EffectData getInterrogatorEffect(Artifact artifact)
    {
        //Declaring a skill from the artifact
        Skill DummySkill = new Skill
        {
            SkillName = "The Interrogator",
            Key = artifact.Key,
            Icon = artifact.getIcon(),
            duration = INTERROGATOR_DURATION,
        };

        EffectData resistEffect = UtilsManager.getGenericSkillEffect(DummySkill, EffectData.EffectType.DEBUFF, new Dictionary<string, object>
            {
                { UtilsManager.OPT_EFF_ISPERMANENT, false },
                { UtilsManager.OPT_EFF_TRACKSTACKSTGT, true },
                { UtilsManager.OPT_EFF_ISDISPELABLE , false },
                { UtilsManager.OPT_EFF_ISTACKABLE , true },
                { UtilsManager.OPT_EFF_MAXSTACK , INTERROGATOR_STACK },
            });

        resistEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters,
            BattleManager battleManager, EffectData effect)
        {
            // The initial reduction uses the stack count present when the effect begins.
            character.PhysicalResist -= effect.currentStack * INTERROGATOR_PHYS_RES;
        };

        // On a stack change, the reduction for the old stack count is restored and the reduction
        // for the new count is applied. For example, going from 2 to 3 stacks at 5 per stack adds
        // 10 and subtracts 15, for a net 5 lower.
        resistEffect.OnStackChanged += delegate (EffectData effect, Character character, BattleManager battleManager, int oldNumOfStacks)
        {
            character.PhysicalResist += oldNumOfStacks * INTERROGATOR_PHYS_RES;
            character.PhysicalResist -= effect.currentStack * INTERROGATOR_PHYS_RES;
        };

        resistEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters,
            BattleManager battleManager, EffectData effect)
        {
            // The end handler restores the reduction for the stack count present at removal.
            character.PhysicalResist += effect.currentStack * INTERROGATOR_PHYS_RES;
        };

        return resistEffect;
    }

    /// <summary>
    /// Converts the total of sacrificed talents into extra Rapid Shot arrows and higher poison and
    /// spirit orb stack caps by raising global statics in place.
    /// </summary>
    public static void OnAddCurrentBonus_Harbinger(Artifact artifact, int quality, ArtifactSaveInfo saveInfo)
    {
        //Get total sacrified talent
        int totalSacrificedTalents = OtherGameDataController.getTotalSacrificedTalents();
        // Each bonus is the floored quotient of the sacrificed total by its own divisor. For
        // example, 7 sacrificed points with a divisor of 3 give 2.
        int arrowBonus = Mathf.FloorToInt(totalSacrificedTalents / HARBINGER_ARROW_PER_PTS);
        int poisonStackBonus = Mathf.FloorToInt(totalSacrificedTalents / HARBINGER_POISON_STACK_PER_PTS);
        int soulOrbStackBonus = Mathf.FloorToInt(totalSacrificedTalents / HARBINGER_SPIRIT_ORB_STACK_PER_PTS);

        //Add Rapid shot
        OtherGameDataController.RapidShotArrow += arrowBonus;

        //Add stack
        OtherGameDataController.MAX_POISON_STACK += poisonStackBonus;
        // These caps are statics on `OtherGameDataController`, so the added amounts persist until
        // something else lowers them.
        OtherGameDataController.MAX_SPIRIT_ORB_STACK += soulOrbStackBonus;
    }

    /// <summary>
    /// Boosts only `LESSER_HEAL`, by a fraction per stack of the effect carrying the artifact's key
    /// on the healed character.
    /// </summary>
    public static int OnPreHeal_VisageOfTruth(Character healedCharacter, Artifact artifact, int healAmount, string associatedSkillKey, BattleManager battleManager)
    {
        if(associatedSkillKey == "LESSER_HEAL")
        {
            int charClementStack = healedCharacter.getNumOfStacksByEffectKey(artifact.Key);

            if(charClementStack > 0)
            {
                float healBonus = artifact.isDivine ? VISAGE_OF_TRUTH_LESSER_HEAL_BONUS_DIVINE : VISAGE_OF_TRUTH_LESSER_HEAL_BONUS;

                // For example, 2 stacks with a 0.1 bonus give a multiplier of 1.2, so a 100 heal
                // becomes 120. With no stacks, the heal is returned unchanged.
                float healMulti = 1 + (charClementStack * healBonus);
                healAmount = Mathf.RoundToInt(healAmount * healMulti);
            }
        }

        return healAmount;
    }

    public static void OnCast_VisageOfTruth(List<Character> characters, Artifact artifact, Character characterInput, List<Character> targets,
        Skill skill, BattleManager battleManager)
    {
        // Casting `LESSER_HEAL` adds the Visage of Truth effect to each target. Those are the
        // stacks that `OnPreHeal_VisageOfTruth` counts on later heals.
        if (skill.Key == "LESSER_HEAL")
        {
            //Apply effect
            foreach(Character character in targets)
            {
                character.AddOngoingEffect(getVisageOfTruthEffect(artifact));
            }
        }
    }
}
