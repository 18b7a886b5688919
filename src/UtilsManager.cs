using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Shared helpers: the generic effect builders driven by an OPT_EFF_* options map, the weighted
/// map rolls, key-binding text, search-string maps, tooltip links and boss set-up. Mostly static;
/// the instance (UTILM, set in Awake) holds the members the code reaches through it.
/// </summary>
public class UtilsManager : MonoBehaviour
{
    public static UtilsManager UTILM;

    #region Resolutions
    public static int X_SMALL_RESOLUTION_X = 1024;
    public static int X_SMALL_RESOLUTION_Y = 576;
    public static int SMALL_RESOLUTION_X = 1280;
    public static int SMALL_RESOLUTION_Y = 720;
    public static int MEDIUM_RESOLUTION_X = 1366;
    public static int MEDIUM_RESOLUTION_Y = 768;
    public static int LARGE_RESOLUTION_X = 1600;
    public static int LARGE_RESOLUTION_Y = 900;
    public static int X_LARGE_RESOLUTION_X = 1920;
    public static int X_LARGE_RESOLUTION_Y = 1080;
    public static int XX_LARGE_RESOLUTION_X = 2560;
    public static int XX_LARGE_RESOLUTION_Y = 1440;
    public static int XXX_LARGE_RESOLUTION_X = 3840;
    public static int XXX_LARGE_RESOLUTION_Y = 2160;
    #endregion

    #region Effect option keys
    public const string OPT_EFF_ISPERMANENT = "OPT_EFF_ISPERMANENT";
    public const string OPT_EFF_TRACKSTACKSTGT = "OPT_EFF_TRACKSTACKSTGT";
    public const string OPT_EFF_ISDISPELABLE = "OPT_EFF_ISDISPELABLE";
    public const string OPT_EFF_ISTACKABLE = "OPT_EFF_ISTACKABLE";
    public const string OPT_EFF_SHOULDSHOWICON = "OPT_EFF_SHOULDSHOWICON";
    public const string OPT_EFF_ONDISPEL_TRIGGER_ONEND = "OPT_EFF_ONDISPEL_TRIGGER_ONEND";
    public const string OPT_EFF_RESETONEXPIRE = "OPT_EFF_RESETONEXPIRE";
    public const string OPT_EFF_INITSTACK = "OPT_EFF_INITSTACK";
    public const string OPT_EFF_MAXSTACK = "OPT_EFF_MAXSTACK";
    public const string OPT_EFF_DURATIONOVERRIDE = "OPT_EFF_DURATIONOVERRIDE";
    public const string OPT_EFF_SFX_BEGIN = "OPT_EFF_SFX_BEGIN";
    public const string OPT_EFF_SFX_TICK = "OPT_EFF_SFX_TICK";
    public const string OPT_EFF_SFX_END = "OPT_EFF_SFX_END";
    public const string OPT_EFF_SFX_EXPIRE = "OPT_EFF_SFX_EXPIRE";
    public const string OPT_EFF_SFX_DISPEL = "OPT_EFF_SFX_DISPEL";
    public const string OPT_EFF_SFX_VOLUME_OVERRIDE = "OPT_EFF_SFX_VOLUME_OVERRIDE";
    public const string OPT_EFF_VFX_BEGIN = "OPT_EFF_VFX_BEGIN";
    public const string OPT_EFF_VFX_BEGIN_OFFSET_Y = "OPT_EFF_VFX_BEGIN_OFFSET_Y";
    public const string OPT_EFF_VFX_TICK = "OPT_EFF_VFX_TICK";
    public const string OPT_EFF_VFX_END = "OPT_EFF_VFX_END";
    public const string OPT_EFF_VFX_EXPIRE = "OPT_EFF_VFX_EXPIRE";
    public const string OPT_EFF_VFX_DISPEL = "OPT_EFF_VFX_DISPEL";
    #endregion

    // One-shot VFX (tick, expire, end, dispel) last this long; the begin VFX stays for the whole
    // effect and is destroyed when it ends.
    private const float ONE_SHOT_VFX_TIME = 2f;

    /// <summary>
    /// Searchable text per talent key and per artifact save id (as a string).
    /// </summary>
    public static Dictionary<string, string> talentSearchStringMap = new Dictionary<string, string>();
    public static Dictionary<string, string> artifactSaveIdSearchStringMap = new Dictionary<string, string>();

    void Awake()
    {
        UTILM = this;
    }

