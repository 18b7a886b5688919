/*
 * Runs one battle scene: it sets up the four-member party and three enemy slots, drives
 * auto-attacks, boss skill choice and skill casts, and keeps a list of battlefield-wide (global)
 * effects with their status icons. When a side is wiped out it settles loot, experience and the
 * scene change. Awake starts SetUpGameBoard, which builds the slot layout, enemy UI and enemies.
 * startEngageAnimation, or engageNextFloor on later dungeon floors, then starts the per-member
 * attack coroutines and each enemy's BossAttack and BossSelectSkill coroutines. Hits, crits and
 * casts are fanned out through Handler calls to talents, equipped artifacts, enemy artifacts,
 * ongoing effects and boss difficulty data; enemyDefeated and playerDied end the fight, and for a
 * dungeon transitionToSuccessScene loops back into SetUpGameBoard. Much state sits in shared
 * singletons such as LevelDataController.LDM and PlayerDataController.PDM, and several methods
 * shuffle currentCharacters in place, so code must not rely on its order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CustomArrayExtensions;
using System.Linq;
using DG.Tweening;

/// <summary>
/// When isDummy is set, Awake stops right after resetting Time.timeScale and Update returns at
/// once, so no board is built and no per-frame UI refresh or global-effect ticking happens; only
/// methods called directly still do anything.
/// </summary>
public class BattleManager : MonoBehaviour
{
    #region #EventHanler

    /// <summary>
    /// Three events let other objects react to casts and to effects starting or ending; each is
    /// raised only through its matching Handler method below.
    /// </summary>
    public delegate void OnCastEventHandler(Character caster, List<Character> targets, Skill skill);
    public event OnCastEventHandler OnCast;
    public delegate void OnEffectAddEventHandler(Character character, EffectData effect);
    public event OnEffectAddEventHandler OnEffectStart;
    public delegate void OnEffectRemoveEventHandler(Character character, EffectData effect);
    public event OnEffectRemoveEventHandler OnEffectEnd;
    /// <summary>
    /// With no subscriber the event field is null and the call does nothing, so callers can raise
    /// it unconditionally.
    /// </summary>
    public void OnCastHandler(Character caster, List<Character> targets, Skill skill)
    {
        if (OnCast != null) OnCast.Invoke(caster, targets, skill);
    }

    public void OnEffectStartHandler(Character character, EffectData effect)
    {
        if (OnEffectStart != null) OnEffectStart.Invoke(character, effect); //把此event事件投射到外部接收(如:revive event等) 
    }

    public void OnEffectEndHandler(Character character, EffectData effect)
    {
        if (OnEffectEnd != null) OnEffectEnd.Invoke(character, effect);
    }

    #endregion

    public bool isDummy = false;
    public bool isDungeon = false;
    /// <summary>
    /// While false, selectBoss ignores every call, so enemy target switching by click or by code is
    /// frozen.
    /// </summary>
    [SerializeField]
    public bool canSelect = true;
    /// <summary>
    /// Zero-based index of the dungeon floor being fought. transitionToSuccessScene increments it
    /// after a win, and reaching maxFloor ends the dungeon. On any floor above 0, SetUpGameBoard
    /// engages at once through engageNextFloor instead of showing the engage button.
    /// </summary>
    public int currentFloor = 0;
    public int maxFloor = 0;
    //每關數的boss
    private List<Character> AllEnemies = new List<Character>();

    /// <summary>
    /// engageNextFloor destroys every object listed here and empties the list when a new dungeon
    /// floor starts.
    /// </summary>
    public List<GameObject> AllCurrentSkillPrefabs = new List<GameObject>();

    /// <summary>
    /// Read once in Awake from the DISPLAY_MAX_HEALTH player pref, where 1 means on; Update then
    /// shows party health as "current / max" instead of the current value alone.
    /// </summary>
    private bool _displayMaximumHealth;
    public ProgressSceneLoader ProgressSceneLoader;
    public SkillListUIManager SkillListUIManager;
    public GUIController ToolTipController;
    public Camera cam;
    public GameObject StatusIconContainer;
    public GameObject StatusIconPrefab;
    public BattleFieldItemManager BattleFieldItemManager;
    public BattleScreenUIManager BattleScreenUIManagerObj;
    public BattleTimeProcManager BattleTimeProcManager;
    public BattleTutorialManager BattleTutorialManager;
    public BattlePartyPositionManager BattlePartyPositionManager;

    public TrainingDummyUIController TrainingDummyUIController;
    public TimeManager BattleTimeManager;
    /// <summary>
    /// Holds the enumerator from BattleTimeProcManager.ProcTalentAndArtifacts, created and started
    /// in engageBoss.
    /// </summary>
    IEnumerator BattleTimeProcCorountine;
    public Text currentEnemyName;
    public Text currentEnemyModsText;
    public Text currentEnemyHealthBarText;
    public GameObject currentEnemyHPSlider;
    /// <summary>
    /// The slot that party auto-attacks hit and that RAPID_SHOT and CHAOS_STRIKE aim at. selectBoss
    /// sets it, and the dungeon floor advance clears it to null.
    /// </summary>
    public EnemyContainer currentEnemyContainer;
    /// <summary>
    /// True once the fight has started. skillCast refuses every cast while it is false, and
    /// putBossInContainer starts a newly placed enemy's coroutines only when it is true.
    /// </summary>
    public bool engaged = false;
    /// <summary>
    /// Set as soon as startEngageAnimation begins, so further presses only hide the button instead
    /// of starting engageBoss again.
    /// </summary>
    public bool isInEngageAnimation = false;
    /// <summary>
    /// startEngageAnimation does nothing until this is true; SetUpGameBoard sets it only when no
    /// initial tutorial is pending.
    /// </summary>
    public bool isReadyForEngage = false;
    /// <summary>
    /// Latch that lets the victory path at the end of enemyDefeated run once per floor;
    /// engageNextFloor clears it for the next floor.
    /// </summary>
    public bool allBossAlreadyDefeated = false;
    public GameObject EnemyUIPrefab;

    public GameObject EnemyUIContainer;
    public GameObject LevelBossMidPlaceModelContainer;
    public GameObject LevelMnionLeftPlaceModelContainer;
    public GameObject LevelMnionRightPlaceModelContainer;

    public GameObject CharacerContainer;
    public GameObject EngageBtn;

    public GameObject characterContainers;

    /// <summary>
    /// The party is four fixed slots: Tank, DPS1 (Berzerker), DPS2 (Ranger) and Healer.
    /// attackFinished, playerDied and selectPlayer map characterType to these fields, each with its
    /// own health bar, background and selection icon.
    /// </summary>
    public Character Tank;
    public Text tankHealthBarText;
    public Image tankHealthBar;
    public Image tankHealthBarBkg;
    public GameObject tankSelectionIcon;

    public Character DPS1;
    public Text DPS1HealthBarText;
    public Image DPS1HealthBar;
    public Image DPS1HealthBarBkg;
    public GameObject DPS1SelectionIcon;

    public Character DPS2;
    public Text DPS2HealthBarText;
    public Image DPS2HealthBar;
    public Image DPS2HealthBarBkg;
    public GameObject DPS2SelectionIcon;

    public Character Healer;
    public Text healerHealthBarText;
    public Image healerHealthBar;
    public Image healerHealthBarBkg;
    public GameObject healerSelectionIcon;

    /// <summary>
    /// Rebuilt in SetUpGameBoard with the four party members. bossSelectAutoAttackTarget,
    /// bossAttackFinished and DealDamagetoRandomCharacter shuffle it in place, so its index order
    /// changes during combat.
    /// </summary>
    public List<Character> currentCharacters = new List<Character>();

    /// <summary>
    /// The party member that single-target player skills aim at; skillCast adds it to skill.targets
    /// for every non-AOE skill.
    /// </summary>
    public Character currentSelectedCharacter;
    public ManaManager ManaManager;
    public GameObject TreasureChestContainer;
    public GameObject ArtifactVFXAllBossSpawnArea;
    public BattleBetaInfoManager BattleBetaInfoManager;

    public GameObject EnvironmentBkg;
    public Light mainLight;
    public List<GameObject> nightLights;
    public bool tutSwitchShown;
    /// <summary>
    /// checkAchievement reads hasGumpHealed, isDay, isNight and tolmonMaxStress when an Insane
    /// level is won; each unlocks its achievement from its value at that moment.
    /// </summary>
    public bool hasGumpHealed;
    public bool hasBeenHitBySunBurst;
    public bool isDay;
    public bool isNight;
    public bool tolmonMaxStress;
    /// <summary>
    /// Room taken from LevelGeneration when the map is generated; enterRoomByPos marks it visited
    /// before moving to the next room.
    /// </summary>
    private Room currentRoom;
    public GameObject mapButton;
    public GameObject DungeonMapModalMapContainer;
    #region #WorldEvent
    // a list containing all current Global world effect

    public bool norrixNoSoul = true;
    /// <summary>
    /// These flags start true and are read by checkAchievement; the matching achievement is granted
    /// unless a flag has been set false by the time the level is won.
    /// </summary>
    public bool norrixMaxSoul = true;
    public bool tolmonNoStress = true;
    public bool mirrorHealerLast = true;

    /// <summary>
    /// Effects on the battlefield as a whole rather than on one character. addOngoingGlobalEffect
    /// keeps it ordered by type, dispelability and AppliedTime, setUpTotalStatusIcon re-sorts it in
    /// place, and RemoveAllOngoingEnvironmentalEffect replaces it with a filtered copy, so a
    /// reference held from getOngoingGlobalEffects() can go out of date.
    /// </summary>
    List<EffectData> globalEffects = new List<EffectData>();



    /// <summary>
    /// Moved every frame by moveProjecttiles toward their target; an entry whose GameObject has
    /// been destroyed is dropped on the next frame.
    /// </summary>
    public List<Projectile> playerProjectiles = new List<Projectile>();


    /// <summary>
    /// Each party member's auto-attack bar. attack(character) returns the enumerator stored in the
    /// matching coroutine field below, so that exact enumerator can be stopped later.
    /// </summary>
    public CastBar TankAttackBar;
    public CastBar BerzerkerAttackBar;
    public CastBar RangerAttackBar;
    public CastBar HealerAttackBar;

    /// <summary>
    /// Kept so playerDied and engageNextFloor can stop the running enumerator; attackFinished
    /// replaces each one with a fresh enumerator after every swing.
    /// </summary>
    IEnumerator TankAttackCoroutine;
    IEnumerator BerzerkerAttackCoroutine;
    IEnumerator RangerAttackCoroutine;
    IEnumerator HealerAttackCoroutine;
    #endregion
    #region #Skill&Rotation
    /// <summary>
    /// True while transitionToSuccessScene runs its victory sequence; it is cleared before the
    /// success scene loads or before the next floor's setup.
    /// </summary>
    public bool isInAnimation = false;

    /// <summary>
    /// Broadcasts a finished cast to everything that reacts to casts. For a boss cast it clears the
    /// caster's isCasting, starts its exhaustion timer and calls talent and artifact
    /// EnemyCastHandler plus the level's enemy artifact CastHandler. For a player cast it calls
    /// talent and artifact CastHandler, each party effect's OnCastEffect, global effect
    /// CastHandler, every enemy's difficulty CastHandler and each enemy effect's OnCastEffect.
    /// Talents whose Key is in excludeTalentKeys are skipped either way; an empty list skips none.
    /// </summary>
    public void procSkillCastHandlers(bool isBoss, Character castedCharacter, Skill skill, List<string> excludeTalentKeys)
    {
        if (isBoss)
        {
            //proc cast for buff/debuff of player
            castedCharacter.isCasting = false;
            // BossSelectSkill only counts this down, and chooses no skill, while it stays above
            // zero.
            castedCharacter.exHaustedTimeLeft = castedCharacter.maxExhausted;
            foreach (Talent talent in TalentDataController.TDM.talentData.Talents)
            {
                if (excludeTalentKeys.Contains(talent.Key))
                {
                    continue;
                }
                if (talent.currentLevel > 0)
                {
                    talent.EnemyCastHandler(currentCharacters, talent, null, skill.targets, skill, this);
                }
            }
            foreach (Artifact artifact in PlayerDataController.PDM.getEquippedArtifacts(false))
            {
                artifact.EnemyCastHandler(currentCharacters, artifact, null, skill.targets, skill, this);
            }
            // Enemy artifacts come from CurrentLevel, so they are skipped when no level is set.
            if(LevelDataController.LDM.CurrentLevel != null)
            {
                foreach (ArtifactSaveInfo artifact in LevelDataController.LDM.CurrentLevel.enemyArtifacts)
                {
                    Artifact currentEnemyArtifact = ArtifactDataController.ADM.getArtifactByKey(artifact.ArtifactKey);
                    currentEnemyArtifact.CastHandler(currentCharacters, currentEnemyArtifact, castedCharacter, skill.targets, skill, this);
                }
            }
            // Turns off the incoming-target arrows that BossTryCastSkill showed when the cast
            // began, once a cast with targets lands.
            if (skill.targets.Count > 0)
            {
                setSelectionSignalOffAll();
            }
        }
        if (!isBoss)
        {
            foreach (Talent talent in TalentDataController.TDM.talentData.Talents)
            {
                if (excludeTalentKeys.Contains(talent.Key))
                {
                    continue;
                }
                if (talent.currentLevel > 0)
                {
                    talent.CastHandler(currentCharacters, talent, castedCharacter, skill.targets, skill, this);
                }
            }

            //proc cast for artifacts
            foreach (Artifact artifact in PlayerDataController.PDM.getEquippedArtifacts(false))
            {
                artifact.CastHandler(currentCharacters, artifact, castedCharacter, skill.targets, skill, this);
            }

            //proc cast for status effect of player
            foreach (Character chara in currentCharacters)
            {
                List<EffectData> currentEffects = chara.getOngoingEffects();
                // Walks by index from the end, so an effect that removes itself or a later entry
                // during its callback does not shift entries still waiting to be visited.
                for (int i = currentEffects.Count - 1; i >= 0; --i)
                {
                    EffectData effect = currentEffects[i];
                    if (effect != null && effect.OnCastEffect != null)
                    {
                        effect.OnCastEffect(chara, skill, effect, this);
                    }
                }
            }

            //proc cast for status effect of global effect
            foreach (EffectData effect in getOngoingGlobalEffects(true))
            {
                effect.CastHandler(castedCharacter, skill, effect, this);
            }

            //proc cast for bossCast
            foreach (EnemyContainer enemyContainer in allEnemiesContainers)
            {


                // Only slots with a character react. If BossObj is null while the character still
                // exists, only the character's effects fire.
                if (enemyContainer.BossCharacterObj)
                {
                    if (enemyContainer.BossObj != null)
                    {
                        // Boss cast reactions use the current difficulty.
                        enemyContainer.BossObj.Difficulties[(int)LevelDataController.LDM.getCurrentDifficulty()].CastHandler(enemyContainer.BossCharacterObj, castedCharacter, skill.targets, skill, this);
                    }
                    // ToArray takes a snapshot, so an effect callback may change the boss's effect
                    // list while this loop runs.
                    foreach (EffectData effect in enemyContainer.BossCharacterObj.getOngoingEffects().ToArray())
                    {
                        if (effect != null && effect.OnCastEffect != null)
                        {
                            effect.OnCastEffect(enemyContainer.BossCharacterObj, skill, effect, this);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Lets the attacking boss's difficulty data and its ongoing effects change or react to an
    /// auto-attack before it lands; bossAttackFinished passes the crit-adjusted DamageData. The
    /// difficulty handler is reached through BossObj before any null check, and the effect loop
    /// runs only when the boss character exists.
    /// </summary>
    public void procBossPreAttackHandlers(
       EnemyContainer enemyContainer,
       DamageData damageData,
       Character target)
    {
        enemyContainer.BossObj.Difficulties[(int)LevelDataController.LDM.getCurrentDifficulty()].PreAttackHandler(enemyContainer.BossCharacterObj, damageData, this, null, target);

        if (enemyContainer.BossCharacterObj != null)
        {
            foreach (EffectData effect in enemyContainer.BossCharacterObj.getOngoingEffects())
            {
                effect.CharacterAttackHandler(enemyContainer.BossCharacterObj, target, effect, damageData, this);
            }
        }
    }

    /// <summary>
    /// With clone false the live list is returned, so a caller that sorts, adds or removes through
    /// it changes globalEffects itself. Pass true when iterating while effects may change.
    /// </summary>
    public List<EffectData> getOngoingGlobalEffects(bool clone = false)
    {
        if (clone)
        {
            return new List<EffectData>(globalEffects);
        }
        else
        {
            return globalEffects;
        }
    }

    /// <summary>
    /// Matches on the parent skill key, not the effect object, and is true if any global effect
    /// came from that skill; MANA_SURPLUS, for example, is tested this way before charging healer
    /// mana.
    /// </summary>
    public bool effectExist(string effectKey)
    {
        foreach (EffectData cEffect in globalEffects)
        {
            if (cEffect.ParentSkill.Key == effectKey)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Adds a battlefield-wide effect under its stack rules, then starts it and refreshes the
    /// icons. Non-stackable: an existing entry with the same skill key is removed first through
    /// removeAllGlobalEffectByKey. Stackable with trackStacksTogether: the incoming count is merged
    /// into the first existing entry and the method returns. Otherwise the effect is appended and
    /// the list re-sorted, and if the key's stack count now exceeds maxStackSize, one surplus
    /// instance is taken out.
    /// </summary>
    public void addOngoingGlobalEffect(EffectData effect)
    {
        if (!effect.isStackable)
        {
            removeAllGlobalEffectByKey(effect.ParentSkill.Key);
        }
        else if (effect.isStackable && effect.trackStacksTogether)
        {

            foreach (EffectData cEffect in globalEffects.ToArray())
            {
                if (cEffect.ParentSkill.Key == effect.ParentSkill.Key)
                {

                    int oldStack = cEffect.currentStack;
                    // Example: an existing 3 stacks plus an incoming 2 with maxStackSize 4 gives
                    // 5, which is clamped to 4, and the handlers receive oldStack 3.
                    cEffect.currentStack = cEffect.currentStack + effect.currentStack;
                    if (cEffect.currentStack > cEffect.maxStackSize)
                    {
                        cEffect.currentStack = cEffect.maxStackSize;
                    }
                    // The incoming object is discarded on this path: it is never stored and never
                    // begun, and only the merged entry's StackChangedHandler fires.
                    ProcEffectStackChangedHandlers(cEffect, oldStack);
                    return;
                }
            }
        }
        globalEffects.Add(effect);
        // Stamped before sorting because AppliedTime is the last sort key, and
        // setUpTotalStatusIcon uses it to tell instances of one skill apart.
        effect.AppliedTime = DateTime.Now;
        globalEffects = globalEffects
            .OrderBy(o => o.type)
            .ThenBy(o => o.isDispelable)
            .ThenBy(o => o.AppliedTime)
            .ToList();
        // Example: maxStackSize 3 and this is the fourth separate instance, so the count 4 exceeds
        // 3. The reversed walk checks the entry furthest down the sorted list first. If that entry
        // is the new one, it is taken out and the method returns; otherwise that entry is ended
        // through RemoveGlobalOngoingEffect and the new one stays.
        if (getNumOfStacksByEffectKey(effect.ParentSkill.Key) > effect.maxStackSize)
        {
            foreach (EffectData cEffect in globalEffects.ToArray().Reverse())
            {
                if (cEffect.ParentSkill.Key == effect.ParentSkill.Key)
                {
                    if (cEffect == effect)
                    {
                        // The new effect never started, so it is dropped without ending it.
                        globalEffects.Remove(effect);
                        setUpTotalStatusIcon();
                        return;
                    }
                    RemoveGlobalOngoingEffect(cEffect);
                    break;
                }
            }

        }
        if (effect == null)
        {
            return;
        }

        // BeginHandler runs only for an effect the stack cap kept.
        effect.BeginHandler(null, allEnemiesContainers, currentCharacters, this, effect);


        setUpTotalStatusIcon();
    }


    //one time update for when stack change
    public void ProcEffectStackChangedHandlers(EffectData effect, int oldNumOfStacks)
    {
        // Passes the count from before the change, so the effect can compare old and new stacks;
        // the icon rebuild then shows the new number.
        effect.StackChangedHandler(effect, null, this, oldNumOfStacks);

        setUpTotalStatusIcon();
    }


    /// <summary>
    /// Uses one of two counting modes. For an entry with trackStacksTogether, the first match's
    /// currentStack is returned at once; otherwise each matching entry counts as one stack.
    /// Example: three separate instances of one key give 3, while one merged entry holding 5 stacks
    /// gives 5.
    /// </summary>
    public int getNumOfStacksByEffectKey(string effectKey)
    {
        int stack = 0;
        foreach (EffectData cEffect in globalEffects)
        {
            if (cEffect.ParentSkill.Key == effectKey)
            {
                if (cEffect.trackStacksTogether)
                {
                    return cEffect.currentStack;
                }
                stack++;
            }
        }
        return stack;
    }


    //Remove ALL global effect of same skill by key
    public void removeAllGlobalEffectByKey(string effectKey)
    {
        // Scans from the end and stops at the first match, so each call removes one entry of the
        // key, the one latest in sorted order, ends it through EndHandler and takes its tooltip
        // off the controller.
        for (int i = globalEffects.Count - 1; i >= 0; i--)
        {
            EffectData effect = globalEffects[i];
            if (effect.ParentSkill.Key == effectKey)
            {

                globalEffects.Remove(effect);
                effect.EndHandler(null, allEnemiesContainers, currentCharacters, this, effect);
                if (effect.Tooltip != null)
                    ToolTipController.icons.Remove(effect.Tooltip);
                break;
            }
        }

        setUpTotalStatusIcon();
    }

    //Remove specific global effect
    public void RemoveGlobalOngoingEffect(EffectData effect)
    {
        // Removes this exact object, matched by reference, then runs its OnEndEffect callback,
        // whereas removeAllGlobalEffectByKey calls EndHandler. If the effect is not in the list,
        // only the icon refresh happens.
        for (int i = globalEffects.Count - 1; i >= 0; i--)
        {
            EffectData cEffect = globalEffects[i];
            if (cEffect == effect)
            {
                globalEffects.Remove(cEffect);
                // The entry leaves the list before its end callback runs, so a callback that reads
                // globalEffects no longer finds it there.
                cEffect.OnEndEffect(null, allEnemiesContainers, currentCharacters, this, cEffect);
                if (cEffect.Tooltip != null)
                {
                    ToolTipController.icons.Remove(cEffect.Tooltip);

                }
                break;
            }
        }

        setUpTotalStatusIcon();
    }

    /// <summary>
    /// Works like RemoveGlobalOngoingEffect but matches by parent skill key; only the match latest
    /// in sorted order is removed on each call.
    /// </summary>
    public void RemoveGlobalOngoingEffectByKey(string effectKey)
    {
        for (int i = globalEffects.Count - 1; i >= 0; i--)
        {
            EffectData effect = globalEffects[i];
            if (effect.ParentSkill.Key == effectKey)
            {

                globalEffects.Remove(effect);
                effect.OnEndEffect(null, allEnemiesContainers, currentCharacters, this, effect);
                if (effect.Tooltip != null)
                {
                    ToolTipController.icons.Remove(effect.Tooltip);

                }
                break;
            }
        }
        setUpTotalStatusIcon();
    }

    //Remove all Environmental effect
    public void RemoveAllOngoingEnvironmentalEffect()
    {
        // Ends every effect whose characterisic is Environment, then filters all of them out in
        // one step. Tooltips are removed for every global effect, environmental or not; the
        // setUpTotalStatusIcon call at the end rebuilds icons and tooltips for those that remain.
        for (int i = globalEffects.Count - 1; i >= 0; i--)
        {
            EffectData cEffect = globalEffects[i];
            if (cEffect.characterisic == EffectData.EffectCharacterisic.Environment)
            {
                cEffect.EndHandler(null, allEnemiesContainers, currentCharacters, this, cEffect);

            }
            if (cEffect.Tooltip != null)
            {
                ToolTipController.icons.Remove(cEffect.Tooltip);

            }

        }
        // Builds a new list instead of removing inside the loop above; any code still holding the
        // old list reference keeps the environmental entries.
        globalEffects = globalEffects.Where(effect => effect.characterisic != EffectData.EffectCharacterisic.Environment).ToList();
        setUpTotalStatusIcon();
    }
    #endregion
    /// <summary>
    /// Shows the map button, generates the rooms, opens the map modal and remembers the starting
    /// room, so enterRoomByPos can mark it visited later.
    /// </summary>
    private void generateAndShowMap()
    {
        mapButton.SetActive(true);
        LevelGeneration.PROCGENM.generateRooms();
        BattleScreenUIManagerObj.showMapModal();
        currentRoom = LevelGeneration.PROCGENM.getCurrentRoom();
    }

    /// <summary>
    /// Marks the room being left as visited, moves LevelGeneration to the room at (x, y), redraws
    /// the map and plays the transition to the battle scene.
    /// </summary>
    public void enterRoomByPos(float x, float y)
    {
        currentRoom.isVisited = true;

        LevelGeneration.PROCGENM.setCurrentRoomByPos(x, y);
        LevelGeneration.PROCGENM.DrawMap();
        StartCoroutine(BattleScreenUIManagerObj.transitionToBattleScene());
    }

    /// <summary>
    /// Past the dummy check it links LevelGeneration back to this manager, reads the display pref,
    /// plays battle music and runs environment setup. A level with a non-default background takes
    /// precedence over the dungeon. Party stats are reset before isDungeon and maxFloor are
    /// derived, and SetUpGameBoard is started last as a coroutine.
    /// </summary>
    private void Awake()
    {
        //reset timespeed incase it is changed
        Time.timeScale = 1f;
        if (isDummy)
        {
            return;
        }
        LevelGeneration.PROCGENM.roomMap = DungeonMapModalMapContainer;
        LevelGeneration.PROCGENM.battleManager = this;
        _displayMaximumHealth = (PlayerPrefs.GetInt(OtherGameDataController.DISPLAY_MAX_HEALTH) == 1);
        AudioManager.ADUM.playBGMByKey("BGM_BATTLE");

        if(LevelDataController.LDM.CurrentLevel != null && LevelDataController.LDM.CurrentLevel.EnvBackGround != Level.EnvBkg.DEFAULT)
        {
            LevelDataController.LDM.CurrentLevel.EnvironmentSetupHandler(LevelDataController.LDM.CurrentLevel, this);
        }else if(LevelDataController.LDM.CurrentDungeon != null && LevelDataController.LDM.CurrentDungeon.EnvBackGround != Dungeon.EnvBkg.DEFAULT)
        {
            LevelDataController.LDM.CurrentDungeon.EnvironmentSetupHandler(LevelDataController.LDM.CurrentDungeon, this);
        }

        PlayerDataController.PDM.ResetCharacterStats(false);
        // A dungeon counts only when CurrentDungeon exists and its Id is not 0; spawnBoss,
        // engageBoss and checkAchievement repeat the same test.
        isDungeon = LevelDataController.LDM.CurrentDungeon != null && LevelDataController.LDM.CurrentDungeon.Id != 0;
        if (isDungeon)
        {
            maxFloor = LevelDataController.LDM.CurrentDungeon.getMaxFloor();

        }


        StartCoroutine(SetUpGameBoard());
    }

    /// <summary>
    /// Each frame this refreshes every enemy slot's selection arrow and HP bar, the selected
    /// enemy's name, mods and percent text, and the party health texts. It then moves projectiles
    /// and ticks each global effect's UpdateHandler with Time.deltaTime.
    /// </summary>
    void Update()
    {
        if (isDummy)
        {
            return;
        }
        bool atLeastOneBoss = false;

        foreach (EnemyContainer enemyContainer in allEnemiesContainers)
        {
            // A slot holding an enemy with UI shows its bar; an empty slot with UI hides both bar
            // and arrow.
            if (enemyContainer.BossObj != null && enemyContainer.UI)
            {
                atLeastOneBoss = true;
                enemyContainer.UI.transform.Find("SelectionArrow").gameObject.SetActive(enemyContainer.selected);
                if (!enemyContainer.UI.transform.Find("HPBar").gameObject.activeInHierarchy)
                {
                    enemyContainer.UI.transform.Find("HPBar").gameObject.SetActive(true);
                }
                enemyContainer.UI.transform.Find("HPBar").gameObject.transform.Find("Fill").gameObject.GetComponent<Image>().fillAmount = enemyContainer.BossCharacterObj.getHPPercentage() / 100f;
                if (enemyContainer.selected)
                {
                    currentEnemyName.text = string.Format("{0}", enemyContainer.BossCharacterObj.characterName);
                    currentEnemyModsText.text = string.Format("{0}", enemyContainer.BossObj.getBossMonsterModLabels());
                    float currentHealthPercent = enemyContainer.BossCharacterObj.getHPPercentage();
                    // Keeps a nearly dead enemy from reading 0%: 0.4 becomes 1 and shows "1%",
                    // while exactly 0 stays 0. RoundToInt still turns 99.6 into 100.
                    if (currentHealthPercent < 1 && currentHealthPercent > 0)
                    {
                        currentHealthPercent = 1;
                    }
                    currentEnemyHealthBarText.text = (Mathf.RoundToInt(currentHealthPercent)).ToString() + "%";
                }
            }
            else if (enemyContainer.BossObj == null && enemyContainer.UI)
            {
                enemyContainer.UI.transform.Find("HPBar").gameObject.SetActive(false);
                enemyContainer.UI.transform.Find("SelectionArrow").gameObject.SetActive(false);
            }
        }
        // With no enemy present, the text is forced to "0%".
        if (!atLeastOneBoss)
        {
            currentEnemyHealthBarText.text = "0%";
        }
        if (_displayMaximumHealth)
        {
            tankHealthBarText.text = Tank.currentHealth.ToString() + " / " + Tank.maxHealth.ToString();
            DPS1HealthBarText.text = DPS1.currentHealth.ToString() + " / " + DPS1.maxHealth.ToString();
            DPS2HealthBarText.text = DPS2.currentHealth.ToString() + " / " + DPS2.maxHealth.ToString();
            healerHealthBarText.text = Healer.currentHealth.ToString() + " / " + Healer.maxHealth.ToString();
        }
        else
        {
            tankHealthBarText.text = Tank.currentHealth.ToString();
            DPS1HealthBarText.text = DPS1.currentHealth.ToString();
            DPS2HealthBarText.text = DPS2.currentHealth.ToString();
            healerHealthBarText.text = Healer.currentHealth.ToString();
        }
        moveProjecttiles();

        // Iterates a copy, so an UpdateHandler that ends its own effect does not break the loop.
        List<EffectData> globalEffects = new List<EffectData>(getOngoingGlobalEffects());
        foreach (EffectData effect in globalEffects)
        {
            effect.UpdateHandler(null, Time.deltaTime, effect.StatusIcon, this, effect);
        }

    }

    /// <summary>
    /// Uses a backward index loop, so removing a projectile whose GameObject was destroyed does not
    /// skip the next entry. Each live projectile moves at most speed × deltaTime toward its target
    /// per frame, e.g. speed 10 over 0.02 s moves 0.2 units, and MoveTowards never overshoots the
    /// target.
    /// </summary>
    public void moveProjecttiles()
    {
        for (int x = playerProjectiles.Count - 1; x >= 0; x--)
        {
            Projectile projectile = playerProjectiles[x];
            if (projectile.projectile == null)
            {
                playerProjectiles.Remove(projectile);
                continue;
            }
            else
            {
                projectile.projectile.transform.position =
                    Vector3.MoveTowards(projectile.projectile.transform.position, projectile.target,
                        projectile.speed * Time.deltaTime);
            }
        }
    }

    /// <summary>
    /// Destroys and unlists every projectile that still has a GameObject; entries that are already
    /// null stay until moveProjecttiles drops them.
    /// </summary>
    public void clearProjectiles()
    {
        for (int x = playerProjectiles.Count - 1; x >= 0; x--)
        {
            Projectile projectile = playerProjectiles[x];
            if (projectile.projectile != null)
            {

                Destroy(projectile.projectile);
                playerProjectiles.Remove(projectile);
            }
        }
    }

    #region #SETUP
    //PUBLIC
    public GameObject UILayout;
    /// <summary>
    /// Shown when combat starts and hidden once every Boss-type enemy is dead.
    /// </summary>
    public GameObject SettingBtn;
    /// <summary>
    /// Shows "floor n of max" for 1.4 s between dungeon floors.
    /// </summary>
    public GameObject DungeonProgress;

    /// <summary>
    /// Builds one floor's board in a fixed order: party list and health bars, effect cleanup, slot
    /// layout, then after 0.4 s the enemy UI and spawnBoss. spawnBoss needs that UI because it
    /// reads each slot's Character and CastBar. Environment effects are reapplied, and 0.1 s later
    /// environment items are replaced. On later dungeon floors it engages at once; otherwise it
    /// shows the engage button unless an initial tutorial is pending, and engages by itself when
    /// the auto-engage pref is 1.
    /// </summary>
    IEnumerator SetUpGameBoard()
    {
        // A fresh list each time. createLayout then re-adds the same three slot objects, which
        // keep their UI, model and coroutine fields from floor to floor.
        allEnemiesContainers = new List<EnemyContainer>();

        Tank.healthBar = tankHealthBar;
        DPS1.healthBar = DPS1HealthBar;
        DPS2.healthBar = DPS2HealthBar;
        Healer.healthBar = healerHealthBar;
        currentCharacters = new List<Character>();
        currentCharacters.Add(Tank);
        currentCharacters.Add(DPS1);
        currentCharacters.Add(DPS2);
        currentCharacters.Add(Healer);
        // Runs after currentCharacters is filled, since it walks that list.
        clearAllDebuffs();

        createLayout();

        yield return new WaitForSeconds(0.4f);

        createUI();

        spawnBoss();


        refreshEnvironmentEffects();
        yield return new WaitForSeconds(0.1f);
        BattleFieldItemManager.removeAllEnvItems();
        spawnEnvironmentItems();

        BattleTutorialManager.showInitalTutorial();



        //if isDungeon continue to nextfloor
        if (isDungeon && currentFloor != 0)
        {
            // Skips both the engage button and the auto-engage check below.
            engageNextFloor();
            yield break;
        }

        if (!BattleTutorialManager.hasInitalTutorial())
        {
            EngageBtn.SetActive(true);
            isReadyForEngage = true;
        }

        //if auto engage is on
        if (PlayerPrefs.GetInt(OtherGameDataController.AUTO_ENEGAGE_KEY) == 1)
        {
            // startEngageAnimation returns at once if isReadyForEngage was not set above, so
            // auto-engage does nothing while the initial tutorial is pending.
            startEngageAnimation();

        }

    }


    /// <summary>
    /// The three enemy slots are created once per manager and reused on every floor. createUI
    /// attaches their UI and model anchors, and putBossInContainer fills them.
    /// </summary>
    EnemyContainer LevelBossMidPlace = new EnemyContainer();
    EnemyContainer LevelModalMnionLeftPlace = new EnemyContainer();
    EnemyContainer LevelModalMnionRightPlace = new EnemyContainer();
    /// <summary>
    /// Left, Mid, Right is the list order seen by every loop over allEnemiesContainers until
    /// spawnMinion shuffles it. Adding to a list that already holds the slots would list each slot
    /// twice, so SetUpGameBoard creates a new list before calling this.
    /// </summary>
    public void createLayout()
    {
        LevelBossMidPlace.position = Boss.Position.Mid;
        LevelModalMnionLeftPlace.position = Boss.Position.Left;
        LevelModalMnionRightPlace.position = Boss.Position.Right;
        //add into the list
        allEnemiesContainers.Add(LevelModalMnionLeftPlace);
        allEnemiesContainers.Add(LevelBossMidPlace);
        allEnemiesContainers.Add(LevelModalMnionRightPlace);
    }

    /// <summary>
    /// Holds the three fixed slots once createLayout has run. A slot counts as empty when both
    /// BossObj and BossCharacterObj are null, which many methods test.
    /// </summary>
    public List<EnemyContainer> allEnemiesContainers = new List<EnemyContainer>();

    /// <summary>
    /// Fills the slots for the current dungeon floor or level difficulty and selects the first
    /// Boss-type enemy. It then applies depth or chaos monster mods, equips saved blessings, scales
    /// enemy stats by the EXTRA_MOD_BOSS values, and runs each enemy's PreEngage and then
    /// PostEngage handler. Mods and blessings come before those handlers, so the handlers see
    /// enemies that are already modified.
    /// </summary>
    public void spawnBoss()
    {
        int currentLevelId = -1;

        if (LevelDataController.LDM.CurrentDungeon != null && LevelDataController.LDM.CurrentDungeon.Id != 0)
        {
            currentLevelId = LevelDataController.LDM.CurrentDungeon.Id;
            List<Boss> floorBosses = MidnightZoneManager.MZM.getZoneBossesById(currentLevelId, currentFloor);

            foreach (Boss boss in floorBosses)
            {
                // positionOverride is false, so the Left argument is not used and each boss goes
                // to its own enemyPosition; a boss whose slot is already taken is not placed.
                putBossInContainer(boss, Boss.Position.Left);
            }

        }
        else if (LevelDataController.LDM.CurrentLevel != null)
        {
            Level level = LevelDataController.LDM.CurrentLevel;
            foreach (Boss boss in level.Difficulties[(int)LevelDataController.LDM.getCurrentDifficulty()].BossesObj)
            {
                putBossInContainer(boss, Boss.Position.Left);
            }

        }

        foreach (EnemyContainer enemyContainer in allEnemiesContainers)
        {
            if (enemyContainer.BossObj != null && enemyContainer.BossObj.Type == Boss.BossType.Boss)
            {
                // Only the first Boss-type slot in list order (Left, Mid, Right) is selected;
                // minions are not auto-selected here.
                selectBoss(enemyContainer.position);
                break;
            }
        }
        // Depth rooms take their mods from the current depth tier's chaosAttributes instead of the
        // level's saved chaos attributes.
        if (LevelDataController.LDM.CurrentLevel != null && LevelDataController.LDM.CurrentLevel.isDepthRoom && DepthDataManager.currentDepth != null)
        {
            DepthSaveInfo _currentDepthSaveInfo = DepthDataManager.getDepthSaveInfoByTier(DepthDataManager.currentDepth.currentTier);
            //apply chaos levels 
            foreach (MonsterModSaveAttribute attribute in _currentDepthSaveInfo.chaosAttributes)
            {
                MonsterModAttribute modAttribute = MonsterModManager.MMC.getBaseAttributeByType(attribute.modType);
                modAttribute.PreEngageHandler(attribute, this);
            }
        }
        else
        {
            //apply monster modifier here, this has to be before who can attack
            if (MonsterModManager.MMC.getChaosAttributesByLevelId(currentLevelId, isDungeon) != null)
            {
                foreach (MonsterModSaveAttribute _saveAttribute in MonsterModManager.MMC.getChaosAttributesByLevelId(currentLevelId, isDungeon))
                {
                    MonsterModAttribute modAttribute = MonsterModManager.MMC.getBaseAttributeByType(_saveAttribute.modType);
                    // Outside dungeons, and on the first dungeon floor, every mod applies; on
                    // later floors a mod with applyOnlyOnce is skipped, so it is not applied a
                    // second time.
                    if (!isDungeon || (isDungeon && currentFloor == 0))
                    {
                        modAttribute.PreEngageHandler(_saveAttribute, this);
                    }
                    else
                    {
                        if (currentFloor != 0 && !modAttribute.applyOnlyOnce)
                        {
                            modAttribute.PreEngageHandler(_saveAttribute, this);
                        }
                    }
                }
            }
        }


        //passive blessing is here
        foreach (string blessingKey in PlayerDataController.PDM.currentPlayerData.savedBlessingInfo)
        {
            Blessing blessing = BlessingManager.BLESSING_M.getBlessingByKey(blessingKey);
            blessing.EquipHandler(blessing, this);
        }

        foreach (EnemyContainer enemyContainer in allEnemiesContainers)
        {
            if (enemyContainer.BossCharacterObj != null)
            {
                // Current and max health are both set to the scaled max, e.g. 1000 × 1.5 = 1500,
                // so enemies start full. The remaining EXTRA_MOD values are added to the stats,
                // not multiplied.
                enemyContainer.BossCharacterObj.currentHealth = enemyContainer.BossCharacterObj.maxHealth = Convert.ToInt64(enemyContainer.BossCharacterObj.maxHealth * OtherGameDataController.EXTRA_MOD_BOSS_HP);
                enemyContainer.BossCharacterObj.damageMulti += OtherGameDataController.EXTRA_MOD_BOSS_DMG;
                enemyContainer.BossCharacterObj.PhysicalResist += OtherGameDataController.EXTRA_MOD_BOSS_PHYS_RES;
                enemyContainer.BossCharacterObj.NemesisResist += OtherGameDataController.EXTRA_MOD_BOSS_NEMESIS_RES;
                enemyContainer.BossCharacterObj.FireResist += OtherGameDataController.EXTRA_MOD_BOSS_FIRE_RES;
                enemyContainer.BossCharacterObj.IceResist += OtherGameDataController.EXTRA_MOD_BOSS_ICE_RES;
                enemyContainer.BossCharacterObj.LightningResist += OtherGameDataController.EXTRA_MOD_BOSS_LIGHTNING_RES;
                enemyContainer.BossCharacterObj.enemyBlockChance += OtherGameDataController.EXTRA_MOD_BOSS_BLOCK;
                enemyContainer.BossCharacterObj.enemyDodgeChance += OtherGameDataController.EXTRA_MOD_BOSS_DODGE;
            }
        }
        // boss preengage
        foreach (EnemyContainer enemyContainer in allEnemiesContainers)
        {
            if (enemyContainer.BossObj != null && enemyContainer.BossCharacterObj != null)
            {
                enemyContainer.BossObj.Difficulties[(int)LevelDataController.LDM.getCurrentDifficulty()].PreEngageHandler(enemyContainer.BossCharacterObj, this, null);
            }
        }
        // boss posengage
        foreach (EnemyContainer enemyContainer in allEnemiesContainers)
        {
            if (enemyContainer.BossObj != null && enemyContainer.BossCharacterObj != null)
            {
                // PostEngageHandler runs here during setup, and engageBoss calls it again when the
                // first floor is engaged.
                enemyContainer.BossObj.Difficulties[(int)LevelDataController.LDM.getCurrentDifficulty()].PostEngageHandler(enemyContainer.BossCharacterObj, this, null);
            }
        }


    }

    /// <summary>
    /// Removes leftover enemy UI (active children of UILayout whose name contains EnemyUI), then
    /// builds one EnemyUI per slot. Each gets its click wired to selectBoss for its slot and its
    /// QuickcastManager given the slot position, this manager and the enemy flag. After parenting,
    /// the Mid UI is shifted 180 left and the Right UI 210 right in local x.
    /// </summary>
    public void createUI()
    {
        foreach (Transform child in UILayout.transform)
        {
            if (child.gameObject.activeInHierarchy && child.gameObject.name.Contains("EnemyUI"))
            {
                Destroy(child.gameObject);
            }
        }

        GameObject LevelppedBossMidPlace = Instantiate(EnemyUIPrefab, LevelBossMidPlaceModelContainer.transform.position, Quaternion.identity);
        LevelBossMidPlace.UI = LevelppedBossMidPlace;
        LevelBossMidPlace.Model = LevelBossMidPlaceModelContainer;
        LevelppedBossMidPlace.SetActive(true);
        // The lambda reads the slot's position when clicked; it stays Mid because createLayout set
        // it.
        LevelppedBossMidPlace.GetComponent<Button>().onClick.AddListener(() => { selectBoss(LevelBossMidPlace.position); });
        LevelppedBossMidPlace.gameObject.transform.SetParent(EnemyUIContainer.gameObject.transform, false);
        LevelppedBossMidPlace.transform.localPosition = new Vector3(LevelppedBossMidPlace.transform.localPosition.x - 180, LevelppedBossMidPlace.transform.localPosition.y, LevelppedBossMidPlace.transform.localPosition.z);
        LevelppedBossMidPlace.transform.Find("QuickCast").GetComponent<QuickcastManager>().position
        = Boss.Position.Mid;
        LevelppedBossMidPlace.transform.Find("QuickCast").GetComponent<QuickcastManager>().battleManager = this;
        LevelppedBossMidPlace.transform.Find("QuickCast").GetComponent<QuickcastManager>().isEnemy = true;

        GameObject LevelppedMnionLeftPlace = Instantiate(EnemyUIPrefab, LevelMnionLeftPlaceModelContainer.transform.position, Quaternion.identity);
        LevelppedMnionLeftPlace.transform.SetParent(EnemyUIContainer.transform, false);
        LevelppedMnionLeftPlace.transform.localPosition = new Vector3(LevelppedMnionLeftPlace.transform.localPosition.x, LevelppedMnionLeftPlace.transform.localPosition.y, LevelppedMnionLeftPlace.transform.localPosition.z);
        LevelppedMnionLeftPlace.SetActive(true);
        LevelppedMnionLeftPlace.GetComponent<Button>().onClick.AddListener(() => { selectBoss(LevelModalMnionLeftPlace.position); });
        LevelModalMnionLeftPlace.UI = LevelppedMnionLeftPlace;
        LevelModalMnionLeftPlace.Model = LevelMnionLeftPlaceModelContainer;
        LevelppedMnionLeftPlace.transform.Find("QuickCast").GetComponent<QuickcastManager>().position = Boss.Position.Left;
        LevelppedMnionLeftPlace.transform.Find("QuickCast").GetComponent<QuickcastManager>().battleManager = this;
        LevelppedMnionLeftPlace.transform.Find("QuickCast").GetComponent<QuickcastManager>().isEnemy = true;

        GameObject LevelRightedMnionRightPlace = Instantiate(EnemyUIPrefab, LevelMnionRightPlaceModelContainer.transform.position, Quaternion.identity);
        LevelRightedMnionRightPlace.transform.SetParent(EnemyUIContainer.transform, false);
        LevelRightedMnionRightPlace.transform.localPosition = new Vector3(LevelRightedMnionRightPlace.transform.localPosition.x + 210, LevelRightedMnionRightPlace.transform.localPosition.y, LevelRightedMnionRightPlace.transform.localPosition.z);

        LevelRightedMnionRightPlace.SetActive(true);
        LevelRightedMnionRightPlace.GetComponent<Button>().onClick.AddListener(() => { selectBoss(LevelModalMnionRightPlace.position); });
        LevelModalMnionRightPlace.UI = LevelRightedMnionRightPlace;
        LevelModalMnionRightPlace.Model = LevelMnionRightPlaceModelContainer;
        LevelRightedMnionRightPlace.transform.Find("QuickCast").GetComponent<QuickcastManager>().position = Boss.Position.Right;
        LevelRightedMnionRightPlace.transform.Find("QuickCast").GetComponent<QuickcastManager>().battleManager = this;
        LevelRightedMnionRightPlace.transform.Find("QuickCast").GetComponent<QuickcastManager>().isEnemy = true;
    }

    /// <summary>
    /// Shuffles allEnemiesContainers in place and picks an empty slot. Because the loop keeps
    /// overwriting, the last empty slot in the shuffled order wins, and Left is used when none is
    /// empty. Every minion of the level is then sent to that one slot with positionOverride, so
    /// only the first fills it and putBossInContainer returns null for the rest; TWIN_SUMMON calls
    /// this twice to fill two slots.
    /// </summary>
    public void spawnMinion()
    {
        Boss.Position spawnPosition = Boss.Position.Left;

        allEnemiesContainers.Shuffle(); //not new instance bec. shuffle directly
        foreach (EnemyContainer enemyContainer in allEnemiesContainers)
        {
            if (enemyContainer.BossObj == null && enemyContainer.BossCharacterObj == null)
            {
                spawnPosition = enemyContainer.position;
            }
        }

        List<Boss> levelMinions = new List<Boss>();
        if (isDungeon)
        {
            levelMinions = MidnightZoneManager.MZM.getZoneMinionsById(LevelDataController.LDM.CurrentDungeon.Id, currentFloor);
        }
        else
        {
            levelMinions = LevelDataController.LDM.CurrentLevel.Difficulties[(int)LevelDataController.LDM.getCurrentDifficulty()].MinionsObj;
        }

        foreach (Boss boss in levelMinions)
        {
            putBossInContainer(boss, spawnPosition, true);
        }
    }

    /**
		Clear all debuff character effect before starting any new level
	 */
    public void clearAllDebuffs()
    {
        foreach (Character chara in currentCharacters)
        {
            chara.hardRemoveAllEffects(true);
        }
    }

    /**
		** Environmental Logic **
		Reapply environment effects based off level attribute.
	*/
    public void refreshEnvironmentEffects()
    {
        // Removes the old environmental effects before adding the new ones, so a replaced
        // environment does not stay active. Keys come from the level difficulty or from the
        // dungeon floor.
        RemoveAllOngoingEnvironmentalEffect();
        List<string> levelEffects = new List<string>();

        if (!isDungeon)
        {
            levelEffects = LevelDataController.LDM.CurrentLevel.Difficulties[(int)LevelDataController.LDM.getCurrentDifficulty()].EnvironmentalEffects;
        }
        else
        {
            levelEffects = MidnightZoneManager.MZM.getZoneFloorEnvEffect(LevelDataController.LDM.CurrentDungeon.Id, currentFloor);

        }
        foreach (string effectKey in levelEffects)
        {
            spawnEnvironmentEffect(effectKey);
        }

    }

    /// <summary>
    /// Keys UtilsManager does not know return null and are ignored; found effects go through
    /// addOngoingGlobalEffect and its stacking rules.
    /// </summary>
    public void spawnEnvironmentEffect(string envEffectKey)
    {
        EffectData effect = UtilsManager.getEnvEffectByKey(envEffectKey);

        if (effect != null)
        {
            addOngoingGlobalEffect(effect);
        }
    }

    /// <summary>
    /// Maps each item key to one BattleFieldItemManager call; unknown keys do nothing. The
    /// SOUL_BOOK lantern is tied to the Right slot.
    /// </summary>
    public void spawnEnvironmentItems()
    {
        List<string> levelItems = new List<string>();

        if (!isDungeon)
        {
            levelItems = LevelDataController.LDM.CurrentLevel.Difficulties[(int)LevelDataController.LDM.getCurrentDifficulty()].EnvironmentalItems;
        }
        else
        {
            levelItems = MidnightZoneManager.MZM.getZoneFloorEnvItems(LevelDataController.LDM.CurrentDungeon.Id, currentFloor);
        }

        foreach (string itemKey in levelItems)
        {
            if (itemKey == "SOUL_BOOK")
            {
                BattleFieldItemManager.addSoulLantern(LevelModalMnionRightPlace);
            }
            else if (itemKey == "SOUL")
            {
                Level.DifficultyData currentDiff = LevelDataController.LDM.getCurrentDifficulty();
                // Soul speed is 10 by default and on Brutal, and 9.5 on Insane.
                float speed = 10;
                if (currentDiff == Level.DifficultyData.Brutal)
                {
                    speed = 10;
                }
                if (currentDiff == Level.DifficultyData.Insane)
                {
                    speed = 9.5f;
                }
                BattleFieldItemManager.SpawnSoulInterface(speed);
            }
            else if (itemKey == "STRESS_BAR")
            {
                BattleFieldItemManager.addStressBar();
            }
            else if (itemKey == "ELEMENTAL_TOTEMS")
            {
                BattleFieldItemManager.spawnElementalTotems();
            }

        }
    }

    #endregion

    #region #BossSelect, SwitchCharacter & EngageLevel
    public Boss currentSelectedBoss;
    /// <summary>
    /// Ignores the call when the slot is empty or canSelect is false. Otherwise it stops every
    /// enemy's running health-bar animation and flags only this slot and its character as selected.
    /// It clears the old target's tooltips when the new one is Boss-type, then snaps the HP slider
    /// to the new target's percent scaled from 0–100 to 0–1.
    /// </summary>
    public void selectBoss(Boss.Position position)
    {

        EnemyContainer container = getEnemyContainerByBossPosition(position);
        if (container == null || container.BossObj == null || container.BossCharacterObj == null || canSelect == false)
        {
            return;
        }

        AudioManager.ADUM.playSFX("UI_SWITCH_TARGET");

        foreach (EnemyContainer _container in allEnemiesContainers)
        {
            if (_container != null && _container.BossCharacterObj != null)
            {
                if (_container.BossCharacterObj.healthAnimatedCoroutine != null)
                {
                    StopCoroutine(_container.BossCharacterObj.healthAnimatedCoroutine);
                }
                _container.selected = _container.position == position;
                _container.BossCharacterObj.selected = _container.position == position;

            }
        }
        if (currentEnemyContainer != null && currentEnemyContainer.BossCharacterObj != null && container.BossObj.Type == Boss.BossType.Boss)
        {
            currentEnemyContainer.BossCharacterObj.removeAllEffectTooltip();
        }


        currentEnemyContainer = getEnemyContainerByBossPosition(position);
        currentEnemyContainer.selected = true;

        currentEnemyContainer.BossCharacterObj.selected = true;
        currentEnemyContainer.BossCharacterObj.setUpTotalStatusIcon();

        // Set directly rather than animated because the animations were stopped above;
        // BossHealthChangeHandler animates later changes.
        currentEnemyHPSlider.GetComponent<Slider>().value = currentEnemyContainer.BossCharacterObj.getHPPercentage() / 100;


    }

    /// <summary>
    /// Takes an int so a UI button can pass it; the value is cast to CharacterType. Does nothing
    /// when that type is already selected, while the select tutorial is showing, or when that
    /// member is not selectable. Otherwise it dims all four icons and bar backgrounds, then lights
    /// the chosen one and fires its select trigger. Any type other than Tank, Berzerker or Ranger
    /// selects the Healer.
    /// </summary>
    public void selectPlayer(int charaterTypeInput)
    {
        OtherGameDataController.CharacterType charaterType = (OtherGameDataController.CharacterType)charaterTypeInput;
        AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK");
        if (currentSelectedCharacter && currentSelectedCharacter.characterType == charaterType)
        {
            return;
        }
        if (BattleTutorialManager.shouldShowSelectTutorial)
        {
            return;
        }

        if ((charaterType == OtherGameDataController.CharacterType.Tank && Tank.isSelectable == false) ||
                (charaterType == OtherGameDataController.CharacterType.Berzerker && DPS1.isSelectable == false) ||
                (charaterType == OtherGameDataController.CharacterType.Ranger && DPS2.isSelectable == false) ||
                (charaterType == OtherGameDataController.CharacterType.Healer && Healer.isSelectable == false))
        {
            return;
        }

        Color32 fullColor = new Color32(255, 255, 255, 255);
        Color32 dimColor = new Color32(110, 110, 110, 255);
        Color32 fullBarColor = new Color32(174, 146, 53, 255);
        Color32 dimmedBarColor = new Color32(66, 57, 53, 255);

        Image tank_classIconImage = tankSelectionIcon.GetComponent<Image>();
        Image dps1_classIconImage = DPS1SelectionIcon.GetComponent<Image>();
        Image dps2_classIconImage = DPS2SelectionIcon.GetComponent<Image>();
        Image healer_classIconImage = healerSelectionIcon.GetComponent<Image>();

        Animator tank_classIconAnimator = tankSelectionIcon.transform.Find("AnimatedImage").gameObject.GetComponent<Animator>();
        Animator dps1_classIconAnimator = DPS1SelectionIcon.transform.Find("AnimatedImage").gameObject.GetComponent<Animator>();
        Animator dps2_classIconAnimator = DPS2SelectionIcon.transform.Find("AnimatedImage").gameObject.GetComponent<Animator>();
        Animator healer_classIconAnimator = healerSelectionIcon.transform.Find("AnimatedImage").gameObject.GetComponent<Animator>();

        tank_classIconImage.color = dimColor;
        dps1_classIconImage.color = dimColor;
        dps2_classIconImage.color = dimColor;
        healer_classIconImage.color = dimColor;

        tankHealthBarBkg.color = dimmedBarColor;
        DPS1HealthBarBkg.color = dimmedBarColor;
        DPS2HealthBarBkg.color = dimmedBarColor;
        healerHealthBarBkg.color = dimmedBarColor;


        if (charaterType == OtherGameDataController.CharacterType.Tank)
        {
            currentSelectedCharacter = Tank;
            tank_classIconImage.color = fullColor;
            tankHealthBarBkg.color = fullBarColor;
            tank_classIconAnimator.SetTrigger("select");

            // Selecting the Tank after the select tutorial moves on to the spell-cast tutorial if
            // it is still due.
            if (BattleTutorialManager.shouldShowSelectTutorial == false && BattleTutorialManager.shouldShowSpellCastTutorial)
            {
                BattleTutorialManager.showSpellCastTutorial();
            }
        }
        else if (charaterType == OtherGameDataController.CharacterType.Berzerker)
        {
            currentSelectedCharacter = DPS1;
            dps1_classIconImage.color = fullColor;
            DPS1HealthBarBkg.color = fullBarColor;
            dps1_classIconAnimator.SetTrigger("select");
        }
        else if (charaterType == OtherGameDataController.CharacterType.Ranger)
        {
            currentSelectedCharacter = DPS2;
            dps2_classIconImage.color = fullColor;
            DPS2HealthBarBkg.color = fullBarColor;
            dps2_classIconAnimator.SetTrigger("select");
        }
        else
        {
            currentSelectedCharacter = Healer;
            healer_classIconImage.color = fullColor;
            healerHealthBarBkg.color = fullBarColor;
            healer_classIconAnimator.SetTrigger("select");
        }
    }

    /// <summary>
    /// Guarded twice: nothing happens before setup allows engaging, and once engaged or already
    /// animating it only hides the button. isInEngageAnimation is set before the coroutine starts,
    /// so repeated presses do nothing, and a default member is selected through selectPlayer(0)
    /// when none is selected yet.
    /// </summary>
    public void startEngageAnimation()
    {
        //wait for engage level corountine started.
        if (!isReadyForEngage)
        {
            return;
        }
        if (engaged || isInEngageAnimation)
        {
            EngageBtn.SetActive(false);
            return;
        }
        isInEngageAnimation = true;
        EngageBtn.SetActive(false);
        CharacerContainer.SetActive(true);
        if (!BattleTutorialManager.shouldShowSelectTutorial && currentSelectedCharacter == null)
        {
            selectPlayer(0);
        }
        StartCoroutine(engageBoss());
    }
    /// <summary>
    /// Charges the party in, then starts combat. It waits frame by frame until all four models are
    /// grounded, picks the first enemy from Mid, Left, Right, runs the Tank and Berzerker toward it
    /// and repositions the Ranger and Healer. It then calls every engage handler (talents,
    /// artifacts, enemy artifacts, runewords, chaos mods, boss PostEngage, blessings), gives the
    /// Tank its effect, and starts the attack, proc and enemy coroutines and the timer.
    /// </summary>
    IEnumerator engageBoss()
    {
        AudioManager.PlayOneShotAudio("UI_ENGAGE");
        //等待至當主角全部登陸就會開始系列既程式
        while (!Tank.characterModel.gameObject.GetComponent<CharacterManager>().m_Grounded ||
			!DPS1.characterModel.gameObject.GetComponent<CharacterManager>().m_Grounded ||
			!DPS2.characterModel.gameObject.GetComponent<CharacterManager>().m_Grounded ||
			!Healer.characterModel.gameObject.GetComponent<CharacterManager>().m_Grounded)
        {
            yield return null;
        }
        EnemyContainer firstEnemy = null;

        firstEnemy = getEnemyContainerByBossPosition(Boss.Position.Mid);
        if (firstEnemy == null || firstEnemy.BossCharacterObj == null)
        {
            firstEnemy = getEnemyContainerByBossPosition(Boss.Position.Left);
        }
        if (firstEnemy == null || firstEnemy.BossCharacterObj == null)
        {
            firstEnemy = getEnemyContainerByBossPosition(Boss.Position.Right);
        }
        // If no slot holds an enemy character, the coroutine ends here and engaged stays false.
        if (firstEnemy == null || firstEnemy.BossCharacterObj == null)
        {
            yield break;
        }

        Vector2 characterLocation = new Vector2(Tank.characterModel.transform.position.x, 0);
        Vector2 firstEnemyLocation = new Vector2(firstEnemy.BossCharacterObj.characterModel.transform.position.x, 0);
        // Horizontal distance only. Example: Tank at x = -3 and enemy at x = 2 give a distance of
        // 5; minus 1.45 leaves a run of 3.55, and the Berzerker runs 3.75.
        float distance = Vector2.Distance(characterLocation, firstEnemyLocation);
        distance -= 1.45f;
        float TankRunDist = distance;
        float ZerkerRunDIst = distance + 0.2f;

        StartCoroutine(SpriteManager.MoveSpirteTo(DPS1.characterModel,
            new Vector3(DPS1.characterModel.transform.position.x + ZerkerRunDIst,
                DPS1.characterModel.transform.position.y, DPS1.characterModel.transform.position.z), .68f, "isCharging"));
        // With TOGETHER_WE_STAND active, the Ranger walks to 0.45 left of the Healer and the
        // Healer stays put; otherwise both step a little forward.
        if (effectExist("TOGETHER_WE_STAND"))
        {
            StartCoroutine(SpriteManager.MoveSpirteTo(DPS2.characterModel,
            new Vector3(Healer.characterModel.transform.position.x - 0.45f,
                Healer.characterModel.transform.position.y, Healer.characterModel.transform.position.z), 0.4f, "isWalking"));

        }
        else
        {
            StartCoroutine(SpriteManager.MoveSpirteTo(DPS2.characterModel,
            new Vector3(DPS2.characterModel.transform.position.x + 0.25f,
                DPS2.characterModel.transform.position.y, DPS2.characterModel.transform.position.z), 0.4f, "isWalking"));
            StartCoroutine(SpriteManager.MoveSpirteTo(Healer.characterModel,
							new Vector3(Healer.characterModel.transform.position.x + 0.8f,
								Healer.characterModel.transform.position.y, Healer.characterModel.transform.position.z), 0.4f, "isWalking"));
        }

        Tank.characterModel.GetComponent<CharacterManager>().showEmote(EmotesManager.Emote.BATTLE);
        // Only the Tank's run is awaited before engaged is set; the other moves were started
        // earlier and run alongside it.
        yield return StartCoroutine(SpriteManager.MoveSpirteTo(Tank.characterModel,
            new Vector3(Tank.characterModel.transform.position.x + TankRunDist,
                Tank.characterModel.transform.position.y, Tank.characterModel.transform.position.z), 0.6f, "isCharging"));

        engaged = true;
        SettingBtn.SetActive(true);
        int levelId = -1;

        // levelId is the dungeon Id inside a dungeon and the level Id otherwise; the chaos mod
        // lookups below use it.
        if (LevelDataController.LDM.CurrentDungeon == null || LevelDataController.LDM.CurrentDungeon.Id == 0)
        {
            levelId = LevelDataController.LDM.CurrentLevel.Id;
        }
        else if (LevelDataController.LDM.CurrentDungeon != null && LevelDataController.LDM.CurrentDungeon.Id != 0)
        {
            levelId = LevelDataController.LDM.CurrentDungeon.Id;
        }
        foreach (Talent talent in TalentDataController.TDM.talentData.Talents)
        {
            if (talent.currentLevel > 0)
            {
                talent.EngageHandler(currentCharacters, talent, null, AllEnemies, this);
            }

        }
        foreach (Artifact artifact in PlayerDataController.PDM.getEquippedArtifacts(false))
        {
            artifact.EngageHandler(currentCharacters, artifact, this);

        }

        if (LevelDataController.LDM.CurrentLevel != null)
        {
            foreach (ArtifactSaveInfo artifact in LevelDataController.LDM.CurrentLevel.enemyArtifacts)
            {
                Artifact eArtifact = ArtifactDataController.ADM.getArtifactByKey(artifact.ArtifactKey);
                eArtifact.EnemyEngageHandler(eArtifact, this);
            }
        }

        // Runewords come from the equipped artifacts' save info; an artifact with no runeword
        // yields null and is skipped.
        foreach (ArtifactSaveInfo artifact in PlayerDataController.PDM.getEquippedArtifactSaveInfo())
        {
            Runeword runword = SocketDataController.getRunewordByArtifactSaveInfo(artifact);
            if (runword != null)
            {
                runword.EngageHandler(this);
            }

        }
        if (MonsterModManager.MMC.getChaosAttributesByLevelId(levelId, isDungeon) != null)
        {
            foreach (MonsterModSaveAttribute _saveAttribute in MonsterModManager.MMC.getChaosAttributesByLevelId(levelId, isDungeon))
            {
                MonsterModManager.MMC.getBaseAttributeByType(_saveAttribute.modType).EngageHandler(_saveAttribute, this);
            }
        }


        foreach (EnemyContainer enemyContainer in allEnemiesContainers)
        {
            if (enemyContainer.BossObj != null && enemyContainer.BossCharacterObj != null)
            {
                enemyContainer.BossObj.Difficulties[(int)LevelDataController.LDM.getCurrentDifficulty()].PostEngageHandler(enemyContainer.BossCharacterObj, this, null);
            }
        }
        // Blessing PostEngageHandler runs only when chaos attributes exist for this level, the
        // same test as the chaos mods above.
        if (MonsterModManager.MMC.getChaosAttributesByLevelId(levelId, isDungeon) != null)
        {
            foreach (string blessingKey in PlayerDataController.PDM.currentPlayerData.savedBlessingInfo)
            {
                Blessing blessing = BlessingManager.BLESSING_M.getBlessingByKey(blessingKey);
                blessing.PostEngageHandler(blessing, this);
            }
        }
        Tank.AddOngoingEffect(OtherGameDataController.GDM.getTankEffect(), false);

        // Enumerators are created even when CHARACTERS_CAN_ATTACK is false; in that case they are
        // stored but not started.
        TankAttackCoroutine = TankAttackBar.attack(Tank);
        BerzerkerAttackCoroutine = BerzerkerAttackBar.attack(DPS1);
        RangerAttackCoroutine = RangerAttackBar.attack(DPS2);
        HealerAttackCoroutine = HealerAttackBar.attack(Healer);

        if (OtherGameDataController.CHARACTERS_CAN_ATTACK)
        {
            StartCoroutine(TankAttackCoroutine);
            StartCoroutine(BerzerkerAttackCoroutine);
            StartCoroutine(RangerAttackCoroutine);
            StartCoroutine(HealerAttackCoroutine);
        }

        // start proc all skills that has corountine
        BattleTimeProcCorountine = BattleTimeProcManager.ProcTalentAndArtifacts();
        StartCoroutine(BattleTimeProcCorountine);

        foreach (EnemyContainer enemyContainer in allEnemiesContainers)
        {
            if (enemyContainer.BossObj != null && enemyContainer.BossCharacterObj != null)
            {
                // Each enemy's coroutines were created in putBossInContainer and start only now,
                // at engage.
                StartCoroutine(enemyContainer.attackCoroutine);
                StartCoroutine(enemyContainer.castCoroutine);
            }
        }
        //start timer
        BattleScreenUIManagerObj.startTimer();
        yield return null;
    }

    /// <summary>
    /// Takes the place of engageBoss on dungeon floors after the first, with no charge and no wait
    /// for grounding. Old attack enumerators are stopped and replaced, and a new one starts only
    /// for a living member that canAttack. Talents other than VOODOO_MAGIC, artifacts and runewords
    /// re-run their engage handlers, while boss PreEngage and PostEngage already ran in spawnBoss.
    /// Enemy coroutines then start, and leftover skill prefabs are destroyed.
    /// </summary>
    public void engageNextFloor()
    {
        engaged = true;
        SettingBtn.SetActive(true);
        allBossAlreadyDefeated = false;
        CharacerContainer.SetActive(true);
        EngageBtn.SetActive(false);
        if (TankAttackCoroutine != null)
        {
            StopCoroutine(TankAttackCoroutine);
        }
        if (BerzerkerAttackCoroutine != null)
        {
            StopCoroutine(BerzerkerAttackCoroutine);
        }
        if (RangerAttackCoroutine != null)
        {
            StopCoroutine(RangerAttackCoroutine);
        }
        if (HealerAttackCoroutine != null)
        {
            StopCoroutine(HealerAttackCoroutine);
        }

        TankAttackCoroutine = TankAttackBar.attack(Tank);
        BerzerkerAttackCoroutine = BerzerkerAttackBar.attack(DPS1);
        RangerAttackCoroutine = RangerAttackBar.attack(DPS2);
        HealerAttackCoroutine = HealerAttackBar.attack(Healer);

        if (Tank.isDead == false && OtherGameDataController.CHARACTERS_CAN_ATTACK && Tank.canAttack)
        {
            StartCoroutine(TankAttackCoroutine);
        }
        if (DPS1.isDead == false && OtherGameDataController.CHARACTERS_CAN_ATTACK && DPS1.canAttack)
        {
            StartCoroutine(BerzerkerAttackCoroutine);
        }
        if (DPS2.isDead == false && OtherGameDataController.CHARACTERS_CAN_ATTACK && DPS2.canAttack)
        {
            StartCoroutine(RangerAttackCoroutine);
        }
        if (Healer.isDead == false && OtherGameDataController.CHARACTERS_CAN_ATTACK && Healer.canAttack)
        {
            StartCoroutine(HealerAttackCoroutine);
        }

        foreach (Talent talent in TalentDataController.TDM.talentData.Talents)
        {
            if (talent.currentLevel > 0 && talent.Key != "VOODOO_MAGIC")
            {
                talent.EngageHandler(currentCharacters, talent, null, AllEnemies, this);
            }

        }
        foreach (Artifact artifact in PlayerDataController.PDM.getEquippedArtifacts(false))
        {
            artifact.EngageHandler(currentCharacters, artifact, this);

        }
        foreach (ArtifactSaveInfo artifact in PlayerDataController.PDM.getEquippedArtifactSaveInfo())
        {
            Runeword runword = SocketDataController.getRunewordByArtifactSaveInfo(artifact);
            if (runword != null)
            {
                runword.EngageHandler(this);
            }

        }

        foreach (EnemyContainer enemyContainer in allEnemiesContainers)
        {
            if (enemyContainer.BossObj != null && enemyContainer.BossCharacterObj != null)
            {
                StartCoroutine(enemyContainer.attackCoroutine);
                StartCoroutine(enemyContainer.castCoroutine);
            }
        }
        //DUNGEON only: remove all skill
        foreach (GameObject prefabs in AllCurrentSkillPrefabs)
        {
            Destroy(prefabs);
        }
        AllCurrentSkillPrefabs.Clear();
    }


    #endregion
    #region #Attacking
    /// <summary>
    /// Completes one auto-attack swing by a party member against currentEnemyContainer. With no
    /// target, it only restarts the member's attack bar, unless restartCoroutine is false or the
    /// member is dead. Otherwise it turns the member toward the enemy, rolls crit once for the
    /// whole swing and deals damage per element. It then fires the crit or non-crit handlers, the
    /// attack handlers and the global effects, and restarts the bar.
    /// </summary>
    public void attackFinished(Character character, bool restartCoroutine = true)
    {
        if (currentEnemyContainer == null || currentEnemyContainer.BossObj == null || currentEnemyContainer.BossCharacterObj == null)
        {
            if (restartCoroutine && !character.isDead)
            {
                if (character.characterType == OtherGameDataController.CharacterType.Tank)
                {
                    TankAttackCoroutine = TankAttackBar.attack(Tank);
                    StartCoroutine(TankAttackCoroutine);
                }
                else if (character.characterType == OtherGameDataController.CharacterType.Berzerker)
                {
                    BerzerkerAttackCoroutine = BerzerkerAttackBar.attack(DPS1);
                    StartCoroutine(BerzerkerAttackCoroutine);
                }
                else if (character.characterType == OtherGameDataController.CharacterType.Ranger)
                {
                    RangerAttackCoroutine = RangerAttackBar.attack(DPS2);
                    StartCoroutine(RangerAttackCoroutine);
                }
                else if (character.characterType == OtherGameDataController.CharacterType.Healer)
                {
                    HealerAttackCoroutine = HealerAttackBar.attack(Healer);
                    StartCoroutine(HealerAttackCoroutine);
                }
            }
            return;
        }
        character.characterModel.GetComponent<Animator>().SetTrigger("attack");

        // Flips only when facing away: to the right of the enemy while facing right, or to its
        // left while facing left.
        if (character.characterModel.gameObject.transform.position.x > currentEnemyContainer.BossCharacterObj.gameObject.transform.position.x && character.characterModel.GetComponent<CharacterManager>().m_FacingRight)
        {
            character.characterModel.GetComponent<CharacterManager>().Flip();
        }
        else if (character.characterModel.gameObject.transform.position.x < currentEnemyContainer.BossCharacterObj.gameObject.transform.position.x && !character.characterModel.GetComponent<CharacterManager>().m_FacingRight)
        {
            character.characterModel.GetComponent<CharacterManager>().Flip();
        }
        int totalDamageDealt = 0;
        // One roll covers every element of the swing, so either all of them crit or none do;
        // autoAttackAlwaysCrit forces a crit.
        var checkCritOrNot = UnityEngine.Random.value < character.getTotalCritChance() || character.autoAttackAlwaysCrit;

        IEnumerable<DamageData.DamageElement> elementsBeforeMultiCast = EnumUtil.GetValues<DamageData.DamageElement>();
        DamageData physicDamage = new DamageData();
        DamageData fireDamage = new DamageData();

        // A Berzerker with SCOURGEBORNE equipped skips the whole per-element loop; the handlers
        // below still run, with totalDamageDealt at 0.
        if (character.characterType != OtherGameDataController.CharacterType.Berzerker || PlayerDataController.PDM.isArtifactEquipped("SCOURGEBORNE") == false) // scourgeborne
        {
            foreach (DamageData.DamageElement damageElement in elementsBeforeMultiCast)
            {
                DamageData element = new DamageData();
                int damagePerElement = character.getTotalAutoAttackDmgByElements(damageElement, false);
                // Example: 40 element damage with AutoAttackMulti 1.25 gives 50. An element at 0
                // is skipped by the check below.
                damagePerElement = Mathf.RoundToInt(damagePerElement * character.AutoAttackMulti);


                if (currentEnemyContainer == null || currentEnemyContainer.BossObj == null || currentEnemyContainer.BossCharacterObj == null)
                {
                    return;
                }
                if (currentEnemyContainer.BossCharacterObj.currentHealth > 0 && damagePerElement > 0)
                {
                    // With ALLORA equipped, each element heals the enemy by its amount instead of
                    // damaging it.
                    if (PlayerDataController.PDM.isArtifactEquipped("ALLORA"))
                    {
                        currentEnemyContainer.BossCharacterObj.heal(damagePerElement, false, true, string.Empty);
                    }
                    else
                    {
                        element.Amount = damagePerElement;
                        if (damagePerElement <= 0)
                        {
                            element.Amount = 0;
                        }

                        element.DamageSource = character;
                        element.Type = DamageData.DamageType.AutoPhysical;
                        element.element = damageElement;
                        // The Nemesis chance is sacrificed talents × NEM_INFU_CHANCE_SAC plus the
                        // NEMESIS_INFUSION level × NemesisInfuChance. Random.value lies in [0, 1],
                        // so a sum of 0.15 turns about 15% of elements into Nemesis.
                        float nemesisSkillContribution = OtherGameDataController.getTotalSacrificedTalents() * TalentDataController.NEM_INFU_CHANCE_SAC
                                                              + TalentDataController.NemesisInfuChance * PlayerDataController.PDM.getTalentCurrentLevel("NEMESIS_INFUSION");
                        var isNemesis = UnityEngine.Random.value <= nemesisSkillContribution;

                        if (isNemesis)
                        {
                            element.element = DamageData.DamageElement.Nemesis;
                        }
                        // TORRENTS_OF_ELEMENTS turns the Berzerker's Physical part into Fire, Ice
                        // or Lightning at random. It is tested after the Nemesis roll, so an
                        // element already made Nemesis stays Nemesis.
                        if (PlayerDataController.PDM.isArtifactEquipped("TORRENTS_OF_ELEMENTS") && element.DamageSource == DPS1 && element.element == DamageData.DamageElement.Physical)
                        {
                            DamageData.DamageElement[] elements = new DamageData.DamageElement[] { DamageData.DamageElement.Fire, DamageData.DamageElement.Ice, DamageData.DamageElement.Lightning };
                            element.element = CustomArrayExtensions.ArrayExtensions.GetRandom(elements);
                        }


                        // A crit scales the element's raw value, e.g. 50 × 1.5 rounds to 75; an
                        // enemy attacker never crits here.
                        if (!character.isEnemy && checkCritOrNot == true)
                        {
                            element.Amount = Mathf.RoundToInt(damagePerElement * character.getTotalCritMulti());
                            element.isCrit = true;
                        }
                        // Amount is then overwritten with the running total dealt so far, and the
                        // Physical element's object is kept in fireDamage, which is the DamageData
                        // the handlers below receive.
                        totalDamageDealt += currentEnemyContainer.BossCharacterObj.damage(element, true);
                        element.Amount = totalDamageDealt;
                        physicDamage = element;
                        if (damageElement == DamageData.DamageElement.Physical)
                        {
                            fireDamage = element;
                        }
                    }
                }
            }
        }

        if (character.characterType == OtherGameDataController.CharacterType.Ranger)
        {
            // A Ranger with the Hornet runeword at the maximum SPIRIT_ORB stack count adds one
            // poison stack to the target per swing.
            if (SocketDataController.isRuneWordEquipped(SocketDataController.Hornet) && character.getNumOfStacksByEffectKey("SPIRIT_ORB") == OtherGameDataController.MAX_SPIRIT_ORB_STACK)
            {
                TalentDataController.TDM.gainPoisonStack(TalentDataController.TDM.FindTalentByKey("POISON"), currentEnemyContainer.BossCharacterObj, this);
            }
        }

        // Flat life on attack heals the attacker after every swing that reached this point, even
        // when no damage landed.
        if (character.flatLifeOnAttack > 0f)
        {
            character.heal(Convert.ToInt64(character.flatLifeOnAttack), false);

        }

        // Exactly one of the crit and non-crit handler sets runs; the general AttackHandler set
        // runs after it in both cases.
        if (checkCritOrNot == true)
        {
            foreach (Talent talent in TalentDataController.TDM.talentData.Talents)
            {
                if (talent.currentLevel > 0)
                {
                    talent.CritHandler(currentCharacters, talent, character, currentEnemyContainer.BossCharacterObj, totalDamageDealt, this, fireDamage);
                }
            }
            foreach (Artifact artifact in PlayerDataController.PDM.getEquippedArtifacts(false))
            {
                artifact.CritHandler(currentCharacters, artifact, character, currentEnemyContainer.BossCharacterObj, totalDamageDealt, this, fireDamage);
            }
        }
        else
        {
            foreach (Talent talent in TalentDataController.TDM.talentData.Talents)
            {
                if (talent.currentLevel > 0)
                {
                    talent.NonCritHandler(currentCharacters, talent, character, currentEnemyContainer.BossCharacterObj, totalDamageDealt, this, fireDamage);
                }
            }
            foreach (Artifact artifact in PlayerDataController.PDM.getEquippedArtifacts(false))
            {
                artifact.NonCritHandler(currentCharacters, artifact, character, currentEnemyContainer.BossCharacterObj, totalDamageDealt, this, fireDamage);
            }
        }
        foreach (Talent talent in TalentDataController.TDM.talentData.Talents)
        {
            if (talent.currentLevel > 0)
            {
                talent.AttackHandler(currentCharacters, talent, character, currentEnemyContainer.BossCharacterObj, totalDamageDealt, this, fireDamage);
            }
        }

        foreach (Artifact artifact in PlayerDataController.PDM.getEquippedArtifacts(false))
        {
            artifact.AttackHandler(currentCharacters, artifact, character, currentEnemyContainer.BossCharacterObj, totalDamageDealt, this, fireDamage);
        }

        // Global effects see each swing with the attacking member, the target and the same
        // DamageData.
        foreach (EffectData effect in globalEffects)
        {
            effect.CharacterAttackHandler(character, currentEnemyContainer.BossCharacterObj, effect, fireDamage, this);

        }


        // The next swing starts only if the member is still alive, so a member who died during
        // this swing stays stopped.
        if (restartCoroutine && !character.isDead)
        {
            if (character.characterType == OtherGameDataController.CharacterType.Tank)
            {
                TankAttackCoroutine = TankAttackBar.attack(Tank);
                StartCoroutine(TankAttackCoroutine);
            }
            else if (character.characterType == OtherGameDataController.CharacterType.Berzerker)
            {
                BerzerkerAttackCoroutine = BerzerkerAttackBar.attack(DPS1);
                StartCoroutine(BerzerkerAttackCoroutine);
            }
            else if (character.characterType == OtherGameDataController.CharacterType.Ranger)
            {
                RangerAttackCoroutine = RangerAttackBar.attack(DPS2);
                StartCoroutine(RangerAttackCoroutine);
            }
            else if (character.characterType == OtherGameDataController.CharacterType.Healer)
            {
                HealerAttackCoroutine = HealerAttackBar.attack(Healer);
                StartCoroutine(HealerAttackCoroutine);
            }
        }
    }

    /// <summary>
    /// Auto-attack loop for one enemy slot, created in putBossInContainer and started at engage. It
    /// waits the character's initalAttackDelay and then the extra initalDelay. After that it
    /// attacks every getTotalAttackSpeed() seconds whenever the enemy is not casting, stunned or
    /// feared and canAttack is set. The loop ends when the slot is cleared, the enemy dies or its
    /// Boss has doesAttack off.
    /// </summary>
    public IEnumerator BossAttack(EnemyContainer bossContainer, float initalDelay = 0f)
    {
        if (bossContainer.BossCharacterObj.initalAttackDelay != 0)
        {
            yield return new WaitForSeconds(bossContainer.BossCharacterObj.initalAttackDelay);
        }
        if (initalDelay != 0)
        {
            yield return new WaitForSeconds(initalDelay);
        }

        while (true)
        {
            if (bossContainer == null || bossContainer.BossCharacterObj == null || !bossContainer.BossObj.doesAttack || bossContainer.BossCharacterObj.isDead)
            {
                yield break;
            }
            if (!bossContainer.BossCharacterObj.isCasting && !bossContainer.BossCharacterObj.isStunned && !bossContainer.BossCharacterObj.isFeared && bossContainer.BossCharacterObj.canAttack)
            {
                // getTotalAttackSpeed() is used as the interval in seconds between swings.
                // Example: a 0.5 s interval with a 1.0 s attack clip gives 1.0 / 0.5 = 2, so the
                // clip plays twice as fast to fit; when the interval is longer than the clip, the
                // ratio to baseAttackSpeed is used instead.
                float atkSpeed = bossContainer.BossCharacterObj.getTotalAttackSpeed();
                float animationSpeedMulti = atkSpeed / bossContainer.BossCharacterObj.baseAttackSpeed;
                float baseAttkSpd = 1;
                // The switch skips every clip not named attack. The length of the last attack clip
                // found becomes baseAttkSpd, which stays 1 when there is none.
                foreach (AnimationClip clip in bossContainer.ModelCreated.GetComponent<Animator>().runtimeAnimatorController.animationClips)
                {
                    switch (clip.name)
                    {
                        case "attack":
                            break;
                        default:
                            continue;
                    }
                    baseAttkSpd = clip.length;

                }

                if (atkSpeed <= baseAttkSpd)
                {
                    animationSpeedMulti = baseAttkSpd / atkSpeed;
                }
                bossContainer.ModelCreated.GetComponent<Animator>().SetFloat("attkSpdMulti", animationSpeedMulti);

                bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("attack");
                // Damage is applied right away in bossAttackFinished, not at an animation event;
                // the trigger only plays the visual.
                bossAttackFinished(bossContainer);
            }
            // Rechecked after the swing, so an enemy that was cleared or killed during it ends the
            // loop before waiting again.
            if (bossContainer == null || bossContainer.BossCharacterObj == null || !bossContainer.BossObj.doesAttack || bossContainer.BossCharacterObj.isDead)
            {
                yield break;
            }
            yield return new WaitForSeconds(bossContainer.BossCharacterObj.getTotalAttackSpeed());

        }
    }
    /// <summary>
    /// Skill AI for one enemy, ticking every 0.3 s. While exhausted and not stunned, it only counts
    /// exhaustion down. Otherwise, if the enemy can cast, it lowers the cooldowns of skills whose
    /// required effects and phases hold. If the enemy is not casting, it then casts the first due
    /// one-time skill in its HP band, and then the highest-priority ready repeatable skill in its
    /// HP band that does not conflict with a skill any enemy is casting.
    /// </summary>
    private IEnumerator BossSelectSkill(EnemyContainer bossContainer)
    {
        float checkTime = 0.3f;
        while (true)
        {
            yield return new WaitForSeconds(checkTime);
            if (bossContainer.BossCharacterObj && bossContainer.BossCharacterObj.exHaustedTimeLeft > 0 && !bossContainer.BossCharacterObj.isStunned)
            {
                // Example: 0.5 s left becomes 0.2, then -0.1 clamped to 0, so skill choice resumes
                // on the third tick.
                bossContainer.BossCharacterObj.exHaustedTimeLeft -= checkTime;
                if (bossContainer.BossCharacterObj.exHaustedTimeLeft < 0)
                {
                    bossContainer.BossCharacterObj.exHaustedTimeLeft = 0;
                }
                continue;
            }
            if (bossContainer.BossCharacterObj && !bossContainer.BossCharacterObj.canCastSpells)
            {
                continue;
            }
            foreach (Skill skill in bossContainer.BossSkillList)
            {
                // Summon cooldowns do not count down while every slot is full, and TWIN_SUMMON's
                // does not while either side slot is taken.
                if (skill.Key.Equals("SUMMON") || skill.Key.Equals("SUMMON_FLUTE") || skill.Key.Equals("SUMMON_IZKI"))
                {
                    if (allSpacePopulated())
                    {
                        continue;
                    }
                }
                if (skill.Key.Equals("TWIN_SUMMON"))
                {
                    if (allMinionSpaceAvailiable() == false)
                    {
                        continue;
                    }
                }
                // A skill cools down only while its required effects are present, none of its
                // conflicting effects is on the caster, and one of its listed phases (if any) is
                // active.
                if (SkillRequriedEffectExists(bossContainer.BossCharacterObj, skill) && !SkillConflictEffectExists(bossContainer.BossCharacterObj, skill) &&
                SkillPhaseValid(bossContainer.BossObj.Difficulties[(int)LevelDataController.LDM.getCurrentDifficulty()], skill))
                {
                    skill.cooldownRemaining -= checkTime;
                    if (skill.cooldownRemaining < 0)
                    {
                        skill.cooldownRemaining = 0;
                    }
                }
            }
            // Cooldowns keep ticking during a cast; only choosing a new skill waits for the cast
            // to end.
            if (bossContainer.BossCharacterObj.isCasting == true)
            {
                continue;
            }

            // one-time skill here
            foreach (Skill skill in bossContainer.BossSkillList)
            {
                // One-time skills skip the conflict and priority checks. remainingTime counts the
                // uses left, and HP is a 0–100 percent, so HPThreshold 50 with HPThresholdLow 0
                // fires at or below half health.
                if (skill.isOneTime && skill.remainingTime > 0 && bossContainer.BossCharacterObj.getHPPercentage() <= skill.HPThreshold &&
                    bossContainer.BossCharacterObj.getHPPercentage() >= skill.HPThresholdLow && SkillRequriedEffectExists(bossContainer.BossCharacterObj, skill) &&
                        SkillPhaseValid(bossContainer.BossObj.Difficulties[(int)LevelDataController.LDM.getCurrentDifficulty()], skill))
                {
                    //prioriy and conflicted skill not considered the one-time skill
                    skill.remainingTime = skill.remainingTime - 1;
                    skill.cooldownRemaining = skill.getEnemyCastCooldownWhenUsed();
                    BossTryCastSkill(skill, bossContainer);
                    // Only the first matching one-time skill fires per tick; the repeatable pass
                    // below still runs in the same tick.
                    break;
                }
            }

            //non-onetime
            Skill addSkill = null;
            //deciding which skill is the highest priority among the bosses
            foreach (Skill skill in bossContainer.BossSkillList)
            {
                // A repeatable skill must be exactly off cooldown, which the clamps to 0 make
                // reachable, and its caster must be inside the skill's HP band.
                if (!skill.isOneTime && bossContainer.BossCharacterObj.getHPPercentage() <= skill.HPThreshold
                   && bossContainer.BossCharacterObj.getHPPercentage() >= skill.HPThresholdLow && skill.cooldownRemaining == 0
                   && SkillRequriedEffectExists(bossContainer.BossCharacterObj, skill) && SkillPhaseValid(bossContainer.BossObj.Difficulties[(int)LevelDataController.LDM.getCurrentDifficulty()], skill))
                {


                    // A summon that cannot fit is put back on baseCooldownWhenUsed instead of
                    // being cast.
                    if (skill.Key.Equals("SUMMON") || skill.Key.Equals("SUMMON_FLUTE") || skill.Key.Equals("SUMMON_IZKI"))
                    {
                        if (allSpacePopulated())
                        {
                            skill.cooldownRemaining = skill.baseCooldownWhenUsed;
                            continue;
                        }
                    }

                    if (skill.Key.Equals("TWIN_SUMMON"))
                    {

                        if (allMinionSpaceAvailiable() == false)
                        {
                            skill.cooldownRemaining = skill.baseCooldownWhenUsed;
                            continue;
                        }
                    }


                    bool conflicted = false;
                    foreach (EnemyContainer enemyContainerContainer in allEnemiesContainers)
                    {
                        CastBar enemyCastBar = enemyContainerContainer.castBar;
                        if (enemyCastBar)
                        {
                            Skill enemyCastCastingSkill = enemyCastBar.currentlyCastingSkill;
                            if (enemyCastCastingSkill != null)
                            {
                                // If an enemy is casting a skill this one lists as conflicting,
                                // this skill is pushed back 2 s and skipped for this tick; each
                                // conflicting caster adds another 2 s.
                                if (skill.conflictedSkillKey.Contains(enemyCastCastingSkill.Key))
                                {
                                    //if conflict casting delay skill
                                    skill.cooldownRemaining += 2;
                                    conflicted = true;
                                    continue;
                                }
                            }
                        }
                    }

                    if (conflicted)
                    {
                        continue;
                    }

                    // Only a strictly higher priority replaces the pick, so on a tie the skill
                    // earlier in BossSkillList wins.
                    if (addSkill == null || addSkill.priority < skill.priority)
                    {
                        addSkill = skill;
                    }
                }
            }
            //if some skill is found then update the variable
            if (addSkill != null)
            {

                BossTryCastSkill(addSkill, bossContainer);
                // The cooldown is set after BossTryCastSkill and scaled by skillCooldownMulti,
                // e.g. a 10 s cooldown with multi 0.8 becomes 8 s; one-time skills above get the
                // unscaled value.
                addSkill.cooldownRemaining = addSkill.getEnemyCastCooldownWhenUsed() * bossContainer.BossCharacterObj.skillCooldownMulti;

            }

        }
    }

    /// <summary>
    /// Picks who an enemy's swing hits. Some effects on the attacker redirect the swing to a living
    /// enemy with a given boss key; if that enemy is gone the result is null and bossAttackFinished
    /// skips the swing. Otherwise the first member holding a TANK effect is chosen. Failing that,
    /// currentCharacters is shuffled in place and its first living member returned, or null when
    /// all are dead.
    /// </summary>
    private Character bossSelectAutoAttackTarget(Character attacker)
    {
        if (attacker.effectExist("FOCUSED"))
        {
            return getEnemyContaineByBossKey("AURDON")?.BossCharacterObj;

        }
        if (attacker.effectExist("HEARTLESS_GOLEM"))
        {
            return getEnemyContaineByBossKey("ORRA_HAMMERSTONE")?.BossCharacterObj;
        }

        if (attacker.effectExist("ORRA_CHALLENGE"))
        {
            return getEnemyContaineByBossKey("HEARTLESS_GOLEM")?.BossCharacterObj;
        }
        if (attacker.effectExist("SHADOW_STEP_GOLEM"))
        {
            return getEnemyContaineByBossKey("HOPELESS_GOLEM")?.BossCharacterObj;
        }

        if (attacker.effectExist("EDWIN_CHALLENGE"))
        {
            return getEnemyContaineByBossKey("MINDLESS_GOLEM")?.BossCharacterObj;
        }

        foreach (Character chara in currentCharacters)
        {
            if (chara.effectExist("TANK"))
            {
                return chara;
            }
        }
        currentCharacters.Shuffle();
        foreach (Character character in currentCharacters)
        {
            if (!character.isDead)
            {
                return character;
            }
        }
        return null;
    }

    /// <summary>
    /// Resolves one enemy swing. A base DamageData with the crit roll applied goes to the
    /// pre-attack handlers, but the hit itself is dealt as one DamageData per element (Physical,
    /// Fire, Ice, Lightning, Nemesis) built from the attacker's per-element values, each scaled by
    /// the same crit result. Elements at 0 or below are skipped.
    /// </summary>
    private void bossAttackFinished(EnemyContainer bossContainer)
    {
        Character target = bossSelectAutoAttackTarget(bossContainer.BossCharacterObj);
        if (!target)
        {
            return;
        }
        int damage = 0;


        DamageData totalDamageData = new DamageData();
        damage = bossContainer.BossCharacterObj.getPlayerDamgeValue();
        totalDamageData.Amount = damage;
        totalDamageData.DamageSource = bossContainer.BossCharacterObj;
        totalDamageData.Type = DamageData.DamageType.AutoPhysical;
        float critMulti;

        critMulti = bossContainer.BossCharacterObj.critMulti;

        bool isCrit = false;
        if (UnityEngine.Random.value < bossContainer.BossCharacterObj.critChance)
        {
            // Crit example: 100 damage with critMulti 1.5 gives 150 in the data the pre-attack
            // handlers see.
            totalDamageData.Amount = Mathf.RoundToInt(damage * critMulti);
            isCrit = true;
        }
        procBossPreAttackHandlers(bossContainer, totalDamageData, target);
        DamageData physicalDamage = new DamageData();

        physicalDamage.Amount = bossContainer.BossCharacterObj.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Physical, false);
        physicalDamage.DamageSource = bossContainer.BossCharacterObj;
        physicalDamage.Type = DamageData.DamageType.AutoPhysical;
        physicalDamage.element = DamageData.DamageElement.Physical;
        DamageData fireDamageData = new DamageData();
        fireDamageData.Amount = bossContainer.BossCharacterObj.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Fire, false);
        fireDamageData.DamageSource = bossContainer.BossCharacterObj;
        fireDamageData.Type = DamageData.DamageType.AutoPhysical;
        fireDamageData.element = DamageData.DamageElement.Fire;
        DamageData iceDamageData = new DamageData();
        iceDamageData.Amount = bossContainer.BossCharacterObj.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Ice, false);
        iceDamageData.DamageSource = bossContainer.BossCharacterObj;
        iceDamageData.Type = DamageData.DamageType.AutoPhysical;
        iceDamageData.element = DamageData.DamageElement.Ice;
        DamageData lightningDamageData = new DamageData();
        lightningDamageData.Amount = bossContainer.BossCharacterObj.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Lightning, false);
        lightningDamageData.DamageSource = bossContainer.BossCharacterObj;
        lightningDamageData.Type = DamageData.DamageType.AutoPhysical;
        lightningDamageData.element = DamageData.DamageElement.Lightning;
        DamageData nemesisDamageData = new DamageData();
        nemesisDamageData.Amount = bossContainer.BossCharacterObj.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Nemesis, false);
        nemesisDamageData.DamageSource = bossContainer.BossCharacterObj;
        nemesisDamageData.Type = DamageData.DamageType.AutoPhysical;
        nemesisDamageData.element = DamageData.DamageElement.Nemesis;
        List<DamageData> allDamageData = new List<DamageData>() { physicalDamage, fireDamageData, iceDamageData, lightningDamageData, nemesisDamageData };
        int totalDamageDealt = 0;
        DamageData physicDamage = new DamageData();
        // cleaveTargets is how many extra living members each element also tries to hit.
        int cleaveTarget = bossContainer.BossObj.cleaveTargets;
        List<OtherGameDataController.CharacterType> healedTarget = new List<OtherGameDataController.CharacterType>();

        foreach (DamageData data in allDamageData)
        {
            if (data.Amount <= 0)
            {
                continue;
            }
            if (isCrit)
            {
                data.Amount = Mathf.RoundToInt(data.Amount * critMulti);
                data.isCrit = true;
            }
            int dealt = target.damage(data, true);
            totalDamageDealt += dealt;
            if (data.element == DamageData.DamageElement.Physical)
            {
                physicDamage = data;
                physicDamage.Amount = dealt;
            }
            // healedTarget lists members already hit and is shared across all elements. A member
            // cleaved by one element is not picked again for cleave on a later one, so once
            // everyone has been hit, later elements land only on the main target.
            healedTarget.Add(target.characterType);

            for (int i = 0; i < cleaveTarget; i++)
            {
                // Shuffling currentCharacters picks a random extra victim, and it also changes
                // that shared list's order.
                currentCharacters.Shuffle();
                foreach (Character chara in currentCharacters)
                {
                    if (!chara.isDead && !healedTarget.Contains(chara.characterType))
                    {
                        chara.damage(data, true);
                        healedTarget.Add(chara.characterType);
                        break;
                    }
                }
            }

        }
        // Enemy artifacts receive the total dealt and the Physical element's data, whose Amount
        // was set to what that element actually dealt.
        if (LevelDataController.LDM.CurrentLevel != null)
        {
            foreach (ArtifactSaveInfo artifact in LevelDataController.LDM.CurrentLevel.enemyArtifacts)
            {
                Artifact currentEnemyArtifact = ArtifactDataController.ADM.getArtifactByKey(artifact.ArtifactKey);
                currentEnemyArtifact.AttackHandler(currentCharacters, currentEnemyArtifact, bossContainer.BossCharacterObj, target, totalDamageDealt, this, physicDamage);
            }
        }

    }



    /// <summary>
    /// Resolves a finished cast for both party and enemy casters. For party casts, enemy and party
    /// effects may first rewrite the skill through the ref argument. Then the skill's own
    /// CastHandler runs, the UI cooldown starts and Healer mana is charged. Named skills get their
    /// special handling in the if-chain, generic VFX spawns, procSkillCastHandlers broadcasts the
    /// cast, and the one-time multiplier and target list are reset. The enemy branches use
    /// bossContainer, so enemy casts of those keys must pass it.
    /// </summary>
    public void skillCastFinished(Skill skill, Character castedCharacter, float castTimeSpent = 0, bool isBoss = false, EnemyContainer bossContainer = null)
    {

        //set end tutorial of healer fist ,cast heal tutor
        if (BattleTutorialManager.hasInitialTutorial &&
            BattleTutorialManager.shouldShowSpellCastTutorial == false &&
            skill.Key == "LESSER_HEAL")
        {
            BattleTutorialManager.showCongrazTutorial();
        }


        float healPower = OtherGameDataController.getCurrentHealPower();
        Level.DifficultyData difficulty = LevelDataController.LDM.getCurrentDifficulty();

        if (!isBoss)
        {
            foreach (EnemyContainer enemyContainer in allEnemiesContainers)
            {
                if (enemyContainer.BossCharacterObj)
                {
                    foreach (EffectData effect in enemyContainer.BossCharacterObj.getOngoingEffects().ToArray())
                    {
                        if (effect != null)
                        {
                            // ref lets an effect swap in another skill object; everything after
                            // this point uses the possibly replaced skill.
                            effect.PreCastFinishedHandler(enemyContainer.BossCharacterObj, ref skill, effect, this);
                        }
                    }
                }
            }
            foreach (Character chara in currentCharacters)
            {
                //Because remove effect can result in error
                for (int i = chara.getOngoingEffects().Count - 1; i >= 0; i--)
                {
                    try
                    {
                        EffectData cEffect = chara.getOngoingEffects()[i];
                        if (cEffect != null)
                        {
                            cEffect.PreCastFinishedHandler(castedCharacter, ref skill, cEffect, this);
                        }
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
        }
        skill.CastHandler(castedCharacter, skill.targets, skill, this, bossContainer, castTimeSpent);
        SkillListUIManager.startCooldown(castedCharacter, skill);
        // Mana is charged only for Healer casts of castable skills; with MANA_SURPLUS active, the
        // same amount is added instead of spent.
        if (castedCharacter.characterType == OtherGameDataController.CharacterType.Healer && skill.isCastable)
        {
            if (!effectExist("MANA_SURPLUS"))
            {
                ManaManager.removeMana(skill.getTotalManaCost(true, null), false, true, skill.Key);
            }
            else
            {
                ManaManager.addMana(skill.getTotalManaCost(true, null), true);
            }
        }

        if (!isBoss)
        {
            // A player cast plays the event CHARACTER_ followed by the skill key, e.g.
            // CHARACTER_RAPID_SHOT.
            string SFXeventName = string.Format("CHARACTER_{0}", skill.Key);
            AudioManager.PlayOneShotAudio(SFXeventName);
        }
        if (skill.Key == "RAPID_SHOT")
        {
            // Returning here also skips procSkillCastHandlers and the target reset at the end of
            // this method.
            if (currentEnemyContainer == null || currentEnemyContainer.BossCharacterObj == null
                || PlayerDataController.PDM.getTalentCurrentLevel("RAPID_SHOT") == 0 || castedCharacter.isDead)
            {
                return;
            }
            DamageData rapidShotData = new DamageData();

            int numOfArrows = OtherGameDataController.RapidShotArrow;
            // With SOLARFLARE the arrows are animated by the artifact, and rapidShotData stays a
            // blank DamageData.
            if (PlayerDataController.PDM.isArtifactEquipped("SOLARFLARE"))
            {
                IEnumerator animation = ArtifactDataController.ADM.animateSolarFlareCO(DPS2, new List<Character>() { { currentEnemyContainer.BossCharacterObj } }, skill, this, currentEnemyContainer, numOfArrows, 0.15f);
                StartCoroutine(castedCharacter.characterModel.gameObject.GetComponent<CharacterManager>().RapidShotAnimation(animation, BattlePartyPositionManager.allowJumping));
            }
            else
            {
                float critMulti = castedCharacter.getTotalCritMulti();
                // Rapid Shot uses a fixed 80% crit chance; a non-crit uses multiplier 1.
                if (UnityEngine.Random.value < 0.8)
                {
                    rapidShotData.isCrit = true;
                }
                else
                {
                    critMulti = 1f;
                    rapidShotData.isCrit = false;
                }

                // With the Percison runeword the shots are neither dodgeable nor blockable.
                bool isDodgableAndBlockable = !SocketDataController.isRuneWordEquipped(SocketDataController.Percison);

                // Example with made-up values: damage 100, talent level 3, growth 0.1, base 0.5
                // and crit 2 give 100 × (0.3 + 0.5) × 2 = 160, which is then multiplied by
                // RapidShotBonusDamage and rounded again.
                rapidShotData.Amount = Mathf.RoundToInt(castedCharacter.getTotalCurrentDmg(false)
    * ((PlayerDataController.PDM.getTalentCurrentLevel("RAPID_SHOT") * TalentDataController.RAPID_SHOT_MUTLI_GROWTH)
       + TalentDataController.RAPID_SHOT_MUTLI_BASE) * critMulti);
                rapidShotData.Amount = Mathf.RoundToInt(rapidShotData.Amount * OtherGameDataController.RapidShotBonusDamage);
                rapidShotData.DamageSource = DPS2;
                rapidShotData.isDodgeable = isDodgableAndBlockable;
                rapidShotData.isBlockable = isDodgableAndBlockable;
                if (PlayerDataController.PDM.isArtifactEquipped("NIGHTKISS") || PlayerDataController.PDM.isArtifactEquipped("NIGHTKISS_DIVINE"))
                {
                    rapidShotData.element = DamageData.DamageElement.Nemesis;
                }
            }
            // MIASMA adds one poison stack per arrow, but only when the POISON talent has been
            // learned.
            if (PlayerDataController.PDM.isArtifactEquipped("MIASMA") && currentEnemyContainer.BossCharacterObj && PlayerDataController.PDM.getTalentCurrentLevel("POISON") > 0)
            {
                for (int i = 0; i < numOfArrows; i++)
                {
                    TalentDataController.TDM.gainPoisonStack(TalentDataController.TDM.FindTalentByKey("POISON"), currentEnemyContainer.BossCharacterObj, this);
                }
            }
            // The ticking damage below starts only if the Ranger is grounded; otherwise this
            // branch deals no further damage.
            if (castedCharacter.characterModel.gameObject.GetComponent<CharacterManager>().m_Grounded)
            {
                IEnumerator RapidShotAnimation = currentEnemyContainer.BossCharacterObj.animateMultiDamageTick(rapidShotData, numOfArrows, 0.09f, "ENEMY_IMPACT_PUNCH_TWO", SpriteManager.SPM.VFX_COMMON_ENEMY_IMPACT_CIRCLE_GREEN, true);
                StartCoroutine(castedCharacter.characterModel.gameObject.GetComponent<CharacterManager>().RapidShotAnimation(RapidShotAnimation, BattlePartyPositionManager.allowJumping));

            }
        }
        else if (skill.Key == "CHAOS_STRIKE")
        {
            if (currentEnemyContainer == null || currentEnemyContainer.BossCharacterObj == null
                || PlayerDataController.PDM.getTalentCurrentLevel("CHAOS_STRIKE") == 0 || castedCharacter.isDead)
            {
                return;
            }
            DamageData chaosStrikeDamage = new DamageData();
            // The base is the caster's damage, or heal power with RIGHTEOUS_MIGHT (normal or
            // divine); the artifact's scaling factor also multiplies the talent growth term.
            float baseAttackOrHealPower = castedCharacter.getTotalCurrentDmg(false);
            float healerCSMulti = PlayerDataController.PDM.getTalentCurrentLevel("CHAOS_STRIKE") * TalentDataController.CHAOS_STRIKE_DMG_GROWTH;
            if (PlayerDataController.PDM.isArtifactEquipped("RIGHTEOUS_MIGHT"))
            {
                baseAttackOrHealPower = OtherGameDataController.getCurrentHealPower();
                healerCSMulti *= ArtifactDataController.RIGHTEOUS_MIGHT_SCALING_INCREASE;
            }
            else if (PlayerDataController.PDM.isArtifactEquipped("RIGHTEOUS_MIGHT_DIVINE"))
            {
                baseAttackOrHealPower = OtherGameDataController.getCurrentHealPower();
                healerCSMulti *= ArtifactDataController.RIGHTEOUS_MIGHT_SCALING_INCREASE_DIVINE;
            }
            //code for Overflowing_Chaos
            float  physicalResistContribution = 0;
            if (PlayerDataController.PDM.isArtifactEquipped("OVERFLOWING_CHAOS"))
            {
                // Each member's Fire, Ice and Lightning resist above Overflowing_ChaosThreshold
                // adds excess × Overflowing_ChaosBonus; values at or below it add nothing. Example
                // with made-up numbers: threshold 50 and Fire 70 add 20 × bonus.
                var holyTankFireResist = Tank.FireResist - ArtifactDataController.Overflowing_ChaosThreshold;
                var holyTankIceResist = Tank.IceResist - ArtifactDataController.Overflowing_ChaosThreshold;
                var holyTankLightningResist = Tank.LightningResist - ArtifactDataController.Overflowing_ChaosThreshold;

                var FireTankContirbution = holyTankFireResist > 0 ? holyTankFireResist * ArtifactDataController.Overflowing_ChaosBonus : 0;
                var IceTankContribution = holyTankIceResist > 0 ? holyTankIceResist * ArtifactDataController.Overflowing_ChaosBonus : 0;
                var LightningTankContribution = holyTankLightningResist > 0 ? holyTankLightningResist * ArtifactDataController.Overflowing_ChaosBonus : 0;

                var holyDPS1FireResist = DPS1.FireResist - ArtifactDataController.Overflowing_ChaosThreshold;
                var holyDPS1IceResist = DPS1.IceResist - ArtifactDataController.Overflowing_ChaosThreshold;
                var holyDPS1LightningResist = DPS1.LightningResist - ArtifactDataController.Overflowing_ChaosThreshold;

                var FireDPS1Contirbution = holyDPS1FireResist > 0 ? holyDPS1FireResist * ArtifactDataController.Overflowing_ChaosBonus : 0;
                var IceDPS1Contribution = holyDPS1IceResist > 0 ? holyDPS1IceResist * ArtifactDataController.Overflowing_ChaosBonus : 0;
                var LightningDPS1Contribution = holyDPS1LightningResist > 0 ? holyDPS1LightningResist * ArtifactDataController.Overflowing_ChaosBonus : 0;

                var holyDPS2FireResist = DPS2.FireResist - ArtifactDataController.Overflowing_ChaosThreshold;
                var holyDPS2IceResist = DPS2.IceResist - ArtifactDataController.Overflowing_ChaosThreshold;
                var holyDPS2LightningResist = DPS2.LightningResist - ArtifactDataController.Overflowing_ChaosThreshold;

                var FireDPS2Contirbution = holyDPS2FireResist > 0 ? holyDPS2FireResist * ArtifactDataController.Overflowing_ChaosBonus : 0;
                var IceDPS2Contribution = holyDPS2IceResist > 0 ? holyDPS2IceResist * ArtifactDataController.Overflowing_ChaosBonus : 0;
                var LightningDPS2Contribution = holyDPS2LightningResist > 0 ? holyDPS2LightningResist * ArtifactDataController.Overflowing_ChaosBonus : 0;

                var holyHealerFireResist = Healer.FireResist - ArtifactDataController.Overflowing_ChaosThreshold;
                var holyHealerIceResist = Healer.IceResist - ArtifactDataController.Overflowing_ChaosThreshold;
                var holyHealerLightningResist = Healer.LightningResist - ArtifactDataController.Overflowing_ChaosThreshold;

                var FireHealerContirbution = holyHealerFireResist > 0 ? holyHealerFireResist * ArtifactDataController.Overflowing_ChaosBonus : 0;
                var IceHealerContribution = holyHealerIceResist > 0 ? holyHealerIceResist * ArtifactDataController.Overflowing_ChaosBonus : 0;
                var LightningHealerContribution = holyHealerLightningResist > 0 ? holyHealerLightningResist * ArtifactDataController.Overflowing_ChaosBonus : 0;

                physicalResistContribution = FireTankContirbution + IceTankContribution + LightningTankContribution + FireDPS1Contirbution + IceDPS1Contribution + LightningDPS1Contribution + FireDPS2Contirbution + IceDPS2Contribution + LightningDPS2Contribution + FireHealerContirbution + IceHealerContribution + LightningHealerContribution;
            }


            float ChaosFinalMulti = OtherGameDataController.ChaosStrikeBonusDamage + physicalResistContribution;
            // The strike always counts as a crit: the crit multiplier is applied unconditionally
            // and isCrit is set.
            chaosStrikeDamage.Amount = Mathf.RoundToInt(baseAttackOrHealPower * (InitalStatsDataController.ISM.CHAOS_STRIKE_DMG_BONUS_RATIO + TalentDataController.CHAOS_STRIKE_DMG_BASE + healerCSMulti) * castedCharacter.getTotalCritMulti() * ChaosFinalMulti);
            chaosStrikeDamage.DamageSource = castedCharacter;
            chaosStrikeDamage.isCrit = true;
            chaosStrikeDamage.element = DamageData.DamageElement.Nemesis;
            chaosStrikeDamage.associatedSkillKey = skill.Key;

            //PROCESS CHAOS STRIKE TALENT AND ARTIFACT
            foreach (Talent talent in TalentDataController.TDM.talentData.Talents)
            {
                if (talent.currentLevel > 0)
                {
                    // These handlers get DPS1 as the attacker whatever castedCharacter is, and run
                    // once before any target is hit.
                    talent.CritHandler(currentCharacters, talent, DPS1, currentEnemyContainer.BossCharacterObj, chaosStrikeDamage.Amount, this, chaosStrikeDamage);
                }
            }
            foreach (Artifact artifact in PlayerDataController.PDM.getEquippedArtifacts(false))
            {
                artifact.CritHandler(currentCharacters, artifact, DPS1, currentEnemyContainer.BossCharacterObj, chaosStrikeDamage.Amount, this, chaosStrikeDamage);
            }
            //clear targets
            skill.targets.Clear();
            if (PlayerDataController.PDM.isArtifactEquipped("VOID_CHOPPER") == true && castedCharacter.effectExist("VOID_ZONE"))
            {
                foreach (EnemyContainer enemyContainer in allEnemiesContainers)
                {
                    if (enemyContainer.BossCharacterObj != null)
                    {
                        skill.targets.Add(enemyContainer.BossCharacterObj);
                    }
                }
            }
            else
            {
                skill.targets.Add(currentEnemyContainer.BossCharacterObj);
            }

            DPS1.characterModel.GetComponent<Animator>().SetTrigger("skill");
            foreach (Character target in skill.targets)
            {
                // THE_PURGER's threshold is a 0–1 fraction compared with a 0–100 percent, hence ×
                // 100. At or below it the target loses a fixed share of max health instead of
                // taking the strike.
                if (PlayerDataController.PDM.isArtifactEquipped("THE_PURGER") == true
                    && target.getHPPercentage() <= ArtifactDataController.THE_PURGER_DMG_THRESHOLD * 100)
                {
                    long damageAmount = System.Convert.ToInt64(target.maxHealth * ArtifactDataController.THE_PURGER_DMG_PERCENT);
                    target.removeHP(damageAmount, true, false);
                }
                else
                {
                    if (PlayerDataController.PDM.isArtifactEquipped("HELLSEDGE") == true ||
                        PlayerDataController.PDM.isArtifactEquipped("HELLSEDGE_DIVINE") == true)
                    {
                        // HELLSEDGE makes the strike unavoidable and adds a burn built from the
                        // same DamageData.
                        chaosStrikeDamage.isBlockable = false;
                        chaosStrikeDamage.isDodgeable = false;
                    }
                    target.damage(chaosStrikeDamage, true);
                    if (PlayerDataController.PDM.isArtifactEquipped("HELLSEDGE") == true ||
                        PlayerDataController.PDM.isArtifactEquipped("HELLSEDGE_DIVINE") == true)
                    {
                        spawnArtifactVFX(ArtifactDataController.ADM.getArtifactByKey("HELLSEDGE"));
                        target.AddOngoingEffect(ArtifactDataController.getHellsEdgeEffect(chaosStrikeDamage, ArtifactDataController.HellsEdgeBurnDuration), false);
                    }

                }
            }

            CameraManager.CamM.shakeCameraOnceInterface(false);

        }

        else if (skill.Key == "CR_SLAM" || skill.Key == "PERPETUAL_BLOW")
        {
            // Enemy branches from here on use bossContainer. Their damage is BaseEffectNumber plus
            // spell power × BaseEffectMulti, truncated to int, e.g. 50 + (int)(120 × 0.5) = 110.
            bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");
            foreach (Character target in skill.targets)
            {
                DamageData damageData = new DamageData();
                damageData.Amount = skill.BaseEffectNumber + (int)(bossContainer.BossCharacterObj.getPlayerSpellPowerValue() * skill.BaseEffectMulti);
                damageData.DamageSource = bossContainer.BossCharacterObj;
                target.damage(damageData, true);
            }
        }
        else if (skill.Key == "BLEED" || skill.Key == "CR_BLEED" || skill.Key == "CORRODE" || skill.Key == "BLEED_SARGARIS" || skill.Key == "DRAIN_SHOT" || skill.Key == "BREAK_WEAPON" || skill.Key == "EXPOSE_ARMOR" || skill.Key == "TEAR_FLESH" || skill.Key == "GARROTE")
        {
            bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");
            foreach (Character target in skill.targets)
            {
                skill.Consume(target, bossContainer.BossCharacterObj);
            }
        }
        else if (skill.Key == "ENRAGE")
        {
            bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("idle_2");
            skill.Consume(bossContainer.BossCharacterObj, bossContainer.BossCharacterObj);
        }
        else if (skill.Key == "ICE_ARMOR")
        {
            bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("idle_2");
            skill.Consume(bossContainer.BossCharacterObj, bossContainer.BossCharacterObj);
        }
        else if (skill.Key == "DECAYING_WIND" || skill.Key == "DECAYING_WIND_B" || skill.Key == "CR_DECAYING_WIND" || skill.Key == "DECAYING_WIND_I")
        {
            bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");
            AudioManager.PlayOneShotAudio("ENEMY_VENOM_MEDIUM");
            foreach (Character target in skill.targets)
            {
                skill.Consume(target, bossContainer.BossCharacterObj);
            }
        }
        else if (skill.Key == "NOXIOUS_WIND")
        {
            bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");
            AudioManager.PlayOneShotAudio("ENEMY_VENOM_MEDIUM_TWO");
            foreach (Character target in skill.targets)
            {
                skill.Consume(target, bossContainer.BossCharacterObj);
            }
        }
        else if (skill.Key == "CR_REGEN_AURA")
        {
            bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");
            foreach (EnemyContainer container in allEnemiesContainers)
            {
                if (container.BossCharacterObj != null)
                {
                    container.BossCharacterObj.AddOngoingEffect(OtherGameDataController.GDM.getCRRegenEffect(skill), false);
                }
            }
        }
        else if (skill.Key == "CR_FORTIFICATION_AURA")
        {
            bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");
            foreach (EnemyContainer container in allEnemiesContainers)
            {
                if (container.BossCharacterObj != null)
                {
                    container.BossCharacterObj.AddOngoingEffect(OtherGameDataController.GDM.getCRFortificationEffect(skill), false);
                }
            }

        }
        else if (skill.Key == "FEARFUL_HOWL" || skill.Key == "FEARFUL_HOWL_B" || skill.Key == "FEARFUL_HOWL_I")
        {
            bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_3");
            AudioManager.PlayOneShotAudio("ENEMY_DEBUFF_FEAR");
            foreach (Character target in skill.targets)
            {
                skill.Consume(target, bossContainer.BossCharacterObj);
            }
            bool dispelIsUnlocked = PlayerDataController.PDM.isSkillUnlocked("DISPEL");

            if (skill.Key == "FEARFUL_HOWL" && dispelIsUnlocked == false)
            {
                StartCoroutine(SkillDataController.SDM.unlockDispelFirstTime(this));
            }

        }
        else if (skill.Key == "SUMMON_IZKI")
        {
            bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");
            AudioManager.PlayOneShotAudio("ENEMY_CAST_SUMMON");
            // After the spawn, every slot holding IZKI_MINION gets the minion effect built from
            // the caster's name, including minions spawned earlier.
            spawnMinion();
            foreach (EnemyContainer container in allEnemiesContainers)
            {
                if (container.BossObj != null && container.BossObj.Key == "IZKI_MINION")
                {
                    container.BossCharacterObj.AddOngoingEffect(UtilsManager.getGenericMinionEffect(castedCharacter.characterName), false);
                }
            }
        }
        else if (skill.Key == "TWIN_SUMMON")
        {
            bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("summon_slime");
            AudioManager.PlayOneShotAudio("ENEMY_CAST_SUMMON");
            // Two calls, each filling one empty slot chosen by spawnMinion.
            spawnMinion();
            spawnMinion();
            foreach (EnemyContainer container in allEnemiesContainers)
            {
                if (container.BossObj != null && container.BossObj.Key == "LUMP")
                {
                    container.BossCharacterObj.AddOngoingEffect(UtilsManager.getGenericMinionEffect(castedCharacter.characterName), false);
                }
            }
        }
        else if (skill.Key == "COLD_INFUSION" || skill.Key == "FLAME_INFUSION")
        {
            bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");
            skill.Consume(bossContainer.BossCharacterObj, bossContainer.BossCharacterObj);
        }
        else if (skill.Key == "BLIZZARD")
        {
            bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");
            int index = 0;
            foreach (Character target in skill.targets)
            {
                DamageData damageData = new DamageData();
                damageData.Amount = skill.BaseEffectNumber + (int)(bossContainer.BossCharacterObj.getPlayerSpellPowerValue() * skill.BaseEffectMulti);
                damageData.DamageSource = bossContainer.BossCharacterObj;
                damageData.element = DamageData.DamageElement.Ice;
                damageData.causeShake = true;
                // Each target takes six ticks 0.2 s apart; only the first target's ticks pass true
                // as the last argument.
                StartCoroutine(target.animateMultiDamageTick(damageData, 6, 0.2f, "ENEMY_IMPACT_ICE", null, index == 0));
                index++;
            }
        }
        else if (skill.Key == "SILENT" || skill.Key == "SILENT_CLINT")
        {
            bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");
            // SILENT targets the first living member in the order Healer, Ranger, Berzerker, Tank,
            // not skill.targets.
            if (!Healer.isDead)
            {
                skill.Consume(Healer, bossContainer.BossCharacterObj);
            }
            else if (!DPS2.isDead)
            {
                skill.Consume(DPS2, bossContainer.BossCharacterObj);
            }
            else if (!DPS1.isDead)
            {
                skill.Consume(DPS1, bossContainer.BossCharacterObj);
            }
            else if (!Tank.isDead)
            {
                skill.Consume(Tank, bossContainer.BossCharacterObj);
            }
        }
        else if (skill.Key == "ARMOR_UP" || skill.Key == "REANIMATE_CASS_ARMOR_UP")
        {
            bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_4");
            skill.Consume(bossContainer.BossCharacterObj, bossContainer.BossCharacterObj);
        }
        else if (skill.Key == "MULTI_SLASH")
        {
            bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_3");
            int numOfTime = UnityEngine.Mathf.RoundToInt(UnityEngine.Random.Range(3, 4));
            DamageData damageData = new DamageData();
            damageData.Amount = skill.BaseEffectNumber + (int)(bossContainer.BossCharacterObj.getPlayerSpellPowerValue() * skill.BaseEffectMulti);
            damageData.DamageSource = bossContainer.BossCharacterObj;
            StartCoroutine(DealDamagetoRandomCharacter(numOfTime, damageData, 0.2f));
        }
        else if (skill.Key == "RELENTLESS")
        {
            bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");
            skill.Consume(bossContainer.BossCharacterObj, bossContainer.BossCharacterObj);
        }
        else if (skill.Key == "TORTURE" || skill.Key == "PETRIFY")
        {
            bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");
            foreach (Character target in skill.targets)
            {
                skill.Consume(target, bossContainer.BossCharacterObj);
            }
        }
        else if (skill.Key == "POUND")
        {
            bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("jump");
            foreach (Character target in skill.targets)
            {
                DamageData damageData = new DamageData();
                damageData.Amount = skill.BaseEffectNumber + (int)(bossContainer.BossCharacterObj.getPlayerSpellPowerValue() * skill.BaseEffectMulti);
                damageData.DamageSource = bossContainer.BossCharacterObj;
                target.damage(damageData, true);
            }
        }
        else if (skill.Key == "WITHER")
        {
            bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_3");
            foreach (Character target in skill.targets)
            {
                if (target.isDead == false)
                {
                    skill.Consume(target, bossContainer.BossCharacterObj);
                }
            }
        }
        else if (skill.Key == "EMPOWER")
        {
            bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");
            skill.Consume(bossContainer.BossCharacterObj, bossContainer.BossCharacterObj);
        }

        //play skill sound
        castedCharacter.playSkillSFX(skill.Key);

        //vfx prefavb handling
        if (skill.VFXPrefab && skill.genericVFX)
        {
            // Generic VFX goes on every party member for AOE skills and on skill.targets
            // otherwise. Enemies get it on their model, and party members in their
            // ParticleContainer child when one exists.
            List<Character> targets = new List<Character>();
            if (skill.isAOE)
            {
                targets = currentCharacters;
            }
            else
            {
                targets = skill.targets;
            }
            foreach (Character chara in targets)
            {
                if (chara.isEnemy && chara.characterModel != null)
                {
                    StartCoroutine(SpriteManager.SpawnVFX(chara.characterModel.transform, skill.VFXPrefab, skill.VFXTime, null, skill.VFX_X_OFFSET, skill.VFX_Y_OFFSET, null, skill.importantVFX, -999f, -999f, -999f, false, null));
                }
                else if (chara.characterModel.transform.Find("ParticleContainer") != null)
                {
                    StartCoroutine(SpriteManager.SpawnVFX(chara.characterModel.transform.Find("ParticleContainer"), skill.VFXPrefab, skill.VFXTime, null, -999f, -999f, null, skill.importantVFX, -999f, -999f, -999f, false, null));
                }
            }
        }

        //VERY IMPORTEANT: proc talents cast events(plenty of them)
        procSkillCastHandlers(isBoss, castedCharacter, skill, new List<string>());

        //finish skill preparation
        skill.oneTimeMulti = 1;
        // The reset comes after the handlers because they read the targets; without it a skill
        // object's targets would carry over into its next cast.
        skill.oneTimeMultiContribution.Clear();
        skill.targets.Clear();
    }
    /// <summary>
    /// Entry point for a player casting a skill by key. After the lookup it checks, in order:
    /// pause, movement, stun or fear, mana, already casting, cooldown and charges, engaged,
    /// disabled, missing target and dead target; any failure returns, some with an error text. It
    /// then aims non-AOE skills at the selected member, turns the caster toward the first target,
    /// and either finishes an instant cast at once or starts a cast or channel bar.
    /// </summary>
    public void skillCast(string key, Character castedCharacter)
    {
        //prevent any accidental skill used while pause...
        if (BattleTimeManager.isPaused)
        {
            return;
        }
        Skill skill = null;

        // There is no break, so if several entries share the key the last one is used.
        foreach (Skill cSkill in SkillDataController.SDM.skillData.Skills)
        {
            if (cSkill.Key == key)
            {
                skill = cSkill;
            }
        }
        if (skill == null)
        {
            return;
        }
        //check if can movecast
        if (castedCharacter.characterModel.GetComponent<CharacterManager>() != null
            && castedCharacter.characterModel.GetComponent<CharacterManager>().horizontalMove != 0)
        {
            // While moving, a channel needs the FEATHERED_FOOTWORK talent, and any other skill
            // must have zero cast time.
            if (skill.Type == Skill.CastType.Channel)
            {
                if (PlayerDataController.PDM.getTalentCurrentLevel("FEATHERED_FOOTWORK") <= 0)
                {
                    return;
                }
            }
            else
            {

                if (skill.getTotalCastTime(false, null) > 0)
                {
                    return;
                }
            }
        }

        //check if unable to cast because stun or whatever
        if ((castedCharacter.isStunned == true || castedCharacter.isFeared == true))
        {

            // A stunned or feared Healer can still cast; other members cannot.
            if (castedCharacter.characterType != OtherGameDataController.CharacterType.Healer)
            {
                return;
            }
        }

        if (!BattleTutorialManager.shouldShowSelectTutorial && (BattleTutorialManager.shouldShowSpellCastTutorial == true && skill.Key == "LESSER_HEAL"))
        {
            UnityEngine.Time.timeScale = 1f;
            BattleScreenUIManagerObj.hideLevelTutHealModal();
            BattleTutorialManager.shouldShowSpellCastTutorial = false;
        }

        // Cooldown blocks only when no charge is left: cooldownRemaining above 0 with
        // currentCharge 1 still casts.
        if (skill == null || (ManaManager.healerCurrentMana < skill.getTotalManaCost(false, null) && !effectExist("MANA_SURPLUS")
                              || castedCharacter.isCasting == true || ((skill.cooldownRemaining > 0) && (skill.currentCharge <= 0)) || !engaged))
        {
            return;
        }
        if (skill.isDisabledByGame)
        {
            BattleScreenUIManagerObj.showError("Disabled!");
            return;
        }

        // Under NULL_MAGIC, DISPEL may be cast with no member selected.
        if (skill.numOfTarget > 0 && currentSelectedCharacter == false && (effectExist("NULL_MAGIC") == false || (effectExist("NULL_MAGIC") == true && skill.Key != "DISPEL")))
        {
            BattleScreenUIManagerObj.showError("No target selected");
            return;
        }
        if (skill.numOfTarget > 0 && currentSelectedCharacter && currentSelectedCharacter.isDead)
        {
            // Only these support skills refuse a dead target; other targeted skills go ahead.
            if (skill.Key == "LESSER_HEAL" || skill.Key == "RENEW" || skill.Key == "DISPEL"
                || skill.Key == "FLASH_HEAL" || skill.Key == "RESTORATION" || skill.Key == "IRON_VINES"
                || skill.Key == "TOUGHEN" || skill.Key == "MIND_RUSH" || skill.Key == "SPIRIT_RITUAL"
                || skill.Key == "HOLY_SHIELD" || skill.Key == "AMPLE_HEAL" || skill.Key == "CLEASNING_RAY" || skill.Key == "SHADOW_RIPPLE")
            {
                BattleScreenUIManagerObj.showError("Target is dead");
                return;
            }
        }



        if (!skill.isAOE)
        {
            skill.targets.Add(currentSelectedCharacter);
        }

        //turn around anim for healer
        if (skill.targets.Count > 0)
        {
            Character target = skill.targets[0];
            if (target != null)
            {

                if (castedCharacter.characterModel.gameObject.transform.position.x > target.characterModel.gameObject.transform.position.x && castedCharacter.characterModel.GetComponent<CharacterManager>().m_FacingRight)
                {
                    castedCharacter.characterModel.GetComponent<CharacterManager>().Flip();
                }
                else if (castedCharacter.characterModel.gameObject.transform.position.x < target.characterModel.gameObject.transform.position.x && !castedCharacter.characterModel.GetComponent<CharacterManager>().m_FacingRight)
                {
                    castedCharacter.characterModel.GetComponent<CharacterManager>().Flip();
                }
            }
        }

        //cast this thing.
        castedCharacter.isCasting = true;
        if (skill.Type == Skill.CastType.Cast)
        {
            // Instant cast: isCasting is cleared again and skillCastFinished runs at once with 0 s
            // spent.
            if (skill.getTotalCastTime(false, this) <= 0)
            {
                castedCharacter.isCasting = false;
                skillCastFinished(skill, castedCharacter, 0, false); // skill cast in 0 sec
                return;
            }


            // Timed casts and channels use the Healer's cast bar with the Healer as caster,
            // whatever castedCharacter is.
            Healer.CastBar.castSpellInterface(skill, Healer, false, null);

        }
        else if (skill.Type == Skill.CastType.Channel)
        {
            Healer.CastBar.channelSpellInterface(skill, Healer, false, null);
        }

    }
    #endregion
    #region #Magic, Target Selector, Cast & Skill Manager
    /// <summary>
    /// The first target follows the skill's TargetBehaviour; each further target is random, with
    /// the targets already chosen passed as exclusions so none repeats. Stops early when no
    /// eligible member is left.
    /// </summary>
    public List<Character> BossSelectTargetsBySkill(Skill skill, EnemyContainer bossContainer)
    {
        List<Character> characterTargets = new List<Character>();
        for (int i = 1; i <= skill.numOfTarget; i++)
        {
            if (i == 1)
            {
                Character target = bossSelectTarget(skill.TargetBehaviour, bossContainer.BossCharacterObj, skill);
                if (target == null)
                {
                    break;
                }
                characterTargets.Add(target);
            }
            else
            {
                Character target = bossSelectTarget(Skill.TargetBehaviourEnum.Random, bossContainer.BossCharacterObj, skill, characterTargets);
                if (target == null)
                {
                    break;
                }
                characterTargets.Add(target);
            }
        }
        return characterTargets;
    }

    /// <summary>
    /// Chooses targets, removes the skill's class exclusions from them, stores the result in
    /// skill.targets, shows incoming-target arrows on party targets when showTarget is set, and
    /// starts the cast. procSkillCastHandlers hides the arrows when the cast lands.
    /// </summary>
    public void BossTryCastSkill(Skill skill, EnemyContainer bossContainer)
    {

        //Select Target
        List<Character> targets = BossSelectTargetsBySkill(skill, bossContainer);
        if (skill.TargetExcludeBehaviour.Contains(Skill.TargetBehaviourExcludeEnum.Tank))
        {
            targets.Remove(Tank);
        }
        if (skill.TargetExcludeBehaviour.Contains(Skill.TargetBehaviourExcludeEnum.Berzerker))
        {
            targets.Remove(DPS1);
        }
        if (skill.TargetExcludeBehaviour.Contains(Skill.TargetBehaviourExcludeEnum.Ranger))
        {
            targets.Remove(DPS2);
        }
        if (skill.TargetExcludeBehaviour.Contains(Skill.TargetBehaviourExcludeEnum.Healer))
        {
            targets.Remove(Healer);
        }
        if (skill.TargetExcludeBehaviour.Contains(Skill.TargetBehaviourExcludeEnum.DPS))
        {
            targets.Remove(DPS1);
            targets.Remove(DPS2);
        }

        skill.targets = targets;

        foreach (Character target in targets)
        {
            if (target.isEnemy == false)
            {

                if (skill.showTarget == true)
                {
                    setSelectionSignalOn(target.characterType);
                }
            }

        }

        bossSkillCast(skill, bossContainer);
    }

    /// <summary>
    /// A castTime of 0 resolves at once through skillCastFinished with isBoss true. Otherwise the
    /// enemy's own cast bar runs a cast or channel, and the enemy is marked casting so
    /// BossSelectSkill waits.
    /// </summary>
    public void bossSkillCast(Skill skill, EnemyContainer bossContainer)
    {
        if (skill.castTime == 0)
        {
            skillCastFinished(skill, bossContainer.BossCharacterObj, 0f, true, bossContainer);
            return;
        }
        bossContainer.BossCharacterObj.isCasting = true;
        if (skill.Type == Skill.CastType.Cast)
        {
            bossContainer.castBar.castSpellInterface(skill, bossContainer.BossCharacterObj, true, bossContainer);
        }
        else
        {
            bossContainer.castBar.channelSpellInterface(skill, bossContainer.BossCharacterObj, true, bossContainer);
        }

    }

    // This function will check  logic for a skill like: "Speed Up" is required effect for "Hyper Mode" skill
    public bool SkillRequriedEffectExists(Character character, Skill skill)
    {
        // Every required effect must be present on the character; an empty list always passes.
        if (skill.requiredEffect.Count == 0)
        {
            return true;
        }

        foreach (string requiredEffectKey in skill.requiredEffect)
        {

            if (!character.effectExist(requiredEffectKey))
            {
                return false;
            }
        }

        return true;
    }

    public bool SkillConflictEffectExists(Character character, Skill skill)
    {
        // True if any one conflicting effect is present; an empty list never conflicts.
        if (skill.conflictedEffect.Count == 0)
        {
            return false;
        }

        foreach (string conflictedEffectKey in skill.conflictedEffect)
        {

            if (character.effectExist(conflictedEffectKey))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Allowed when requiredPhase is empty or any one of its phases is active on the boss
    /// difficulty data, and not blocked by any active phase in disabledPhase. Example: required {A,
    /// B} with only B active passes; adding disabled {C} with C active makes it fail.
    /// </summary>
    public bool SkillPhaseValid(BossDifficultyData bossDifficultyData, Skill skill)
    {
        bool allowed = false;

        if (skill.requiredPhase.Count == 0)
        {
            allowed = true;
        }

        foreach (string requiredPhaseKey in skill.requiredPhase)
        {
            if (bossDifficultyData.phaseExists(requiredPhaseKey))
            {
                allowed = true;
                break;
            }
        }

        bool notDisabled = true;

        foreach (string disallowedPhaseKey in skill.disabledPhase)
        {
            if (bossDifficultyData.phaseExists(disallowedPhaseKey))
            {
                notDisabled = false;
                break;
            }

        }
        return (allowed && notDisabled);
    }

    //Enemy AI target selection
    public Character bossSelectTarget(Skill.TargetBehaviourEnum targetBehaviour, Character bossCharacter, Skill skill = null, List<Character> excludedCharacters = null)
    {

        // Self returns the caster. For any other behaviour, the skill's class and effect
        // exclusions are appended to excludedCharacters (the list passed in, or a new one). Tank,
        // Healer and DPS try their own class and fall back to Random, which shuffles the living,
        // non-excluded members and returns the first, or null when none is left.
        if (targetBehaviour == Skill.TargetBehaviourEnum.Self)
        {
            return bossCharacter;
        }
        else
        {

            if (excludedCharacters == null)
            {
                excludedCharacters = new List<Character>();
            }

            if (skill != null)
            {
                if (skill.TargetExcludeBehaviour.Contains(Skill.TargetBehaviourExcludeEnum.Tank))
                {
                    excludedCharacters.Add(Tank);
                }
                if (skill.TargetExcludeBehaviour.Contains(Skill.TargetBehaviourExcludeEnum.Berzerker))
                {
                    excludedCharacters.Add(DPS1);
                }
                if (skill.TargetExcludeBehaviour.Contains(Skill.TargetBehaviourExcludeEnum.Ranger))
                {
                    excludedCharacters.Add(DPS2);
                }
                if (skill.TargetExcludeBehaviour.Contains(Skill.TargetBehaviourExcludeEnum.Healer))
                {
                    excludedCharacters.Add(Healer);
                }
                if (skill.TargetExcludeBehaviour.Contains(Skill.TargetBehaviourExcludeEnum.DPS))
                {
                    excludedCharacters.Add(DPS1);
                    excludedCharacters.Add(DPS2);
                }

                foreach (string effect in skill.TargetEffectExclude)
                {
                    foreach (Character chara in currentCharacters)
                    {
                        if (!characterExists(chara, excludedCharacters))
                        {
                            if (chara.effectExist(effect))
                            {
                                excludedCharacters.Add(chara);
                            }
                        }
                    }
                }
            }

            if (targetBehaviour == Skill.TargetBehaviourEnum.Tank)
            {
                // Finds whichever member holds a TANK effect, not the Tank slot, and uses it only
                // if it is alive and not excluded.
                Character character = currentCharacters.Find(delegate (Character character1) { return character1.effectExist("TANK"); });

                if (character != null && !character.isDead)
                {
                    if (!characterExists(character, excludedCharacters))
                    {
                        return character;
                    }
                }

                // The Random fallback receives the skill but not excludedCharacters, so only the
                // skill's own exclusions apply there.
                return bossSelectTarget(Skill.TargetBehaviourEnum.Random, bossCharacter, skill);
            }

            if (targetBehaviour == Skill.TargetBehaviourEnum.Healer)
            {
                if (!Healer.isDead)
                {
                    if (!characterExists(Healer, excludedCharacters))
                    {
                        return Healer;
                    }
                }

                return bossSelectTarget(Skill.TargetBehaviourEnum.Random, bossCharacter, skill);
            }

            if (targetBehaviour == Skill.TargetBehaviourEnum.DPS)
            {
                List<Character> attackers = new List<Character>();
                if (!DPS1.isDead)
                {
                    if (!characterExists(DPS1, excludedCharacters))
                    {
                        attackers.Add(DPS1);
                    }
                }
                if (!DPS2.isDead)
                {
                    if (!characterExists(DPS2, excludedCharacters))
                    {
                        attackers.Add(DPS2);
                    }
                }

                if (attackers.Count == 0)
                {
                    return bossSelectTarget(Skill.TargetBehaviourEnum.Random, bossCharacter, skill);
                }

                return (attackers[UnityEngine.Random.Range(0, attackers.Count)]);
            }

            if (targetBehaviour == Skill.TargetBehaviourEnum.Random)
            {
                List<Character> targetList = new List<Character>();
                if (!Tank.isDead)
                {
                    if (!characterExists(Tank, excludedCharacters))
                    {
                        targetList.Add(Tank);
                    }
                }
                if (!Healer.isDead)
                {
                    if (!characterExists(Healer, excludedCharacters))
                    {
                        targetList.Add(Healer);
                    }
                }
                if (!DPS1.isDead)
                {
                    if (!characterExists(DPS1, excludedCharacters))
                    {
                        targetList.Add(DPS1);
                    }
                }
                if (!DPS2.isDead)
                {
                    if (!characterExists(DPS2, excludedCharacters))
                    {
                        targetList.Add(DPS2);
                    }
                }

                if (targetList.Count == 1)
                {
                    return targetList[0];
                }

                if (targetList.Count == 0)
                {
                    return null;
                }

                //shuffle.
                for (int i = 0; i < targetList.Count; i++)
                {
                    // Fisher–Yates shuffle: each position swaps with a random index from itself to
                    // the end, so every order is equally likely, and the first entry is returned.
                    Character temp = targetList[i];
                    int randomIndex = UnityEngine.Random.Range(i, targetList.Count);
                    targetList[i] = targetList[randomIndex];
                    targetList[randomIndex] = temp;
                }

                return targetList[0];
            }
        }
        return null;
    }

    /// <summary>
    /// Matches by characterType, not by reference; a null list excludes nothing.
    /// </summary>
    private bool characterExists(Character character, List<Character> characters)
    {
        if (characters == null)
        {
            return false;
        }
        bool exists = false;
        foreach (Character c in characters)
        {
            if (c.characterType == character.characterType)
            {
                exists = true;
            }
        }
        return exists;
    }

    /// <summary>
    /// Hits one random living member per round, for the given number of rounds, interval seconds
    /// apart. A round in which everyone is dead hits nobody but still counts, and the same
    /// DamageData object is reused for every hit.
    /// </summary>
    IEnumerator DealDamagetoRandomCharacter(int times, DamageData damageData, float interval)
    {
        while (times != 0)
        {
            currentCharacters.Shuffle();
            foreach (Character chara in currentCharacters)
            {
                if (chara.isDead)
                {
                    continue;
                }
                chara.damage(damageData, true);
                break;
            }
            times--;
            yield return new WaitForSeconds(interval);
        }
    }

    public void disableAllHealingSkills()
    {
        SkillListUIManager.isHealingSkilDisabled = true;
    }

    public void enableAllHealingSkills()
    {
        SkillListUIManager.isHealingSkilDisabled = false;
    }



    //1 shot check method
    public IEnumerator enemyDefeated()
    {
        // Handles one dead enemy per run. The first slot whose character is dead runs its
        // DeathHandler, plays its death trigger, stops its bar and coroutines, empties the slot,
        // reselects a Boss if it was the target, and swaps day and night for SOLARIA or LUNARIA.
        // It then waits 1.2 s (3.5 s for AURDON), destroys the model, and breaks out. The victory
        // path at the end runs once, guarded by allBossAlreadyDefeated.
        if (allBossDefeated() && !allBossAlreadyDefeated)
        {
            SettingBtn.SetActive(false);
        }
        foreach (EnemyContainer enemyContainer in allEnemiesContainers)
        {
            if (enemyContainer.BossObj != null && enemyContainer.BossCharacterObj.isDead)
            {
                enemyContainer.BossObj.Difficulties[(int)LevelDataController.LDM.getCurrentDifficulty()].DeathHandler(enemyContainer.BossCharacterObj, this, null);
                string deadEnemyKey = enemyContainer.BossObj.Key;
                if (deadEnemyKey == "SOLARIA")
                {
                    RemoveAllOngoingEnvironmentalEffect();
                }
                if (deadEnemyKey == "LUNARIA")
                {
                    RemoveAllOngoingEnvironmentalEffect();
                }

                GameObject oldModel = enemyContainer.ModelCreated;

                if (oldModel != null)
                {
                    oldModel.GetComponent<Animator>().SetTrigger("death");
                }

                enemyContainer.UI.transform.Find("CastBar").GetComponent<CanvasGroup>().alpha = 0;
                enemyContainer.castBar.stopAllActions();
                StopCoroutine(enemyContainer.attackCoroutine);
                StopCoroutine(enemyContainer.castCoroutine);
                if (enemyContainer.castBar.castSpellCoroutine != null)
                {
                    StopCoroutine(enemyContainer.castBar.castSpellCoroutine);
                }
                AllEnemies.Remove(enemyContainer.BossCharacterObj);

                // Read before the slot is cleared, because clearing sets selected to false.
                bool wasPreviouslySelected = enemyContainer.selected;

                enemyContainer.BossCharacterObj.isCasting = false;
                enemyContainer.BossCharacterObj.selected = false;
                enemyContainer.BossObj = null;
                enemyContainer.BossCharacterObj = null;
                enemyContainer.selected = false;


                if (wasPreviouslySelected)
                {
                    // Every remaining Boss-type slot is selected in turn, so the last one in list
                    // order ends up selected; minions are never picked here.
                    foreach (EnemyContainer _enemyContainer in allEnemiesContainers)
                    {
                        if (_enemyContainer.BossObj != null && _enemyContainer.BossObj.Type == Boss.BossType.Boss)
                        {
                            selectBoss(_enemyContainer.position);
                        }
                    }
                }
                // Runs after the slot is cleared, putting the opposite environment in place of the
                // one removed above.
                if (deadEnemyKey == "SOLARIA")
                {
                    addOngoingGlobalEffect(OtherGameDataController.GDM.getNightEnvironmentEffect(-99));
                }
                if (deadEnemyKey == "LUNARIA")
                {
                    addOngoingGlobalEffect(OtherGameDataController.GDM.getDayEnvironmentEffect(-99));
                }
                if (deadEnemyKey == "KETO")
                { // for achievement
                    PlayerDataController.PDM.UnlockAchievement("KETO");
                }

                // The model is destroyed only after this wait, so the death animation has time to
                // play.
                float waitTime = 1.2f;
                if (deadEnemyKey == "AURDON")
                {
                    waitTime = 3.5f;
                }
                yield return new WaitForSeconds(waitTime);
                if (enemyContainer.Model != null && enemyContainer.Model.transform.Find("Particles") != null)
                {
                    foreach (Transform particle in enemyContainer.Model.transform.Find("Particles").transform)
                    {
                        Destroy(particle.gameObject);
                    }
                }
                Destroy(oldModel);
                break;
            }
        }

        // Checked after the slot is cleared. allBossDefeated ignores empty slots and minions, so
        // living minions do not prevent victory.
        if (allBossDefeated() && !allBossAlreadyDefeated)
        {
            allBossAlreadyDefeated = true;
            engaged = false;
            allBossesDefeated();
        }
    }



    /// <summary>
    /// Victory path. Outside dungeons, or when currentFloor equals maxFloor, party effects are
    /// cleared and stopAllActions runs. Target arrows are then hidden, achievements checked and
    /// transitionToSuccessScene started; it must be started after stopAllActions, which stops every
    /// coroutine on this component.
    /// </summary>
    public void allBossesDefeated()
    {
        if (!isDungeon || (isDungeon && currentFloor == maxFloor))
        {
            if (engaged)
            {
                Tank.hardRemoveAllEffects(false);
                Healer.hardRemoveAllEffects(false);
                DPS1.hardRemoveAllEffects(false);
                DPS2.hardRemoveAllEffects(false);

            }

            stopAllActions();
        }




        setSelectionSignalOffAll();
        checkAchievement();
        StartCoroutine(transitionToSuccessScene());

    }

    //1 shot also
    public void playerDied(Character character)
    {
        // Clears allPartyMemberAlive on any death, stops that member's attack coroutine and bar,
        // and plays its death animation; allPlayerDied runs once all four are dead.
        OtherGameDataController.allPartyMemberAlive = false;
        if (character.characterType == OtherGameDataController.CharacterType.Tank)
        {
            StopCoroutine(TankAttackCoroutine);
            TankAttackBar.stopAllActions();
        }
        else if (character.characterType == OtherGameDataController.CharacterType.Berzerker)
        {
            StopCoroutine(BerzerkerAttackCoroutine);
            BerzerkerAttackBar.stopAllActions();
        }
        else if (character.characterType == OtherGameDataController.CharacterType.Ranger)
        {
            StopCoroutine(RangerAttackCoroutine);
            RangerAttackBar.stopAllActions();

        }
        else if (character.characterType == OtherGameDataController.CharacterType.Healer)
        {
            StopCoroutine(HealerAttackCoroutine);
            HealerAttackBar.stopAllActions();

        }


        character.characterModel.GetComponent<Animator>().SetBool("isDead", true);
        character.characterModel.GetComponent<Animator>().SetTrigger("death");
        if (Tank.isDead && DPS1.isDead && DPS2.isDead && Healer.isDead)
        {
            allPlayerDied();
        }
    }

    /// <summary>
    /// Set to true by allPlayerDied when the whole party has died.
    /// </summary>
    public bool playerDefeated;

    /// <summary>
    /// Defeat path: stops everything, clears chaos attributes for the level, strips enemy debuffs
    /// and all party effects, and shows the fail modal. In a Hardcore save outside the editor,
    /// losing a dungeon or a level marked loseHardcoreOnDeath switches the save to Normal, writes 0
    /// to the GAMEMODE_ key for the save slot (BETA_ prefixed on the beta branch) and saves.
    /// </summary>
    public void allPlayerDied()
    {



        playerDefeated = true;

        stopAllActions();

        MonsterModManager.MMC.cleanseChaosAttributesForLevel();

        foreach (EnemyContainer enemyContainer in allEnemiesContainers)
        {
            if (enemyContainer.BossCharacterObj != null)
            {
                enemyContainer.BossCharacterObj.stopAllActions();
                enemyContainer.BossCharacterObj.RemoveAllNegativeEffect();
            }
        }

        Tank.hardRemoveAllEffects(false);
        Healer.hardRemoveAllEffects(false);
        DPS1.hardRemoveAllEffects(false);
        DPS2.hardRemoveAllEffects(false);

        if (PlayerDataController.PDM.currentPlayerData.gameMode == PlayerData.GameMode.Hardcore && !Application.isEditor)
        {
            if ((isDungeon && LevelDataController.LDM.CurrentDungeon != null) || (LevelDataController.LDM.CurrentLevel != null && LevelDataController.LDM.CurrentLevel.loseHardcoreOnDeath))
            {
                PlayerDataController.PDM.currentPlayerData.gameMode = PlayerData.GameMode.Normal;
                string keyString = "GAMEMODE_{0}";
                if (GlobalConfigManager.GCM.IS_BETA_BRANCH)
                {
                    keyString = "BETA_GAMEMODE_{0}";
                }
                PlayerPrefs.SetInt(string.Format(keyString, PlayerDataController.PDM.currentPlayerData.saveSlot), 0);
                PlayerDataController.PDM.SavePlayerData(false);
            }

        }

        BattleScreenUIManagerObj.showLevelFailModal();
        AudioManager.ADUM.stopBGM();
        AudioManager.ADUM.playSFX("BGM_BATTLE_DEFEAT");
    }
    #endregion
    #region #Transition Animation to the success Page
    public GameObject TresureChest;
    /// <summary>
    /// Kept across dungeon floors; floors after the first replay its enter animation instead of
    /// creating a new chest.
    /// </summary>
    private GameObject TresureChestObj;
    public GameObject TresureChest_ChestLevelText;
    /// <summary>
    /// Shows the level-up text on the existing chest for 1 s, so TresureChestObj must already
    /// exist.
    /// </summary>
    IEnumerator spawnChestLevelUpText()
    {
        GameObject TresureChestText = Instantiate(TresureChest_ChestLevelText, new Vector3(0, 0, 0), Quaternion.identity);
        TresureChestText.transform.SetParent(TresureChestObj.transform, false);
        yield return new WaitForSeconds(1.0f);
        Destroy(TresureChestText);
    }
    /// <summary>
    /// Victory sequence. It removes enemy models and stops their coroutines, rolls artifacts and
    /// gold, shows the chest, then adds mutation crystals, gold, chaos crystals and experience to
    /// OtherGameDataController. Finally it either loads 2_battle_success or, in a dungeon with
    /// floors left, advances currentFloor, shows progress and runs SetUpGameBoard again.
    /// </summary>
    IEnumerator transitionToSuccessScene()
    {
        isInAnimation = true;
        if (!isDungeon || (isDungeon && currentFloor == maxFloor))
        {
            engaged = false;
        }
        foreach (EnemyContainer enemyContainer in allEnemiesContainers)
        {
            if (enemyContainer.BossCharacterObj)
            {
                Destroy(enemyContainer.ModelCreated);
                enemyContainer.UI.SetActive(false);
                enemyContainer.UI.transform.Find("CastBar").GetComponent<CanvasGroup>().alpha = 0;
                enemyContainer.castBar.stopAllActions();
                StopCoroutine(enemyContainer.attackCoroutine);
                StopCoroutine(enemyContainer.castCoroutine);
                if (enemyContainer.castBar.castSpellCoroutine != null)
                {
                    StopCoroutine(enemyContainer.castBar.castSpellCoroutine);
                }
                AllEnemies.Remove(enemyContainer.BossCharacterObj);

            }
        }
        // Both loot rolls use currentFloor before it is increased further down.
        List<string> artifactsAcquired = determineArtifactLoot();
        long goldAcquired = determineGoldLoot();

        //chaos stuff 
        int levelId = -1;
        if (isDungeon)
        {
            levelId = LevelDataController.LDM.CurrentDungeon.Id;
        }
        else
        {
            levelId = LevelDataController.LDM.CurrentLevel.Id;
        }
        int chaosTier = MonsterModManager.MMC.getChaosTierByLevelId(levelId, isDungeon);

        if (isDungeon && currentFloor != 0)
        {
            // Floors after the first reuse the chest created on floor 0.
            TresureChestObj.GetComponent<Animator>().Play("TreasureChestEnter", -1, 0f);
            StartCoroutine(spawnChestLevelUpText());
        }
        else
        {
            AudioManager.PlayOneShotAudio("UI_CHEST_APPEAR");
            TresureChestObj = Instantiate(TresureChest, new Vector3(0, 30, 0), Quaternion.identity);
            TresureChestObj.transform.position = new Vector3(0, 30, 0);
            TresureChestObj.transform.SetParent(TreasureChestContainer.transform, false);
        }
        yield return new WaitForSeconds(1.2f);

        if (artifactsAcquired.Count > 0)
        {
            foreach (string artifact in artifactsAcquired)
            {
                Artifact acquired = ArtifactDataController.ADM.getArtifactByKey(artifact);
                OtherGameDataController.artifactsAcquired.Add(acquired);
            }
        }
        int mutationCrystalCount = 0;
        // Mutation crystals are rolled per chaos tier with rollGenericAmountMap, which gets a map
        // from crystal count to a float (tier 1: 0 → 30, 1 → 70). Tier 0 gets no crystals.
        if ((chaosTier >= 1))
        {
            if (chaosTier == 1)
            {
                Dictionary<int, float> mutationcrystalOutcome = new Dictionary<int, float>()
                {
                    { 0,30},
                    {  1,70}
                };
                mutationCrystalCount = UtilsManager.rollGenericAmountMap(mutationcrystalOutcome);
            }
            if (chaosTier == 2)
            {
                Dictionary<int, float> mutationcrystalOutcome = new Dictionary<int, float>()
                {
                    { 0,30},
                    {  1,40},
                    { 2,20}
                };
                mutationCrystalCount = UtilsManager.rollGenericAmountMap(mutationcrystalOutcome);
            }
            if (chaosTier == 3)
            {
                Dictionary<int, float> mutationcrystalOutcome = new Dictionary<int, float>()
                {
                    { 1,20},
                    {  2,30},
                    { 3,20}
                };
                mutationCrystalCount = UtilsManager.rollGenericAmountMap(mutationcrystalOutcome);

            }
            if (chaosTier == 4)
            {
                Dictionary<int, float> mutationcrystalOutcome = new Dictionary<int, float>()
                {
                    { 1,10},
                    {  2,40},
                    { 3,50}
                };
                mutationCrystalCount = UtilsManager.rollGenericAmountMap(mutationcrystalOutcome);

            }
            if (chaosTier == 5)
            {
                Dictionary<int, float> mutationcrystalOutcome = new Dictionary<int, float>()
                {
                    {2,40},
                    {  3,30},
                    { 4,20}
                };
                mutationCrystalCount = UtilsManager.rollGenericAmountMap(mutationcrystalOutcome);

            }

        }
        for (int i = 0; i < mutationCrystalCount; i++)
        {
            OtherGameDataController.crystalAcquired += 1;
        }
        if (goldAcquired > 0)
        {
            OtherGameDataController.goldAcquired += goldAcquired;
        }
        int chaosCrystalCount = 0;
        // Chaos crystals drop on regular, non-depth levels and, in a dungeon, only on the last
        // floor (index maxFloor - 1); depth rooms get none.
        if ((!isDungeon && !LevelDataController.LDM.CurrentLevel.isDepthRoom) || (isDungeon && currentFloor == maxFloor - 1))
        {
            if (chaosTier == 1)
            {
                Dictionary<int, float> chaosOutcome = new Dictionary<int, float>()
                {
                    {GlobalConfigManager.CHAOS_CRYSTAL_MIN_I,30},
                    {  1,70},
                    { GlobalConfigManager.CHAOS_CRYSTAL_MAX_I,5}
                };
                chaosCrystalCount = UtilsManager.rollGenericAmountMap(chaosOutcome);
            }
            if (chaosTier == 2)
            {
                Dictionary<int, float> chaosOutcome = new Dictionary<int, float>()
                {
                    {GlobalConfigManager.CHAOS_CRYSTAL_MIN_II,40},
                    {  2,20},
                    { GlobalConfigManager.CHAOS_CRYSTAL_MAX_II,5}
                };
                chaosCrystalCount = UtilsManager.rollGenericAmountMap(chaosOutcome);
            }
            if (chaosTier == 3)
            {
                Dictionary<int, float> chaosOutcome = new Dictionary<int, float>()
                {
                    { GlobalConfigManager.CHAOS_CRYSTAL_MIN_III,40},
                    {  3,20},
                    { GlobalConfigManager.CHAOS_CRYSTAL_MAX_III,5}
                };
                chaosCrystalCount = UtilsManager.rollGenericAmountMap(chaosOutcome);
            }
            if (chaosTier == 4)
            {
                Dictionary<int, float> chaosOutcome = new Dictionary<int, float>()
                {
                    { GlobalConfigManager.CHAOS_CRYSTAL_MIN_IV,40},
                    {  4,20},
                    { GlobalConfigManager.CHAOS_CRYSTAL_MAX_IV,5}
                };
                chaosCrystalCount = UtilsManager.rollGenericAmountMap(chaosOutcome);
            }
            if (chaosTier == 5)
            {
                Dictionary<int, float> chaosOutcome = new Dictionary<int, float>()
                {
                    { GlobalConfigManager.CHAOS_CRYSTAL_MIN_V,40},
                    {  5,20},
                    { GlobalConfigManager.CHAOS_CRYSTAL_MAX_V,5}
                };
                chaosCrystalCount = UtilsManager.rollGenericAmountMap(chaosOutcome);

            }

        }
        // Level 5 on Insane gives one extra chaos crystal while firstChaosCrystalAcquired is
        // false, and also flags the chaos tutorial.
        if (levelId == 5 && isDungeon == false && LevelDataController.LDM.getCurrentDifficulty() == Level.DifficultyData.Insane)
        {
            if (PlayerDataController.PDM.currentPlayerData.firstChaosCrystalAcquried == false)
            {
                chaosCrystalCount += 1;
                OtherGameDataController.shouldShowChaosTUT = true;
            }
        }
        OtherGameDataController.chaosCrystalAcquired += chaosCrystalCount;
        if (!isDungeon && LevelDataController.LDM.CurrentLevel != null && !LevelDataController.LDM.CurrentLevel.isDepthRoom)
        {
            int levelDifficulty = (int)LevelDataController.LDM.getCurrentDifficulty();
            // Regular levels take base experience from the first boss of the difficulty, scaled by
            // expMulti and by the hardcore multiplier for the suggested level and chaos tier, then
            // by the chaos mod bonus percent (50 gives × 1.5).
            float essenceExpMulti = LevelDataController.LDM.CurrentLevel.Difficulties[levelDifficulty].BossesObj[0].Difficulties[levelDifficulty].EssenceExpMulti;
            int expGain = Mathf.RoundToInt(LevelDataController.LDM.CurrentLevel.Difficulties[levelDifficulty].BossesObj[0].Difficulties[levelDifficulty].BaseExperience * OtherGameDataController.expMulti
                                           * UtilsManager.getHardcoreExpMulti(LevelDataController.LDM.CurrentLevel.Difficulties[levelDifficulty].suggestedLevel, chaosTier));
            float extraEXP = MonsterModManager.MMC.getTotalEXPIncreaseBySaveAttributes(MonsterModManager.MMC.getChaosAttributesByLevelId(levelId, isDungeon));
            if (extraEXP > 0)
            {
                expGain = Mathf.RoundToInt(expGain * (1 + extraEXP / 100));
            }
            OtherGameDataController.expAcquired += expGain;
        }
        else if (isDungeon)
        {
            // Dungeons take base experience by floor index. The chaos percent bonus is applied
            // before the hardcore multiplier, and Convert.ToInt64 rounds the float result.
            long expGainBase = LevelDataController.LDM.CurrentDungeon.getBaseEXPByLevelIndex(currentFloor);
            long essenceExpGainBase = LevelDataController.LDM.CurrentDungeon.getBaseEssenceEXPByLevelIndex(currentFloor);
            float expGain = expGainBase * OtherGameDataController.expMulti;
            float essenceExpGain = essenceExpGainBase * OtherGameDataController.expMulti;
            float extraEXP = MonsterModManager.MMC.getTotalEXPIncreaseBySaveAttributes(MonsterModManager.MMC.getChaosAttributesByLevelId(levelId, isDungeon));
            if (extraEXP > 0)
            {
                expGain = expGain * (1 + extraEXP / 100);
                essenceExpGain = essenceExpGain * (1 + extraEXP / 100);
            }
            expGain = expGain * UtilsManager.getHardcoreExpMulti(LevelDataController.LDM.CurrentDungeon.suggestedLevel, chaosTier);
            OtherGameDataController.expAcquired += Convert.ToInt64(expGain);
        }
        else if (LevelDataController.LDM.CurrentLevel != null && LevelDataController.LDM.CurrentLevel.isDepthRoom)
        {
            long expGainBase = 0;
            // Depth rooms add up BaseExperience over every boss and every difficulty entry listed
            // under difficulty 0.
            foreach (Boss boss in LevelDataController.LDM.CurrentLevel.Difficulties[0].BossesObj)
            {
                foreach (BossDifficultyData bossDifficulty in boss.Difficulties)
                {
                    expGainBase += bossDifficulty.BaseExperience;
                }
            }
            float expGain = expGainBase * OtherGameDataController.expMulti;
            // This value is a percent, and the line below divides it by 100.
            // That means a reported 20 becomes a factor of 1.2.
            float extraEXPPercent = MonsterModManager.MMC.getTotalEXPIncreaseByAttributes(DepthDataManager.currentDepth.currentRoom.monsterModsAttributes);
            if (extraEXPPercent > 0)
            {
                expGain = expGain * (1 + extraEXPPercent / 100);
            }


            expGain = expGain * UtilsManager.getHardcoreExpMulti(LevelDataController.LDM.CurrentLevel.Difficulties[0].suggestedLevel, chaosTier);
            OtherGameDataController.expAcquired += Convert.ToInt64(expGain);
        }

        // Dungeon advance: every slot is emptied and its coroutines stopped and nulled, so
        // SetUpGameBoard can refill the slots for the next floor.
        if (isDungeon)
        {
            currentEnemyContainer = null;
            currentFloor += 1;

            foreach (EnemyContainer enemyContainer in allEnemiesContainers)
            {
                enemyContainer.BossObj = null;
                enemyContainer.BossCharacterObj = null;
                enemyContainer.BossCharacterObj = null;
                enemyContainer.selected = false;
            }

            foreach (EnemyContainer enemyContainer in allEnemiesContainers)
            {
                if (enemyContainer.attackCoroutine != null)
                {
                    StopCoroutine(enemyContainer.attackCoroutine);
                }
                if (enemyContainer.castCoroutine != null)
                {
                    StopCoroutine(enemyContainer.castCoroutine);
                }
                enemyContainer.attackCoroutine = null;
                enemyContainer.castCoroutine = null;
            }


            // After the last floor (currentFloor now equals maxFloor) it fades and loads the
            // success scene; WaitForSecondsRealtime ignores timeScale.
            if (currentFloor == maxFloor)
            {
                isInAnimation = false;
                float fadeTime = GetComponent<Fading>().BeginFade(1, false);
                yield return new WaitForSecondsRealtime(fadeTime);
                GetComponent<Fading>().enabled = false;
                OtherGameDataController.didFinishLevel = true;
                ProgressSceneLoader.LoadScene("2_battle_success");
                yield break;
            }

            // Shown 1-based, so floor index 1 displays as 2.
            DungeonProgress.transform.Find("CurrentLevel").GetComponent<Text>().text = (currentFloor + 1).ToString();
            DungeonProgress.transform.Find("MaxLevel").GetComponent<Text>().text = maxFloor.ToString();
            DungeonProgress.SetActive(true);
            yield return new WaitForSeconds(1.4f);
            DungeonProgress.SetActive(false);

            // The new SetUpGameBoard starts while this coroutine finishes; since currentFloor is
            // above 0, it will call engageNextFloor.
            StartCoroutine(SetUpGameBoard());
            isInAnimation = false;

        }
        else
        {
            isInAnimation = false;
            float fadeTime = GetComponent<Fading>().BeginFade(1, false);
            yield return new WaitForSeconds(fadeTime);
            GetComponent<Fading>().enabled = false;
            OtherGameDataController.didFinishLevel = true;
            ProgressSceneLoader.LoadScene("2_battle_success");
        }
    }



    /// <summary>
    /// Returns the artifact keys won. The pool is all dungeon loot on the last floor, the floor's
    /// loot on other floors, or the level difficulty's Loot, which is empty for depth rooms. The
    /// pool is shuffled and each entry rolled. On top of that come a chaotic item at tier 5,
    /// first-clear fallbacks, the fixed level 2 Normal reward and the pity update.
    /// </summary>
    private List<string> determineArtifactLoot()
    {
        List<string> artifactsAcquired = new List<string>();
        int levelId = -1;
        if (isDungeon)
        {
            levelId = LevelDataController.LDM.CurrentDungeon.Id;
        }
        else
        {
            levelId = LevelDataController.LDM.CurrentLevel.Id;
        }

        int chaosTier = MonsterModManager.MMC.getChaosTierByLevelId(levelId, isDungeon);
        // Stored in isDungeonCleared; true only on floor index maxFloor - 1.
        bool metaLootCondition = currentFloor == (maxFloor - 1);
        OtherGameDataController.isDungeonCleared = metaLootCondition;
        List<string> allPossibleDropKeys = new List<string>();
        if (isDungeon)
        {
            if (metaLootCondition)
            {
                allPossibleDropKeys = LevelDataController.LDM.CurrentDungeon.getAllLoots();
            }
            else
            {
                allPossibleDropKeys = LevelDataController.LDM.CurrentDungeon.getLootsByFloorIndex(currentFloor);
            }

        }
        else
        {
            if (!LevelDataController.LDM.CurrentLevel.isDepthRoom)
            {
                foreach (string artifact in LevelDataController.LDM.CurrentLevel.Difficulties[(int)LevelDataController.LDM.getCurrentDifficulty()].Loot)
                {
                    allPossibleDropKeys.Add(artifact);
                }
            }

        }

        allPossibleDropKeys.Shuffle();
        // An empty pool returns before any fallback, so the index-0 access further down always has
        // an entry to read.
        if (allPossibleDropKeys.Count == 0)
        {
            return artifactsAcquired;
        }


        float dropMulti = 1f;



        foreach (string artifactKey in allPossibleDropKeys)
        {
            // Random.Range(int, int) excludes the top value, so chance runs from 0.01 to 1.00 in
            // steps of 0.01.
            float chance = UnityEngine.Random.Range(1, 101) / 100f;
            Artifact artifact = ArtifactDataController.ADM.getArtifactByKey(artifactKey);
            if (artifact.isChaotic && chaosTier < 1)
            {
                continue;
            }
            // The tier bonus is 1 + tier × CHAOS_DROP_MULTI, replaced by a flat 1.25 at tier 5;
            // chaotic items need tier 1 or more.
            float chaosRatioBonus = 1 + chaosTier * GlobalConfigManager.CHAOS_DROP_MULTI;
            if (chaosTier == 5)
            {
                chaosRatioBonus = 1.25f;
            }
            if (chance < (artifact.DropRate * OtherGameDataController.dropRateMulti * chaosRatioBonus) * dropMulti)
            {
                artifactsAcquired.Add(artifact.Key);
                // Each win lowers later odds: dropMulti goes 1, 0.7, 0.4, 0.1; after four wins it
                // is negative and no further roll can succeed.
                dropMulti = dropMulti - 0.3f;

            }

        }
        if (chaosTier == 5)
        {
            // Tier 5 adds the first chaotic entry of a reshuffled pool on top of whatever dropped,
            // which can repeat a key already won.
            allPossibleDropKeys.Shuffle();
            foreach (string artifactKey in allPossibleDropKeys)
            {
                if (ArtifactDataController.ADM.getArtifactByKey(artifactKey).isChaotic)
                {
                    artifactsAcquired.Add(artifactKey);
                    break;
                }
            }
        }
        // First-clear fallbacks apply only to regular levels with Id above 1 that dropped nothing.
        // A first Normal clear (no save info, not HoK) gives one random pool entry; a first Brutal
        // or Insane clear rerolls the pool at 1.6× or 2.2× the drop rate, with chance now 0.01 to
        // 0.99.
        if (!isDungeon && artifactsAcquired.Count == 0 && LevelDataController.LDM.CurrentLevel.Id > 1)
        {
            if (PlayerDataController.PDM.getLevelSaveInfoByid(LevelDataController.LDM.CurrentLevel.Id) == null && (int)LevelDataController.LDM.getCurrentDifficulty() == (int)Level.DifficultyData.Normal && LevelDataController.LDM.CurrentLevel.isHoK == false)
            {
                //give random entry
                UnityEngine.Debug.Log("you got nothing and it's your first time normal");
                allPossibleDropKeys.Shuffle();
                artifactsAcquired.Add(allPossibleDropKeys[0]);

            }
            else if (PlayerDataController.PDM.getLevelSaveInfoByid(LevelDataController.LDM.CurrentLevel.Id) != null
                     && PlayerDataController.PDM.getLevelSaveInfoByid(LevelDataController.LDM.CurrentLevel.Id).BrutalDone == false
                     && LevelDataController.LDM.getCurrentDifficulty() == Level.DifficultyData.Brutal)
            {
                UnityEngine.Debug.Log("you got nothing and it's your first time brutal");
                foreach (string artifactKey in allPossibleDropKeys)
                {
                    float chance = UnityEngine.Random.Range(1, 100) / 100f;
                    Artifact artifact = ArtifactDataController.ADM.getArtifactByKey(artifactKey);
                    if (chance < artifact.DropRate * 1.6f)
                    {
                        artifactsAcquired.Add(artifact.Key);
                    }
                }
            }
            else if (PlayerDataController.PDM.getLevelSaveInfoByid(LevelDataController.LDM.CurrentLevel.Id) != null
                     && PlayerDataController.PDM.getLevelSaveInfoByid(LevelDataController.LDM.CurrentLevel.Id).InsaneDone == false
                     && LevelDataController.LDM.getCurrentDifficulty() == Level.DifficultyData.Insane)
            {
                UnityEngine.Debug.Log("you got nothing and it's your first time insane");

                foreach (string artifactKey in allPossibleDropKeys)
                {
                    float chance = UnityEngine.Random.Range(1, 100) / 100f;
                    Artifact artifact = ArtifactDataController.ADM.getArtifactByKey(artifactKey);
                    if (artifact.isChaotic && chaosTier < 1)
                    {
                        continue;
                    }
                    if (chance < artifact.DropRate * 2.2f)
                    {
                        artifactsAcquired.Add(artifact.Key);
                    }
                }
            }
        }
        //Special: First UoL allways drop simple_SWORD and SHIELD 
        if (!isDungeon && LevelDataController.LDM.CurrentLevel.Id == 2 && (int)LevelDataController.LDM.getCurrentDifficulty() == (int)Level.DifficultyData.Normal)
        {
            // Level 2 on Normal replaces whatever dropped with exactly these two keys.
            List<string> toAddSimpleWeapons = new List<string>();
            toAddSimpleWeapons.Add("SIMPLE_SWORD");
            toAddSimpleWeapons.Add("SIMPLE_SHIELD");
            artifactsAcquired = toAddSimpleWeapons;
        }


        // Pity rises by 0.05 per empty regular-level clear while it is below 1, and is set to 1
        // after any drop.
        if (!isDungeon && artifactsAcquired.Count == 0 && LevelDataController.LDM.CurrentLevel.Id > 1)
        {
            if (OtherGameDataController.dropRatePity < 1)
            {
                OtherGameDataController.dropRatePity += 0.05f;
            }
            else Debug.Log("You got nothing but already max pity ");
        }
        else if (!isDungeon && artifactsAcquired.Count != 0 && LevelDataController.LDM.CurrentLevel.Id > 1)
        {
            OtherGameDataController.dropRatePity = 1f;
        }
        return artifactsAcquired;
    }
    /// <summary>
    /// Base gold comes from the dungeon floor, or from the level's suggested level times
    /// bonusGoldGain. The multiplier is goldMulti plus chaos gold percent / 100, plus depth-room
    /// gold percent / 100. Example: base 200, goldMulti 1 and a 50% chaos bonus give 200 × 1.5 =
    /// 300.
    /// </summary>
    private long determineGoldLoot()
    {
        float goldBase = 0;
        if (isDungeon)
        {
            goldBase = LevelDataController.LDM.CurrentDungeon.getGoldByLevelIndex(currentFloor);
        }
        else
        {
            goldBase = OtherGameDataController.getBaseGoldRewardBySuggestedLevel(LevelDataController.LDM.CurrentLevel.Difficulties[(int)LevelDataController.LDM.getCurrentDifficulty()].suggestedLevel);
            goldBase *= LevelDataController.LDM.CurrentLevel.bonusGoldGain; // special for quest
        }
        float multi = OtherGameDataController.goldMulti;
        int levelId = -1;
        if (isDungeon)
        {
            levelId = LevelDataController.LDM.CurrentDungeon.Id;
        }
        else
        {
            levelId = LevelDataController.LDM.CurrentLevel.Id;
        }
        float extraGold = MonsterModManager.MMC.getTotalGoldIncreaseBySaveAttributes(MonsterModManager.MMC.getChaosAttributesByLevelId(levelId, isDungeon));
        multi += extraGold / 100;

        if (!isDungeon && LevelDataController.LDM.CurrentLevel != null && LevelDataController.LDM.CurrentLevel.isDepthRoom)
        {
            float extraGoldFromDepth = MonsterModManager.MMC.getTotalGOLDIncreaseByAttributes(DepthDataManager.currentDepth.currentRoom.monsterModsAttributes) / 100f;
            multi += extraGoldFromDepth;
        }

        goldBase = Convert.ToInt64(goldBase * multi);
        return Convert.ToInt64(goldBase);
    }




    /// <summary>
    /// StopAllCoroutines stops every coroutine started on this component, including enemy attack
    /// and cast loops, waits in SetUpGameBoard and the victory transition, so a caller that needs a
    /// coroutine must start it after this call. It also stops the item manager's coroutines,
    /// destroys projectiles and stops every party member; living enemies lose all effects and stop
    /// too.
    /// </summary>
    public void stopAllActions()
    {
        StopAllCoroutines();
        BattleFieldItemManager.StopAllCoroutines();
        clearProjectiles();
        Tank.stopAllActions();
        DPS1.stopAllActions();
        DPS2.stopAllActions();
        Healer.stopAllActions();
        foreach (EnemyContainer enemyContainer in allEnemiesContainers)
        {
            if (enemyContainer.BossCharacterObj && !enemyContainer.BossCharacterObj.isDead)
            {
                enemyContainer.BossCharacterObj.hardRemoveAllEffects(false);
                enemyContainer.BossCharacterObj.stopAllActions();
            }

        }

    }
    #endregion
    /// <summary>
    /// Runs only on Insane and outside HoK and guardian levels. Each level Id has flag-based
    /// achievements whose unlockFlag is set here; inside a dungeon levelId is the dungeon's Id, but
    /// the HoK and guardian checks read CurrentLevel in both cases.
    /// </summary>
    private void checkAchievement()
    {

        //achievement logic here 
        bool isDungeon = LevelDataController.LDM.CurrentDungeon != null && LevelDataController.LDM.CurrentDungeon.Id != 0;
        int levelId = LevelDataController.LDM.CurrentLevel.Id;
        if (isDungeon)
        {
            levelId = LevelDataController.LDM.CurrentDungeon.Id;
        }
        int chaosTier = MonsterModManager.MMC.getChaosTierByLevelId(levelId, isDungeon);
        if (!LevelDataController.LDM.CurrentLevel.isHoK && !LevelDataController.LDM.CurrentLevel.isGuardian
            && LevelDataController.LDM.getCurrentDifficulty() == Level.DifficultyData.Insane)
        {
            if (levelId == 2 && hasGumpHealed == false)
            {
                AchievementDataController.ACHIDM.getAchievementByKey("MUMP_NO_HEALING").unlockFlag = true;
            }
            if (levelId == 3 && isDay == true)
            {
                AchievementDataController.ACHIDM.getAchievementByKey("SOL_DAY").unlockFlag = true;
            }
            if (levelId == 3 && isNight == true)
            {
                AchievementDataController.ACHIDM.getAchievementByKey("SOL_NIGHT").unlockFlag = true;
            }
            if (levelId == 7 && PlayerDataController.PDM.getNumberofEquippedArtifactsBySlotType(Artifact.ArtifactSlotType.ARMOR) == 0)
            {
                AchievementDataController.ACHIDM.getAchievementByKey("NO_ARMOR").unlockFlag = true;
            }
            if (levelId == 8 && norrixMaxSoul == true)
            {
                AchievementDataController.ACHIDM.getAchievementByKey("MAX_SOUL").unlockFlag = true;
            }
            if (levelId == 8 && norrixNoSoul == true)
            {
                AchievementDataController.ACHIDM.getAchievementByKey("NO_SOUL").unlockFlag = true;
            }
            if (levelId == 9 && tolmonMaxStress == true)
            {
                AchievementDataController.ACHIDM.getAchievementByKey("MAX_STRESS").unlockFlag = true;
            }
            if (levelId == 9 && tolmonNoStress == true)
            {
                AchievementDataController.ACHIDM.getAchievementByKey("PERFECT_STRESS").unlockFlag = true;
            }
            if (levelId == 10 && mirrorHealerLast == true)
            {
                AchievementDataController.ACHIDM.getAchievementByKey("HEALER_PRIVILEGE").unlockFlag = true;
            }


        }

    }

    /// <summary>
    /// Places a copy of the boss in a slot and builds its character. The slot is the boss's
    /// enemyPosition, or the given position when positionOverride is set, and the method returns
    /// null if that slot is occupied. The slot's Character is reset and configured, the model
    /// created, scaled and wired up, cooldowns set, and attack and cast coroutines created. Only
    /// when the battle is engaged do they start at once, with aura effects reapplied, and only then
    /// is the character returned; during setup the result is null.
    /// </summary>
    public Character putBossInContainer(Boss boss, Boss.Position position = Boss.Position.Left, bool positionOverride = false)
    {
        int bossDifficulty = (int)LevelDataController.LDM.getCurrentDifficulty();
        // Bosses are deep-copied with their own context lists, so state changes in battle do not
        // alter the shared Boss data. A minion also gets its own skill objects (with their own
        // target lists), so two minions of one kind keep their own cooldowns and targets.
        Boss bossCopy = new Boss(boss, true);

        for (int i = 0; i < boss.Difficulties.Length; i++)
        {
            bossCopy.Difficulties[i].context = new List<string>(boss.Difficulties[i].context);
            if (boss.Type == Boss.BossType.Minion)
            {
                bossCopy.Difficulties[i].SkillListObj = boss.Difficulties[i].SkillListObj.ConvertAll(skill => new Skill(skill) { targets = new List<Character>(), randomCooldownModifier = skill.randomCooldownModifier });
            }
        }
        float bossScale = 1.3f;



        Boss.Position bossPosition = Boss.Position.Left;
        if (positionOverride)
        {
            bossPosition = position;
        }
        else
        {
            bossPosition = boss.enemyPosition;
        }

        if (boss.Type == Boss.BossType.Minion)
        {
            // Minions get scale -0.85: x keeps the sign and mirrors the model horizontally, while
            // y and z use 0.85.
            bossScale = -0.85f;
        }
        else
        {
            bossScale = boss.scale;
        }


        EnemyContainer enemyContainer = getEnemyContainerByBossPosition(bossPosition);
        if (enemyContainer != null && enemyContainer.BossObj != null && enemyContainer.BossCharacterObj != null)
        {
            return null;
        }
        foreach (EnemyContainer container in allEnemiesContainers)
        {
            if (container.position == bossPosition)
            {
                Character character = container.UI.GetComponent<Character>();
                character.resetCharacter();
                Vector3 abovePlacePosition = container.UI.transform.position;
                abovePlacePosition.y += 5;
                character = UtilsManager.getBossCharacterByBoss(this, character, bossCopy, bossDifficulty, isDungeon);
                // The handler animates the HP slider only when this enemy is the selected one.
                character.OnCurrentHealthChange += BossHealthChangeHandler;
                character.position = container.position;
                container.ModelCreated = Instantiate(boss.Model);
                UtilsManager.setBossSprites(container.ModelCreated, boss, 1, false);
                container.ModelCreated.transform.rotation = Quaternion.identity;
                container.ModelCreated.transform.SetParent(container.Model.transform, false);
                character.characterModel = container.ModelCreated;
                if (boss.entryAnimation == Boss.EntryAnimation.Walk)
                {
                    // Walk entry places the model 8 units to the right and walks it back to its
                    // original x.
                    container.ModelCreated.transform.position = new Vector3(container.ModelCreated.transform.position.x + 8, container.ModelCreated.transform.position.y, container.ModelCreated.transform.position.z);
                    StartCoroutine(SpriteManager.MoveSprite(container.ModelCreated, 3, "walk", "idle_1", container.ModelCreated.transform.position.x - 8));
                }


                float x = bossScale;
                float y = Mathf.Abs(bossScale);
                float z = Mathf.Abs(bossScale);

                // A per-axis MODEL_SCALE other than 1 overrides that axis with 0.8 × the value,
                // e.g. 2 gives 1.6, replacing the base scale and its sign on that axis.
                if (boss.MODEL_SCALE_X != 1)
                {
                    x = boss.MODEL_SCALE_X * 0.8f;
                }

                if (boss.MODEL_SCALE_Y != 1)
                {
                    y = boss.MODEL_SCALE_Y * 0.8f;
                }

                if (boss.MODEL_SCALE_Z != 1)
                {
                    z = boss.MODEL_SCALE_Z * 0.8f;
                }

                container.ModelCreated.transform.localScale = new Vector3(x, y, z);

                //norrix adjustment here, force it local scale!
                if (character.characterName == "Norrix's Pipe")
                {
                    container.ModelCreated.transform.localScale = new Vector3(70, 70, 70);
                    container.ModelCreated.transform.eulerAngles = new Vector3(0, 0, -90);
                    container.ModelCreated.transform.position
                    = new Vector3(container.ModelCreated.transform.position.x, container.ModelCreated.transform.position.y, container.ModelCreated.transform.position.z);
                }

                container.BossObj = bossCopy;
                container.BossCharacterObj = character;
                container.BossCharacterObj.characterParticleContainer = container.Model.transform.Find("Particles").gameObject;
                container.castBar = container.UI.transform.Find("CastBar").gameObject.GetComponent<CastBar>();
                container.castBar.attachedCharacter = character;
                container.BossSkillList = bossCopy.Difficulties[bossDifficulty].SkillListObj;

                foreach (Skill skill in container.BossSkillList)
                {
                    // A boss's skill objects are the shared skill data, so two bosses listing the
                    // same skill share its cooldown state; a minion's are its own copies.
                    skill.cooldownRemaining = skill.initalCooldown;
                }

                container.attackCoroutine = BossAttack(container, 0);
                container.castCoroutine = BossSelectSkill(container);


                AllEnemies.Add(character);

                if (engaged)
                {

                    // When an enemy joins mid-fight, DECAY_AURA is removed from every enemy and
                    // reapplied, so older enemies do not get it twice. With OBSIDIAN_GLORY every
                    // enemy gets a BANISH effect, and with Decrepification the aura effect; both
                    // also reach enemies already present.
                    foreach (Talent talent in TalentDataController.TDM.talentData.Talents)
                    {
                        if (talent.Key == "DECAY_AURA" && talent.currentLevel > 0)
                        {
                            foreach (Character _enemyAllCharacters in AllEnemies)
                            {
                                _enemyAllCharacters.removeEffectByKey("DECAY_AURA", true, -1);
                            }
                            talent.EngageHandler(currentCharacters, talent, null, AllEnemies, this);
                        }

                        if (talent.Key == "BANISH")
                        {
                            if (PlayerDataController.PDM.isArtifactEquipped("OBSIDIAN_GLORY") == true)
                            {
                                foreach (Character _enemyAllCharacters in AllEnemies)
                                {
                                    _enemyAllCharacters.AddOngoingEffect(SkillDataController.SDM.getBanishEffect(SkillDataController.SDM.getSkillByKey("BANISH", false)), false);
                                }
                            }
                        }
                    }

                    if (SocketDataController.isRuneWordEquipped(SocketDataController.Decrepification))
                    {
                        foreach (Character _enemyAllCharacters in AllEnemies)
                        {
                            _enemyAllCharacters.AddOngoingEffect(SocketDataController.getDecrapificationAuraEffect(), false);
                        }
                    }
                    StartCoroutine(container.attackCoroutine);
                    StartCoroutine(container.castCoroutine);

                    return character;
                }
                // Only one slot matches the position, so the loop stops here either way.
                break;
            }




        }
        return null;
    }
    #region UpdateBossHP
    /// <summary>
    /// Animates the slider only for the selected enemy; its running animation is stopped first, so
    /// two animations do not run on the slider at once.
    /// </summary>
    private void BossHealthChangeHandler(Character character, long newHealth)
    {

        EnemyContainer enemyContainer = getSelectedEnemyContainer();
        if (enemyContainer != null && enemyContainer.BossCharacterObj && enemyContainer.BossCharacterObj == character)
        {
            if (character.healthAnimatedCoroutine != null)
            {
                StopCoroutine(character.healthAnimatedCoroutine);
            }

            character.healthAnimatedCoroutine = changeHealthBar(character.getHPPercentage() / 100, 0.4f);
            StartCoroutine(character.healthAnimatedCoroutine);
        }
    }

    /// <summary>
    /// Lerps from the slider's current value, read again each frame, toward the target. Because the
    /// start point moves each frame, the bar closes the gap faster than a straight lerp and the
    /// loop stops once overTime seconds have passed.
    /// </summary>
    IEnumerator changeHealthBar(float newFillAmount, float overTime)
    {
        var startTime = Time.time;
        while (Time.time < startTime + overTime)
        {
            currentEnemyHPSlider.GetComponent<Slider>().value =
                Mathf.Lerp(currentEnemyHPSlider.GetComponent<Slider>().value, newFillAmount, (Time.time - startTime) / overTime);
            yield return null;
        }
    }
    #endregion
    /// <summary>
    /// True when no slot is empty; summon skills are held back while it is true.
    /// </summary>
    public bool allSpacePopulated()
    {
        foreach (EnemyContainer enemyContainer in allEnemiesContainers)
        {
            if (enemyContainer.BossObj == null && enemyContainer.BossCharacterObj == null)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// True only when both side slots, Left and Right, are empty; Mid is ignored. TWIN_SUMMON waits
    /// for this.
    /// </summary>
    public bool allMinionSpaceAvailiable()
    {
        foreach (EnemyContainer enemyContainer in allEnemiesContainers)
        {
            if (enemyContainer.position != Boss.Position.Mid)
            {
                if (enemyContainer.BossObj != null && enemyContainer.BossCharacterObj != null)
                {
                    return false;
                }
            }
        }
        return true;
    }
    /// <summary>
    /// Shows the incoming-target arrow on one member's class icon, found through fixed child names;
    /// setSelectionSignalOffAll turns them off again.
    /// </summary>
    public void setSelectionSignalOn(OtherGameDataController.CharacterType type)
    {
        if (type == OtherGameDataController.CharacterType.Tank)
        {
            characterContainers.transform.Find("TankCharacterContainer").gameObject.transform.Find("ClassIcon").gameObject.transform.Find("SelectionArrow").gameObject.SetActive(true);
        }
        else if (type == OtherGameDataController.CharacterType.Berzerker)
        {
            characterContainers.transform.Find("BerzerkerCharacterContainer").gameObject.transform.Find("ClassIcon").gameObject.transform.Find("SelectionArrow").gameObject.SetActive(true);

        }
        else if (type == OtherGameDataController.CharacterType.Ranger)
        {
            characterContainers.transform.Find("RangerCharacterContainer").gameObject.transform.Find("ClassIcon").gameObject.transform.Find("SelectionArrow").gameObject.SetActive(true);

        }
        else if (type == OtherGameDataController.CharacterType.Healer)
        {
            characterContainers.transform.Find("HealerCharacterContainer").gameObject.transform.Find("ClassIcon").gameObject.transform.Find("SelectionArrow").gameObject.SetActive(true);

        }
    }
    public void setSelectionSignalOffAll()
    {
        characterContainers.transform.Find("TankCharacterContainer").gameObject.transform.Find("ClassIcon").gameObject.transform.Find("SelectionArrow").gameObject.SetActive(false);
        characterContainers.transform.Find("BerzerkerCharacterContainer").gameObject.transform.Find("ClassIcon").gameObject.transform.Find("SelectionArrow").gameObject.SetActive(false);
        characterContainers.transform.Find("RangerCharacterContainer").gameObject.transform.Find("ClassIcon").gameObject.transform.Find("SelectionArrow").gameObject.SetActive(false);
        characterContainers.transform.Find("HealerCharacterContainer").gameObject.transform.Find("ClassIcon").gameObject.transform.Find("SelectionArrow").gameObject.SetActive(false);
    }
    public Character getCharacterByType(OtherGameDataController.CharacterType type)
    {
        foreach (Character chara in currentCharacters)
        {
            if (chara.characterType == type)
            {
                return chara;
            }
        }
        return null;
    }
    public bool bossExists(string bossKey)
    {
        foreach (EnemyContainer enemyContainer in allEnemiesContainers)
        {
            if (enemyContainer.BossObj != null && enemyContainer.BossCharacterObj != null && enemyContainer.BossObj.Key == bossKey)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Only Boss-type enemies count, and empty slots and minions are ignored, so with no Boss-type
    /// enemy present this returns true.
    /// </summary>
    public bool allBossDefeated()
    {
        foreach (EnemyContainer enemyContainer in allEnemiesContainers)
        {
            if (enemyContainer.BossObj != null && enemyContainer.BossCharacterObj != null && enemyContainer.BossObj.Type == Boss.BossType.Boss)
            {
                if (!enemyContainer.BossCharacterObj.isDead)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Returns the first slot with that position, or null when the list holds none, for example
    /// before createLayout has run.
    /// </summary>
    public EnemyContainer getEnemyContainerByBossPosition(Boss.Position position)
    {
        foreach (EnemyContainer enemyContainer in allEnemiesContainers)
        {
            if (enemyContainer.position == position)
            {
                return enemyContainer;
            }
        }
        return null;
    }
    /// <summary>
    /// Finds only a living enemy with that key; dead or cleared ones give null.
    /// </summary>
    public EnemyContainer getEnemyContaineByBossKey(string bossName)
    {
        foreach (EnemyContainer enemyContainer in allEnemiesContainers)
        {
            if (enemyContainer.BossObj != null && enemyContainer.BossObj.Key == bossName && enemyContainer.BossCharacterObj != null && !enemyContainer.BossCharacterObj.isDead)
            {
                return enemyContainer;
            }
        }
        return null;
    }
    /// <summary>
    /// Matches on BossObj alone, without the life check getEnemyContaineByBossKey applies.
    /// </summary>
    public Boss getBossByBossKey(string bossName)
    {
        foreach (EnemyContainer enemyContainer in allEnemiesContainers)
        {
            if (enemyContainer.BossObj != null && enemyContainer.BossObj.Key == bossName)
            {
                return enemyContainer.BossObj;
            }
        }
        return null;
    }
    /// <summary>
    /// Indexes by currentSelectedDifficulty, while most of this class uses getCurrentDifficulty().
    /// </summary>
    public BossDifficultyData getBossDifficultyByBossKey(string bossName)
    {
        foreach (EnemyContainer enemyContainer in allEnemiesContainers)
        {
            if (enemyContainer.BossObj != null && enemyContainer.BossObj.Key == bossName)
            {
                return enemyContainer.BossObj.Difficulties[(int)LevelDataController.LDM.currentSelectedDifficulty];
            }
        }
        return null;
    }
    public Skill getBossSkillByDifficultyData(BossDifficultyData bossDifficultyData, string skillKey)
    {
        if (bossDifficultyData == null)
        {
            return null;
        }

        foreach (Skill skill in bossDifficultyData.SkillListObj)
        {
            if (skill.Key == skillKey)
            {
                return skill;
            }
        }
        return null;
    }
    /// <summary>
    /// Returns the first slot flagged selected; selectBoss leaves only one slot flagged.
    /// </summary>
    public EnemyContainer getSelectedEnemyContainer()
    {
        foreach (EnemyContainer enemyContainer in allEnemiesContainers)
        {
            if (enemyContainer.selected)
            {
                return enemyContainer;
            }
        }
        return null;
    }

    /// <summary>
    /// With characterOverride, the icon VFX spawns once on that character. Otherwise it spawns once
    /// per spawn type listed on the artifact; CurrentTarget needs a selected enemy with a model.
    /// </summary>
    public void spawnArtifactVFX(Artifact artifact, Character characterOverride = null)
    {
        if (characterOverride)
        {
            StartCoroutine(SpriteManager.SpawnArtifactVFX(characterOverride.characterModel.transform, artifact.Icon, artifact.VFXTime, null, -999f, -999f, false));
            return;
        }
        foreach (Artifact.ArtifactVFXSpawnType spawnType in artifact.artifactVFXSpawnType)
        {
            if (spawnType == Artifact.ArtifactVFXSpawnType.Tank)
            {
                StartCoroutine(SpriteManager.SpawnArtifactVFX(Tank.characterModel.transform, artifact.Icon, artifact.VFXTime, null, -999f, -999f, false));
            }
            else if (spawnType == Artifact.ArtifactVFXSpawnType.Berzerker)
            {
                StartCoroutine(SpriteManager.SpawnArtifactVFX(DPS1.characterModel.transform, artifact.Icon, artifact.VFXTime, null, -999f, -999f, false));
            }
            else if (spawnType == Artifact.ArtifactVFXSpawnType.Ranger)
            {

                StartCoroutine(SpriteManager.SpawnArtifactVFX(DPS2.characterModel.transform, artifact.Icon, artifact.VFXTime, null, -999f, -999f, false));
            }
            else if (spawnType == Artifact.ArtifactVFXSpawnType.Healer)
            {
                StartCoroutine(SpriteManager.SpawnArtifactVFX(Healer.characterModel.transform, artifact.Icon, artifact.VFXTime, null, -999f, -999f, false));
            }
            else if (spawnType == Artifact.ArtifactVFXSpawnType.AllBoss)
            {
                StartCoroutine(SpriteManager.SpawnArtifactVFX(ArtifactVFXAllBossSpawnArea.transform, artifact.Icon, artifact.VFXTime, null, -999f, -999f, false));
            }
            else if (spawnType == Artifact.ArtifactVFXSpawnType.CurrentTarget)
            {
                StartCoroutine(SpriteManager.SpawnArtifactVFX(getSelectedEnemyContainer().BossCharacterObj.characterModel.transform, artifact.Icon, artifact.VFXTime, null, -999f, -999f, false));
            }
        }
    }


    /// <summary>
    /// Averages the party's resist for one element, counting negative values as 0; Fire is used for
    /// any element not listed. Example: 10, -5, 20 and 30 give (10 + 0 + 20 + 30) / 4 = 15. An
    /// empty list divides by 4 and returns 0.
    /// </summary>
    public float getAverageResistByElement(DamageData.DamageElement element)
    {
        float totalResist = 0;
        foreach (Character chara in currentCharacters)
        {
            float characterResist = chara.FireResist;
            if (element == DamageData.DamageElement.Ice)
            {
                characterResist = chara.IceResist;
            }
            else if (element == DamageData.DamageElement.Lightning)
            {
                characterResist = chara.LightningResist;
            }
            else if (element == DamageData.DamageElement.Nemesis)
            {
                characterResist = chara.NemesisResist;
            }
            else if (element == DamageData.DamageElement.Physical)
            {
                characterResist = chara.PhysicalResist;
            }
            if (characterResist < 0)
            {
                characterResist = 0;
            }
            totalResist = totalResist + characterResist;

        }
        return totalResist / (currentCharacters.Count == 0 ? 4 : currentCharacters.Count);
    }
    #region EffecttIcon
    //hard refresh 
    public void removeAllEffectTooltip()
    {
        // Takes only the tooltip icons off the controller; the effects themselves stay.
        foreach (EffectData effect in globalEffects)
        {
            if (effect.Tooltip != null)
            {
                ToolTipController.icons.Remove(effect.Tooltip);
            }
        }
    }

    /// <summary>
    /// Builds one tooltip per global effect that has a status icon. Each is sized at 1.5× the
    /// icon's rect at its screen position and stored on the effect, so the removal methods can take
    /// it off the controller later.
    /// </summary>
    public void setUpToolTip()
    {
        foreach (EffectData effect in getOngoingGlobalEffects())
        {
            if (!effect.StatusIcon)
            {
                continue;
            }
            RectTransform rect = effect.StatusIcon.GetComponent<RectTransform>();
            Vector3 pos = UtilsManager.UTILM.ScreenToGUIPoint(cam.WorldToScreenPoint(effect.StatusIcon.transform.position));
            Icon icon = new Icon(
                IconType.Skill,
                null,
                null,
                new Rect(pos.x, pos.y, rect.rect.width * 1.5f, rect.rect.height * 1.5f),
                effect.ParentSkill.SkillName + " " + "Effect",
                null,
                0f);
            effect.Tooltip = icon;
            icon.icon_descOverride = effect.descriptionOverride;
            ToolTipController.icons.Add(icon);




        }
    }
    /// <summary>
    /// Returns the first match in list order. An empty result makes the [0] index throw
    /// ArgumentOutOfRangeException, so test with effectExist first when the key may be absent.
    /// </summary>
    public EffectData getOngoingGlobalEffectByKey(string Key)
    {
        return getOngoingGlobalEffects().Where(effect => effect.ParentSkill.Key == Key).ToList()[0];
    }

    /// <summary>
    /// Rebuilds the global effect icon row. It removes tooltips, destroys old icons, sorts the live
    /// globalEffects list in place with SortGlobalEffect, and makes one icon per skill key that
    /// should show. Buffs fill the first column and debuffs a second column 38 × 1.55 = 58.9 units
    /// to the right, each icon 38 units below the one before. The border color marks buff,
    /// dispellable debuff or undispellable debuff, and tooltips are rebuilt at the end.
    /// </summary>
    public void setUpTotalStatusIcon()
    {

        this.removeAllEffectTooltip();

        foreach (Transform transform in StatusIconContainer.transform)
        {
            Destroy(transform.gameObject);
        }
        float globalSize = 1.5f;
        int i = 0;
        int j = 0;
        float iconPadding = 38;
        int buffStackBonus = 0;
        int debuffStackBonus = 0;
        List<EffectData> sortedEffect = getOngoingGlobalEffects();
        sortedEffect.Sort(SortGlobalEffect);
        List<string> addedEffect = new List<string>();
        foreach (EffectData effect in sortedEffect)
        {
            if (addedEffect.Contains(effect.ParentSkill.Key) || !effect.shouldShowIcon)
            {
                continue;
            }
            // The count is currentStack for merged effects; otherwise it is 1 plus the other
            // entries of the key with a different AppliedTime. Example: three separate instances
            // show 3.
            int numOfEffect = 1;
            if (effect.trackStacksTogether)
            {
                numOfEffect = effect.currentStack;
            }
            else
            {
                foreach (EffectData _effect in sortedEffect)
                {
                    if (_effect.ParentSkill.Key == effect.ParentSkill.Key && _effect.AppliedTime != effect.AppliedTime)
                    {
                        numOfEffect += 1;
                    }
                }
            }
            Vector3 spawnedPosition = Vector3.zero;
            if (effect.type == EffectData.EffectType.Buff)
            {
                spawnedPosition.y -= iconPadding * i;
                i++;
            }
            else
            {
                spawnedPosition.y -= iconPadding * j;
                spawnedPosition.x += iconPadding * 1.55f;
                j++;
            }

            GameObject statusIcon = Instantiate(StatusIconPrefab, spawnedPosition, Quaternion.identity);
            // An effect that already had an icon gets the new one with its animator off, so
            // refreshing does not flash icons already on screen.
            if (effect.StatusIcon != null) //same skill. no flashing
            {
                statusIcon.GetComponent<Animator>().enabled = false;

            }
            statusIcon.transform.position = spawnedPosition;
            statusIcon.transform.localScale = new Vector3(globalSize, globalSize, globalSize);
            GameObject solidIcon = statusIcon.transform.Find("Solid").gameObject;
            Image borderIcon = statusIcon.transform.Find("Border").gameObject.GetComponent<Image>();
            if (effect.type == EffectData.EffectType.Buff)
            {
                borderIcon.color = OtherGameDataController.GDM.buffBorderColor;
            }
            else if (effect.type == EffectData.EffectType.Debuff && effect.isDispelable == true)
            {
                borderIcon.color = OtherGameDataController.GDM.debuffBorderColor;
            }
            else if (effect.type == EffectData.EffectType.Debuff && effect.isDispelable == false)
            {
                borderIcon.color = OtherGameDataController.GDM.debuffBorderColor_CANNOTDISPEL;
            }

            solidIcon.GetComponent<Image>().sprite = effect.EffectIcon;
            statusIcon.transform.SetParent(StatusIconContainer.transform, false);
            if (numOfEffect > 1)
            {
                statusIcon.transform.Find("Text").gameObject.SetActive(true);
                statusIcon.transform.Find("Text").GetComponent<Text>().text = numOfEffect.ToString();
            }


            // Only the first effect of each key gets the new icon reference; later entries of that
            // key keep whatever they held before.
            effect.StatusIcon = statusIcon;
            if (numOfEffect > 1 && effect.type == EffectData.EffectType.Buff)
            {
                buffStackBonus += 20;
            }
            else if (numOfEffect > 1 && effect.type == EffectData.EffectType.Debuff)
            {
                debuffStackBonus += 20;
            }
            addedEffect.Add(effect.ParentSkill.Key);
        }
        //set up tooltip
        setUpToolTip();
    }
    private static int SortGlobalEffect(EffectData effectA, EffectData effectB)
    {
        if (effectA.characterisic != EffectData.EffectCharacterisic.Environment)
        {
            return 1;
        }
        if (effectB.characterisic != EffectData.EffectCharacterisic.Environment)
        {
            return -1;
        }
        return effectA.AppliedTime.CompareTo(effectB.AppliedTime);
    }
    #endregion
}
