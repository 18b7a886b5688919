/*
 * Builds and shows a quest-driven portal encounter. When the component is enabled, refresh asks
 * generateLevel for a new Level whose bosses, stats, skills, auras, rewards and completion hooks
 * depend on portalType and on the first quest of that type's chain that is in progress. refresh
 * then turns on the matching particle object and lays out preview models of the visible bosses
 * under bossContainer. Hover toggles an outline and a click opens the level modal at Normal
 * difficulty, but only while no modal overlay is up and the level lists at least one boss.
 * getTrioPortalMonster supplies every boss, moving its last template difficulty into slot 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;


/// <summary>
/// Relies on Unity's mouse callbacks, which need a collider on this GameObject; all three callbacks
/// check isClickable before they do anything.
/// </summary>
public class TrioPortal : MonoBehaviour
{
    /// <summary>
    /// Overwritten on every refresh with the output of generateLevel. isClickable and OnMouseUp
    /// read it, so it only reflects the current quest state after OnEnable has run.
    /// </summary>
    public Level portalLevel;
    /// <summary>
    /// Picks which of the three quest chains generateLevel follows and which particle object
    /// refresh turns on; for any value exactly one of the three particle objects ends up active.
    /// </summary>
    public enum Type { Heartlessness, Hopelessness, Mindlessness }
    /// <summary>
    /// Scene reference used twice: isClickable reads its ModalDisabledOverlay, and OnMouseUp asks
    /// it to open the level modal for portalLevel.
    /// </summary>
    public WorldUIManager WorldUIManager;
    public MessageModalUIManager MessageModalUIManager;
    /// <summary>
    /// Set in the scene; changing it at runtime has no effect until refresh runs again, because
    /// both the particles and the level are chosen there.
    /// </summary>
    public Type portalType;
    /// <summary>
    /// Parent of the preview models. refresh destroys every child of this transform before it adds
    /// new ones, so any other object placed under it is removed as well.
    /// </summary>
    public GameObject bossContainer;
    /// <summary>
    /// Only shown for Heartlessness; refresh sets each of the three particle objects active exactly
    /// when portalType matches its type.
    /// </summary>
    public GameObject PARTICLE_HEARTLESSNESS;
    public GameObject PARTICLE_HOPELESSNESS;
    public GameObject PARTICLE_MINDLESSNESS;
    /// <summary>
    /// Hover highlight. It is shown on mouse enter and hidden on mouse exit, but only while
    /// isClickable is true in each callback.
    /// </summary>
    public GameObject StepOutline;

    /// <summary>
    /// Running refresh on every enable rebuilds the level from the quest state at that moment, and
    /// the artifact qualities are rolled again each time.
    /// </summary>
    void OnEnable()
    {
        refresh();
    }

    /// <summary>
    /// Does nothing while a modal overlay is active or the level has no bosses, so hovering over an
    /// inert portal gives no highlight.
    /// </summary>
    void OnMouseEnter()
    {
        if (isClickable())
        {
            addHoverOutlineEffect();
        }
    }

    /// <summary>
    /// Checks the same condition as on enter; the outline is only turned off when isClickable is
    /// true at the moment the pointer leaves.
    /// </summary>
    void OnMouseExit()
    {
        if (isClickable())
        {
            removeHoverOutlineEffect();
        }
    }

    /// <summary>
    /// Fires on mouse release over this object's collider. It sets the shared difficulty selection
    /// to Normal before opening the modal; every level built here has one difficulty entry, made
    /// from each boss's last template difficulty.
    /// </summary>
    void OnMouseUp()
    {
        if (isClickable())
        {
            LevelDataController.LDM.currentSelectedDifficulty = Level.DifficultyData.Normal;

            WorldUIManager.showLevelModal(portalLevel, true);
        }
    }

    /// <summary>
    /// Gate for hover and click. An active world overlay or an active message modal canvas means
    /// another modal is showing, so the portal ignores input. Then the level must exist, have at
    /// least one difficulty, and its first difficulty must list at least one boss key. Example:
    /// with QUEST_ORRA_3 in progress, Bosses holds the golem and companion keys, Count is 2, so the
    /// result is true.
    /// </summary>
    bool isClickable()
    {

        // activeInHierarchy is false if any parent is inactive, so the overlay only blocks input
        // while it is really visible in the scene.
        if(WorldUIManager.ModalDisabledOverlay.activeInHierarchy)
        {
            return false;
        }

        // Read through the static MMUIM instance rather than the MessageModalUIManager field.
        if(MessageModalUIManager.MMUIM.ModalDisabledCanvas.activeInHierarchy)
        {
            return false;
        }

        // The && chain short-circuits left to right, so the Length and index checks only run once
        // the earlier null checks have passed.
        return portalLevel != null &&
         portalLevel.Difficulties != null && portalLevel.Difficulties.Length > 0 &&
         portalLevel.Difficulties[0].Bosses.Count > 0;
    }
    /// <summary>
    /// Shown from OnMouseEnter; the outline object is not owned by any other method here.
    /// </summary>
    void addHoverOutlineEffect()
     {
         StepOutline.SetActive(true);
     }

     /// <summary>
     /// Hidden from OnMouseExit; pairs with addHoverOutlineEffect.
     /// </summary>
     void removeHoverOutlineEffect()
     {
         StepOutline.SetActive(false);
     }

    /// <summary>
    /// Rebuilds the portal view. It clears old previews, shows the particle object for portalType,
    /// and regenerates portalLevel. Then, for each difficulty, it places the visible boss models in
    /// a row 50 units apart, starting 40 units left when more than two are visible. Because it
    /// calls generateLevel, every call rolls new artifact qualities and adds new event handlers to
    /// a fresh Level.
    /// </summary>
    public void refresh()
    {
        // Unity's Destroy takes effect at the end of the frame, so destroying children while
        // enumerating the transform does not change the collection mid-loop. The old models still
        // exist for this frame, next to the new ones added below.
        foreach (Transform child in bossContainer.transform)
        {
            Destroy(child.gameObject);
        }

        // Each line compares against one enum value, so exactly one particle object is active
        // after these three calls.
        PARTICLE_HEARTLESSNESS.SetActive(portalType == Type.Heartlessness);
        PARTICLE_HOPELESSNESS.SetActive(portalType == Type.Hopelessness);
        PARTICLE_MINDLESSNESS.SetActive(portalType == Type.Mindlessness);

        // portalLevel must be replaced before the loop below, which reads the bosses of the new
        // level.
        portalLevel = generateLevel();
        // Not reset between difficulties, so each difficulty's models continue the row. Every
        // level built in generateLevel has a single difficulty.
        float initialPosition = 0;

        foreach (LevelDifficultyData difficulty in portalLevel.Difficulties)
        {

            // First pass: counts only bosses flagged showModelOnDescription, because hidden
            // companions get no preview model.
            int numOfVisibleBossesInLevel = 0;

            foreach (Boss monster in difficulty.BossesObj)
            {
                 if(monster.showModelOnDescription)
                {
                    numOfVisibleBossesInLevel += 1;
                }
            }

            // Centers wider rows. Example: three visible bosses start at -40, giving x positions
            // -40, 10 and 60. Two visible bosses start at 0, giving 0 and 50. One visible boss
            // sits at 0.
            if(numOfVisibleBossesInLevel > 2)
            {
                initialPosition -= 40;
            }

            // Second pass instantiates only the visible bosses, in list order, so the order of
            // portalBosses in generateLevel sets their left-to-right placement.
            foreach (Boss monster in difficulty.BossesObj)
            {
                if(!monster.showModelOnDescription)
                {
                    continue;
                }

                // The model prefab is instantiated directly under bossContainer, so the destroy
                // loop in the next refresh will remove it.
                GameObject monsterGameObject = Instantiate(monster.Model, bossContainer.transform);
                // A preview copy should not simulate physics, so any Rigidbody2D is stripped from
                // the instance.
                if (monsterGameObject.GetComponent<Rigidbody2D>())
                {
                    Destroy(monsterGameObject.GetComponent<Rigidbody2D>());
                }

                // Any BoxCollider2D is stripped from the instance as well.
                if (monsterGameObject.GetComponent<BoxCollider2D>())
                {
                    Destroy(monsterGameObject.GetComponent<BoxCollider2D>());
                }

                // Worked example: with QUEST_ORRA_2 the tank is placed at 0 and the healer at 50;
                // initialPosition then holds 100.
                monsterGameObject.transform.localPosition = new Vector3(initialPosition, 0, 0);
                initialPosition += 50;
                // A negative X scale mirrors the model horizontally inside the container.
                monsterGameObject.transform.localScale = new Vector3(-1, 1, 1);
                // The instance is already a child of this transform. Passing false keeps the local
                // position and scale set above instead of recomputing them from world space.
                monsterGameObject.transform.SetParent(bossContainer.transform, false);

                // Every boss made by getTrioPortalMonster has hasColorShift set to true, so each
                // preview built from generateLevel goes through setBossColor.
                if(monster.hasColorShift)
                {
                     UtilsManager.setBossColor(monsterGameObject, monster);
                }
            }

        }
    }

    /// <summary>
    /// Builds a new single-difficulty Level for the current portal type. It first sets level flags
    /// shared by every portal. Then the first in-progress quest of the type's chain selects a
    /// branch that creates the difficulty, tunes each boss and attaches battle and reward hooks. A
    /// shared loop registers the bosses on every difficulty and adds the type's curse effect. In
    /// the editor with DUMMY_BOSSES set, test stats then replace the tuned ones. It is virtual, so
    /// a subclass can supply its own level.
    /// </summary>
    public virtual Level generateLevel()
    {
        // A fresh Level each call means handlers added below never pile up on an earlier instance.
        Level generatedLevel = new Level();
        // Flags shared by all portal levels. Time, kills, EXP, gold and loot are neither tracked
        // nor shown, chaos and restarting are disabled, and hardcore status is not lost on death.
        generatedLevel.tracksTime = false;
        generatedLevel.traksNumOfKills = false;
        generatedLevel.displayEXPReward = false;
        generatedLevel.displayGoldReward = false;
        generatedLevel.hasLoot = false;
        generatedLevel.canChaos = false;
        generatedLevel.canRestart = false;
        generatedLevel.useSuggestedLevelToRollRE = true;
        generatedLevel.loseHardcoreOnDeath = false;
        // Every generated portal level uses this same Id, whatever the type or quest branch.
        generatedLevel.Id = 999;
        generatedLevel.maximumChaosLevel = 1;

        // Collects the bosses in the order they are added. That order sets the preview layout, the
        // order of the boss key lists, and, for Mindlessness, which boss receives the curse hook
        // at index 0.
        List<Boss> portalBosses = new List<Boss>();

        // Within each type, the else-if chain tests quests 1 to 5 in order, so if several are in
        // progress the lowest-numbered one decides the encounter.
        if (this.portalType == Type.Heartlessness)
        {
            // First quest of this chain: a single reskinned boss whose reward hook completes the
            // quest.
            if(QuestDataManager.isQuestInProgress("QUEST_ORRA_1"))
            {
                generatedLevel.Title = "Anomalous Bone Knight";
                LevelDifficultyData portalDifficulty = new LevelDifficultyData();
                // The suggested level comes from a shared config constant per quest step, reused
                // by all three portal types.
                portalDifficulty.suggestedLevel = GlobalConfigManager.TRIO_QUEST_1_LEVEL;
                generatedLevel.Difficulties = new LevelDifficultyData[] { portalDifficulty };

                // Default arguments give hue shift 89 and copyDelegate true. The rest of this
                // block tunes the boss's slot-0 difficulty, which getTrioPortalMonster filled from
                // the template's last difficulty.
                Boss SkeletonKing = getTrioPortalMonster("SKELETON_KING");
                // Absolute overrides. Any value the template held for these stats is replaced, and
                // BossDataController.updateBossBaseStatsByGameMode later sees these numbers as its
                // input.
                SkeletonKing.Difficulties[0].BaseHealth = 340000;
                SkeletonKing.Difficulties[0].PhysicalDmg = 600;
                SkeletonKing.Difficulties[0].BaseSpellPower = 2285;
                SkeletonKing.Difficulties[0].PhysicalResist = 0;
                SkeletonKing.Difficulties[0].FireResist = 5;
                SkeletonKing.Difficulties[0].IceResist = 5;
                SkeletonKing.Difficulties[0].LightningResist = 5;
                SkeletonKing.Difficulties[0].NemesisResist = 0;
                SkeletonKing.Difficulties[0].BaseDodgeChance = 0;
                SkeletonKing.Difficulties[0].BaseBlockhance = 0.02f;
                portalBosses.Add(SkeletonKing);

                // Here the quest is completed when the material reward is handed out, not in
                // OnFinishEvent. The handler returns one portal fragment of this type each time it
                // runs.
                generatedLevel.OnAcquireMaterialEvent += delegate (Level.DifficultyData difficulty)
                {
                    QuestDataManager.completeQuest("QUEST_ORRA_1");
                    List<OtherGameDataController.MaterialAcquiredData> result = new List<OtherGameDataController.MaterialAcquiredData>();
                    result.Add(new OtherGameDataController.MaterialAcquiredData("PORTAL_FRAGMENT_HEARTLESSNESS", 1));

                    return result;
                };

            }
            else if(QuestDataManager.isQuestInProgress("QUEST_ORRA_2"))
            {
                 // Two-boss party. Both bosses get string skill keys and matching Skill objects,
                 // and the healer adds an aura to every enemy when the fight starts.
                 generatedLevel.Title = "Fallen Party";
                LevelDifficultyData portalDifficulty = new LevelDifficultyData();
                portalDifficulty.suggestedLevel = GlobalConfigManager.TRIO_QUEST_2_LEVEL;
                generatedLevel.Difficulties = new LevelDifficultyData[] { portalDifficulty };

                // Built from the MIRROR_TANK template, then given its display name and character
                // type here.
                Boss rogueTank = getTrioPortalMonster("MIRROR_TANK");
                rogueTank.BossName = "Fallen Tank";
                rogueTank.characterType = OtherGameDataController.CharacterType.ROGUE_TANK;
                rogueTank.Difficulties[0].BaseHealth = 330100;
                rogueTank.Difficulties[0].PhysicalDmg = 160;
                rogueTank.Difficulties[0].BaseSpellPower = 2085;
                rogueTank.Difficulties[0].PhysicalResist = 5;
                rogueTank.Difficulties[0].FireResist = 0;
                rogueTank.Difficulties[0].IceResist = 0;
                rogueTank.Difficulties[0].LightningResist = 0;
                rogueTank.Difficulties[0].NemesisResist = 0;
                rogueTank.Difficulties[0].BaseDodgeChance = 0;
                rogueTank.Difficulties[0].BaseBlockhance = 0.01f;
                // Both SkillList (keys) and SkillListObj (objects) are set, because the boss
                // carries the two lists side by side.
                rogueTank.Difficulties[0].SkillList = new List<string>() { "TAUNT", "SHIELD_BASH" };
                // Skills are fetched by key from the shared SkillDataController; the fields set on
                // them below apply to the objects that getSkillByKey returns.
                Skill TAUNT = SkillDataController.SDM.getSkillByKey("TAUNT");
                Skill SHIELD_BASH = SkillDataController.SDM.getSkillByKey("SHIELD_BASH");
                rogueTank.Difficulties[0].SkillListObj = new List<Skill>() { TAUNT, SHIELD_BASH };

                // The healer takes the right-hand slot; the tank keeps the position from its
                // template.
                Boss rogueHealer = getTrioPortalMonster("MIRROR_HEALER");
                rogueHealer.BossName = "Fallen Healer";
                rogueHealer.characterType = OtherGameDataController.CharacterType.ROGUE_HEALER;
                rogueHealer.enemyPosition = Boss.Position.Right;
                rogueHealer.Difficulties[0].BaseHealth = 220100;
                rogueHealer.Difficulties[0].PhysicalDmg = 160;
                rogueHealer.Difficulties[0].BaseSpellPower = 1485;
                rogueHealer.Difficulties[0].PhysicalResist = 0;
                rogueHealer.Difficulties[0].FireResist = 0;
                rogueHealer.Difficulties[0].IceResist = 0;
                rogueHealer.Difficulties[0].LightningResist = 0;
                rogueHealer.Difficulties[0].NemesisResist = 0;
                rogueHealer.Difficulties[0].BaseDodgeChance = 0;
                rogueHealer.Difficulties[0].BaseBlockhance = 0;
                rogueHealer.Difficulties[0].SkillList = new List<string>() { "LESSER_HEAL", "HOLY_SHIELD", "FORTIFICATION_AURA" };
                // LESSER_HEAL gets its cast time, cooldown and effect multiplier overridden here.
                Skill LESSER_HEAL = SkillDataController.SDM.getSkillByKey("LESSER_HEAL");
                LESSER_HEAL.castTime = 3;
                LESSER_HEAL.baseCooldownWhenUsed = 7;
                LESSER_HEAL.BaseEffectMulti = 5;

                Skill HOLY_SHIELD = SkillDataController.SDM.getSkillByKey("HOLY_SHIELD");
                // Assigning a new array replaces all of HOLY_SHIELD's tags with the single
                // Negatable tag.
                HOLY_SHIELD.tags = new Skill.Tag[] { Skill.Tag.Negatable };
                HOLY_SHIELD.castTime = 2;
                HOLY_SHIELD.baseCooldownWhenUsed = 7;
                HOLY_SHIELD.BaseEffectMulti = 6;
                HOLY_SHIELD.duration = 20;

                Skill PROTECTION_AURA = SkillDataController.SDM.getSkillByKey("PROTECTION_AURA");

                rogueHealer.Difficulties[0].SkillListObj = new List<Skill>() { LESSER_HEAL, HOLY_SHIELD, PROTECTION_AURA };
                // Runs when the fight starts. It gives every enemy that has a boss character, the
                // healer included, a permanent, non-dispelable, non-stackable aura buff.
                rogueHealer.Difficulties[0].OnPreEngage += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                {
                    // A new Skill object supplies the name, key and icon-path flag for the effect.
                    // It is not the PROTECTION_AURA fetched from SkillDataController.
                    Skill Aura = new Skill();
                    Aura.SkillName = "Protection Aura";
                    Aura.Key = "PROTECTION_AURA";
                    Aura.useImgResourcePath = true;

                    // Containers without a BossCharacterObj are skipped, so empty enemy slots get
                    // no effect.
                    foreach (EnemyContainer enemyContainer in battleManager.allEnemiesContainers)
                    {

                        if (enemyContainer.BossCharacterObj != null)
                        {
                            EffectData partyEffect = UtilsManager.getGenericSkillEffect(Aura, EffectData.EffectType.Buff, new Dictionary<string, object> { { UtilsManager.OPT_EFF_ISPERMANENT, true }, { UtilsManager.OPT_EFF_ISDISPELABLE, false }, { UtilsManager.OPT_EFF_ISTACKABLE, false } });
                            // Marks the effect as an aura characteristic; beyond that, the
                            // effect's behaviour comes from the begin and end handlers.
                            partyEffect.characterisic = EffectData.EffectCharacterisic.Aura;
                            // Adds 10 percent to health multiplier and healing received, then
                            // recalculates max HP so the new multiplier takes effect right away.
                            partyEffect.OnBeginEffect += delegate (Character characterInput,
                                                            List<EnemyContainer> currentEnemies,
                                                            List<Character> currentCharacters,
                                                            BattleManager battleManagerInput,
                                                            EffectData effect)
                            {
                                characterInput.healthMulti += 0.1f;
                                characterInput.healReceivePercent += 0.1f;
                                characterInput.updateMaxHP();
                            };
                            // Undoes exactly what the begin handler added. The two must stay
                            // symmetric, or each apply and remove cycle would leave the stats
                            // drifting.
                            partyEffect.OnEndEffect += delegate (Character characterInput,
                                                                 List<EnemyContainer> currentEnemies,
                                                                 List<Character> currentCharacters,
                                                                 BattleManager battleManagerInput,
                                                                 EffectData effect)
                            {
                                characterInput.healthMulti -= 0.1f;
                                characterInput.healReceivePercent -= 0.1f;
                                characterInput.updateMaxHP();
                            };
                            // The effect is added to each boss separately, so every boss holds its
                            // own copy with its own handlers.
                            enemyContainer.BossCharacterObj.AddOngoingEffect(partyEffect);
                        }

                    }
                };

                // Tank first, healer second: the tank's preview sits left of the healer's.
                portalBosses.Add(rogueTank);
                portalBosses.Add(rogueHealer);

                //artifacts
                ArtifactSaveInfo art1 = PlayerDataController.PDM.generateArtifactSaveInfoFromArtifact(new Dictionary<string, object>{
                    {PlayerDataController.OPT_ART_GEN_KEY, "RUNE_FORGED_BLADE"},
                    {PlayerDataController.OPT_ART_GEN_QUALITY, Random.Range(1, 11)},
                    {PlayerDataController.OPT_ART_GEN_ISNEW, false},

                });
                ArtifactSaveInfo art2 = PlayerDataController.PDM.generateArtifactSaveInfoFromArtifact(new Dictionary<string, object>{
                    {PlayerDataController.OPT_ART_GEN_KEY, "LUMINOUS_WORD"},
                    {PlayerDataController.OPT_ART_GEN_QUALITY, Random.Range(1, 11)},
                    {PlayerDataController.OPT_ART_GEN_ISNEW, false},
                });

                // Read later by the OnAcquireArtifactEvent handler that the Heartlessness branch
                // adds after the quest chain.
                generatedLevel.enemyArtifacts = new List<ArtifactSaveInfo> { art1, art2 };

                // Unlike quest 1, this quest is completed from OnFinishEvent.
                generatedLevel.OnFinishEvent += delegate (Level.DifficultyData difficulty)
                {
                    QuestDataManager.completeQuest("QUEST_ORRA_2");
                };

            }
            else if(QuestDataManager.isQuestInProgress("QUEST_ORRA_3"))
            {
                // A golem with a friendly, hidden companion. An extra ORRA_REQUEST environmental
                // effect is added to this difficulty.
                generatedLevel.Title = "Heartless Golem";
                LevelDifficultyData portalDifficulty = new LevelDifficultyData();
                portalDifficulty.suggestedLevel = GlobalConfigManager.TRIO_QUEST_3_LEVEL;
                generatedLevel.Difficulties = new LevelDifficultyData[] { portalDifficulty };

                // Hue shift 0 is passed for this golem, unlike the default 89 used for the other
                // quest bosses.
                Boss HEARTLESS_GOLEM = getTrioPortalMonster("HEARTLESS_GOLEM", 0F);
                HEARTLESS_GOLEM.enemyPosition = Boss.Position.Left;
                HEARTLESS_GOLEM.Difficulties[0].BaseHealth = 8500;
                HEARTLESS_GOLEM.Difficulties[0].PhysicalDmg = 360;
                HEARTLESS_GOLEM.Difficulties[0].IceDmg = 450;
                HEARTLESS_GOLEM.Difficulties[0].BaseSpellPower = 2085;
                HEARTLESS_GOLEM.Difficulties[0].PhysicalResist = 0;
                HEARTLESS_GOLEM.Difficulties[0].FireResist = 0;
                HEARTLESS_GOLEM.Difficulties[0].IceResist = 0;
                HEARTLESS_GOLEM.Difficulties[0].LightningResist = 0;
                HEARTLESS_GOLEM.Difficulties[0].NemesisResist = 0;
                HEARTLESS_GOLEM.Difficulties[0].BaseDodgeChance = 0;
                HEARTLESS_GOLEM.Difficulties[0].BaseBlockhance = 0;
                HEARTLESS_GOLEM.Difficulties[0].SkillList = new List<string>() { "FROZEN_PUNCH", "CHILL_BONE", "GAZE_INTO_ABYSS", "ENRAGE" };
                Skill FROZEN_PUNCH = SkillDataController.SDM.getSkillByKey("FROZEN_PUNCH");
                Skill CHILL_BONE = SkillDataController.SDM.getSkillByKey("CHILL_BONE");
                Skill GAZE_INTO_ABYSS = SkillDataController.SDM.getSkillByKey("GAZE_INTO_ABYSS");
                Skill ENRAGE = SkillDataController.SDM.getSkillByKey("ENRAGE");

                HEARTLESS_GOLEM.Difficulties[0].SkillListObj = new List<Skill>() { FROZEN_PUNCH, CHILL_BONE, GAZE_INTO_ABYSS, ENRAGE };
                // An empty handler is attached; nothing runs here at the start of the fight.
                HEARTLESS_GOLEM.Difficulties[0].OnPreEngage += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                {
                };

                //ORRA
                Boss ORRA = getTrioPortalMonster("ORRA_HAMMERSTONE", 0F);
                // Friendly and hidden from the preview, so refresh skips it when counting and
                // placing models, and the golem previews alone at x 0.
                ORRA.isFriendly = true;
                ORRA.showModelOnDescription = false;
                ORRA.enemyPosition = Boss.Position.Mid;
                ORRA.Difficulties[0].BaseHealth = 15100;
                ORRA.Difficulties[0].PhysicalDmg = 100;
                ORRA.Difficulties[0].BaseSpellPower = 0;
                ORRA.Difficulties[0].PhysicalResist = 5;
                ORRA.Difficulties[0].FireResist = 0;
                ORRA.Difficulties[0].IceResist = 5;
                ORRA.Difficulties[0].LightningResist = 0;
                ORRA.Difficulties[0].NemesisResist = 0;
                ORRA.Difficulties[0].BaseDodgeChance = 0;
                ORRA.Difficulties[0].BaseBlockhance = 0;
                // Both skill lists are set empty, so this companion gets no skill from either
                // list.
                ORRA.Difficulties[0].SkillList = new List<string>() {  };
                ORRA.Difficulties[0].SkillListObj = new List<Skill>() { };

                // Both bosses join the level, so the boss key list holds two entries even though
                // only the golem is previewed.
                portalBosses.Add(HEARTLESS_GOLEM);
                portalBosses.Add(ORRA);

                // Added to the new difficulty before the shared loop below, so this difficulty
                // ends up with ORRA_REQUEST followed by CURSE_OF_THE_HEARTLESS.
                generatedLevel.Difficulties[0].EnvironmentalEffects.Add("ORRA_REQUEST");

                // Completes QUEST_ORRA_3 when the level's finish event fires.
                generatedLevel.OnFinishEvent += delegate (Level.DifficultyData difficulty)
                {
                    QuestDataManager.completeQuest("QUEST_ORRA_3");
                };

            }
            else if(QuestDataManager.isQuestInProgress("QUEST_ORRA_4"))
            {
                 // Three-boss party: a tank in the middle, a healer on the left and an aura healer
                 // on the right, each with its own stat block.
                 generatedLevel.Title = "Fallen Party";
                LevelDifficultyData portalDifficulty = new LevelDifficultyData();
                portalDifficulty.suggestedLevel = GlobalConfigManager.TRIO_QUEST_4_LEVEL;
                generatedLevel.Difficulties = new LevelDifficultyData[] { portalDifficulty };

                // This tank sets enemyPosition to Mid explicitly, while the quest 2 tank keeps its
                // template position.
                Boss rogueTank = getTrioPortalMonster("MIRROR_TANK");
                rogueTank.BossName = "Fallen Tank";
                rogueTank.characterType = OtherGameDataController.CharacterType.ROGUE_TANK;
                rogueTank.enemyPosition = Boss.Position.Mid;
                rogueTank.Difficulties[0].BaseHealth = 561000;
                rogueTank.Difficulties[0].PhysicalDmg = 770;
                rogueTank.Difficulties[0].BaseSpellPower = 2010;
                rogueTank.Difficulties[0].PhysicalResist = 5;
                // FireResist 75 is set only on this tank; the other resistances here are set to 10
                // except PhysicalResist at 5.
                rogueTank.Difficulties[0].FireResist = 75;
                rogueTank.Difficulties[0].IceResist = 10;
                rogueTank.Difficulties[0].LightningResist = 10;
                rogueTank.Difficulties[0].NemesisResist = 10;
                rogueTank.Difficulties[0].BaseDodgeChance = 0;
                rogueTank.Difficulties[0].BaseBlockhance = 0.01f;
                rogueTank.Difficulties[0].SkillList = new List<string>() { "TAUNT" };
                Skill TAUNT = SkillDataController.SDM.getSkillByKey("TAUNT");
                rogueTank.Difficulties[0].SkillListObj = new List<Skill>() { TAUNT };

                Boss rogueHealer = getTrioPortalMonster("MIRROR_HEALER");
                // The suffix in the display name tells this healer apart from the aura healer
                // added below.
                rogueHealer.BossName = "Fallen Healer (Priest)";
                rogueHealer.characterType = OtherGameDataController.CharacterType.ROGUE_HEALER;
                rogueHealer.enemyPosition = Boss.Position.Left;
                rogueHealer.Difficulties[0].BaseHealth = 469500;
                rogueHealer.Difficulties[0].PhysicalDmg = 100;
                rogueHealer.Difficulties[0].BaseSpellPower = 5610;
                rogueHealer.Difficulties[0].PhysicalResist = 0;
                rogueHealer.Difficulties[0].FireResist = 0;
                rogueHealer.Difficulties[0].IceResist = 0;
                rogueHealer.Difficulties[0].LightningResist = 0;
                rogueHealer.Difficulties[0].NemesisResist = 0;
                rogueHealer.Difficulties[0].BaseDodgeChance = 0;
                rogueHealer.Difficulties[0].BaseBlockhance = 0;
                rogueHealer.Difficulties[0].SkillList = new List<string>() { "AMPLE_HEAL", "RADIANT_HEAL" };
                // AMPLE_HEAL and RADIANT_HEAL get their cast time, cooldown, effect multiplier
                // and, for RADIANT_HEAL, duration overridden before being placed in SkillListObj.
                Skill AMPLE_HEAL = SkillDataController.SDM.getSkillByKey("AMPLE_HEAL");
                AMPLE_HEAL.castTime = 3;
                AMPLE_HEAL.baseCooldownWhenUsed = 7;
                AMPLE_HEAL.BaseEffectMulti = 0.5f;

                Skill RADIANT_HEAL = SkillDataController.SDM.getSkillByKey("RADIANT_HEAL");
                RADIANT_HEAL.castTime = 2;
                RADIANT_HEAL.baseCooldownWhenUsed = 7;
                RADIANT_HEAL.BaseEffectMulti = 1;
                RADIANT_HEAL.duration = 20;

                rogueHealer.Difficulties[0].SkillListObj = new List<Skill>() { AMPLE_HEAL, RADIANT_HEAL };
                // Same aura as in QUEST_ORRA_2: +10 percent health multiplier and healing received
                // on every enemy boss, applied when the fight starts.
                rogueHealer.Difficulties[0].OnPreEngage += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                {
                    Skill Aura = new Skill();
                    Aura.SkillName = "Protection Aura";
                    Aura.Key = "PROTECTION_AURA";
                    Aura.useImgResourcePath = true;

                    foreach (EnemyContainer enemyContainer in battleManager.allEnemiesContainers)
                    {

                        if (enemyContainer.BossCharacterObj != null)
                        {
                            EffectData partyEffect = UtilsManager.getGenericSkillEffect(Aura, EffectData.EffectType.Buff, new Dictionary<string, object> { { UtilsManager.OPT_EFF_ISPERMANENT, true }, { UtilsManager.OPT_EFF_ISDISPELABLE, false }, { UtilsManager.OPT_EFF_ISTACKABLE, false } });
                            partyEffect.characterisic = EffectData.EffectCharacterisic.Aura;
                            partyEffect.OnBeginEffect += delegate (Character characterInput,
                                                            List<EnemyContainer> currentEnemies,
                                                            List<Character> currentCharacters,
                                                            BattleManager battleManagerInput,
                                                            EffectData effect)
                            {
                                characterInput.healthMulti += 0.1f;
                                characterInput.healReceivePercent += 0.1f;
                                characterInput.updateMaxHP();
                            };
                            partyEffect.OnEndEffect += delegate (Character characterInput,
                                                                 List<EnemyContainer> currentEnemies,
                                                                 List<Character> currentCharacters,
                                                                 BattleManager battleManagerInput,
                                                                 EffectData effect)
                            {
                                characterInput.healthMulti -= 0.1f;
                                characterInput.healReceivePercent -= 0.1f;
                                characterInput.updateMaxHP();
                            };
                            enemyContainer.BossCharacterObj.AddOngoingEffect(partyEffect);
                        }

                    }
                };

                //SECOND HEALER
                Boss SecondHealer = getTrioPortalMonster("MIRROR_HEALER", 120);
                // Built with hue shift 120 so its preview color differs from the other
                // MIRROR_HEALER copy, which uses the default 89. Its BossName must keep this exact
                // text, because the aura handler below compares characterName with the same
                // string.
                SecondHealer.BossName = "Fallen Healer (Aura)";
                SecondHealer.characterType = OtherGameDataController.CharacterType.ROGUE_HEALER;
                SecondHealer.enemyPosition = Boss.Position.Right;
                SecondHealer.Difficulties[0].BaseHealth = 469500;
                SecondHealer.Difficulties[0].PhysicalDmg = 100;
                SecondHealer.Difficulties[0].BaseSpellPower = 13010;
                SecondHealer.Difficulties[0].PhysicalResist = 0;
                SecondHealer.Difficulties[0].FireResist = 0;
                SecondHealer.Difficulties[0].IceResist = 0;
                SecondHealer.Difficulties[0].LightningResist = 0;
                SecondHealer.Difficulties[0].NemesisResist = 0;
                SecondHealer.Difficulties[0].BaseDodgeChance = 0;
                SecondHealer.Difficulties[0].BaseBlockhance = 0;
                // Emptied here; SkillListObj is then given the two aura skills, while SkillList
                // stays empty.
                SecondHealer.Difficulties[0].SkillList = new List<string>() { };
                SecondHealer.Difficulties[0].SkillListObj = new List<Skill>() { };

                Skill PROTECTION_AURA = SkillDataController.SDM.getSkillByKey("PROTECTION_AURA");

                Skill REGEN_AURA = SkillDataController.SDM.getSkillByKey("REGEN_AURA");

                SecondHealer.Difficulties[0].SkillListObj = new List<Skill>() { PROTECTION_AURA, REGEN_AURA };
                // When the fight starts, every enemy boss gets two permanent, non-dispelable,
                // non-stackable auras from this healer: protection (+10 percent health multiplier
                // and healing received) and regeneration.
                SecondHealer.Difficulties[0].OnPreEngage += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                {

                    foreach (EnemyContainer enemyContainer in battleManager.allEnemiesContainers)
                    {

                        if (enemyContainer.BossCharacterObj != null)
                        {
                            EffectData partyEffect = UtilsManager.getGenericSkillEffect(PROTECTION_AURA, EffectData.EffectType.Buff, new Dictionary<string, object> { { UtilsManager.OPT_EFF_ISPERMANENT, true }, { UtilsManager.OPT_EFF_ISDISPELABLE, false }, { UtilsManager.OPT_EFF_ISTACKABLE, false } });
                            partyEffect.characterisic = EffectData.EffectCharacterisic.Aura;
                            // Only the boss whose characterName equals "Fallen Healer (Aura)" gets
                            // its copy marked as the master aura; every other boss gets false.
                            partyEffect.isMasterAura = enemyContainer.BossCharacterObj.characterName == "Fallen Healer (Aura)";
                            partyEffect.OnBeginEffect += delegate (Character characterInput,
                                                            List<EnemyContainer> currentEnemies,
                                                            List<Character> currentCharacters,
                                                            BattleManager battleManagerInput,
                                                            EffectData effect)
                            {
                                characterInput.healthMulti += 0.1f;
                                characterInput.healReceivePercent += 0.1f;
                                characterInput.updateMaxHP();
                            };
                            partyEffect.OnEndEffect += delegate (Character characterInput,
                                                                 List<EnemyContainer> currentEnemies,
                                                                 List<Character> currentCharacters,
                                                                 BattleManager battleManagerInput,
                                                                 EffectData effect)
                            {
                                characterInput.healthMulti -= 0.1f;
                                characterInput.healReceivePercent -= 0.1f;
                                characterInput.updateMaxHP();
                            };
                            enemyContainer.BossCharacterObj.AddOngoingEffect(partyEffect);

                            // Computed once per boss when the fight starts, from the tuned spell
                            // power. Example: with BaseSpellPower 13010 and a multiplier of 0.1,
                            // regenAmount is RoundToInt(1301.0) = 1301 HP per second.
                            int regenAmount = Mathf.RoundToInt(SecondHealer.Difficulties[0].BaseSpellPower * REGEN_AURA.BaseEffectMulti);

                            EffectData partyEffectREGEN = UtilsManager.getGenericSkillEffect(REGEN_AURA, EffectData.EffectType.Buff, new Dictionary<string, object> { { UtilsManager.OPT_EFF_ISPERMANENT, true }, { UtilsManager.OPT_EFF_ISDISPELABLE, false }, { UtilsManager.OPT_EFF_ISTACKABLE, false } });
                            partyEffectREGEN.characterisic = EffectData.EffectCharacterisic.Aura;
                            partyEffectREGEN.isMasterAura = enemyContainer.BossCharacterObj.characterName == "Fallen Healer (Aura)";
                            partyEffectREGEN.OnBeginEffect += delegate (Character characterInput,
                                                            List<EnemyContainer> currentEnemies,
                                                            List<Character> currentCharacters,
                                                            BattleManager battleManagerInput,
                                                            EffectData effect)
                            {
                                // regenAmount is already an int, so rounding returns it unchanged.
                                // Begin and end add and subtract the same captured value, and
                                // setRegenHP is called after each change.
                                characterInput.HPregenPerSecond += Mathf.RoundToInt(regenAmount);
                                characterInput.setRegenHP();
                            };
                            partyEffectREGEN.OnEndEffect += delegate (Character characterInput,
                                                                 List<EnemyContainer> currentEnemies,
                                                                 List<Character> currentCharacters,
                                                                 BattleManager battleManagerInput,
                                                                 EffectData effect)
                            {
                                characterInput.HPregenPerSecond -= Mathf.RoundToInt(regenAmount);
                                characterInput.setRegenHP();
                            };
                            // The regeneration aura is added after the protection aura, so each
                            // boss holds both effects.
                            enemyContainer.BossCharacterObj.AddOngoingEffect(partyEffectREGEN);
                        }

                    }
                };

                //artifacts
                ArtifactSaveInfo art1 = PlayerDataController.PDM.generateArtifactSaveInfoFromArtifact(new Dictionary<string, object>{
                    {PlayerDataController.OPT_ART_GEN_KEY, "FIRE_EMBLEM"},
                    {PlayerDataController.OPT_ART_GEN_QUALITY, Random.Range(1, 11)},
                    {PlayerDataController.OPT_ART_GEN_ISNEW, false},

                });

                // Each artifact gets its own quality roll of 1 to 10.
                ArtifactSaveInfo art2 = PlayerDataController.PDM.generateArtifactSaveInfoFromArtifact(new Dictionary<string, object>{
                    {PlayerDataController.OPT_ART_GEN_KEY, "FALLEN_FLAMES"},
                    {PlayerDataController.OPT_ART_GEN_QUALITY, Random.Range(1, 11)},
                    {PlayerDataController.OPT_ART_GEN_ISNEW, false},

                });

                ArtifactSaveInfo art3 = PlayerDataController.PDM.generateArtifactSaveInfoFromArtifact(new Dictionary<string, object>{
                    {PlayerDataController.OPT_ART_GEN_KEY, "FLAME_RUNNER"},
                    {PlayerDataController.OPT_ART_GEN_QUALITY, Random.Range(1, 11)},
                    {PlayerDataController.OPT_ART_GEN_ISNEW, false},

                });

                // Three artifacts in this branch, returned by the artifact hook added after the
                // quest chain.
                generatedLevel.enemyArtifacts = new List<ArtifactSaveInfo> { art1, art2, art3 };

                generatedLevel.OnFinishEvent += delegate (Level.DifficultyData difficulty)
                {
                    QuestDataManager.completeQuest("QUEST_ORRA_4");
                };

                // Order is tank, priest healer, aura healer, so the previews run from x -40 to 60
                // in steps of 50.
                portalBosses.Add(rogueTank);
                portalBosses.Add(rogueHealer);
                portalBosses.Add(SecondHealer);
            }
            else if(QuestDataManager.isQuestInProgress("QUEST_ORRA_5"))
            {
                // Final step of the chain: a single boss with a one-time phase change at 30
                // percent health.
                generatedLevel.Title = "Anomalous Orra Hammerstone";

                LevelDifficultyData portalDifficulty = new LevelDifficultyData();
                portalDifficulty.suggestedLevel = GlobalConfigManager.TRIO_QUEST_5_LEVEL;
                generatedLevel.Difficulties = new LevelDifficultyData[] { portalDifficulty };

                // Passes copyDelegate false to the Boss constructor and keeps the default hue
                // shift of 89.
                Boss ORRA_HAMMERSTONE = getTrioPortalMonster("ORRA_HAMMERSTONE", 89, false);
                // Negates the template's X scale value, mirroring the model relative to its
                // template.
                ORRA_HAMMERSTONE.MODEL_SCALE_X = -ORRA_HAMMERSTONE.MODEL_SCALE_X;
                // Set to false explicitly, unlike quest 3 where the same template is used as a
                // friendly companion.
                ORRA_HAMMERSTONE.isFriendly = false;
                ORRA_HAMMERSTONE.Difficulties[0].BaseHealth = 1980400;
                ORRA_HAMMERSTONE.Difficulties[0].PhysicalDmg = 0;
                ORRA_HAMMERSTONE.Difficulties[0].FireDmg = 2910;
                ORRA_HAMMERSTONE.Difficulties[0].BaseSpellPower = 8500;
                // Only this block and the QUEST_EDWIN_5 bosses set BaseAttackSpeed.
                ORRA_HAMMERSTONE.Difficulties[0].BaseAttackSpeed = 2;
                ORRA_HAMMERSTONE.Difficulties[0].PhysicalResist = 5;
                ORRA_HAMMERSTONE.Difficulties[0].FireResist = 15;
                ORRA_HAMMERSTONE.Difficulties[0].IceResist = 5;
                ORRA_HAMMERSTONE.Difficulties[0].LightningResist = 5;
                ORRA_HAMMERSTONE.Difficulties[0].NemesisResist = 0;
                ORRA_HAMMERSTONE.Difficulties[0].BaseDodgeChance = 0;
                ORRA_HAMMERSTONE.Difficulties[0].BaseBlockhance = 0.01f;
                ORRA_HAMMERSTONE.Difficulties[0].SkillList = new List<string>() { "PYRO_HAMMER", "INFERNAL_CURSE", "FLAME_SMASH", "BLESSING_OF_THE_FLAME_GOD" };
                Skill PYRO_HAMMER = SkillDataController.SDM.getSkillByKey("PYRO_HAMMER");
                Skill INFERNAL_CURSE = SkillDataController.SDM.getSkillByKey("INFERNAL_CURSE");
                Skill FLAME_SMASH = SkillDataController.SDM.getSkillByKey("FLAME_SMASH");
                Skill BLESSING_FLAME = SkillDataController.SDM.getSkillByKey("BLESSING_OF_THE_FLAME_GOD");
                ORRA_HAMMERSTONE.Difficulties[0].SkillListObj = new List<Skill>() { PYRO_HAMMER, INFERNAL_CURSE, FLAME_SMASH, BLESSING_FLAME };
                portalBosses.Add(ORRA_HAMMERSTONE);

                // Threshold as a fraction of max health. The closure below captures this local
                // variable.
                float ORRA_PHASE_TWO = 0.3f;

                // Runs whenever this boss's health changes. The first time health drops to 30
                // percent or below, health is reset to exactly 30 percent of max, a barrier effect
                // is added, and a context flag stops the reset from happening again.
                ORRA_HAMMERSTONE.Difficulties[0].OnHealthChange += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                {
                    // The int health is cast to float so the division gives a fraction. Example:
                    // 250 of 1000 gives 0.25.
                    float percent = (float)character.currentHealth / character.maxHealth;

                    // The container is looked up by boss key each time rather than taken from the
                    // character argument; the context list is read from that container's BossObj.
                    EnemyContainer enemyContainerOrra = battleManager.getEnemyContaineByBossKey("ORRA_HAMMERSTONE");

                    // Both checks must pass: if either context key is already present, the phase
                    // change is skipped.
                    if (percent <= ORRA_PHASE_TWO && !enemyContainerOrra.BossObj.Difficulties[0].context.Contains("BLESSING_OF_THE_FLAME_GOD")
                    && !enemyContainerOrra.BossObj.Difficulties[0].context.Contains("BLESSING_OF_THE_FLAME_GOD_DONE"))
                    {
                        // Worked example: maxHealth 1000 and health 250 gives percent 0.25, so
                        // health is set to RoundToInt(1000 × 0.3) = 300. Damage that overshoots
                        // the threshold is undone this way.
                        enemyContainerOrra.BossCharacterObj.currentHealth = Mathf.RoundToInt(enemyContainerOrra.BossCharacterObj.maxHealth * ORRA_PHASE_TWO);
                        // The BARRIER skill is fetched with the extra false argument and passed to
                        // getBarrierEffect together with null.
                        enemyContainerOrra.BossCharacterObj.AddOngoingEffect(OtherGameDataController.GDM.getBarrierEffect(SkillDataController.SDM.getSkillByKey("BARRIER", false), null));
                        // Adding the key is what stops a later health change from running the
                        // phase change again.
                        enemyContainerOrra.BossObj.Difficulties[0].context.Add("BLESSING_OF_THE_FLAME_GOD");
                    }
                };

                // Completes QUEST_ORRA_5 when the level's finish event fires.
                generatedLevel.OnFinishEvent += delegate (Level.DifficultyData difficulty)
                {
                    QuestDataManager.completeQuest("QUEST_ORRA_5");
                };

            }


            // The closure reads generatedLevel.enemyArtifacts when the event fires, not when it is
            // added, so it returns whatever list the branch above stored there.
            generatedLevel.OnAcquireArtifactEvent += delegate (Level.DifficultyData difficulty)
            {
                return generatedLevel.enemyArtifacts;
            };


            // Each branch creates exactly one difficulty, so this loop runs once. Bosses is
            // replaced with a new list, while BossesObj is appended to.
            foreach (LevelDifficultyData difficulty in generatedLevel.Difficulties)
            {
                difficulty.Bosses = new List<string>();
                // The type's curse is added to every difficulty after any branch-specific
                // environmental effects.
                difficulty.EnvironmentalEffects.Add("CURSE_OF_THE_HEARTLESS");

                foreach (Boss boss in portalBosses)
                {
                    // Runs after all per-quest stat overrides, so it takes the tuned values as
                    // input. It runs once per difficulty, which here means once per boss.
                    BossDataController.updateBossBaseStatsByGameMode(boss);
                    difficulty.Bosses.Add(boss.Key);
                    difficulty.BossesObj.Add(boss);
                }
            }
        }
        else if(this.portalType == Type.Hopelessness)
        {
            // The Hopelessness chain has the same shape as the Heartlessness one: quests 1 to 5,
            // first match wins.
            if(QuestDataManager.isQuestInProgress("QUEST_MEVOR_1"))
            {
                generatedLevel.Title = "Anomalous Tolmon";
                LevelDifficultyData portalDifficulty = new LevelDifficultyData();
                portalDifficulty.suggestedLevel = GlobalConfigManager.TRIO_QUEST_1_LEVEL;
                generatedLevel.Difficulties = new LevelDifficultyData[] { portalDifficulty };

                // Same stat block as the Heartlessness quest 1 boss, applied to a different
                // template.
                Boss Tolmon = getTrioPortalMonster("TOLMON");
                Tolmon.Difficulties[0].BaseHealth = 340000;
                Tolmon.Difficulties[0].PhysicalDmg = 600;
                Tolmon.Difficulties[0].BaseSpellPower = 2285;
                Tolmon.Difficulties[0].PhysicalResist = 0;
                Tolmon.Difficulties[0].FireResist = 5;
                Tolmon.Difficulties[0].IceResist = 5;
                Tolmon.Difficulties[0].LightningResist = 5;
                Tolmon.Difficulties[0].NemesisResist = 0;
                Tolmon.Difficulties[0].BaseDodgeChance = 0;
                Tolmon.Difficulties[0].BaseBlockhance = 0.02f;
                portalBosses.Add(Tolmon);

                // Completes QUEST_MEVOR_1 when the material reward is handed out and returns one
                // Hopelessness fragment.
                generatedLevel.OnAcquireMaterialEvent += delegate (Level.DifficultyData difficulty)
                {
                    QuestDataManager.completeQuest("QUEST_MEVOR_1");
                    List<OtherGameDataController.MaterialAcquiredData> result = new List<OtherGameDataController.MaterialAcquiredData>();
                    result.Add(new OtherGameDataController.MaterialAcquiredData("PORTAL_FRAGMENT_HOPELESSNESS", 1));

                    return result;
                };

            }
            else if(QuestDataManager.isQuestInProgress("QUEST_MEVOR_2"))
            {
                 generatedLevel.Title = "Fallen Party";
                LevelDifficultyData portalDifficulty = new LevelDifficultyData();
                portalDifficulty.suggestedLevel = GlobalConfigManager.TRIO_QUEST_2_LEVEL;
                generatedLevel.Difficulties = new LevelDifficultyData[] { portalDifficulty };

                // The berserker keeps its template name and position; only its character type,
                // stats and skills are set.
                Boss rogueBerzerker = getTrioPortalMonster("MIRROR_BERZERKER");
                rogueBerzerker.characterType = OtherGameDataController.CharacterType.ROGUE_BERZERKER;
                rogueBerzerker.Difficulties[0].BaseHealth = 320100;
                rogueBerzerker.Difficulties[0].PhysicalDmg = 360;
                rogueBerzerker.Difficulties[0].BaseSpellPower = 2085;
                rogueBerzerker.Difficulties[0].PhysicalResist = 0;
                rogueBerzerker.Difficulties[0].FireResist = 0;
                rogueBerzerker.Difficulties[0].IceResist = 0;
                rogueBerzerker.Difficulties[0].LightningResist = 0;
                rogueBerzerker.Difficulties[0].NemesisResist = 0;
                rogueBerzerker.Difficulties[0].BaseDodgeChance = 0;
                rogueBerzerker.Difficulties[0].BaseBlockhance = 0;
                rogueBerzerker.Difficulties[0].SkillList = new List<string>() { "MIRRORED_CHAOS_STRIKE", "HEMORRHAGE" };
                Skill MIRRORED_CHAOS_STRIKE = SkillDataController.SDM.getSkillByKey("MIRRORED_CHAOS_STRIKE");
                Skill HEMORRHAGE = SkillDataController.SDM.getSkillByKey("HEMORRHAGE");
                rogueBerzerker.Difficulties[0].SkillListObj = new List<Skill>() { MIRRORED_CHAOS_STRIKE, HEMORRHAGE };

                // Unlike the tank and healer in the Heartlessness chain, this healer keeps its
                // template name.
                Boss rogueHealer = getTrioPortalMonster("MIRROR_HEALER");
                rogueHealer.characterType = OtherGameDataController.CharacterType.ROGUE_HEALER;
                rogueHealer.enemyPosition = Boss.Position.Right;
                rogueHealer.Difficulties[0].BaseHealth = 350100;
                rogueHealer.Difficulties[0].PhysicalDmg = 160;
                rogueHealer.Difficulties[0].BaseSpellPower = 1585;
                rogueHealer.Difficulties[0].PhysicalResist = 0;
                rogueHealer.Difficulties[0].FireResist = 0;
                rogueHealer.Difficulties[0].IceResist = 0;
                rogueHealer.Difficulties[0].LightningResist = 0;
                rogueHealer.Difficulties[0].NemesisResist = 0;
                rogueHealer.Difficulties[0].BaseDodgeChance = 0;
                rogueHealer.Difficulties[0].BaseBlockhance = 0;
                rogueHealer.Difficulties[0].SkillList = new List<string>() { "MIND_RUSH", "BANISH", "HAVOC_AURA" };
                rogueHealer.Difficulties[0].SkillListObj.Clear();
                Skill MIND_RUSH = SkillDataController.SDM.getSkillByKey("MIND_RUSH");
                // All tags are replaced with Negatable, and cast time, cooldown and effect
                // multiplier are overridden.
                MIND_RUSH.tags = new Skill.Tag[] { Skill.Tag.Negatable };
                MIND_RUSH.castTime = 3;
                MIND_RUSH.baseCooldownWhenUsed = 7;
                MIND_RUSH.BaseEffectMulti = 0.5f;

                Skill BANISH = SkillDataController.SDM.getSkillByKey("BANISH");
                // BANISH gets the NonDispelable tag, plus cast time, cooldown, multiplier and a
                // 20-unit duration.
                BANISH.tags = new Skill.Tag[] { Skill.Tag.NonDispelable };
                BANISH.castTime = 2;
                BANISH.baseCooldownWhenUsed = 7;
                BANISH.BaseEffectMulti = 0.3f;
                BANISH.duration = 20;

                Skill HAVOC_AURA = SkillDataController.SDM.getSkillByKey("HAVOC_AURA");
                rogueHealer.Difficulties[0].SkillListObj = new List<Skill>() { MIND_RUSH, BANISH, HAVOC_AURA };
                // When the fight starts, every enemy boss gets a permanent, non-dispelable,
                // non-stackable aura that raises its auto-attack multiplier by
                // HAVOC_AURA.BaseEffectMulti.
                rogueHealer.Difficulties[0].OnPreEngage += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                {

                    foreach (EnemyContainer enemyContainer in battleManager.allEnemiesContainers)
                    {

                        if (enemyContainer.BossCharacterObj != null)
                        {
                            EffectData partyEffect = UtilsManager.getGenericSkillEffect(HAVOC_AURA, EffectData.EffectType.Buff, new Dictionary<string, object> { { UtilsManager.OPT_EFF_ISPERMANENT, true },
                            { UtilsManager.OPT_EFF_ISDISPELABLE, false },
                            { UtilsManager.OPT_EFF_ISTACKABLE, false } });
                            partyEffect.characterisic = EffectData.EffectCharacterisic.Aura;
                            partyEffect.OnBeginEffect += delegate (Character characterInput,
                                                            List<EnemyContainer> currentEnemies,
                                                            List<Character> currentCharacters,
                                                            BattleManager battleManagerInput,
                                                            EffectData effect)
                            {
                                // The multiplier is read when the effect begins and read again
                                // when it ends, so HAVOC_AURA.BaseEffectMulti must not change in
                                // between or the removal will not match the gain.
                                characterInput.AutoAttackMulti += HAVOC_AURA.BaseEffectMulti;
                            };
                            partyEffect.OnEndEffect += delegate (Character characterInput,
                                                                 List<EnemyContainer> currentEnemies,
                                                                 List<Character> currentCharacters,
                                                                 BattleManager battleManagerInput,
                                                                 EffectData effect)
                            {
                                characterInput.AutoAttackMulti -= HAVOC_AURA.BaseEffectMulti;
                            };
                            enemyContainer.BossCharacterObj.AddOngoingEffect(partyEffect);
                        }

                    }
                };

                // Berserker left of healer in the preview.
                portalBosses.Add(rogueBerzerker);
                portalBosses.Add(rogueHealer);

                //artifacts
                ArtifactSaveInfo art1 = PlayerDataController.PDM.generateArtifactSaveInfoFromArtifact(new Dictionary<string, object>{
                    {PlayerDataController.OPT_ART_GEN_KEY, "QUEEN_TRIBUTE"},
                    {PlayerDataController.OPT_ART_GEN_QUALITY, Random.Range(1, 11)},
                    {PlayerDataController.OPT_ART_GEN_ISNEW, false},

                });
                // Four artifacts in this branch, each with its own quality roll of 1 to 10.
                ArtifactSaveInfo art2 = PlayerDataController.PDM.generateArtifactSaveInfoFromArtifact(new Dictionary<string, object>{
                    {PlayerDataController.OPT_ART_GEN_KEY, "SKELETON_SWORD"},
                    {PlayerDataController.OPT_ART_GEN_QUALITY, Random.Range(1, 11)},
                    {PlayerDataController.OPT_ART_GEN_ISNEW, false},

                });

                ArtifactSaveInfo art3 = PlayerDataController.PDM.generateArtifactSaveInfoFromArtifact(new Dictionary<string, object>{
                    {PlayerDataController.OPT_ART_GEN_KEY, "GEM_OF_RICHES"},
                    {PlayerDataController.OPT_ART_GEN_QUALITY, Random.Range(1, 11)},
                    {PlayerDataController.OPT_ART_GEN_ISNEW, false},

                });

                ArtifactSaveInfo art4 = PlayerDataController.PDM.generateArtifactSaveInfoFromArtifact(new Dictionary<string, object>{
                    {PlayerDataController.OPT_ART_GEN_KEY, "ETERNAL_RING"},
                    {PlayerDataController.OPT_ART_GEN_QUALITY, Random.Range(1, 11)},
                    {PlayerDataController.OPT_ART_GEN_ISNEW, false},

                });

                // Read when the fight's artifacts are acquired, through the hook added after the
                // shared loop.
                generatedLevel.enemyArtifacts = new List<ArtifactSaveInfo> { art1, art2, art3, art4 };

                // Completes QUEST_MEVOR_2 when the level's finish event fires.
                generatedLevel.OnFinishEvent += delegate (Level.DifficultyData difficulty)
                {
                    QuestDataManager.completeQuest("QUEST_MEVOR_2");
                };

            }
            else if(QuestDataManager.isQuestInProgress("QUEST_MEVOR_3"))
            {
                // Golem with a friendly, hidden companion; unlike QUEST_ORRA_3, no extra
                // environmental effect is added.
                generatedLevel.Title = "Hopeless Golem";
                LevelDifficultyData portalDifficulty = new LevelDifficultyData();
                portalDifficulty.suggestedLevel = GlobalConfigManager.TRIO_QUEST_3_LEVEL;
                generatedLevel.Difficulties = new LevelDifficultyData[] { portalDifficulty };

                // Hue shift 90 is passed for this golem.
                Boss HOPELESS_GOLEM = getTrioPortalMonster("HOPELESS_GOLEM", 90);
                HOPELESS_GOLEM.enemyPosition = Boss.Position.Left;
                HOPELESS_GOLEM.Difficulties[0].BaseHealth = 5500;
                HOPELESS_GOLEM.Difficulties[0].PhysicalDmg = 60;
                HOPELESS_GOLEM.Difficulties[0].FireDmg = 700;
                HOPELESS_GOLEM.Difficulties[0].BaseSpellPower = 2085;
                HOPELESS_GOLEM.Difficulties[0].PhysicalResist = 0;
                HOPELESS_GOLEM.Difficulties[0].FireResist = 0;
                HOPELESS_GOLEM.Difficulties[0].IceResist = 0;
                HOPELESS_GOLEM.Difficulties[0].LightningResist = 0;
                HOPELESS_GOLEM.Difficulties[0].NemesisResist = 0;
                HOPELESS_GOLEM.Difficulties[0].BaseDodgeChance = 0;
                HOPELESS_GOLEM.Difficulties[0].BaseBlockhance = 0;
                HOPELESS_GOLEM.Difficulties[0].SkillList = new List<string>() { "BOULDER_SMASH", "PENETRATING_PUNCH", "CRUMBLING_EARTH", "ENRAGE" };
                Skill BOULDER_SMASH = SkillDataController.SDM.getSkillByKey("BOULDER_SMASH");
                Skill PENETRATING_PUNCH = SkillDataController.SDM.getSkillByKey("PENETRATING_PUNCH");
                Skill CRUMBLING_EARTH = SkillDataController.SDM.getSkillByKey("CRUMBLING_EARTH");
                Skill ENRAGE = SkillDataController.SDM.getSkillByKey("ENRAGE");

                HOPELESS_GOLEM.Difficulties[0].SkillListObj = new List<Skill>() { BOULDER_SMASH, PENETRATING_PUNCH, CRUMBLING_EARTH, ENRAGE };
                HOPELESS_GOLEM.Difficulties[0].OnPreEngage += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                {
                };

                //Shadow Guard
                Boss SHADOWGUARD = getTrioPortalMonster("MEVOR_SHADOWGUARD", 0F);
                // Friendly and excluded from the preview; its skill lists are set empty below.
                SHADOWGUARD.isFriendly = true;
                SHADOWGUARD.showModelOnDescription = false;
                SHADOWGUARD.enemyPosition = Boss.Position.Mid;
                SHADOWGUARD.Difficulties[0].BaseHealth = 12100;
                SHADOWGUARD.Difficulties[0].PhysicalDmg = 100;
                SHADOWGUARD.Difficulties[0].BaseSpellPower = 0;
                SHADOWGUARD.Difficulties[0].PhysicalResist = 5;
                SHADOWGUARD.Difficulties[0].FireResist = 0;
                SHADOWGUARD.Difficulties[0].IceResist = 5;
                SHADOWGUARD.Difficulties[0].LightningResist = 0;
                SHADOWGUARD.Difficulties[0].NemesisResist = 0;
                SHADOWGUARD.Difficulties[0].BaseDodgeChance = 0;
                SHADOWGUARD.Difficulties[0].BaseBlockhance = 0;
                SHADOWGUARD.Difficulties[0].SkillList = new List<string>() {  };
                SHADOWGUARD.Difficulties[0].SkillListObj = new List<Skill>() { };

                // The golem is added first, and the hidden companion does not affect preview
                // placement.
                portalBosses.Add(HOPELESS_GOLEM);
                portalBosses.Add(SHADOWGUARD);

                // Completes QUEST_MEVOR_3 when the level's finish event fires.
                generatedLevel.OnFinishEvent += delegate (Level.DifficultyData difficulty)
                {
                    QuestDataManager.completeQuest("QUEST_MEVOR_3");
                };

            }
            else if(QuestDataManager.isQuestInProgress("QUEST_MEVOR_4"))
            {
                 // Two-boss party whose healer puts debuffs on the player characters once the
                 // fight is engaged.
                 generatedLevel.Title = "Fallen Party";
                LevelDifficultyData portalDifficulty = new LevelDifficultyData();
                portalDifficulty.suggestedLevel = GlobalConfigManager.TRIO_QUEST_4_LEVEL;
                generatedLevel.Difficulties = new LevelDifficultyData[] { portalDifficulty };

                Boss rogueBerzerker = getTrioPortalMonster("MIRROR_BERZERKER");
                rogueBerzerker.characterType = OtherGameDataController.CharacterType.ROGUE_BERZERKER;
                rogueBerzerker.Difficulties[0].BaseHealth = 441000;
                rogueBerzerker.Difficulties[0].PhysicalDmg = 360;
                rogueBerzerker.Difficulties[0].BaseSpellPower = 2085;
                rogueBerzerker.Difficulties[0].PhysicalResist = 0;
                rogueBerzerker.Difficulties[0].FireResist = 0;
                rogueBerzerker.Difficulties[0].IceResist = 0;
                rogueBerzerker.Difficulties[0].LightningResist = 0;
                rogueBerzerker.Difficulties[0].NemesisResist = 0;
                rogueBerzerker.Difficulties[0].BaseDodgeChance = 0;
                rogueBerzerker.Difficulties[0].BaseBlockhance = 0;
                // This berserker's skill list is set to just DEMORALIZING_SHOUT.
                rogueBerzerker.Difficulties[0].SkillList = new List<string>() { "DEMORALIZING_SHOUT" };
                Skill DEMORALIZING_SHOUT = SkillDataController.SDM.getSkillByKey("DEMORALIZING_SHOUT");
                rogueBerzerker.Difficulties[0].SkillListObj = new List<Skill>() { DEMORALIZING_SHOUT};

                Boss rogueHealer = getTrioPortalMonster("MIRROR_HEALER");
                rogueHealer.characterType = OtherGameDataController.CharacterType.ROGUE_HEALER;
                rogueHealer.enemyPosition = Boss.Position.Right;
                rogueHealer.Difficulties[0].BaseHealth = 401000;
                rogueHealer.Difficulties[0].PhysicalDmg = 160;
                rogueHealer.Difficulties[0].BaseSpellPower = 1485;
                rogueHealer.Difficulties[0].PhysicalResist = 0;
                rogueHealer.Difficulties[0].FireResist = 0;
                rogueHealer.Difficulties[0].IceResist = 0;
                rogueHealer.Difficulties[0].LightningResist = 0;
                rogueHealer.Difficulties[0].NemesisResist = 0;
                rogueHealer.Difficulties[0].BaseDodgeChance = 0;
                rogueHealer.Difficulties[0].BaseBlockhance = 0;
                // Four skills. The decay aura and banish are applied to the players by the engage
                // hook below.
                rogueHealer.Difficulties[0].SkillList = new List<string>() { "SIPHON_LIFE", "BANISH", "REAPER_OF_SOULS", "DECAY_AURA"};
                rogueHealer.Difficulties[0].SkillListObj.Clear();
                Skill SIPHON_LIFE = SkillDataController.SDM.getSkillByKey("SIPHON_LIFE");
                // Tags are replaced with Healing, Nemesis and Dispelable, and the secondary
                // multiplier is set to 0.3.
                SIPHON_LIFE.tags = new Skill.Tag[] { Skill.Tag.Healing, Skill.Tag.Nemesis, Skill.Tag.Dispelable };
                SIPHON_LIFE.SecondaryEffectMulti = 0.3f;

                Skill BANISH = SkillDataController.SDM.getSkillByKey("BANISH");
                BANISH.tags = new Skill.Tag[] { Skill.Tag.NonDispelable };
                // Banish is given the required phase NO_CAST and a base multiplier of 0.15.
                BANISH.requiredPhase = new List<string>() { "NO_CAST" };
                BANISH.BaseEffectMulti = 0.15f;

                Skill REAPER_OF_SOULS = SkillDataController.SDM.getSkillByKey("REAPER_OF_SOULS");
                Skill DECAY_AURA = SkillDataController.SDM.getSkillByKey("DECAY_AURA");
                rogueHealer.Difficulties[0].SkillListObj = new List<Skill>() { SIPHON_LIFE, BANISH, REAPER_OF_SOULS, DECAY_AURA };
                // Uses OnPostEngage rather than OnPreEngage. The character argument is the healer
                // and is passed as the source of the decay aura effect.
                rogueHealer.Difficulties[0].OnPostEngage += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                {

                    // Iterates currentCharacters, the player side, not the enemy containers; every
                    // character present gets both effects.
                    foreach (Character currentCharacter in battleManager.currentCharacters)
                    {
                        // The decay aura effect comes first, then the banish effect built from the
                        // tuned BANISH skill.
                        currentCharacter.AddOngoingEffect(TalentDataController.getEnemyDecayAuraEffect(DECAY_AURA, character));
                        currentCharacter.AddOngoingEffect(SkillDataController.getEnemyBanishEffect(BANISH, false));
                    }


                };

                // Berserker left, healer right, placed by list order in refresh.
                portalBosses.Add(rogueBerzerker);
                portalBosses.Add(rogueHealer);

                //artifacts
                ArtifactSaveInfo art1 = PlayerDataController.PDM.generateArtifactSaveInfoFromArtifact(new Dictionary<string, object>{
                    {PlayerDataController.OPT_ART_GEN_KEY, "ANARCHY"},
                    {PlayerDataController.OPT_ART_GEN_QUALITY, Random.Range(1, 11)},
                    {PlayerDataController.OPT_ART_GEN_ISNEW, false},

                });

                ArtifactSaveInfo art2 = PlayerDataController.PDM.generateArtifactSaveInfoFromArtifact(new Dictionary<string, object>{
                    {PlayerDataController.OPT_ART_GEN_KEY, "OBSIDIAN_GLORY"},
                    {PlayerDataController.OPT_ART_GEN_QUALITY, Random.Range(1, 11)},
                    {PlayerDataController.OPT_ART_GEN_ISNEW, false},

                });

                // Two artifacts for this step.
                generatedLevel.enemyArtifacts = new List<ArtifactSaveInfo> { art1, art2 };

                // Completes QUEST_MEVOR_4 when the level's finish event fires.
                generatedLevel.OnFinishEvent += delegate (Level.DifficultyData difficulty)
                {
                    QuestDataManager.completeQuest("QUEST_MEVOR_4");
                };

            }
           else if(QuestDataManager.isQuestInProgress("QUEST_MEVOR_5"))
           {
               // Final step of this chain: a single boss that adds UNSTEALTH to its context when
               // the fight starts.
               generatedLevel.Title = "Anomalous Mevor Shadowguard";

               LevelDifficultyData portalDifficulty = new LevelDifficultyData();
               portalDifficulty.suggestedLevel = GlobalConfigManager.TRIO_QUEST_5_LEVEL;
               generatedLevel.Difficulties = new LevelDifficultyData[] { portalDifficulty };

               // Passes copyDelegate false and keeps the default hue shift of 89, then turns off
               // the friendly flag and mirrors the X scale.
               Boss MEVOR_SHADOWGUARD = getTrioPortalMonster("MEVOR_SHADOWGUARD", 89, false);
               MEVOR_SHADOWGUARD.isFriendly = false;
               MEVOR_SHADOWGUARD.MODEL_SCALE_X = -MEVOR_SHADOWGUARD.MODEL_SCALE_X;
               MEVOR_SHADOWGUARD.Difficulties[0].BaseHealth = 1980400;
               MEVOR_SHADOWGUARD.Difficulties[0].PhysicalDmg = 260;
               // Damage for this boss is split into PhysicalDmg 260 and NemesisDmg 1160.
               MEVOR_SHADOWGUARD.Difficulties[0].NemesisDmg = 1160;
               MEVOR_SHADOWGUARD.Difficulties[0].BaseSpellPower = 7185;
               MEVOR_SHADOWGUARD.Difficulties[0].PhysicalResist = 5;
               MEVOR_SHADOWGUARD.Difficulties[0].FireResist = 0;
               MEVOR_SHADOWGUARD.Difficulties[0].IceResist = 0;
               MEVOR_SHADOWGUARD.Difficulties[0].LightningResist = 0;
               MEVOR_SHADOWGUARD.Difficulties[0].NemesisResist = 0;
               // BaseDodgeChance 0.02 is set only on this boss in the file.
               MEVOR_SHADOWGUARD.Difficulties[0].BaseDodgeChance = 0.02f;
               MEVOR_SHADOWGUARD.Difficulties[0].BaseBlockhance = 0;
               MEVOR_SHADOWGUARD.Difficulties[0].SkillList = new List<string>() { "STEALTH", "INCAPACITATE", "BACK_STAB", "OPEN_VEIN", "DARK_SEAL" };
               Skill STEALTH = SkillDataController.SDM.getSkillByKey("STEALTH");
               Skill INCAPACITATE = SkillDataController.SDM.getSkillByKey("INCAPACITATE");
               Skill BACK_STAB = SkillDataController.SDM.getSkillByKey("BACK_STAB");
               Skill OPEN_VEIN = SkillDataController.SDM.getSkillByKey("OPEN_VEIN");
               Skill DARK_SEAL = SkillDataController.SDM.getSkillByKey("DARK_SEAL");
               Skill FLURRY_OF_BLOWS = SkillDataController.SDM.getSkillByKey("FLURRY_OF_BLOWS");
               Skill SHADOW_BLESSING = SkillDataController.SDM.getSkillByKey("SHADOW_BLESSING");

               // SkillListObj holds seven Skill objects, including FLURRY_OF_BLOWS and
               // SHADOW_BLESSING.
               MEVOR_SHADOWGUARD.Difficulties[0].SkillListObj = new List<Skill>() { STEALTH, INCAPACITATE, BACK_STAB, OPEN_VEIN, DARK_SEAL, FLURRY_OF_BLOWS, SHADOW_BLESSING };

               // Writes to the context of the boss behind the character, reached through
               // BossObj.Difficulties[0].
               MEVOR_SHADOWGUARD.Difficulties[0].OnPreEngage += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                {
                    character.BossObj.Difficulties[0].context.Add("UNSTEALTH");
                };

                // The only boss in this branch, so it previews alone at x 0.
                portalBosses.Add(MEVOR_SHADOWGUARD);

               // Completes QUEST_MEVOR_5 when the level's finish event fires.
               generatedLevel.OnFinishEvent += delegate (Level.DifficultyData difficulty)
               {
                   QuestDataManager.completeQuest("QUEST_MEVOR_5");
               };

           }

            // Same registration as in the Heartlessness branch, with the hopeless curse key.
            foreach (LevelDifficultyData difficulty in generatedLevel.Difficulties)
            {
                difficulty.Bosses = new List<string>();
                difficulty.EnvironmentalEffects.Add("CURSE_OF_THE_HOPELESS");

                foreach (Boss boss in portalBosses)
                {
                    // Runs once per boss after all tuning, as each branch here has one difficulty.
                    BossDataController.updateBossBaseStatsByGameMode(boss);
                    difficulty.Bosses.Add(boss.Key);
                    difficulty.BossesObj.Add(boss);
                }
            }


            // Added after the shared loop here, but the order does not matter because the closure
            // reads enemyArtifacts only when the event fires.
            generatedLevel.OnAcquireArtifactEvent += delegate (Level.DifficultyData difficulty)
            {
                return generatedLevel.enemyArtifacts;
            };
        }
        else if(this.portalType == Type.Mindlessness)
        {
           // The Mindlessness chain adds one step the others lack: after the quest branch, the
           // first boss in portalBosses gets a post-engage hook that adds a global curse effect.
           if(QuestDataManager.isQuestInProgress("QUEST_EDWIN_1"))
           {
               generatedLevel.Title = "Anomalous Cassandra";
               LevelDifficultyData portalDifficulty = new LevelDifficultyData();
               portalDifficulty.suggestedLevel = GlobalConfigManager.TRIO_QUEST_1_LEVEL;
               generatedLevel.Difficulties = new LevelDifficultyData[] { portalDifficulty };

               // Same stat block as the other two quest 1 bosses, applied to the CASSANDRA
               // template.
               Boss Cassandra = getTrioPortalMonster("CASSANDRA");
               Cassandra.Difficulties[0].BaseHealth = 340000;
               Cassandra.Difficulties[0].PhysicalDmg = 600;
               Cassandra.Difficulties[0].BaseSpellPower = 2285;
               Cassandra.Difficulties[0].PhysicalResist = 0;
               Cassandra.Difficulties[0].FireResist = 5;
               Cassandra.Difficulties[0].IceResist = 5;
               Cassandra.Difficulties[0].LightningResist = 5;
               Cassandra.Difficulties[0].NemesisResist = 0;
               Cassandra.Difficulties[0].BaseDodgeChance = 0;
               Cassandra.Difficulties[0].BaseBlockhance = 0.02f;
               portalBosses.Add(Cassandra);

               // Completes QUEST_EDWIN_1 when the material reward is handed out and returns one
               // Mindlessness fragment.
               generatedLevel.OnAcquireMaterialEvent += delegate (Level.DifficultyData difficulty)
               {
                   QuestDataManager.completeQuest("QUEST_EDWIN_1");
                   List<OtherGameDataController.MaterialAcquiredData> result = new List<OtherGameDataController.MaterialAcquiredData>();
                   result.Add(new OtherGameDataController.MaterialAcquiredData("PORTAL_FRAGMENT_MINDLESSNESS", 1));

                   return result;
               };

           }
            else if(QuestDataManager.isQuestInProgress("QUEST_EDWIN_2"))
            {
                 generatedLevel.Title = "Fallen Party";
                LevelDifficultyData portalDifficulty = new LevelDifficultyData();
                portalDifficulty.suggestedLevel = GlobalConfigManager.TRIO_QUEST_2_LEVEL;
                generatedLevel.Difficulties = new LevelDifficultyData[] { portalDifficulty };

                // The healer is added first, so it becomes portalBosses[0] and receives the curse
                // hook.
                Boss rogueHealer = getTrioPortalMonster("MIRROR_HEALER");
                rogueHealer.characterType = OtherGameDataController.CharacterType.ROGUE_HEALER;
                rogueHealer.Difficulties[0].BaseHealth = 390100;
                rogueHealer.Difficulties[0].PhysicalDmg = 360;
                rogueHealer.Difficulties[0].BaseSpellPower = 2085;
                rogueHealer.Difficulties[0].PhysicalResist = 0;
                rogueHealer.Difficulties[0].FireResist = 0;
                rogueHealer.Difficulties[0].IceResist = 0;
                rogueHealer.Difficulties[0].LightningResist = 0;
                rogueHealer.Difficulties[0].NemesisResist = 0;
                rogueHealer.Difficulties[0].BaseDodgeChance = 0;
                rogueHealer.Difficulties[0].BaseBlockhance = 0;
                rogueHealer.Difficulties[0].SkillList = new List<string>() { "NATURE_GIFT", "IRON_VINES", "NIMBLE_AURA" };
                Skill NATURE_GIFT = SkillDataController.SDM.getSkillByKey("NATURE_GIFT");
                // NATURE_GIFT gets a 1.5 multiplier and three tags: Healing, Heal_Overtime and
                // NonNegateable.
                NATURE_GIFT.BaseEffectMulti = 1.5f;
                NATURE_GIFT.tags = new Skill.Tag[] { Skill.Tag.Healing, Skill.Tag.Heal_Overtime, Skill.Tag.NonNegateable };

                Skill IRON_VINES = SkillDataController.SDM.getSkillByKey("IRON_VINES");
                // IRON_VINES's tags are replaced with the single Negatable tag.
                IRON_VINES.tags = new Skill.Tag[] { Skill.Tag.Negatable };

                Skill NIMBLE_AURA = SkillDataController.SDM.getSkillByKey("NIMBLE_AURA");

                rogueHealer.Difficulties[0].SkillListObj = new List<Skill>() { NATURE_GIFT, IRON_VINES, NIMBLE_AURA };
                // When the fight starts, every enemy boss gets a permanent aura that raises its
                // enemyDodgeChance by NIMBLE_AURA.BaseEffectMulti and its attackSpeedMulti by
                // NIMBLE_AURA.SecondaryEffectMulti.
                rogueHealer.Difficulties[0].OnPreEngage += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                {
                    foreach (EnemyContainer enemyContainer in battleManager.allEnemiesContainers)
                    {

                        if (enemyContainer.BossCharacterObj != null)
                        {
                            EffectData partyEffect = UtilsManager.getGenericSkillEffect(NIMBLE_AURA, EffectData.EffectType.Buff, new Dictionary<string, object> { { UtilsManager.OPT_EFF_ISPERMANENT, true }, { UtilsManager.OPT_EFF_ISDISPELABLE, false }, { UtilsManager.OPT_EFF_ISTACKABLE, false } });
                            partyEffect.characterisic = EffectData.EffectCharacterisic.Aura;
                            partyEffect.OnBeginEffect += delegate (Character characterInput,
                                                            List<EnemyContainer> currentEnemies,
                                                            List<Character> currentCharacters,
                                                            BattleManager battleManagerInput,
                                                            EffectData effect)
                            {
                                // Both values are read from NIMBLE_AURA at begin time and again at
                                // end time; they must stay unchanged for the removal to cancel the
                                // gain.
                                characterInput.enemyDodgeChance += NIMBLE_AURA.BaseEffectMulti;
                                characterInput.attackSpeedMulti += NIMBLE_AURA.SecondaryEffectMulti;
                            };
                            partyEffect.OnEndEffect += delegate (Character characterInput,
                                                                 List<EnemyContainer> currentEnemies,
                                                                 List<Character> currentCharacters,
                                                                 BattleManager battleManagerInput,
                                                                 EffectData effect)
                            {
                                characterInput.enemyDodgeChance -= NIMBLE_AURA.BaseEffectMulti;
                                characterInput.attackSpeedMulti -= NIMBLE_AURA.SecondaryEffectMulti;
                            };
                            enemyContainer.BossCharacterObj.AddOngoingEffect(partyEffect);
                        }

                    }
                };

                // The ranger takes the right-hand slot; the healer keeps its template position.
                Boss rogueRanger = getTrioPortalMonster("MIRROR_RANGER");
                rogueRanger.characterType = OtherGameDataController.CharacterType.ROGUE_RANGER;
                rogueRanger.enemyPosition = Boss.Position.Right;
                rogueRanger.Difficulties[0].BaseHealth = 320100;
                rogueRanger.Difficulties[0].PhysicalDmg = 160;
                rogueRanger.Difficulties[0].BaseSpellPower = 1485;
                rogueRanger.Difficulties[0].PhysicalResist = 0;
                rogueRanger.Difficulties[0].FireResist = 0;
                rogueRanger.Difficulties[0].IceResist = 0;
                rogueRanger.Difficulties[0].LightningResist = 0;
                rogueRanger.Difficulties[0].NemesisResist = 0;
                rogueRanger.Difficulties[0].BaseDodgeChance = 0;
                rogueRanger.Difficulties[0].BaseBlockhance = 0;
                rogueRanger.Difficulties[0].SkillList = new List<string>() { "POISON_ARROW", "POISON_MASTERY", "SUFFOCATION_ARROW" };
                rogueRanger.Difficulties[0].SkillListObj.Clear();
                Skill POISON_ARROW = SkillDataController.SDM.getSkillByKey("POISON_ARROW");
                // POISON_ARROW gets a 1-unit cast time, a 12-unit cooldown, a 0.5 multiplier and
                // an HPThreshold of 100.
                POISON_ARROW.castTime = 1;
                POISON_ARROW.baseCooldownWhenUsed = 12;
                POISON_ARROW.BaseEffectMulti = 0.5f;
                POISON_ARROW.HPThreshold = 100f;

                Skill POISON_MASTERY = SkillDataController.SDM.getSkillByKey("POISON_MASTERY");
                POISON_MASTERY.castTime = 2;
                POISON_MASTERY.baseCooldownWhenUsed = 7;
                POISON_MASTERY.BaseEffectMulti = 1.0f;
                POISON_MASTERY.duration = 20;

                // SUFFOCATION_ARROW is used with its stored values; only the first two ranger
                // skills are overridden.
                Skill SUFFOCATION_ARROW = SkillDataController.SDM.getSkillByKey("SUFFOCATION_ARROW");
                rogueRanger.Difficulties[0].SkillListObj = new List<Skill>() { POISON_ARROW, POISON_MASTERY, SUFFOCATION_ARROW };

                // Healer first means the mindless curse hook goes on the healer's difficulty.
                portalBosses.Add(rogueHealer);
                portalBosses.Add(rogueRanger);

                //artifacts
                ArtifactSaveInfo art1 = PlayerDataController.PDM.generateArtifactSaveInfoFromArtifact(new Dictionary<string, object>{
                    {PlayerDataController.OPT_ART_GEN_KEY, "ASHWOOD"},
                    {PlayerDataController.OPT_ART_GEN_QUALITY, Random.Range(1, 11)},
                    {PlayerDataController.OPT_ART_GEN_ISNEW, false},

                });
                ArtifactSaveInfo art2 = PlayerDataController.PDM.generateArtifactSaveInfoFromArtifact(new Dictionary<string, object>{
                    {PlayerDataController.OPT_ART_GEN_KEY, "WINDSTALKER"},
                    {PlayerDataController.OPT_ART_GEN_QUALITY, Random.Range(1, 11)},
                    {PlayerDataController.OPT_ART_GEN_ISNEW, false},

                });

                ArtifactSaveInfo art3 = PlayerDataController.PDM.generateArtifactSaveInfoFromArtifact(new Dictionary<string, object>{
                    {PlayerDataController.OPT_ART_GEN_KEY, "HOLLOWED_CORE"},
                    {PlayerDataController.OPT_ART_GEN_QUALITY, Random.Range(1, 11)},
                    {PlayerDataController.OPT_ART_GEN_ISNEW, false},

                });

                // Three artifacts, returned by the hook added after the shared loop.
                generatedLevel.enemyArtifacts = new List<ArtifactSaveInfo> { art1, art2, art3 };

                // Completes QUEST_EDWIN_2 when the level's finish event fires.
                generatedLevel.OnFinishEvent += delegate (Level.DifficultyData difficulty)
                {
                    QuestDataManager.completeQuest("QUEST_EDWIN_2");
                };

            }
            else if(QuestDataManager.isQuestInProgress("QUEST_EDWIN_3"))
            {
                // A golem plus a hidden, non-friendly boss. Unlike the other quest 3 branches,
                // this companion fights on the enemy side.
                generatedLevel.Title = "Mindless Golem";
                LevelDifficultyData portalDifficulty = new LevelDifficultyData();
                portalDifficulty.suggestedLevel = GlobalConfigManager.TRIO_QUEST_3_LEVEL;
                generatedLevel.Difficulties = new LevelDifficultyData[] { portalDifficulty };

                // Hue shift 270 is passed for this golem.
                Boss MINDLESS_GOLEM = getTrioPortalMonster("MINDLESS_GOLEM", 270);
                MINDLESS_GOLEM.enemyPosition = Boss.Position.Left;
                MINDLESS_GOLEM.Difficulties[0].BaseHealth = 300200;
                MINDLESS_GOLEM.Difficulties[0].PhysicalDmg = 160;
                MINDLESS_GOLEM.Difficulties[0].BaseSpellPower = 2085;
                MINDLESS_GOLEM.Difficulties[0].PhysicalResist = 5;
                MINDLESS_GOLEM.Difficulties[0].FireResist = 0;
                MINDLESS_GOLEM.Difficulties[0].IceResist = 0;
                MINDLESS_GOLEM.Difficulties[0].LightningResist = 0;
                MINDLESS_GOLEM.Difficulties[0].NemesisResist = 0;
                MINDLESS_GOLEM.Difficulties[0].BaseDodgeChance = 0;
                MINDLESS_GOLEM.Difficulties[0].BaseBlockhance = 0.01f;
                MINDLESS_GOLEM.Difficulties[0].SkillList = new List<string>() { "EXTERMINATION_PUNCH", "REGENERATE", "WEAKEN_SPIRIT", "WEAKEN_MUSCLE", "ROCK_SOLID" };
                Skill PUNCH = SkillDataController.SDM.getSkillByKey("EXTERMINATION_PUNCH");
                Skill REGENERATE = SkillDataController.SDM.getSkillByKey("REGENERATE");
                Skill WEAKEN_SPIRIT = SkillDataController.SDM.getSkillByKey("WEAKEN_SPIRIT");
                Skill WEAKEN_MUSCLE = SkillDataController.SDM.getSkillByKey("WEAKEN_MUSCLE");
                Skill ROCK_SOLID = SkillDataController.SDM.getSkillByKey("ROCK_SOLID");

                MINDLESS_GOLEM.Difficulties[0].SkillListObj = new List<Skill>() { PUNCH, REGENERATE, WEAKEN_SPIRIT, WEAKEN_MUSCLE, ROCK_SOLID };
                MINDLESS_GOLEM.Difficulties[0].OnPreEngage += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                {
                };

                // The golem is added before the hidden boss, so it is portalBosses[0] and gets the
                // curse hook.
                portalBosses.Add(MINDLESS_GOLEM);

                //Light Warden
                Boss WARDEN = getTrioPortalMonster("EDWIN_LIGHTWARDEN", 0F);
                // isFriendly is false but showModelOnDescription is false, so this boss fights
                // without a preview model.
                WARDEN.isFriendly = false;
                WARDEN.showModelOnDescription = false;
                WARDEN.enemyPosition = Boss.Position.Mid;
                WARDEN.Difficulties[0].BaseHealth = 110100;
                WARDEN.Difficulties[0].PhysicalDmg = 160;
                WARDEN.Difficulties[0].BaseSpellPower = 2085;
                WARDEN.Difficulties[0].PhysicalResist = 5;
                WARDEN.Difficulties[0].FireResist = 0;
                WARDEN.Difficulties[0].IceResist = 0;
                WARDEN.Difficulties[0].LightningResist = 0;
                WARDEN.Difficulties[0].NemesisResist = 0;
                WARDEN.Difficulties[0].BaseDodgeChance = 0;
                WARDEN.Difficulties[0].BaseBlockhance = 0.01f;
                WARDEN.Difficulties[0].SkillList = new List<string>() {  };
                WARDEN.Difficulties[0].SkillListObj = new List<Skill>() { };

                // Added after the golem; index 0 stays with the golem.
                portalBosses.Add(WARDEN);

                // Completes QUEST_EDWIN_3 when the level's finish event fires.
                generatedLevel.OnFinishEvent += delegate (Level.DifficultyData difficulty)
                {
                    QuestDataManager.completeQuest("QUEST_EDWIN_3");
                };

            }
           else if(QuestDataManager.isQuestInProgress("QUEST_EDWIN_4"))
           {
                // Two-boss lightning party. Both bosses route their pre-attack through the thunder
                // assault helper, and the healer gives all enemy bosses a flat lightning damage
                // aura.
                generatedLevel.Title = "Fallen Party";
                LevelDifficultyData portalDifficulty = new LevelDifficultyData();
                portalDifficulty.suggestedLevel = GlobalConfigManager.TRIO_QUEST_4_LEVEL;
                generatedLevel.Difficulties = new LevelDifficultyData[] { portalDifficulty };

                Boss rogueHealer = getTrioPortalMonster("MIRROR_HEALER");
                rogueHealer.characterType = OtherGameDataController.CharacterType.ROGUE_HEALER;
                rogueHealer.Difficulties[0].BaseHealth = 621000;
                rogueHealer.Difficulties[0].PhysicalDmg = 170;
                // This healer gets both physical and lightning base damage of 170.
                rogueHealer.Difficulties[0].LightningDmg = 170;
                rogueHealer.Difficulties[0].BaseSpellPower = 3010;
                rogueHealer.Difficulties[0].PhysicalResist = 5;
                rogueHealer.Difficulties[0].PhysicalResist = 0;
                rogueHealer.Difficulties[0].FireResist = 0;
                rogueHealer.Difficulties[0].IceResist = 0;
                rogueHealer.Difficulties[0].LightningResist = 0;
                rogueHealer.Difficulties[0].NemesisResist = 0;
                rogueHealer.Difficulties[0].BaseDodgeChance = 0;
                rogueHealer.Difficulties[0].BaseBlockhance = 0;
                // LightningDmgMulti 0.5 is set on both bosses in this branch.
                rogueHealer.Difficulties[0].LightningDmgMulti = 0.5F;
                rogueHealer.Difficulties[0].SkillList = new List<string>() { "THUNDER_ASSAULT", "MIRRORED_SMITE", "HOLY_SHIELD", "ENERGY_AURA" };
                Skill THUNDER_ASSAULT = SkillDataController.SDM.getSkillByKey("THUNDER_ASSAULT");
                Skill MIRRORED_SMITE = SkillDataController.SDM.getSkillByKey("MIRRORED_SMITE");
                // MIRRORED_SMITE is limited to one target.
                MIRRORED_SMITE.numOfTarget = 1;
                Skill HOLY_SHIELD = SkillDataController.SDM.getSkillByKey("HOLY_SHIELD");
                HOLY_SHIELD.tags = new Skill.Tag[] { Skill.Tag.Negatable };
                Skill ENERGY_AURA = SkillDataController.SDM.getSkillByKey("ENERGY_AURA");
                rogueHealer.Difficulties[0].SkillListObj = new List<Skill>() { THUNDER_ASSAULT, MIRRORED_SMITE, HOLY_SHIELD, ENERGY_AURA };
                // When the fight starts, every enemy boss gets a permanent, non-dispelable aura
                // that adds a flat 100 to baseLightningDamage.
                rogueHealer.Difficulties[0].OnPreEngage += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                {
                    foreach (EnemyContainer enemyContainer in battleManager.allEnemiesContainers)
                    {

                        if (enemyContainer.BossCharacterObj != null)
                        {
                            EffectData partyEffect = UtilsManager.getGenericSkillEffect(ENERGY_AURA, EffectData.EffectType.Buff, new Dictionary<string, object> { { UtilsManager.OPT_EFF_ISPERMANENT, true },
                            { UtilsManager.OPT_EFF_ISDISPELABLE, false },
                            { UtilsManager.OPT_EFF_ISTACKABLE, false } });
                            partyEffect.characterisic = EffectData.EffectCharacterisic.Aura;
                            partyEffect.OnBeginEffect += delegate (Character characterInput,
                                                            List<EnemyContainer> currentEnemies,
                                                            List<Character> currentCharacters,
                                                            BattleManager battleManagerInput,
                                                            EffectData effect)
                            {
                                // A fixed constant, not a skill value, so begin and end always add
                                // and remove the same 100.
                                characterInput.baseLightningDamage += 100;
                            };
                            partyEffect.OnEndEffect += delegate (Character characterInput,
                                                                 List<EnemyContainer> currentEnemies,
                                                                 List<Character> currentCharacters,
                                                                 BattleManager battleManagerInput,
                                                                 EffectData effect)
                            {
                                characterInput.baseLightningDamage -= 100;
                            };
                            enemyContainer.BossCharacterObj.AddOngoingEffect(partyEffect);
                        }

                    }
                };
                // Each attack by this healer first goes through
                // BossDataController.OnPreAttack_ThunderAssault, which gets the THUNDER_ASSAULT
                // skill, the damage data and the target.
                rogueHealer.Difficulties[0].OnPreAttack += delegate (Character character,
                                            DamageData damageData,
                                            BattleManager battleManager,
                                            MonsterModSaveAttribute modSaveAttribute, Character target) {
                    BossDataController.OnPreAttack_ThunderAssault(character, THUNDER_ASSAULT, damageData, battleManager, modSaveAttribute, target);
                };

                // The ranger sits on the right; the healer keeps its template position and becomes
                // portalBosses[0].
                Boss rogueRanger = getTrioPortalMonster("MIRROR_RANGER");
                rogueRanger.characterType = OtherGameDataController.CharacterType.ROGUE_RANGER;
                rogueRanger.enemyPosition = Boss.Position.Right;
                rogueRanger.Difficulties[0].BaseHealth = 621000;
                rogueRanger.Difficulties[0].PhysicalDmg = 20;
                rogueRanger.Difficulties[0].LightningDmg = 100;
                rogueRanger.Difficulties[0].BaseSpellPower = 2510;
                rogueRanger.Difficulties[0].PhysicalResist = 0;
                rogueRanger.Difficulties[0].FireResist = 0;
                rogueRanger.Difficulties[0].IceResist = 0;
                rogueRanger.Difficulties[0].LightningResist = 0;
                rogueRanger.Difficulties[0].NemesisResist = 0;
                rogueRanger.Difficulties[0].BaseDodgeChance = 0;
                rogueRanger.Difficulties[0].BaseBlockhance = 0;
                rogueRanger.Difficulties[0].LightningDmgMulti = 0.5F;
                rogueRanger.Difficulties[0].SkillList = new List<string>() { "THUNDER_ASSAULT", "LIGHTNING_ARROW" };
                rogueRanger.Difficulties[0].SkillListObj.Clear();
                Skill LIGHTNING_ARROW = SkillDataController.SDM.getSkillByKey("LIGHTNING_ARROW");
                // THUNDER_ASSAULT is the Skill variable fetched in the healer's setup above; both
                // bosses use that same Skill object.
                rogueRanger.Difficulties[0].SkillListObj = new List<Skill>() { THUNDER_ASSAULT, LIGHTNING_ARROW };
                // Same pre-attack routing as the healer, with the same THUNDER_ASSAULT skill.
                rogueRanger.Difficulties[0].OnPreAttack += delegate (Character character,
                                           DamageData damageData,
                                           BattleManager battleManager,
                                           MonsterModSaveAttribute modSaveAttribute, Character target) {
                    BossDataController.OnPreAttack_ThunderAssault(character, THUNDER_ASSAULT, damageData, battleManager, modSaveAttribute, target);
                };

                // Healer first, so it receives the mindless curse hook.
                portalBosses.Add(rogueHealer);
                portalBosses.Add(rogueRanger);

                //artifacts
                ArtifactSaveInfo art1 = PlayerDataController.PDM.generateArtifactSaveInfoFromArtifact(new Dictionary<string, object>{
                    {PlayerDataController.OPT_ART_GEN_KEY, "ELECTRIC_PURIFICATION_NORMAL"},
                    {PlayerDataController.OPT_ART_GEN_QUALITY, Random.Range(1, 11)},
                    {PlayerDataController.OPT_ART_GEN_ISNEW, false},

                });
                // Each artifact gets its own quality roll of 1 to 10.
                ArtifactSaveInfo art2 = PlayerDataController.PDM.generateArtifactSaveInfoFromArtifact(new Dictionary<string, object>{
                    {PlayerDataController.OPT_ART_GEN_KEY, "LIGHTNING_APPRENTICE"},
                    {PlayerDataController.OPT_ART_GEN_QUALITY, Random.Range(1, 11)},
                    {PlayerDataController.OPT_ART_GEN_ISNEW, false},

                });

                ArtifactSaveInfo art3 = PlayerDataController.PDM.generateArtifactSaveInfoFromArtifact(new Dictionary<string, object>{
                    {PlayerDataController.OPT_ART_GEN_KEY, "THUNDER_TORRENT"},
                    {PlayerDataController.OPT_ART_GEN_QUALITY, Random.Range(1, 11)},
                    {PlayerDataController.OPT_ART_GEN_ISNEW, false},

                });

                // Three lightning-themed artifact keys, read by the artifact hook after the shared
                // loop.
                generatedLevel.enemyArtifacts = new List<ArtifactSaveInfo> { art1, art2, art3 };

                // Completes QUEST_EDWIN_4 when the level's finish event fires.
                generatedLevel.OnFinishEvent += delegate (Level.DifficultyData difficulty)
                {
                    QuestDataManager.completeQuest("QUEST_EDWIN_4");
                };
           }
            else if(QuestDataManager.isQuestInProgress("QUEST_EDWIN_5"))
            {
               // Final step: an invulnerable boss in the middle and two golems. The protection is
               // lifted when no other living MINDLESS_GOLEM remains as a golem dies, and this
               // difficulty gets a HEALTH_LINK environmental effect.
               generatedLevel.Title = "Anomalous Edwin Lightwarden";

               LevelDifficultyData portalDifficulty = new LevelDifficultyData();
               portalDifficulty.suggestedLevel = GlobalConfigManager.TRIO_QUEST_5_LEVEL;
               generatedLevel.Difficulties = new LevelDifficultyData[] { portalDifficulty };

               // Passes copyDelegate false and hue 89, mirrors the X scale and places the boss in
               // the middle.
               Boss WARDEN = getTrioPortalMonster("EDWIN_LIGHTWARDEN", 89, false);
               WARDEN.MODEL_SCALE_X = -WARDEN.MODEL_SCALE_X;
               WARDEN.isFriendly = false;
               // initalAttackDelay is set only on this boss and the first golem; the golem's value
               // is 0.2.
               WARDEN.Difficulties[0].initalAttackDelay = 0.4f;
               WARDEN.enemyPosition = Boss.Position.Mid;
               WARDEN.Difficulties[0].BaseAttackSpeed = 2;
               WARDEN.Difficulties[0].BaseHealth = 1180400;
               WARDEN.Difficulties[0].PhysicalDmg = 110;
               WARDEN.Difficulties[0].BaseSpellPower = 2085;
               WARDEN.Difficulties[0].PhysicalResist = 5;
               WARDEN.Difficulties[0].FireResist = 0;
               WARDEN.Difficulties[0].IceResist = 0;
               WARDEN.Difficulties[0].LightningResist = 0;
               WARDEN.Difficulties[0].NemesisResist = 0;
               WARDEN.Difficulties[0].BaseDodgeChance = 0;
               WARDEN.Difficulties[0].BaseBlockhance = 0.01f;
               WARDEN.Difficulties[0].SkillList = new List<string>() { "ATONE_YELLOW", "HOLY_JUSTICE", "BLESSING_OF_LIGHT" };
               Skill ATONE_YELLOW = SkillDataController.SDM.getSkillByKey("ATONE_YELLOW");
               Skill HOLY_JUSTICE = SkillDataController.SDM.getSkillByKey("HOLY_JUSTICE");
               Skill BLESSING_OF_LIGHT = SkillDataController.SDM.getSkillByKey("BLESSING_OF_LIGHT");

               // SkillListObj lists BLESSING_OF_LIGHT first, while SkillList starts with
               // ATONE_YELLOW.
               WARDEN.Difficulties[0].SkillListObj = new List<Skill>() { BLESSING_OF_LIGHT, ATONE_YELLOW, HOLY_JUSTICE};

               // Runs when the fight starts and adds a permanent, non-dispelable, non-stackable
               // protection effect to this boss only, not to every enemy.
               WARDEN.Difficulties[0].OnPreEngage += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
               {
                    // A new Skill object carries the EDWIN_DIVINE_PROTECTION key. The golems'
                    // death handlers remove effects by this key, so both places must use the same
                    // string.
                    Skill Effect = new Skill();
                    Effect.SkillName = "Edwin's Divine Protection";
                    Effect.Key = "EDWIN_DIVINE_PROTECTION";
                    Effect.useImgResourcePath = true;

                    // Besides the options used by the auras, this effect also sets
                    // OPT_EFF_TRACKSTACKSTGT to false.
                    EffectData newEffect = UtilsManager.getGenericSkillEffect(Effect, EffectData.EffectType.Buff, new Dictionary<string, object> { { UtilsManager.OPT_EFF_ISPERMANENT, true },
                   {UtilsManager.OPT_EFF_TRACKSTACKSTGT, false}, { UtilsManager.OPT_EFF_ISDISPELABLE, false }, { UtilsManager.OPT_EFF_ISTACKABLE, false } });

                    // On begin, makes the character invulnerable and spawns the protection visual
                    // effect next to its model.
                    newEffect.OnBeginEffect += delegate (Character characterInput,
                                                         List<EnemyContainer> currentEnemies,
                                                         List<Character> currentCharacters,
                                                         BattleManager battleManagerInput,
                                                         EffectData effect)
                                                         {
                                                            // The VFX is instantiated under the model's parent
                                                            // transform, not under the model itself.
                                                            GameObject VFX_GameObject = Instantiate(BossDataController.BDM.EdwinEnemyDivineProtectionVFX, characterInput.characterModel.transform.parent);
                                                            characterInput.setInVulnerable(true);
                                                            // The spawned object is stored in the effect's VFXs
                                                            // list; the end handler here does not destroy it.
                                                            newEffect.VFXs.Add(VFX_GameObject);
                                                         };

                    // On end, clears invulnerability and adds DIVINE_PROTECTION_DONE to the boss's
                    // context.
                    newEffect.OnEndEffect += delegate (Character characterInput,
                                                         List<EnemyContainer> currentEnemies,
                                                         List<Character> currentCharacters,
                                                         BattleManager battleManagerInput,
                                                         EffectData effect)
                                                         {
                                                             characterInput.setInVulnerable(false);
                                                             characterInput.BossObj.Difficulties[0].context.Add("DIVINE_PROTECTION_DONE");
                                                         };
                    // Added only to the character whose pre-engage fired, which is this boss.
                    character.AddOngoingEffect(newEffect);

                };
               // Added first, so this boss becomes portalBosses[0] and gets the curse hook, and
               // its preview sits leftmost.
               portalBosses.Add(WARDEN);

               // Passes copyDelegate false and hue shift 170, with a display name shared by both
               // golems.
               Boss MINDLESS_GOLEM = getTrioPortalMonster("MINDLESS_GOLEM", 170, false);
               MINDLESS_GOLEM.BossName = "Edwin's Golem";
               MINDLESS_GOLEM.enemyPosition = Boss.Position.Left;
               MINDLESS_GOLEM.Difficulties[0].initalAttackDelay = 0.2f;
               MINDLESS_GOLEM.Difficulties[0].BaseHealth = 580400;
               MINDLESS_GOLEM.Difficulties[0].BaseAttackSpeed = 1;
               MINDLESS_GOLEM.Difficulties[0].PhysicalDmg = 400;
               // The attacking golem carries PhysicalDmg 400 and FireDmg 3000, and has
               // BaseAttackSpeed 1.
               MINDLESS_GOLEM.Difficulties[0].FireDmg = 3000;
               MINDLESS_GOLEM.Difficulties[0].BaseSpellPower = 2085;
               MINDLESS_GOLEM.Difficulties[0].PhysicalResist = 5;
               MINDLESS_GOLEM.Difficulties[0].FireResist = 0;
               MINDLESS_GOLEM.Difficulties[0].IceResist = 0;
               MINDLESS_GOLEM.Difficulties[0].LightningResist = 0;
               MINDLESS_GOLEM.Difficulties[0].NemesisResist = 0;
               MINDLESS_GOLEM.Difficulties[0].BaseDodgeChance = 0;
               MINDLESS_GOLEM.Difficulties[0].BaseBlockhance = 0.01f;
               Skill FANATIC = SkillDataController.SDM.getSkillByKey("FANATIC");
               Skill EXTRA_FIST = SkillDataController.SDM.getSkillByKey("EXTRA_FIST");
               MINDLESS_GOLEM.Difficulties[0].SkillList = new List<string>() { "FANATIC", "EXTRA_FIST" };
               MINDLESS_GOLEM.Difficulties[0].SkillListObj = new List<Skill>() { FANATIC, EXTRA_FIST };
               // An empty handler; nothing happens here at the start of the fight.
               MINDLESS_GOLEM.Difficulties[0].OnPreEngage += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
               {
                };
                // Before each attack, the same damage data is also applied to one other player
                // character.
                MINDLESS_GOLEM.Difficulties[0].OnPreAttack += delegate (Character character, DamageData damageData, 
                BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute, Character target)
                {
                    // Walks the player characters in list order and hits the first one that is not
                    // the attack's target; the break limits this to one extra hit. With only the
                    // target present, nothing extra happens.
                    foreach(Character enemy in battleManager.currentCharacters)
                    {
                        if(enemy != target)
                        {
                            enemy.damage(damageData, true);
                            break;
                        }
                    }
                };
               // When this golem dies, the boss's protection is removed only if no other living
               // MINDLESS_GOLEM remains. Example: golem 1 dies while golem 2 lives, so the flag
               // stays false and the protection stays. When golem 2 dies later, golem 1 is dead,
               // so the flag is true and EDWIN_DIVINE_PROTECTION is removed.
               MINDLESS_GOLEM.Difficulties[0].OnDeath += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                {
                   bool removeDivineProtection = true;

                    foreach (EnemyContainer enemyContainer in battleManager.allEnemiesContainers)
                    {

                        // The dying golem itself is excluded by comparing against the character
                        // argument; dead or null containers never keep the protection alive.
                        if (enemyContainer.BossCharacterObj != null && enemyContainer.BossCharacterObj != character && !enemyContainer.BossCharacterObj.isDead && enemyContainer.BossObj != null 
                        && enemyContainer.BossObj.Key == "MINDLESS_GOLEM")
                        {
                           removeDivineProtection = false;
                        }
                    }

                    // When no living golem is left, every enemy boss loses the protection effect
                    // by key, so it does not matter which boss holds it.
                    if(removeDivineProtection)
                    {
                         foreach (EnemyContainer enemyContainer in battleManager.allEnemiesContainers)
                        {

                            if (enemyContainer.BossCharacterObj != null)
                            {
                                // removeAllEffectByKey is called on every enemy boss character;
                                // bosses without the effect are still visited.
                                enemyContainer.BossCharacterObj.removeAllEffectByKey("EDWIN_DIVINE_PROTECTION");
                            }
                        }

                    }
                };
                // The first golem is second in the list, so its preview sits in the middle.
                portalBosses.Add(MINDLESS_GOLEM);

               // The second golem uses hue shift 100, so its preview color differs from the first
               // golem's.
               Boss MINDLESS_GOLEM_2 = getTrioPortalMonster("MINDLESS_GOLEM", 100, false);
               MINDLESS_GOLEM_2.BossName = "Edwin's Golem";
               MINDLESS_GOLEM_2.enemyPosition = Boss.Position.Right;
               MINDLESS_GOLEM_2.Difficulties[0].BaseHealth = 580400;
               MINDLESS_GOLEM_2.Difficulties[0].PhysicalDmg = 1;
               // doesAttack is false and PhysicalDmg is set to 1; this golem's skills are
               // BREAK_WEAPONS and SILENT.
               MINDLESS_GOLEM_2.doesAttack = false;
               MINDLESS_GOLEM_2.Difficulties[0].BaseSpellPower = 2085;
               MINDLESS_GOLEM_2.Difficulties[0].PhysicalResist = 5;
               MINDLESS_GOLEM_2.Difficulties[0].FireResist = 0;
               MINDLESS_GOLEM_2.Difficulties[0].IceResist = 0;
               MINDLESS_GOLEM_2.Difficulties[0].LightningResist = 0;
               MINDLESS_GOLEM_2.Difficulties[0].NemesisResist = 0;
               MINDLESS_GOLEM_2.Difficulties[0].BaseDodgeChance = 0;
               MINDLESS_GOLEM_2.Difficulties[0].BaseBlockhance = 0.01f;
               Skill BREAK_WEAPONS = SkillDataController.SDM.getSkillByKey("BREAK_WEAPONS");
               Skill SILENT = SkillDataController.SDM.getSkillByKey("SILENT");
               MINDLESS_GOLEM_2.Difficulties[0].SkillList = new List<string>() { "BREAK_WEAPONS", "SILENT"};
               MINDLESS_GOLEM_2.Difficulties[0].SkillListObj = new List<Skill>() { BREAK_WEAPONS, SILENT };
               // An empty handler; nothing happens here at the start of the fight.
               MINDLESS_GOLEM_2.Difficulties[0].OnPreEngage += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
               {
                };

               // Same death logic as the first golem, so whichever golem dies last lifts the
               // protection.
               MINDLESS_GOLEM_2.Difficulties[0].OnDeath += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                {
                   bool removeDivineProtection = true;

                    foreach (EnemyContainer enemyContainer in battleManager.allEnemiesContainers)
                    {

                        if (enemyContainer.BossCharacterObj != null && enemyContainer.BossCharacterObj != character && !enemyContainer.BossCharacterObj.isDead && enemyContainer.BossObj != null
                        && enemyContainer.BossObj.Key == "MINDLESS_GOLEM")
                        {
                           removeDivineProtection = false;
                        }
                    }

                    if(removeDivineProtection)
                    {
                         foreach (EnemyContainer enemyContainer in battleManager.allEnemiesContainers)
                        {

                            if (enemyContainer.BossCharacterObj != null)
                            {
                                enemyContainer.BossCharacterObj.removeAllEffectByKey("EDWIN_DIVINE_PROTECTION");
                            }
                        }

                    }
                };
                // Three bosses in total, so the preview row starts at -40.
                portalBosses.Add(MINDLESS_GOLEM_2);

               // Sets the single difficulty's environmental effects to a list holding HEALTH_LINK.
               // This runs before the shared loop below adds CURSE_OF_THE_MINDLESS.
               LevelDifficultyData lvlDifficultyCOPY = generatedLevel.Difficulties[0];
               lvlDifficultyCOPY.EnvironmentalEffects = new List<string>() { "HEALTH_LINK" };

               // Completes QUEST_EDWIN_5 when the level's finish event fires.
               generatedLevel.OnFinishEvent += delegate (Level.DifficultyData difficulty)
               {
                   QuestDataManager.completeQuest("QUEST_EDWIN_5");
               };
           }

           // Guards the index below: without this check, a chain with no in-progress quest would
           // index an empty list.
           if(portalBosses.Count > 0)
           {
               // The hook goes on the first boss's difficulty only, so the global curse effect is
               // added once each time that boss's post-engage fires, not once per boss.
               portalBosses[0].Difficulties[0].OnPostEngage += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
               {
                   battleManager.addOngoingGlobalEffect(BossDataController.getCursedOfTheMindlessEffect());
               };
           }


            // Same registration as in the other two chains, with the mindless curse key.
            foreach (LevelDifficultyData difficulty in generatedLevel.Difficulties)
            {
                difficulty.Bosses = new List<string>();
                difficulty.EnvironmentalEffects.Add("CURSE_OF_THE_MINDLESS");

                foreach (Boss boss in portalBosses)
                {
                    // Runs after the curse hook is attached and after all per-quest tuning.
                    BossDataController.updateBossBaseStatsByGameMode(boss);
                    difficulty.Bosses.Add(boss.Key);
                    difficulty.BossesObj.Add(boss);
                }
            }

            // The closure reads generatedLevel.enemyArtifacts when the event fires.
            generatedLevel.OnAcquireArtifactEvent += delegate (Level.DifficultyData difficulty)
            {
                return generatedLevel.enemyArtifacts;
            };
        }

        // Runs only inside the Unity editor and only when DUMMY_BOSSES is set; it comes after the
        // game-mode stat update, so the test values are the final ones.
        if(Application.isEditor && GlobalConfigManager.GCM.DUMMY_BOSSES)
        {
            foreach (LevelDifficultyData difficulty in generatedLevel.Difficulties)
            {
                // Overwrites health, every damage type and spell power of each registered boss
                // with test values; resistances, skills and hooks stay as tuned.
                foreach (Boss mo in difficulty.BossesObj)
                {
                    mo.Difficulties[0].BaseHealth = BossDataController.BDM.bossData.BaseHealthTest;
                    mo.Difficulties[0].PhysicalDmg = BossDataController.BDM.bossData.BasePhysDamageTest;
                    mo.Difficulties[0].FireDmg = BossDataController.BDM.bossData.BaseFireDamageTest;
                    mo.Difficulties[0].IceDmg = BossDataController.BDM.bossData.BaseIceDamageTest;
                    mo.Difficulties[0].LightningDmg = BossDataController.BDM.bossData.BaseLightningDamageTest;
                    mo.Difficulties[0].NemesisDmg = BossDataController.BDM.bossData.BaseNemesisDamageTest;
                    mo.Difficulties[0].BaseSpellPower = BossDataController.BDM.bossData.BaseSpellPowerTest;
                }
            }
        }

        // The caller owns the returned level; refresh stores it in portalLevel.
        return generatedLevel;
    }

    /// <summary>
    /// Creates a new Boss from the template with the given key, passing copyDelegate through to the
    /// Boss constructor. It flags the boss as a main map head with a color shift of hueShift, and
    /// copies the template's last difficulty into slot 0 so that all tuning in generateLevel writes
    /// to Difficulties[0].
    /// </summary>
    static Boss getTrioPortalMonster(string bossKey, float hueShift = 89, bool copyDelegate = true)
    {
        // getBossByKey is called with the extra false argument, and its result is passed to the
        // Boss constructor together with copyDelegate.
        Boss portalBoss = new Boss(BossDataController.BDM.getBossByKey(bossKey, false), copyDelegate);
        // Every boss made for a portal is flagged UI_MAP_HEAD_IS_MAIN_BOSS, the hidden companions
        // included.
        portalBoss.UI_MAP_HEAD_IS_MAIN_BOSS = true;
        // Always true, so refresh recolors every preview model created from these bosses.
        portalBoss.hasColorShift = true;
        // Stores the hue shift passed by the caller; the default is 89.
        portalBoss._HueShift = hueShift;
        // Example: a template with three difficulties puts the entry from index 2 into index 0.
        // With one difficulty, the entry is assigned to its own slot. An empty array gives index
        // -1, which throws.
        portalBoss.Difficulties[0] = portalBoss.Difficulties[portalBoss.Difficulties.Length - 1];

        return portalBoss;
    }


}