    #region Generic effects
    /// <summary>
    /// Builds an effect of the given skill from an OPT_EFF_* options map. Absent options keep the
    /// defaults: not permanent, stacks kept apart, dispelable, not stackable, icon shown, a dispel
    /// also ends the effect, one initial stack, no stack cap, the skill's duration.
    /// A timed effect ticks (OnTick) each time its remaining time crosses a whole second, and when
    /// the time runs out it expires (OnExpire): a permanent effect stays, restarting its time with
    /// OPT_EFF_RESETONEXPIRE, any other effect is removed from its character (or from the battle
    /// when it is a global effect), which ends it.
    /// </summary>
    public static EffectData getGenericSkillEffect(Skill skill, EffectData.EffectType type, Dictionary<string, object> options)
    {

        EffectData effect = new EffectData();
        effect.ParentSkill = skill;
        effect.type = type;
        effect.EffectIcon = skill.Icon;

        effect.isPermanent = getOption(options, OPT_EFF_ISPERMANENT, false);
        effect.trackStacksTogether = getOption(options, OPT_EFF_TRACKSTACKSTGT, false);
        effect.isDispelable = getOption(options, OPT_EFF_ISDISPELABLE, true);
        effect.isStackable = getOption(options, OPT_EFF_ISTACKABLE, false);
        effect.shouldShowIcon = getOption(options, OPT_EFF_SHOULDSHOWICON, true);
        effect.onDispelTriggerOnEnd = getOption(options, OPT_EFF_ONDISPEL_TRIGGER_ONEND, true);
        bool resetOnExpire = getOption(options, OPT_EFF_RESETONEXPIRE, false);

        effect.currentStack = getOption(options, OPT_EFF_INITSTACK, 1);
        int maxStack = getOption(options, OPT_EFF_MAXSTACK, -1);
        // A negative cap means no cap.
        effect.maxStackSize = maxStack < 0 ? int.MaxValue : maxStack;

        effect.maxDuration = getOption(options, OPT_EFF_DURATIONOVERRIDE, skill.duration);
        effect.currentDuration = effect.maxDuration;

        string sfxBegin = getOption(options, OPT_EFF_SFX_BEGIN, string.Empty);
        string sfxTick = getOption(options, OPT_EFF_SFX_TICK, string.Empty);
        string sfxEnd = getOption(options, OPT_EFF_SFX_END, string.Empty);
        string sfxExpire = getOption(options, OPT_EFF_SFX_EXPIRE, string.Empty);
        string sfxDispel = getOption(options, OPT_EFF_SFX_DISPEL, string.Empty);
        float sfxVolume = getOption(options, OPT_EFF_SFX_VOLUME_OVERRIDE, -1f);
        GameObject vfxBegin = getOption<GameObject>(options, OPT_EFF_VFX_BEGIN, null);
        float vfxBeginOffsetY = getOption(options, OPT_EFF_VFX_BEGIN_OFFSET_Y, -999f);
        GameObject vfxTick = getOption<GameObject>(options, OPT_EFF_VFX_TICK, null);
        GameObject vfxEnd = getOption<GameObject>(options, OPT_EFF_VFX_END, null);
        GameObject vfxExpire = getOption<GameObject>(options, OPT_EFF_VFX_EXPIRE, null);
        GameObject vfxDispel = getOption<GameObject>(options, OPT_EFF_VFX_DISPEL, null);

        effect.OnUpdate += (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData activeEffect) =>
        {
            float oldDuration = activeEffect.currentDuration;
            int oldTime = Mathf.FloorToInt(oldDuration);
            activeEffect.currentDuration -= deltaTime;
            activeEffect.leftOverDuration = activeEffect.currentDuration;

            if (statusIcon && !activeEffect.isPermanent && activeEffect.maxDuration > 0)
            {
                Transform overlay = statusIcon.transform.Find("RemainingTimeOverlay");
                if (overlay != null && overlay.GetComponent<Image>() != null)
                {
                    overlay.GetComponent<Image>().fillAmount = Mathf.Abs((activeEffect.currentDuration / activeEffect.maxDuration) - 1);
                }
            }

            if (Mathf.FloorToInt(activeEffect.currentDuration) < oldTime)
            {
                activeEffect.TickHandler(character, activeEffect, battleManager);
                playEffectSFX(sfxTick, sfxVolume);
                spawnEffectVFX(character, vfxTick, ONE_SHOT_VFX_TIME, null);
            }

            if (oldDuration > 0 && activeEffect.currentDuration <= 0)
            {
                activeEffect.ExpireHandler(character, activeEffect, battleManager);
                playEffectSFX(sfxExpire, sfxVolume);
                spawnEffectVFX(character, vfxExpire, ONE_SHOT_VFX_TIME, null);

                if (resetOnExpire)
                {
                    activeEffect.currentDuration += activeEffect.maxDuration;
                }
                else if (!activeEffect.isPermanent)
                {
                    if (character != null)
                    {
                        character.RemoveOngoingEffect(activeEffect, true, true);
                    }
                    else if (battleManager != null)
                    {
                        battleManager.RemoveGlobalOngoingEffect(activeEffect);
                    }
                }
            }
        };

        effect.OnBeginEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData activeEffect) =>
        {
            playEffectSFX(sfxBegin, sfxVolume);
            if (vfxBegin != null && SpriteManager.SPM != null && (character == null || character.characterModel != null))
            {
                SpriteManager.SPM.SpawnVFXInterface(character, vfxBegin, -1f, activeEffect, -999, vfxBeginOffsetY);
            }
        };

