/*
 * Builds the talent catalogue from a JSON text resource and attaches per-talent behaviour to it.
 * LoadTalentData parses the resource into TDM.talentData and reorders the talents by Type. It then
 * walks them once, comparing each Key with a fixed chain of string literals. A matching branch
 * assigns one of this controller's icon fields and subscribes this controller's handler methods to
 * the talent's hook events. Every talent, matched or not, is then stored by Key in
 * talentData.talentsMap, so the sorted array and the map share the same wired objects. Events
 * raised on a talent before this method runs reach none of these handlers.
 */
using System;
using System.Linq;
using UnityEngine;
public partial class TalentDataController : MonoBehaviour
{

    /// <summary>
    /// Each call replaces TDM.talentData with freshly deserialized Talent objects, so its
    /// subscriptions go onto new instances and do not stack onto objects from an earlier call. The
    /// method does not clear talentData.talentsMap before writing into it. It returns nothing and
    /// reports no failure; a missing resource or bad JSON surfaces only as an exception from the
    /// first three statements.
    /// </summary>
    public void LoadTalentData()
    {
        // Resources.Load takes a path relative to a Resources folder, without the file extension,
        // and ToString on the returned text asset gives its contents. If nothing exists at that
        // path, Load returns null and ToString throws a NullReferenceException. In that case the
        // lines below never run and TDM.talentData keeps whatever it held before.
        string data = Resources.Load("GameData/Talent/TalentData").ToString();
        // The parsed object replaces TDM.talentData outright, so talents from any earlier load are
        // no longer reachable through it. JsonUtility fills fields by name, so a JSON field whose
        // name does not match a field of TalentData or Talent does not reach the object.
        TDM.talentData = JsonUtility.FromJson<TalentData>(data);
        // OrderBy is a stable sort, so talents with equal Type keep their JSON order. For example,
        // entries A, B, C, D with Types 2, 0, 1, 0 become B, D, C, A. ToArray builds a new array
        // and the property is reassigned, so the loop below and every later reader of Talents see
        // the sorted order. The map filled at the end of the loop is keyed by Key, so its lookups
        // do not depend on this order.
        TDM.talentData.Talents = TDM.talentData.Talents.OrderBy(o => o.Type).ToArray();
        // The loop assigns fields and subscribes events on the foreach variable, which C# allows
        // only for a reference type. So Talent is a class, and every change lands on the object
        // held in the sorted array. That same object is later put into the map.
        foreach (Talent talent in TDM.talentData.Talents)
        {
            // Branches are tested top to bottom with ordinal, case-sensitive string equality, so
            // "poison" would not match "POISON". At most one branch runs per talent. A Key that
            // matches none of them gets no icon and no handlers but still reaches the map
            // registration at the end of the loop. Only the key string selects the branch, so the
            // icon field and handler names inside a branch need not share its wording.
            if (talent.Key == "NATURES_BLESSING")
            {
                // Assigning Icon overwrites any value deserialization produced. Branches that skip
                // this assignment leave the talent with whatever the JSON load gave it.
                talent.Icon = NatureBlessingIcon;
                // += adds this controller's method to the talent's OnLearn invocation list with
                // this controller as the target. From then on the talent holds a reference to the
                // controller, and raising OnLearn calls the method on this instance.
                talent.OnLearn += OnLearn_NatureBlessing;
            }
            else if (talent.Key == "CONJURATION")
            {
                talent.Icon = ConjurationIcon;
                talent.OnLearn += OnLearnConjuration;
                // OnQualityLearn is a separate hook from OnLearn. Raising one does not run the
                // other's handler, and talents whose branch never subscribes to OnQualityLearn do
                // not answer that hook at all.
                talent.OnQualityLearn += OnQualityLearnConjuration;
            }
            else if (talent.Key == "ECLIPSE")
            {
                talent.Icon = EclipseIcon;
                talent.OnLearn += OnLearnEclipse;
                talent.OnQualityLearn += OnQualityLearnEclipse;

            }
            else if (talent.Key == "HARMONY")
            {
                talent.Icon = HarmonyIcon;
                talent.OnLearn += OnLearnHarmony;
                talent.OnQualityLearn += OnQualityLearnHarmony;

            }
            else if (talent.Key == "NIMBLE_AURA")
            {
                talent.Icon = NimbleIcon;
                talent.OnLearn += OnLearnNimbleAura;
                // The OnLearn and OnEngage subscriptions are independent, so the engage handler
                // runs only when the talent raises OnEngage, whether or not OnLearn has been
                // raised first.
                talent.OnEngage += OnEngageNimbleAura;
            }
            else if (talent.Key == "ABUNDANT_GROWTH")
            {
                talent.Icon = AbundantGrowthIcon;
                talent.OnLearn += OnLearn_AbundantGrowth;
            }
            else if (talent.Key == "REGEN_AURA")
            {
                talent.Icon = RegenAuraIcon;
                talent.OnLearn += OnLearnRegenAura;
                talent.OnEngage += OnEngageRegenAura;
            }
            else if (talent.Key == "POISON")
            {
                talent.Icon = PoisonIcon;
                talent.OnLearn += OnLearnPoison;
                talent.OnQualityLearn += OnQualityLearnPoison;
                // This branch wires three different hooks; each handler is reached only through
                // its own event.
                talent.OnAttack += OnAttackPoison;
            }
            else if (talent.Key == "TREEFOLK_ASPECT")
            {
                talent.Icon = TreefolkAspectIcon;
                talent.OnLearn += OnLearnTreefolkAspect;
            }
            else if (talent.Key == "SHADE")
            {
                talent.Icon = ShadeIcon;
                talent.OnLearn += OnLearnShade;
                talent.OnEngage += onEngage_Shade;
            }
            else if (talent.Key == "INFECTED_ARMOR")
            {
                talent.Icon = InfectedArmorIcon;
                talent.OnLearn += OnLearn_InfectedArmor;
                talent.OnAttack += OnAttack_InfectedArmor;
            }
            else if (talent.Key == "WILD_GROWTH")
            {
                // Only the icon is set here, so no method of this controller answers any event
                // this talent raises. The branch still matters: it stops the talent from reaching
                // a later branch, and it sets Icon before the talent is put in the map.
                talent.Icon = WildGrowthIcon;
            }
            else if (talent.Key == "TYPHOON")
            {
                talent.Icon = TyphoonIcon;
                talent.OnLearn += OnLearn_Typhoon;
                // OnBattleTimeProc is a separate hook from OnLearn; this talent has one handler on
                // each.
                talent.OnBattleTimeProc += OnBattleProcTyphoon;
            }
            else if (talent.Key == "JUNGLE_SURVIVAL")
            {
                talent.Icon = JungleSurvivalIcon;
                talent.OnLearn += OnLearnJungleSurvival;
                // This handler reaches the talent only through OnHealthChange, one of the four
                // talents in this chain subscribed to that hook.
                talent.OnHealthChange += OnHealthChangeJungleSurvivial;
            }
            else if (talent.Key == "RAPID_SHOT")
            {
                talent.Icon = FocusedShotIcon;
                talent.OnLearn += OnLearnFocusedShot;
                talent.OnQualityLearn += OnQualityLearnRapidShot;
                talent.OnBattleTimeProc += OnBattleProcRapidShot;
            }
            else if (talent.Key == "BOTANIST")
            {
                talent.Icon = BotanistIcon;
                talent.OnLearn += OnLearnBotanist;
            }
            else if (talent.Key == "NEW_SPRING")
            {
                talent.Icon = NewSpringIcon;
                // Subscription order within a branch does not matter here: OnCrit and OnLearn are
                // different events, and each receives a single handler.
                talent.OnCrit += OnCrit_NewSpring;
                talent.OnLearn += OnLearnNewSpring;
            }
            else if (talent.Key == "FOREST_BLESSING")
            {
                talent.Icon = ForestBlessingIcon;
                talent.OnLearn += OnLearnForestBlessing;
                talent.OnBattleTimeProc += OnBattleProcForestBlessing;

            }
            else if (talent.Key == "TRANQUILITY")
            {
                talent.Icon = TranquilityIcon;
                talent.OnLearn += OnLearnTranquility;
            }
            else if (talent.Key == "EVERGREEN")
            {
                talent.Icon = EvergreenIcon;
                talent.OnLearn += OnLearnEverGreen;
            }
            else if (talent.Key == "SPIRIT_RITUAL")
            {
                talent.Icon = SpiritRitualIcon;
                talent.OnLearn += OnLearnSpiritConnection;
            }
            else if (talent.Key == "NATURE_GIFT")
            {
                talent.Icon = NatureGiftIcon;
                talent.OnLearn += OnLearnNatureGift;
            }
            else if (talent.Key == "STAR_CALL")
            {
                talent.Icon = StarCallIcon;
                talent.OnLearn += OnLearn_StarCall;
            }
            else if (talent.Key == "OSMOSIS")
            {
                talent.Icon = OsmosisIcon;
                talent.OnLearn += OnLearnOsmosis;
            }
            else if (talent.Key == "TROLL_BLOOD")
            {
                talent.Icon = TrollBlessingIcon;
                talent.OnLearn += OnLearnTrollsBlood;
            }
            else if (talent.Key == "POISON_MASTERY")
            {
                // No icon is assigned in this branch, so the talent keeps the Icon value
                // deserialization left.
                talent.OnLearn += OnLearnPoisonMastery;
            }
            else if (talent.Key == "HEIGHTENED_SENSES")
            {
                talent.Icon = HeightenedSensesIcon;
                // OnDodge is the only dodge hook wired in this chain, and it is used by this
                // branch alone.
                talent.OnDodge += OnDodge_HeightenedSense;
                talent.OnLearn += OnLearn_HeightenedSenses;
            }
            else if (talent.Key == "REACTIVE_INSTINCT")
            {
                talent.Icon = ReactiveInstinctIcon;
                // This talent answers enemy casts through OnEnemyCast, a hook no other branch
                // uses.
                talent.OnEnemyCast += OnEnemyCast_ReactiveInstinct;
                talent.OnLearn += OnLearn_ReactiveInstinct;
            }
            else if (talent.Key == "ASTRAL_SHIFT")
            {
                talent.Icon = AstralShiftIcon;
                // This branch subscribes only OnEngage and nothing to OnLearn, so raising OnLearn
                // on this talent reaches no method of this controller.
                talent.OnEngage += OnEngage_AstralShift;
            }
            else if (talent.Key == "STONE_FORM")
            {
                talent.Icon = BearFormIcon;
                talent.OnLearn += OnLearn_StoneForm;
            }
            else if (talent.Key == "RENEWING_MIST")
            {
                talent.Icon = RenewingMistIcon;
                talent.OnLearn += OnLearn_RenewingMist;
            }
            else if (talent.Key == "CAREFUL_AIM")
            {
                talent.Icon = CarefulAimIcon;
                talent.OnLearn += OnLearn_CarefulAim;
            }
            else if (talent.Key == "HYMN")
            {
                talent.Icon = HymnIcon;
                talent.OnLearn += OnLearnHymn;
            }
            else if (talent.Key == "FROST_BITE")
            {
                talent.Icon = FrostBiteIcon;
                talent.OnLearn += OnLearn_FrostBite;
            }
            else if (talent.Key == "DEEP_MIND")
            {
                talent.Icon = DeepMinIcon;
                talent.OnLearn += OnLearn_DeepMind;
                // OnCast is used by several branches in this chain, and each subscribes its own
                // handler. Raising it on one talent runs only that talent's handler, because every
                // Talent object keeps its own invocation list.
                talent.OnCast += OnCast_DeepMind;
            }
            else if (talent.Key == "INVIGORATE")
            {
                talent.Icon = InvigorateIcon;
                talent.OnLearn += OnLearn_Invigorate;
            }
            else if (talent.Key == "FROZEN_TOUCH")
            {
                talent.Icon = FrozenTouchIcon;
                talent.OnLearn += OnLearn_FrozenTouch;
                talent.OnEngage += OnEngage_FrozenTouch;
                // The talent gets three hooks, including a separate one fired after an enemy takes
                // ice damage. Each handler is reached only through its own event.
                talent.OnEnemyPostTakeIceDamage += OnEnemyPostTakeIceDamage_FrozenTouch;
            }
            else if (talent.Key == "VITALIZED_FLOW")
            {
                talent.OnLearn += OnLearn_VitalizedFlow;
                // This branch sets no Icon, so the deserialized value stays. It subscribes a
                // per-tick channel handler next to its learn and engage handlers.
                talent.OnChannelTick += OnChannelTick_VitalizedFlow;
                talent.OnEngage += OnEngage_VitalizedFlow;
            }
            else if (talent.Key == "CONVOCATION")
            {
                talent.OnLearn += OnLearn_Convocation;
            }
            else if (talent.Key == "ELEMENTAL_INFUSION")
            {
                talent.Icon = ElementalInfusionIcon;
                talent.OnLearn += OnLearn_ElementalInfusion;
            }
            else if (talent.Key == "BLOSSOM")
            {
                talent.Icon = BlossomIcon;
                talent.OnLearn += OnLearn_Blossom;
                talent.OnBattleTimeProc += OnBattleProc_Blossom;
            }
            else if (talent.Key == "RESILIENCE")
            {
                talent.Icon = ResilienceIcon;
                talent.OnLearn += OnLearnResilience;
                talent.OnQualityLearn += OnQualityLearnResilience;
            }
            else if (talent.Key == "STRENGTHEN")
            {
                talent.Icon = StrengthenIcon;
                talent.OnLearn += OnLearnStrengthen;
                talent.OnQualityLearn += OnQualityLearnStrengthen;
            }
            else if (talent.Key == "PATH_OF_LIGHT")
            {
                talent.Icon = PathOfLightIcon;
                talent.OnLearn += OnLearnPathOfLight;
                talent.OnQualityLearn += OnQualityLearnPathOfLight;
            }
            else if (talent.Key == "HOLY_SHIELD")
            {
                talent.Icon = AbsolutionIcon;
                talent.OnLearn += OnLearn_Absolution;
            }
            else if (talent.Key == "PATHS_END")
            {
                talent.Icon = PathsEndIcon;
                talent.OnLearn += OnLearn_PathsEnd;
                // OnDeath is subscribed only in this branch.
                talent.OnDeath += OnDeath_PathsEnd;
            }
            else if (talent.Key == "LIGHTS_GUIDANCE")
            {
                talent.Icon = LightsGuidanceIcon;
                talent.OnLearn += OnLearnLightsGuidance;
                talent.OnCast += OnCastLightsGuidance;
            }
            else if (talent.Key == "VIRTUOUS_SPIRIT")
            {
                talent.Icon = VirtuousSpiritIcon;
                talent.OnLearn += OnLearn_VirtuousSpirit;
                talent.OnCast += OnCast_VirtuousSpirit;
            }
            else if (talent.Key == "PEACEFUL_MIND")
            {
                talent.Icon = PeacefulMindIcon;
            }
            else if (talent.Key == "FORTIFICATION_AURA")
            {
                talent.Icon = FortificationIcon;
                talent.OnLearn += OnLearnFortificationAura;
                talent.OnEngage += OnEngageFortificationAura;
            }
            else if (talent.Key == "HELPING_HANDS")
            {
                talent.Icon = HelpingHandsIcon;
                talent.OnLearn += OnLearn_HelpingHands;
                talent.OnCast += OnCastHelpingHands;
            }
            else if (talent.Key == "UNDEFILED")
            {
                talent.Icon = UndefiledIcon;
                talent.OnLearn += OnLearn_Undefiled;
            }
            else if (talent.Key == "UNITY")
            {
                talent.Icon = UnityIcon;
                talent.OnLearn += OnLearn_Unity;
                // OnEffectStart and OnEffectEnd are subscribed as a pair, so both handlers are
                // attached whenever this branch runs.
                talent.OnEffectStart += OnEffectStart_Unity;
                talent.OnEffectEnd += OnEffectEnd_Unity;
            }
            else if (talent.Key == "HEROISM")
            {
                talent.Icon = HeroismIcon;
                talent.OnLearn += OnLearnHeroism;
                // OnPreTakeDamage is subscribed only here.
                talent.OnPreTakeDamage += OnPreDamagedHeroism;
            }
            else if (talent.Key == "RAMPART")
            {
                talent.Icon = RampartIcon;
                talent.OnLearn += OnLearn_Rampart;
            }
            else if (talent.Key == "LEADERSHIP")
            {
                talent.Icon = LeaderShipIcon;
                talent.OnLearn += OnLearnLeadership;
                talent.OnQualityLearn += OnQualityLearnLeadership;
                talent.OnBattleTimeProc += OnBattleProcLeaderShip;
            }
            else if (talent.Key == "TIME_IN_NEED")
            {
                talent.Icon = TimeinNeedIcon;
                talent.OnLearn += OnLearn_TimeInNeed;
                talent.OnBattleTimeProc += OnBattleProcTimeInNeed;
            }
            else if (talent.Key == "DIVINE_AEGIS")
            {
                talent.Icon = DivineAegisIcon;
                talent.OnLearn += OnLearnDivineAegis;
                // OnBlock is shared with SHIELD_BASH below, but each subscription goes onto its
                // own Talent object, so one talent's block does not run the other talent's
                // handler.
                talent.OnBlock += OnBlockDivineAegis;
            }
            else if (talent.Key == "SHIELD_BASH")
            {
                talent.Icon = ShieldBashIcon;
                talent.OnLearn += OnLearnShieldBash;
                talent.OnQualityLearn += OnQualityLearnShieldBash;
                talent.OnAttack += OnAttackShieldBash;
                // This branch attaches four handlers to one talent: learn, quality learn, attack
                // and block.
                talent.OnBlock += OnBlock_ShieldBash;
            }
            else if (talent.Key == "ENERGY_AURA")
            {
                talent.Icon = EnergyAuraIcon;
                talent.OnLearn += OnLearn_EnergyAura;
                talent.OnEngage += OnEngage_EnergyAura;
            }
            else if (talent.Key == "PROTECTION_AURA")
            {
                talent.Icon = ProtectionAuraIcon;
                talent.OnLearn += OnLearnProtectionAura;
                talent.OnEngage += OnEngageProtectionAura;
            }
            else if (talent.Key == "AURA_MASTERY")
            {
                talent.Icon = AuraMasteryIcon;
                // This branch subscribes OnPreLearn and nothing to OnLearn, so only a raised
                // OnPreLearn reaches this controller for this talent.
                talent.OnPreLearn += OnPreLearnAuraMastery;
            }
            else if (talent.Key == "FORTUNATE_FAITH")
            {
                // No icon is assigned here; the deserialized Icon stays in place.
                talent.OnLearn += OnLearn_FortunateFaith;
                talent.OnCast += OnCast_FortunateFaith;
            }
            else if (talent.Key == "LAST_STAND")
            {
                talent.Icon = LastStandIcon;
                talent.OnLearn += OnLearnLastStand;
                talent.OnHealthChange += OnHealthChangeLastStand;
            }
            else if (talent.Key == "SMITE")
            {
                talent.Icon = ShockIcon;
                talent.OnLearn += OnLearn_Shock;
            }
            else if (talent.Key == "ANGELIC_INFUSION")
            {
                talent.Icon = BlessedWingsIcon;
                talent.OnLearn += OnLearn_AngelicInfu;
            }
            else if (talent.Key == "PIETY")
            {
                talent.Icon = PietyIcon;
                talent.OnLearn += OnLearn_Piety;
            }
            else if (talent.Key == "RAPTURE")
            {
                talent.Icon = RaptureIcon;
                talent.OnLearn += OnLearn_Rapture;
                // OnFullShieldAbsorb is subscribed only in this branch.
                talent.OnFullShieldAbsorb += OnFullAbsorb_Rapture;
            }
            else if (talent.Key == "FEATHERED_FOOTWORK")
            {
                talent.OnLearn += OnLearn_FeatheredFootwork;
                // The channel start and end handlers are attached together, so neither is present
                // without the other for this talent.
                talent.OnChannelStart += OnChannelStart_FeatheredFootwork;
                talent.OnChannelEnd += OnChannelEnd_FeatheredFootwork;
            }
            else if (talent.Key == "ORACLE")
            {
                talent.Icon = OracleIcon;
                talent.OnLearn += OnLearn_Oracle;
            }
            else if (talent.Key == "BODY_AND_MIND")
            {
                talent.Icon = BodyAndMindIcon;
                talent.OnLearn += OnLearn_BodyAndMind;
                // OnShield and OnUnShield are subscribed as a pair in this branch only.
                talent.OnShield += OnShield_BodyAndMind;
                talent.OnUnShield += OnUnShield_BodyAndMind;
            }
            else if (talent.Key == "TWIST_OF_FATE")
            {
                talent.Icon = TwistOfFateIcon;
                talent.OnLearn += OnLearn_TwistOfFate;
                talent.OnCrit += OnCrit_TwistOfFate;
            }
            else if (talent.Key == "DEVOTION")
            {
                talent.OnLearn += OnLearnDevotion;
                talent.OnChannelStart += OnChannelStart_Devotion;
                talent.OnChannelEnd += OnChannelEnd_Devotion;
            }
            else if (talent.Key == "FINAL_VERDICT")
            {
                talent.Icon = FinalVerdictIcon;
                talent.OnLearn += OnLearnFinalVerdict;
            }
            else if (talent.Key == "HOLY_HALO")
            {
                talent.Icon = HolyHaloIcon;
                talent.OnLearn += OnLearnHolyHalo;
                talent.OnCast += OnCast_HolyHalo;
            }
            else if (talent.Key == "LIGHTNING_INFUSION")
            {
                talent.Icon = LightningInfustionIcon;
            }
            else if (talent.Key == "HOLY_FURY")
            {
                talent.OnLearn += OnLearn_HolyFury;
                // The start, tick and end channel hooks all go onto this talent, together with its
                // OnLearn handler. No Icon is assigned, so the deserialized value stays.
                talent.OnChannelStart += OnChannelStart_Judgement;
                talent.OnChannelTick += OnChannelTick_Judgement;
                talent.OnChannelEnd += OnChannelEnd_Judgement;
            }
            else if (talent.Key == "RETRIBUTION")
            {
                talent.Icon = AuraOfRetributionIcon;
                talent.OnLearn += OnLearn_Retribution;
                // OnHealCrit is separate from OnCrit, and this branch subscribes only to the heal
                // variant.
                talent.OnHealCrit += OnHealCrit_Retribution;
            }
            else if (talent.Key == "DIVINE_PURPOSE")
            {
                talent.Icon = DivinePurposeIcon;
                talent.OnLearn += OnLearn_DivinePurpose;
                talent.OnHealthChange += OnHealthChange_DivinePurpose;
            }
            else if (talent.Key == "BURNING_JUSTICE")
            {
                talent.Icon = BurningJusticeIcon;
                talent.OnLearn += OnLearn_BurningJustice;
            }
            else if (talent.Key == "THUNDER_ASSAULT")
            {
                talent.Icon = ThunderAssultIcon;
                talent.OnLearn += OnLearn_ThunderAssult;
                talent.OnAttack += OnAttack_ThunderAssult;
            }
            else if (talent.Key == "FOCUSED_PRAYER")
            {
                talent.Icon = FocusedPrayerIcon;
                talent.OnLearn += OnLearn_FocusedPrayer;
            }
            else if (talent.Key == "SALVATION")
            {
                talent.Icon = SalvationIcon;
                talent.OnLearn += OnLearn_Salvation;
                talent.OnBattleTimeProc += OnBattleProc_Salvation;
            }
            else if (talent.Key == "DARK_MAGIC")
            {
                talent.Icon = DarkMagicIcon;
                talent.OnLearn += OnLearnDarkMagic;
                talent.OnQualityLearn += OnQualityLearnDarkMagic;
            }
            else if (talent.Key == "ERADICATION")
            {
                talent.Icon = EradicationIcon;
                talent.OnLearn += OnLearn_Eradication;
            }
            else if (talent.Key == "DEMON_KNOWLEDGE")
            {
                talent.Icon = DemonKnowledgeIcon;
                talent.OnLearn += OnLearnDemonKnowledge;
                talent.OnQualityLearn += OnQualityLearnDemonKnowledge;
            }
            else if (talent.Key == "MIDNIGHT_PULSE")
            {
                talent.Icon = MightNightPulseIcon;
            }
            else if (talent.Key == "DEMONIFY")
            {
                talent.Icon = VortexIcon;
                talent.OnLearn += OnLearn_Vortex;
            }
            else if (talent.Key == "SOUL_BOOST")
            {
                talent.Icon = SoulBoostIcon;
                talent.OnLearn += OnLearn_Soulboost;
                talent.OnCast += OnCastSoulBoost;
            }
            else if (talent.Key == "VAMPIRISM")
            {
                talent.Icon = VampirismIcon;
                talent.OnLearn += OnLearnVampirism;
                talent.OnAttack += OnAttackVampirism;
                // This talent has both an OnAttack handler and a handler for the hook fired after
                // an enemy takes physical damage.
                talent.OnEnemyPostTakePhysDamage += OnEnemyPostTakePhysDamage_Vamp;
            }
            else if (talent.Key == "DECAY_AURA")
            {
                talent.Icon = DecayAuraIcon;
                talent.OnLearn += OnLearnDecayAura;
                talent.OnEngage += OnEngageDecayAura;
            }
            else if (talent.Key == "DECEPTION")
            {
                talent.Icon = DeceptionIcon;
                talent.OnLearn += OnLearn_Deception;
                talent.OnEngage += OnEngage_Deception;
                // Three hooks are wired for this talent: learn, engage and health change.
                talent.OnHealthChange += OnHealthChange_Deception;
            }
            else if (talent.Key == "CHAOS_STRIKE")
            {
                talent.Icon = ChaosStrikenIcon;
                talent.OnLearn += OnLearnChaosStrike;
                talent.OnQualityLearn += OnQualityLearnChaosStrike;
                talent.OnBattleTimeProc += OnBattleProcChaosStrike;
            }
            else if (talent.Key == "OBLITERATE")
            {
                talent.Icon = ObliterateIcon;
                talent.OnLearn += OnLearnObliterate;
                talent.OnQualityLearn += OnQualityLearnObliterate;
            }
            else if (talent.Key == "VOODOO_MAGIC")
            {
                talent.Icon = VoodooMagicIcon;
                talent.OnLearn += OnLearnVoodooMagic;
                talent.OnEngage += OnEngageVoodooMagic;
            }
            else if (talent.Key == "SURGE")
            {
                talent.Icon = SurgeIcon;
                talent.OnLearn += OnLearnSurge;
            }
            else if (talent.Key == "HAVOC_AURA")
            {
                talent.Icon = HavocAuraIcon;
                talent.OnLearn += OnLearnHavocAura;
                talent.OnEngage += OnEngageHavocAura;
            }
            else if (talent.Key == "MARK_OF_DEATH")
            {
                talent.Icon = MarkofDeathIcon;
                talent.OnLearn += OnLearnMarkofDeath;
                talent.OnAttack += OnAttackMarkofDeath;
            }
            else if (talent.Key == "ANTICIPATION")
            {
                talent.Icon = Anticipation;
                talent.OnLearn += OnLearnAnticipation;
            }
            else if (talent.Key == "UNSTABLE_MAGIC")
            {
                talent.Icon = UnstableMagicIcon;
                talent.OnLearn += OnLearnUnstableMagic;
            }
            else if (talent.Key == "SHADOW_ENTROPY")
            {
                // No Icon assignment is made here, so the talent keeps its deserialized value.
                talent.OnLearn += OnLearn_ShadowEntrophy;
            }
            else if (talent.Key == "SACRIFICE")
            {
                talent.Icon = SacrificeIcon;
                talent.OnLearn += OnLearn_SACRIFICE;
            }
            else if (talent.Key == "SIPHON_LIFE")
            {
                talent.Icon = HypocrisyIcon;
                talent.OnLearn += OnLearn_Hypocrisy;
            }
            else if (talent.Key == "BANISH")
            {
                talent.Icon = RuneOfDespairIcon;
                talent.OnLearn += OnLearn_RunesOfDespair;
            }
            else if (talent.Key == "HEXING")
            {
                talent.Icon = HexingIcon;
                talent.OnLearn += OnLearn_Hexing;
            }
            else if (talent.Key == "MISERY")
            {
                talent.Icon = MiseryIcon;
                talent.OnLearn += OnLearn_Misery;
            }
            else if (talent.Key == "SOUL_CONDUIT")
            {
                talent.OnLearn += OnLearn_SoulConduit;
                // Start and end channel handlers are attached together, and no Icon is assigned in
                // this branch.
                talent.OnChannelStart += OnChannelStart_SoulConduit;
                talent.OnChannelEnd += OnChannelEnd_SoulConduit;
            }
            else if (talent.Key == "UNHOLY_MIGHT")
            {
                talent.Icon = UnholyMightIcon;
                talent.OnLearn += OnLearn_UnholyMight;
                talent.OnCrit += OnCrit_UnholyMight;
            }
            else if (talent.Key == "BLOOD_RITUAL")
            {
                talent.Icon = BloodRitualIcon;
                talent.OnLearn += OnLearn_BloodRitual;
            }
            else if (talent.Key == "REAPER_OF_SOULS")
            {
                talent.Icon = ReaperofSoulsIcon;
                talent.OnLearn += OnLearn_ReaperOfSoul;
            }
            else if (talent.Key == "VOID_CHAINS")
            {
                talent.Icon = VoidChainIcon;
                talent.OnLearn += OnLearn_VoidChains;
            }
            else if (talent.Key == "DEMONIC_RING")
            {
                talent.OnLearn += OnLearn_DemonicRing;
            }
            else if (talent.Key == "DEMON_SKIN")
            {
                talent.Icon = DemonSkinIcon;
                talent.OnLearn += OnLearn_DemonSkin;
            }
            else if (talent.Key == "CATACLYSM")
            {
                talent.Icon = CataclysmIcon;
                talent.OnLearn += OnLearn_Cataclysm;
                talent.OnBattleTimeProc += OnBattleProc_Cataclysm;
            }
            else if (talent.Key == "NEMESIS_INFUSION")
            {
                talent.Icon = NemesisInfusionIcon;
                talent.OnLearn += OnLearn_NemesisInfusion;
            }
            else if (talent.Key == "IMMOLATE")
            {
                talent.Icon = ImmolateIcon;
                // This is the only branch that assigns VFXPrefab. Every other talent keeps the
                // VFXPrefab value deserialization produced.
                talent.VFXPrefab = ImmolateVFX;
                talent.OnLearn += OnLearn_Immolate;
                talent.OnBattleTimeProc += OnBattleProcImmolate;
            }
            else if (talent.Key == "AGONY")
            {
                talent.Icon = ReposeOfTheArcaneIcon;
                talent.OnLearn += OnLearn_ReposeOfTheArcane;
                // OnOverHealed is subscribed only in this branch.
                talent.OnOverHealed += OnOverHealed_ReposeOfTheArcane;
            }
            else if (talent.Key == "SHADOW_FURY")
            {
                talent.Icon = ShadowFuryIcon;
                talent.OnLearn += OnLearn_ShadowFury;
            }
            else if (talent.Key == "CHAOTIC_INFUSION")
            {
                talent.Icon = ChaoticInfusionIcon;
                talent.OnLearn += OnLearn_ChaoticInfustion;
            }
            else if (talent.Key == "WICKED_BLOOM")
            {
                talent.Icon = WickedBloomIcon;
                talent.OnLearn += OnLearn_WickedBloom;
                talent.OnAttack += OnAttack_WickedBloom;
            }
            else if (talent.Key == "FORBIDDEN_CHAPTER")
            {
                talent.Icon = ForbiddenChapterIcon;
                talent.OnLearn += OnLearn_ForbiddenChapter;
            }
            else if (talent.Key == "VOID_INFLUENCE")
            {
                talent.Icon = VoidInfluenceIcon;
                talent.OnLearn += OnLearn_VoidInfluence;
            }
            else if (talent.Key == "DEAD_WHISPER")
            {
                talent.Icon = WhisperOfTheDeadIcon;
                talent.OnLearn += OnLearn_WhisperOfTheDead;
            }


            // Runs for every talent, including those no branch matched, so the map ends up with
            // one entry per distinct Key. The write goes through this controller's talentData
            // rather than TDM.talentData. It uses indexer assignment keyed by Key, so if two
            // talents share a Key, the one later in sorted order is written last. The value is the
            // same Talent object just wired, so its icon and handlers are seen through both the
            // array and the map.
            talentData.talentsMap[talent.Key] = talent;
        }
    }
}