        effect.OnEndEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData activeEffect) =>
        {
            playEffectSFX(sfxEnd, sfxVolume);
            spawnEffectVFX(character, vfxEnd, ONE_SHOT_VFX_TIME, null);
            destroyEffectVFXs(activeEffect);
        };

        effect.OnDispelEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData activeEffect) =>
        {
            playEffectSFX(sfxDispel, sfxVolume);
            spawnEffectVFX(character, vfxDispel, ONE_SHOT_VFX_TIME, null);
            destroyEffectVFXs(activeEffect);
        };

        return effect;
    }

    /// <summary>
    /// The positional form: the flags in the order of the options map, then the initial stack
    /// and the stack cap (-1 for none); left-out arguments keep the same defaults as the map.
    /// </summary>
    public static EffectData getGenericSkillEffect(Skill skill, EffectData.EffectType type, bool isPermanent = false, bool trackStacksTogether = false, bool isDispelable = true, bool isStackable = false, bool shouldShowIcon = true, int initStack = 1, int maxStack = -1)
    {
        return getGenericSkillEffect(skill, type, new Dictionary<string, object>()
        {
            { OPT_EFF_ISPERMANENT, isPermanent },
            { OPT_EFF_TRACKSTACKSTGT, trackStacksTogether },
            { OPT_EFF_ISDISPELABLE, isDispelable },
            { OPT_EFF_ISTACKABLE, isStackable },
            { OPT_EFF_SHOULDSHOWICON, shouldShowIcon },
            { OPT_EFF_INITSTACK, initStack },
            { OPT_EFF_MAXSTACK, maxStack },
        });
    }

    /// <summary>
    /// Marks a summoned enemy as the minion of the named caster for as long as it lives.
    /// </summary>
    public static EffectData getGenericMinionEffect(string masterName)
    {
        Skill minionSkill = new Skill()
        {
            SkillName = "Minion",
            Key = "MINION",
        };
        EffectData effect = getGenericSkillEffect(minionSkill, EffectData.EffectType.Buff, new Dictionary<string, object>()
        {
            { OPT_EFF_ISPERMANENT, true },
            { OPT_EFF_ISDISPELABLE, false },
            { OPT_EFF_ISTACKABLE, false },
        });
        effect.descriptionOverride = new List<string>() { string.Format("[s]Minion of {0}", masterName) };
        return effect;
    }

    /// <summary>
    /// A shield on the target: it absorbs damage up to its value for its duration, after every
    /// other reduction. The amount is multiplied by each given multiplier and, for a party
    /// caster, by the shield-done bonus and the target's shield-receive rate. A shield that
    /// absorbs all it held breaks and is removed.
    /// </summary>
    public EffectData getGenericShieldEffect(Character caster, Character target, string name, string key, Sprite icon, float duration, float shieldAmount = 0, List<float> multipliers = null, bool isDispelable = true, bool isStackable = false, bool isEnemyShield = false)
    {
        Skill shieldSkill = new Skill()
        {
            SkillName = name,
            Key = key,
            Icon = icon,
            duration = duration,
        };
        EffectData effect = getGenericSkillEffect(shieldSkill, EffectData.EffectType.Buff, new Dictionary<string, object>()
        {
            { OPT_EFF_ISPERMANENT, false },
            { OPT_EFF_ISDISPELABLE, isDispelable },
            { OPT_EFF_ISTACKABLE, isStackable },
        });
        effect.characterisic = EffectData.EffectCharacterisic.Shield;

        float amount = shieldAmount;
        if (multipliers != null)
        {
            foreach (float multi in multipliers)
            {
                amount *= multi;
            }
        }
        if (!isEnemyShield)
        {
            amount *= OtherGameDataController.currentShieldDoneMulti;
            if (target != null)
            {
                amount *= target.shieldReceivePercent;
            }
        }
        effect.currentShieldValue = Mathf.RoundToInt(amount);

        effect.OnCharacterPreDamage += (Character character, EffectData activeEffect, DamageData damageData, BattleManager battleManager) =>
        {
            if (activeEffect.currentShieldValue <= 0 || damageData.Amount <= 0)
            {
                return damageData;
            }
            int absorbed = Mathf.Min(damageData.Amount, Mathf.RoundToInt(activeEffect.currentShieldValue));
            damageData.Amount -= absorbed;
            activeEffect.currentShieldValue -= absorbed;
            if (damageData.Amount <= 0)
            {
                damageData.minimumOne = false;
            }
            if (activeEffect.currentShieldValue <= 0)
            {
                activeEffect.currentShieldValue = 0;
                character.ProcShieldFullyAbsorbHandlers(activeEffect, Mathf.RoundToInt(amount));
                character.RemoveOngoingEffect(activeEffect, true, true);
            }
            return damageData;
        };
        return effect;
    }

    /// <summary>
    /// The environment effect a level names by key, or null for a key that names none.
    /// </summary>
    public static EffectData getEnvEffectByKey(string key)
    {
        switch (key)
        {
            case "STONE_FEET": return BossDataController.BDM.getStoneFeetEffect();
            case "MASTER_OF_BEASTS": return BossDataController.BDM.getMasterOfBeastsEffect();
            case "STRESS": return BossDataController.BDM.getStressEffect();
            case "SAVE_THE_SPIRIT": return BossDataController.BDM.getSaveTheSpiritEnvEffect();
            case "ACTIVATE_TOTEM": return BossDataController.getActivateTotemEffect();
            case "BEHIND_ENEMY_LINES": return BossDataController.getBehindEnemyLineEffect();
            case "UNSTABLE_CONCOCTION": return BossDataController.getUnstableConcotionEffect();
            case "TIME_WARP": return BossDataController.BDM.getTimeWarpEffect();
            case "DISRUPTION": return BossDataController.getDiscruptionEffect();
            case "MERCILESS_PRESENCE": return BossDataController.BDM.getMercliessPresenceEffect();
            case "THE_REVERSE": return BossDataController.BDM.getTheReverseEffect();
            case "MANA_DEFICIENCY": return BossDataController.getManaDeficiencyEffect();
            case "MANA_SURPLUS": return BossDataController.getManaSurplusEffect();
            case "HEALTH_LINK": return BossDataController.BDM.getHealthLinkEffect();
            case "RUNE_CHAMBER": return BossDataController.getRuneChamberEffect();
            case "TWIN_ELEMENT_RING": return BossDataController.getTwinElementRingEffect();
            case "CURSE_OF_THE_HEARTLESS": return BossDataController.getCursedOfTheHeartlessEffect();
            case "CURSE_OF_THE_HOPELESS": return BossDataController.getCursedOfTheHopelessEffect();
            case "CURSE_OF_THE_MINDLESS": return BossDataController.getCursedOfTheMindlessEffect();
            case "ORRA_REQUEST": return BossDataController.getOrraRequestEnvEffect();
            case "MANAVOID": return OtherGameDataController.GDM.getManaVoidEffect();
            case "MANA_VOID": return OtherGameDataController.GDM.getManaVoidEffect();
            case "CORRUPTION": return BossDataController.BDM.getCorruptionEffect();
            case "SOUL_LINK": return BossDataController.BDM.getSoulLinkEffect();
            case "FRENZY": return BossDataController.BDM.getFrenzyEffect();
            case "NULL_MAGIC": return OtherGameDataController.GDM.getNullMagicEffect();
            case "SWAP": return OtherGameDataController.GDM.getSwapEffect();
            case "SOUL_REVENGE": return OtherGameDataController.GDM.getSoulRevengeEffect();
            case "TOGETHER_WE_STAND": return BossDataController.BDM.getTogetherEffect();
            // day first, turning to night and back every 20 seconds
            case "DAYNIGHT": return OtherGameDataController.GDM.getDayEnvironmentEffect(20);
            default: return null;
        }
    }

    public static bool hasBuffs(List<EffectData> effects)
    {
        return effects.Any(effect => effect.type == EffectData.EffectType.Buff);
    }

    private static T getOption<T>(Dictionary<string, object> options, string key, T defaultValue)
    {
        object value;
        if (!options.TryGetValue(key, out value) || value == null)
        {
            return defaultValue;
        }
        if (value is T)
        {
            return (T)value;
        }
        return (T)Convert.ChangeType(value, typeof(T));
    }

    private static void playEffectSFX(string key, float volume)
    {
        if (!string.IsNullOrEmpty(key))
        {
            AudioManager.PlayOneShotAudio(key, volume);
        }
    }

    private static void spawnEffectVFX(Character character, GameObject vfx, float duration, EffectData effect)
    {
        if (vfx != null && SpriteManager.SPM != null && (character == null || character.characterModel != null))
        {
            SpriteManager.SPM.SpawnVFXInterface(character, vfx, duration, effect);
        }
    }

    private static void destroyEffectVFXs(EffectData effect)
    {
        foreach (GameObject vfx in effect.VFXs)
        {
            if (vfx != null)
            {
                Destroy(vfx);
            }
        }
        effect.VFXs.Clear();
    }
    #endregion

    #region Rolls
    /// <summary>
    /// Picks one key of a key-to-weight map, each with the chance weight / total weight.
    /// </summary>
    public static int rollGenericAmountMap(Dictionary<int, float> weightedAmounts)
    {
        return rollWeighted(weightedAmounts);
    }

    public static string rollGenericStringMap(Dictionary<string, float> weightedStrings)
    {
        return rollWeighted(weightedStrings);
    }

    public static bool rollGenericBooleanMap(Dictionary<bool, float> weightedBooleans)
    {
        return rollWeighted(weightedBooleans);
    }

    private static T rollWeighted<T>(Dictionary<T, float> weights)
    {
        float total = weights.Values.Sum();
        float roll = UnityEngine.Random.Range(0f, total);
        T last = default(T);
        foreach (KeyValuePair<T, float> pair in weights)
        {
            last = pair.Key;
            if (pair.Value <= 0)
            {
                continue;
            }
            if (roll < pair.Value)
            {
                return pair.Key;
            }
            roll -= pair.Value;
        }
        return last;
    }
    #endregion

    #region Key bindings
    /// <summary>
    /// Skill slot index (from 0) to its default key: 1, 2, 3 ... on the number row.
    /// </summary>
    public static KeyCode getDefaultKeyCodeBindings(int index)
    {
        return KeyCode.Alpha1 + index;
    }

    /// <summary>
    /// The short label shown on a hotkey: number keys as their digit, numpad keys as Num and the
    /// digit, mouse buttons as M and the button, other keys by name.
    /// </summary>
    public static string formatKeyCodeTxt(KeyCode key)
    {
        string name = key.ToString();
        if (name.StartsWith("Alpha"))
        {
            return name.Substring("Alpha".Length);
        }
        if (name.StartsWith("Keypad"))
        {
            return "Num" + name.Substring("Keypad".Length);
        }
        if (name.StartsWith("Mouse"))
        {
            int button;
            if (int.TryParse(name.Substring("Mouse".Length), out button))
            {
                return "M" + (button + 1);
            }
        }
        return name;
    }
    #endregion

    #region Search strings
    /// <summary>
    /// Stores the searchable text (name and description lines) of a player's artifact under its
    /// save id.
    /// </summary>
    public static void addorRefreshArtifactToSearchMap(ArtifactSaveInfo saveInfo)
    {
        Artifact artifact = ArtifactDataController.ADM.getArtifactByKey(saveInfo.ArtifactKey);
        if (artifact == null)
        {
            return;
        }
        List<string> lines = OtherGameDataController.getDescriptionByArtifact(artifact, saveInfo.hiddenQuality, true, saveInfo, false, false);
        string text = string.Format("{0} {1}", artifact.getArtifactName(saveInfo), string.Join(Environment.NewLine, lines.ToArray()));
        artifactSaveIdSearchStringMap[saveInfo.savedArtifactId.ToString()] = text;
    }

    /// <summary>
    /// Fills the artifact search map for the whole inventory, a few artifacts a frame. Without
    /// refreshAll only artifacts not yet in the map are added.
    /// </summary>
    public static IEnumerator LoadCurrentInventorySearchString(bool refreshAll)
    {
        List<ArtifactSaveInfo> saved = new List<ArtifactSaveInfo>(PlayerDataController.PDM.currentPlayerData.ArtifactSaveData);
        int done = 0;
        foreach (ArtifactSaveInfo saveInfo in saved)
        {
            if (refreshAll || !artifactSaveIdSearchStringMap.ContainsKey(saveInfo.savedArtifactId.ToString()))
            {
                addorRefreshArtifactToSearchMap(saveInfo);
                done++;
                if (done % 20 == 0)
                {
                    yield return null;
                }
            }
        }
    }
    #endregion

    #region Tooltips
    /// <summary>
    /// Turns each link token in the lines (a tooltip prefix of GlobalConfigManager and a key, e.g.
    /// SKILL_RENEW) into the named talent's or skill's name, linked under the token so hovering it
    /// shows its tooltip (see checkTalentLevelItemInfoHover). With addToolTipHover false the name
    /// is shown without the link. A key with no talent or skill (and every OTHER_ key) shows as its
    /// words: OTHER_GATHERED_WIND as "Gathered Wind".
    /// </summary>
    public static List<string> addHoverTooltip(List<string> lines, bool addToolTipHover = true)
    {
        Regex token = new Regex(string.Format(@"(?<!"")\b({0}|{1}|{2})([A-Z0-9_]+)", GlobalConfigManager.TOOLTIP_TALENT_TOOLTIP, GlobalConfigManager.TOOLTIP_SKILL_TOOLTIP, GlobalConfigManager.TOOLTIP_OTHER_TOOLTIP));
        return lines.Select(line => token.Replace(line, match =>
        {
            string name = getLinkTokenName(match.Groups[1].Value, match.Groups[2].Value);
            return addToolTipHover ? string.Format("<link=\"{0}\">{1}</link>", match.Value, name) : name;
        })).ToList();
    }

    static string getLinkTokenName(string prefix, string key)
    {
        Talent talent = prefix == GlobalConfigManager.TOOLTIP_TALENT_TOOLTIP && TalentDataController.TDM != null ? TalentDataController.TDM.FindTalentByKey(key) : null;
        Skill skill = prefix == GlobalConfigManager.TOOLTIP_SKILL_TOOLTIP && SkillDataController.SDM != null ? SkillDataController.SDM.getSkillByKey(key) : null;
        if (talent != null)
        {
            return talent.TalentName;
        }
        if (skill != null)
        {
            return skill.SkillName;
        }
        return System.Globalization.CultureInfo.InvariantCulture.TextInfo.ToTitleCase(key.ToLowerInvariant().Replace('_', ' '));
    }

    /// <summary>
    /// Called every frame by the views that show linked text: when the pointer moves onto a
    /// talent link the talent's level is shown in a tooltip, and when it leaves the tooltip is
    /// cleared. selectedTooltipIndex keeps the link under the pointer (-1 for none).
    /// </summary>
    public static void checkTalentLevelItemInfoHover(TMP_Text text, ref int selectedTooltipIndex, Camera cam, RectTransform rectTransform)
    {
        if (text == null)
        {
            return;
        }
        int linkIndex = TMP_TextUtilities.FindIntersectingLink(text, Input.mousePosition, cam);
        if (linkIndex == selectedTooltipIndex)
        {
            return;
        }
        selectedTooltipIndex = linkIndex;
        if (linkIndex == -1)
        {
            TooltipUIManager.clearAllTooltip();
            return;
        }
        string linkId = text.textInfo.linkInfo[linkIndex].GetLinkID();
        if (linkId.StartsWith(GlobalConfigManager.TOOLTIP_TALENT_TOOLTIP))
        {
            Talent talent = TalentDataController.TDM.FindTalentByKey(linkId.Substring(GlobalConfigManager.TOOLTIP_TALENT_TOOLTIP.Length));
            if (talent != null)
            {
                TooltipUIManager.displayTextTooltip(rectTransform, string.Format("{0}: level {1}/{2}", talent.TalentName, PlayerDataController.PDM.getTalentCurrentLevel(talent.Key), talent.maxLevel));
            }
        }
    }

    /// <summary>
    /// Screen position to GUI position: GUI y grows downward from the top.
    /// </summary>
    public Vector2 ScreenToGUIPoint(Vector2 input)
    {
        return new Vector2(input.x, Screen.height - input.y);
    }
    #endregion

    #region Scenes, levels and zones
    /// <summary>
    /// The BattleManager of the loaded scene, found on its root object named "BattleManager", or
    /// null outside a battle.
    /// </summary>
    public static BattleManager getCurrentSceneBattleManager()
    {
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
        {
            if (root.name == "BattleManager" && root.GetComponent<BattleManager>() != null)
            {
                return root.GetComponent<BattleManager>();
            }
        }
        return null;
    }

    /// <summary>
    /// The chaos view of a level opens once a chaos crystal has been acquired and the level was
    /// beaten on Insane; for a dungeon, once the dungeon was beaten.
    /// </summary>
    public static bool isChaosViewUnlocked(bool isDungeon, int id)
    {
        if (!PlayerDataController.PDM.currentPlayerData.firstChaosCrystalAcquried)
        {
            return false;
        }
        LevelCompleteionSaveInfo saveInfo = PlayerDataController.PDM.getLevelSaveInfoByid(id, isDungeon);
        if (saveInfo == null)
        {
            return false;
        }
        return isDungeon ? saveInfo.NormalDone : saveInfo.InsaneDone;
    }

    /// <summary>
    /// Experience multiplier of a fight with chaos: each chaos tier adds the depth monster-level
    /// experience rate; without chaos it is 1.
    /// </summary>
    public static float getHardcoreExpMulti(int suggestedLevel, int chaosTier)
    {
        if (chaosTier <= 0)
        {
            return 1f;
        }
        return 1f + chaosTier * GlobalConfigManager.DEPTH_ML_XP_MULTI;
    }

    /// <summary>
    /// The localization key of a zone's title.
    /// </summary>
    public static string getZoneTitleByZoneType(Zone.ZoneType zoneType)
    {
        return "ZONE_TITLE_" + zoneType.ToString();
    }

    /// <summary>
    /// Shows the menu tutorial a battle asked for (the chaos crystal or the Midnight Zone one).
    /// Returns true when one was shown.
    /// </summary>
    public static bool DisplayTUT()
    {
        ScreenManager screenManager = FindObjectOfType<ScreenManager>();
        if (screenManager == null)
        {
            return false;
        }
        if (OtherGameDataController.shouldShowChaosTUT)
        {
            OtherGameDataController.shouldShowChaosTUT = false;
            screenManager.showTutMutationModal();
            return true;
        }
        if (OtherGameDataController.shouldShowMidNightTUT)
        {
            OtherGameDataController.shouldShowMidNightTUT = false;
            screenManager.showTUT_ExploreModal();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Scrolls a vertical scroll view so the target sits offset units below the top of the view,
    /// after the layout of this frame is done.
    /// </summary>
    public static IEnumerator SnapTo(ScrollRect scrollRect, RectTransform contentPanel, RectTransform target, float offset)
    {
        yield return new WaitForEndOfFrame();
        Canvas.ForceUpdateCanvases();
        float relativePosition = scrollRect.transform.InverseTransformPoint(contentPanel.position).y - scrollRect.transform.InverseTransformPoint(target.position).y;
        Vector2 anchored = contentPanel.anchoredPosition;
        anchored.y = relativePosition - offset;
        contentPanel.anchoredPosition = anchored;
    }
    #endregion

    #region Bosses
    /// <summary>
    /// Sets up the character as the given boss at the given difficulty: its stats from the
    /// difficulty data, then the monster mods of the boss and of the level's chaos, and in a depth
    /// room the depth's chaos and its ongoing depth effects, each through its boss modification.
    /// </summary>
    public static Character getBossCharacterByBoss(BattleManager battleManager, Character character, Boss boss, int difficulty, bool isDungeon)
    {
        BossDifficultyData data = boss.Difficulties[difficulty];

        character.BattleManager = battleManager;
        character.BossObj = boss;
        character.isEnemy = true;
        character.isBoss = boss.Type == Boss.BossType.Boss;
        character.characterName = boss.BossName;
        character.description = boss.Description;
        character.characterType = boss.characterType;

        character.baseHealth = data.BaseHealth;
        character.maxHealth = data.BaseHealth;
        character.currentHealth = data.BaseHealth;
        character.HPregenPerSecond = data.BaseHealthRegen;

        character.baseSpellPower = data.BaseSpellPower;
        character.baseAttackSpeed = data.BaseAttackSpeed;
        character.attackSpeed = data.BaseAttackSpeed;
        character.initalAttackDelay = data.initalAttackDelay;

        character.baseDamage = data.PhysicalDmg;
        character.baseFireDamage = data.FireDmg;
        character.baseIceDamage = data.IceDmg;
        character.baseLightningDamage = data.LightningDmg;
        character.baseNemesisDamage = data.NemesisDmg;

        character.PhysicalDmgMulti = data.PhysicalDmgMulti;
        character.FireDmgMulti = data.FireDmgMulti;
        character.IceDmgMulti = data.IceDmgMulti;
        character.LightningDmgMulti = data.LightningDmgMulti;
        character.NemesisDmgMulti = data.NemesisDmgMulti;

        character.PhysicalDmgTaken = data.PhysicalDmgTaken;
        character.FireDmgTaken = data.FireDmgTaken;
        character.IceDmgTaken = data.IceDmgTaken;
        character.LightningDmgTaken = data.LightningDmgTaken;
        character.NemesisDmgTaken = data.NemesisDmgTaken;

        character.PhysicalResist = data.PhysicalResist;
        character.FireResist = data.FireResist;
        character.IceResist = data.IceResist;
        character.LightningResist = data.LightningResist;
        character.NemesisResist = data.NemesisResist;

        character.enemyDodgeChance = data.BaseDodgeChance;
        character.enemyBlockChance = data.BaseBlockhance;

        foreach (MonsterModSaveAttribute modAttribute in boss.monsterModAttributes)
        {
            MonsterModManager.MMC.getBaseAttributeByType(modAttribute.modType).BossModificationHandler(modAttribute, battleManager, character, boss);
        }

        bool isDepthRoom = LevelDataController.LDM.CurrentLevel != null && LevelDataController.LDM.CurrentLevel.isDepthRoom && DepthDataManager.currentDepth != null;
        if (isDepthRoom)
        {
            DepthSaveInfo depthSaveInfo = DepthDataManager.getDepthSaveInfoByTier(DepthDataManager.currentDepth.currentTier);
            if (depthSaveInfo != null)
            {
                foreach (MonsterModSaveAttribute chaosAttribute in depthSaveInfo.chaosAttributes)
                {
                    MonsterModManager.MMC.getBaseAttributeByType(chaosAttribute.modType).BossModificationHandler(chaosAttribute, battleManager, character, boss);
                }
            }
            foreach (EffectData depthEffect in DepthDataManager.currentDepth.currentEffects)
            {
                depthEffect.BossModificationHandler(depthEffect, battleManager, character, boss);
            }
        }
        else
        {
            int levelId = -1;
            if (isDungeon && LevelDataController.LDM.CurrentDungeon != null)
            {
                levelId = LevelDataController.LDM.CurrentDungeon.Id;
            }
            else if (LevelDataController.LDM.CurrentLevel != null)
            {
                levelId = LevelDataController.LDM.CurrentLevel.Id;
            }
            List<MonsterModSaveAttribute> chaosAttributes = MonsterModManager.MMC.getChaosAttributesByLevelId(levelId, isDungeon);
            if (chaosAttributes != null)
            {
                foreach (MonsterModSaveAttribute chaosAttribute in chaosAttributes)
                {
                    MonsterModManager.MMC.getBaseAttributeByType(chaosAttribute.modType).BossModificationHandler(chaosAttribute, battleManager, character, boss);
                }
            }
        }

        return character;
    }

    /// <summary>
    /// Gives a boss model the boss's colour shift, when it has one, on every sprite.
    /// </summary>
    public static void setBossColor(GameObject model, Boss boss)
    {
        if (model == null || !boss.hasColorShift)
        {
            return;
        }
        foreach (SpriteRenderer spriteRenderer in model.GetComponentsInChildren<SpriteRenderer>(true))
        {
            _2dxFX_ColorChange color = spriteRenderer.gameObject.GetComponent<_2dxFX_ColorChange>();
            if (color == null)
            {
                color = spriteRenderer.gameObject.AddComponent<_2dxFX_ColorChange>();
            }
            color._Alpha = boss._Alpha;
            color._Tolerance = boss._Tolerance;
            color._HueShift = boss._HueShift;
            color._Saturation = boss._Saturation;
            color._ValueBrightness = boss._ValueBrightness;
            color._Color = boss._Color;
        }
    }

    /// <summary>
    /// Sets the opacity of every sprite of a boss model (0 hides it, as in stealth), over half a
    /// second when fade is set, and gives it the boss's colour.
    /// </summary>
    public static void setBossSprites(GameObject model, Boss boss, float alpha, bool fade)
    {
        if (model == null)
        {
            return;
        }
        setBossColor(model, boss);
        foreach (SpriteRenderer spriteRenderer in model.GetComponentsInChildren<SpriteRenderer>(true))
        {
            if (fade && UTILM != null)
            {
                UTILM.StartCoroutine(fadeSprite(spriteRenderer, alpha, 0.5f));
            }
            else
            {
                Color color = spriteRenderer.color;
                color.a = alpha;
                spriteRenderer.color = color;
            }
        }
    }

    private static IEnumerator fadeSprite(SpriteRenderer spriteRenderer, float alpha, float time)
    {
        float startAlpha = spriteRenderer.color.a;
        float elapsed = 0f;
        while (elapsed < time && spriteRenderer != null)
        {
            elapsed += Time.deltaTime;
            Color color = spriteRenderer.color;
            color.a = Mathf.Lerp(startAlpha, alpha, Mathf.Clamp01(elapsed / time));
            spriteRenderer.color = color;
            yield return null;
        }
    }
    #endregion
}
