/*
 * Loads the artifact definitions from a JSON text asset under Resources and prepares each one for
 * play. It walks the parsed artifacts once, in list order, and for each one does three things: it
 * scales the drop rate, it matches the Key string in a large switch that picks an icon from this
 * controller's fields and subscribes effect handlers to the artifact's events, and it records the
 * artifact in artifactsMap under its key. After the loop, ArtifactList is rebuilt as a fresh list
 * over the Artifacts array. All of the work runs before the coroutine's single yield, so the data
 * is ready by the time the coroutine's first step returns.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public partial class ArtifactDataController : MonoBehaviour
{
    /// <summary>
    /// Unity coroutine, started with StartCoroutine. Unity runs a coroutine's body up to its first
    /// yield at once, inside StartCoroutine itself. Parsing, the whole loop and the ArtifactList
    /// rebuild therefore finish before StartCoroutine returns. The trailing yield only makes a
    /// caller that waits on this coroutine resume one frame later. Running the coroutine again
    /// reads and parses the asset again and repeats every step below on the newly parsed artifacts.
    /// </summary>
    public IEnumerator LoadArtifactDataCO()
    {
        // Resources.Load without a type argument returns a UnityEngine.Object, and for a text
        // asset ToString yields the file's contents. The path is relative to a Resources folder
        // and is written without a file extension. If no asset exists at that path, Load returns
        // null and the ToString call throws NullReferenceException. The coroutine then stops here,
        // before ADM.artifactData is assigned, so the previously loaded data stays in place.
        string dataAsJson = Resources.Load("GameData/Artifact/ArtifactData").ToString();
        // JsonUtility.FromJson creates a new ArtifactsData and fills the fields that Unity's
        // serializer supports from the text. Delegate and event members are not serialized by
        // Unity, so the parsed artifacts carry no handlers, which is why the switch below
        // subscribes them in code after parsing. Unity's serializer also skips Dictionary fields,
        // so artifactsMap gets its entries from the assignment after the switch, not from the
        // JSON. Text that is not valid JSON makes FromJson throw, which ends the coroutine before
        // the loop.
        ADM.artifactData = JsonUtility.FromJson<ArtifactsData>(dataAsJson);

        // A new, empty dictionary replaces any earlier one on every run, so entries from a
        // previous load do not survive a reload. The loop below writes nothing into it.
        baseArtifactSearchStringMap = new Dictionary<string, string>();
        // Each artifact is processed in three steps, in this fixed order: drop-rate scaling, the
        // key switch, then registration in artifactsMap. An empty Artifacts array skips the loop
        // body entirely, so artifactsMap gains no entries. A null array makes the foreach throw
        // NullReferenceException.
        foreach (Artifact a in artifactData.Artifacts)
        {
            // The drop rate is multiplied in place for every artifact, before and regardless of
            // the switch, so keys that match no case are scaled too. For example, 0.1 in the JSON
            // becomes about 0.17, and 0.5 becomes 0.85. Because the multiplication changes the
            // object itself, an artifact object that passed through this loop twice would end at
            // 1.7 × 1.7 = 2.89 times its JSON value.
            a.DropRate = a.DropRate * 1.7f;

            // The switch compares the exact, case-sensitive Key string, so a case label must be
            // spelled exactly as the key is spelled in the JSON data. The icon field names are
            // chosen independently of the keys. There is no default branch, so a key that matches
            // no case gets no icon or handlers from this loop but is still added to artifactsMap.
            // C# rejects the same case label appearing twice in one switch, so each key can be
            // wired in only one place. Several labels stacked over one body share that body.
            switch (a.Key)
            {
                // When a case only assigns an icon, this loop gives that artifact no event
                // handlers. Its icon field is the only thing the switch changes on it.
                case "SIMPLE_SWORD":
                    a.Icon = SimpleSwordIcon;
                    break;
                case "WORSHIP":
                    // Each subscription wraps a handler method in a lambda that forwards the
                    // event's arguments unchanged and in the same order. The lambdas do not
                    // capture the loop variable a, so a handler learns which artifact is involved
                    // only through the artifactInput value the event passes in. Subscriptions use
                    // +=, which adds to any handlers the event already holds instead of replacing
                    // them.
                    a.OnChannelTick += (characters, artifactInput, character, targets, skill, battlemanager) => { OnChannelTick_Worship(characters, artifactInput, character, targets, skill, battlemanager); };
                    break;
                case "CROSSWIND":
                    // OnEngage handlers receive three arguments: the character collection, the
                    // artifact and the battle manager. A new OnEngage handler needs this same
                    // parameter list to be added here.
                    a.OnEngage += (characters, artifactInput, battleManager) => { OnEngage_CrossWind(characters, artifactInput, battleManager); };
                    break;
                case "SELFLESSNESS":
                    // OnEquip handlers receive the artifact, a quality value and save information,
                    // with no battle manager. OnAddCurrentBonus and OnAddCurrentBonusLast further
                    // down use the same three-argument shape.
                    a.OnEquip += (artifactInput, quality, saveInfo) => { OnEquip_Selflessness(artifactInput, quality, saveInfo); };
                    break;
                case "STORM_WALKER":
                    // STORM_WALKER subscribes to the same OnChannelTick event as WORSHIP but with
                    // its own handler method. The event's argument list is the same six-value
                    // shape that OnCast uses.
                    a.Icon = StormWalkerIcon;
                    a.OnChannelTick += (characters, artifactInput, character, targets, skill, battlemanager) => { OnChannelTick_StormWalker(characters, artifactInput, character, targets, skill, battlemanager); };
                    break;
                case "RESONANCE":
                    a.Icon = ResonanceIcon;
                    break;
                // Two stacked labels run one body, so the plain and the divine key get the same
                // icon and the same handler method. Any difference in how they behave can only
                // come from the artifactInput object passed to the handler.
                case "FLEETING_AID":
                case "FLEETING_AID_DIVINE":
                    a.Icon = FleetingAidIcon;
                    // OnCharacterPreHeal handlers return a value, and the lambda passes back
                    // whatever OnPreHeal_FleetingAid returns. With a C# multicast delegate, the
                    // caller receives only the return value of the last handler invoked. This case
                    // adds exactly one handler to the event.
                    a.OnCharacterPreHeal += (Character character, Artifact artifactInput, int healAmount, string associatedSkillKey, BattleManager battleManager) => { return OnPreHeal_FleetingAid(character, artifactInput, healAmount, associatedSkillKey, battleManager); };
                    break;
                case "SERPANT_HUNGER":
                    a.Icon = SerpantsHungerIcon;
                    break;
                case "CLEMENCY":
                // Like FLEETING_AID, the plain and divine keys share one body here: the same icon
                // and the same OnEngage handler method.
                case "CLEMENCY_DIVINE":
                    a.Icon = ClemencyIcon;
                    a.OnEngage += (characters, artifactInput, battleManager) => { OnEngage_Clemency(characters, artifactInput, battleManager); };
                    break;
                case "THE_SENTRY":
                    // The icon field assigned to a key need not share the key's name. This
                    // assignment is the only place in this loop that links the key to an icon.
                    a.Icon = ReplicaIcon;
                    break;
                case "BURNING_SOUL":
                case "BURNING_SOUL_DIVINE":
                    a.Icon = BurningSoulIcon;
                    break;
                case "ALLORA":
                    a.Icon = AlloraIcon;
                    break;
                case "COMETFALL":
                    a.Icon = CometfallIcon;
                    break;
                // The case label must match the key exactly as it is stored in the JSON,
                // independent of how the icon field or the handler method is spelled.
                case "ZUES_WRATH":
                    a.Icon = ZeusWrathIcon;
                    a.OnCast += (characters, artifactInput, character, targets, skill, battlemanager) => { OnCast_ZUES_WRATH(characters, artifactInput, character, targets, skill, battlemanager); };
                    break;
                case "THE_PURGER":
                    a.Icon = ThePurgerIcon;
                    break;
                case "FESTER":
                case "FESTER_DIVINE":
                    a.Icon = FesterIcon;
                    break;
                case "THE_SAINT":
                case "THE_SAINT_DIVINE":
                    a.Icon = TheSaintIcon;
                    // OnAddCurrentBonus receives the same artifact, quality and save-information
                    // triple as OnEquip. THE_SAINT and THE_SAINT_DIVINE share this handler through
                    // the stacked labels.
                    a.OnAddCurrentBonus += (artifactInput, quality, saveInfo) => { OnAddCurrentBonus_TheSaint(artifactInput, quality, saveInfo); };
                    break;
                case "VISAGE_OF_TRUTH":
                case "VISAGE_OF_TRUTH_DIVINE":
                    a.Icon = VisageOfTruthIcon;
                    // VISAGE_OF_TRUTH registers on two unrelated events. The pre-heal lambda
                    // returns its handler's result to the invoker. The OnCast lambda below it
                    // returns nothing.
                    a.OnCharacterPreHeal += (Character character, Artifact artifactInput, int healAmount, string associatedSkillKey, BattleManager battleManager) => { return OnPreHeal_VisageOfTruth(character, artifactInput, healAmount, associatedSkillKey, battleManager); };
                    a.OnCast += (characters, artifactInput, character, targets, skill, battlemanager) => { OnCast_VisageOfTruth(characters, artifactInput, character, targets, skill, battlemanager); };
                    break;
                case "GIFT_OF_TEARS":
                    a.Icon = GiftOfTearsIcon;
                    break;
                case "HARBINGER":
                    a.Icon = TheHarbringerIcon;
                    a.OnAddCurrentBonus += (artifactInput, quality, saveInfo) => { OnAddCurrentBonus_Harbinger(artifactInput, quality, saveInfo); };
                    break;
                case "INTERROGATOR":
                    a.Icon = TheInterrogatorIcon;
                    // OnAttack handlers receive seven arguments: the character collection, the
                    // artifact, the acting character, the targets, the damage, the battle manager
                    // and the damage data. OnCrit, OnNonCrit, OnBlock and the post-take-damage
                    // events follow this same seven-value order.
                    a.OnAttack += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnAttack_Interrogator(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    break;
                case "TAINTED":
                case "TAINTED_DIVINE":
                    a.Icon = TheTaintedIcon;
                    // OnHeal passes the character collection, the artifact, the healed amount, the
                    // key of the skill involved and the battle manager. The TAINTED pair shares
                    // this one handler.
                    a.OnHeal += (characters, artifactInput, healedAmount, skillKey, battleManager) => { OnHeal_Tainted(characters, artifactInput, healedAmount, skillKey, battleManager); };
                    break;
                case "THUNDERCLOUD":
                case "THUNDERCLOUD_DIVINE":
                    a.Icon = ThunderCloudIcon;
                    break;
                case "NETHERLIGHT":
                case "NETHERLIGHT_DIVINE":
                    a.Icon = NetherlightIcon;
                    // NETHERLIGHT and NETHERLIGHT_DIVINE share this OnCast subscription because
                    // their labels are stacked over a single body.
                    a.OnCast += (characters, artifactInput, character, targets, skill, battlemanager) => { OnCast_Netherlight(characters, artifactInput, character, targets, skill, battlemanager); };
                    break;
                case "UNSHAKEN_STANCE":
                    a.Icon = UnShakenedStanceIcon;
                    break;
                case "WILD_FIRE":
                    a.Icon = WildFireicon;
                    // WILD_FIRE attaches only an OnEquip handler, so its effect hooks in when the
                    // artifact is equipped rather than during combat events.
                    a.OnEquip += (artifactInput, quality, saveInfo) => { OnEquip_WildFire(artifactInput, quality, saveInfo); };
                    break;
                case "DELAYED_REDEMPTION":
                    a.Icon = DelayedRedemptionIcon;
                    break;
                case "THE_CHALLENGER":
                    a.Icon = TheChallengerIcon;
                    break;
                case "ELECTRIC_PURIFICATION":
                    a.Icon = ElectricPurificationIcon;
                    break;
                // This separate case has the same body as the ELECTRIC_PURIFICATION case above. It
                // behaves exactly as if both labels were stacked over one body.
                case "ELECTRIC_PURIFICATION_NORMAL":
                    a.Icon = ElectricPurificationIcon;
                    break;
                case "HALLOWED_CROWN":
                    a.Icon = HallowedMindIcon;
                    break;
                case "ANGEL_TUNE":
                    a.Icon = AngelTuneIcon;
                    break;
                case "OVERGROWTH":
                    a.Icon = OvergrowthIcon;
                    break;
                case "SCORPION":
                    a.Icon = ScorpionIcon;
                    break;
                case "THE_LOST_TREASURE":
                    a.Icon = TheLostTreasureIcon;
                    break;
                case "HOPELESS_SPIRAL":
                    a.Icon = HopelessSpiralIcon;
                    // HOPELESS_SPIRAL uses OnCast, whose six arguments are the character
                    // collection, the artifact, the caster, the targets, the skill and the battle
                    // manager.
                    a.OnCast += (characters, artifactInput, character, targets, skill, battlemanager) => { OnCast_HopelessSpiral(characters, artifactInput, character, targets, skill, battlemanager); };
                    break;
                case "GARGOYLE":
                    a.Icon = TheGargoyleIcon;
                    // GARGOYLE hooks into OnAttack with its own handler method, so it receives the
                    // same seven attack values in the order used by every OnAttack lambda in this
                    // switch.
                    a.OnAttack += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnAttack_Gargoyle(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    break;
                case "DISPERSION":
                    a.Icon = DispersionIcon;
                    a.OnEquip += (artifactInput, quality, saveInfo) => { OnEquip_Dispersion(artifactInput, quality, saveInfo); };
                    break;
                case "ENCHANTED_FLAMESTONE":
                    a.Icon = EnchantedFlamestoneIcon;
                    break;
                case "EARTH_BARRICADE":
                    a.Icon = EarthBarricadeIcon;
                    // OnHealthChange passes only the character, the artifact and the new health
                    // value. It carries no battle manager, so a handler on this event gets no
                    // battle context from its arguments.
                    a.OnHealthChange += (character, artifactInput, health) => { OnHealthChange_EarthBarricade(character, artifactInput, health); };
                    break;
                case "TORRENTS_OF_ELEMENTS":
                    a.Icon = TorrentOfElementsIcon;
                    break;
                case "MERLIN_GIFT":
                    a.Icon = MerlinGiftIcon;
                    // OnPostTakeDamage passes the character collection, the artifact, the
                    // attacker, the target, the damage, the battle manager and the damage data.
                    // This is the same seven-value shape as OnAttack, with the attacker and target
                    // in the middle.
                    a.OnPostTakeDamage += (characters, artifactInput, attacker, target, damage, battlemanager, damageData) => { OnPostTakeDamage_MerlinGift(characters, artifactInput, attacker, target, damage, battlemanager, damageData); };
                    break;
                case "MINOTAUR_FACEGUARD":
                    a.Icon = MinotaurFaceguardIcon;
                    a.OnEquip += (artifactInput, quality, saveInfo) => { OnEquip_MinotaruFaceguard(artifactInput, quality, saveInfo); };
                    break;
                case "THUNDER_TORRENT":
                    a.Icon = ThunderTorrentIcon;
                    break;
                case "TOWER_OF_FEAR":
                    a.Icon = TowerofFearIcon;
                    a.OnPostTakeDamage += (characters, artifactInput, attacker, target, damage, battlemanager, damageData) => { OnPostTakeDamage_TowerOfFear(characters, artifactInput, attacker, target, damage, battlemanager, damageData); };
                    break;
                // Unlike the stacked pairs, the divine key has its own case and subscribes a
                // separate handler method. Its behaviour can therefore differ from the plain
                // key's, while both cases assign the same icon.
                case "TOWER_OF_FEAR_DIVINE":
                    a.Icon = TowerofFearIcon;
                    a.OnPostTakeDamage += (characters, artifactInput, attacker, target, damage, battlemanager, damageData) => { OnPostTakeDamage_TowerOfFearDivine(characters, artifactInput, attacker, target, damage, battlemanager, damageData); };
                    break;
                case "MAELSTROM":
                    a.Icon = MaelstromIcon;
                    // OnManaSpent places its arguments in a different order from most events here:
                    // the amount of mana spent comes first, then the skill key, the artifact and
                    // the battle manager. This lambda is an expression body without braces, which
                    // forwards the call the same way the braced lambdas do.
                    a.OnManaSpent += ((int manaSpent, string associatedSkillKey, Artifact artifactInput, BattleManager battleManager) => OnManaSpent_MaelStrom(manaSpent, associatedSkillKey, artifactInput, battleManager));
                    break;
                case "MAELSTROM_DIVINE":
                    a.Icon = MaelstromIcon;
                    // The divine variant keeps the shared icon but points OnManaSpent at its own
                    // method.
                    a.OnManaSpent += ((int manaSpent, string associatedSkillKey, Artifact artifactInput, BattleManager battleManager) => OnManaSpent_MaelStromDivine(manaSpent, associatedSkillKey, artifactInput, battleManager));
                    break;
                case "THE_LICH":
                    a.Icon = TheLichIcon;
                    break;

                case "DEMONIC_RING":
                    a.Icon = DemonicRingIcon;
                    // OnBattleTimeProc orders its arguments as the character collection, the
                    // character, the targets, then the artifact, then the battle manager. The
                    // artifact sits fourth here, unlike the events where it comes second. A new
                    // handler for this event must follow this order.
                    a.OnBattleTimeProc += (characters, character, targets, artifactInput, battlemanager) => { OnBattleProc_DemonicRing(characters, character, targets, artifactInput, battlemanager); };
                    break;
                case "ADAPTATION":
                case "ADAPTATION_DIVINE":
                    a.Icon = AdaptationIcon;
                    break;
                case "PURIST_HEART":
                    a.Icon = PuristHearIcon;
                    break;
                case "WICKED_WING":
                    a.Icon = WickedWingIcon;
                    // WICKED_WING subscribes to two events on the same artifact. Its attack
                    // handler and its engage handler are separate methods that run whenever their
                    // own event is raised.
                    a.OnAttack += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnAttack_WickedWing(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    a.OnEngage += (characters, artifactInput, battleManager) => { OnEngage_WickedWing(characters, artifactInput, battleManager); };
                    break;
                case "BLIGHTSPORE":
                    a.Icon = BlightsporeIcon;
                    break;
                case "DIVINITY":
                    a.Icon = DivinityIcon;
                    break;
                case "MIRAGE":
                    a.Icon = MirageIcon;
                    break;
                case "VANQUISHER":
                    a.Icon = VanquisherIcon;
                    break;
                case "THE_TITAN":
                    a.Icon = TheTitanIcon;
                    break;
                case "LUMINARY":
                    a.Icon = LuminaryIcon;
                    break;
                case "THUNDERCRACK":
                    a.Icon = ThundercrackIcon;
                    break;
                case "PUTRIDITY":
                    a.Icon = PutridityIcon;
                    break;
                case "LEECH":
                    a.Icon = LeechIcon;
                    a.OnAttack += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnAttack_Leech(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    break;
                case "AMBIENCE":
                    a.Icon = AmbienceIcon;
                    break;
                case "THE_HOLY_FLAME":
                case "THE_HOLY_FLAME_DIVINE":
                    a.Icon = TheHolyFlameIcon;
                    // The HOLY_FLAME pair registers on both OnEquip and OnHeal. The stacked labels
                    // give the plain and divine keys both handlers.
                    a.OnEquip += (artifactInput, quality, saveInfo) => { OnEquip_HolyFlame(artifactInput, quality, saveInfo); };
                    a.OnHeal += (characters, artifactInput, healedAmount, skillKey, battleManager) => { OnHeal_HolyFlame(characters, artifactInput, healedAmount, skillKey, battleManager); };
                    break;
                case "TRANQUIL_SPHERE":
                    a.Icon = TranquilShpereIcon;
                    break;
                // The body of this divine case matches the TRANQUIL_SPHERE case above line for
                // line, so the two keys behave the same as stacked labels would.
                case "TRANQUIL_SPHERE_DIVINE":
                    a.Icon = TranquilShpereIcon;
                    break;
                case "HONOR":
                    a.Icon = HonorIcon;
                    a.OnBlock += (characters, artifactInput, attacker, target, damage, battleManager, damageData) => { OnBlock_Honor(characters, artifactInput, attacker, target, damage, battleManager, damageData); };
                    break;
                case "HONOR_DIVINE":
                    a.Icon = HonorIcon;
                    // HONOR_DIVINE keeps the HONOR icon but blocks through OnBlock_HonorDivine
                    // instead of OnBlock_Honor.
                    a.OnBlock += (characters, artifactInput, attacker, target, damage, battleManager, damageData) => { OnBlock_HonorDivine(characters, artifactInput, attacker, target, damage, battleManager, damageData); };
                    break;
                case "LIGHTNING_APPRENTICE":
                    a.Icon = LightningApprenticeIcon;
                    break;
                case "THE_FAITHFUL":
                case "THE_FAITHFUL_DIVINE":
                    a.Icon = TheFaithfulIcon;
                    // THE_FAITHFUL and its divine key share this battle-time handler. The lambda
                    // keeps the event's own order, with the artifact fourth.
                    a.OnBattleTimeProc += (characters, character, targets, artifactInput, battlemanager) => { OnBattleProc_TheFaithful(characters, character, targets, artifactInput, battlemanager); };
                    break;
                case "CHAOS_SONG":
                case "CHAOS_SONG_DIVINE":
                    a.Icon = ChaosSongIcon;
                    a.OnCast += (characters, artifactInput, character, targets, skill, battlemanager) => { OnCast_ChaosSong(characters, artifactInput, character, targets, skill, battlemanager); };
                    break;
                case "FLAME_RUNNER":
                    a.Icon = FlameRunnerIcon;
                    a.OnPostTakeDamage += (characters, artifactInput, attacker, target, damage, battlemanager, damageData) => { OnPostTakeDamage_FlameRunner(characters, artifactInput, attacker, target, damage, battlemanager, damageData); };
                    break;
                case "DEFIANCE":
                    a.Icon = StewardOfDefianceIcon;
                    break;
                case "ORRA_HAMMER":
                    a.Icon = OrraHammerIcon;
                    break;
                case "MEVOR_DAGGER":
                    a.Icon = MevorDaggerIcon;
                    break;
                case "EDWIN_STAFF":
                    a.Icon = EdwinStaffIcon;
                    break;
                case "INFECTED_STRIKER":
                    a.Icon = InfectedStrikerIcon;
                    a.OnAttack += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnAttack_InfectedStriker(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    break;
                case "RECREATION":
                    a.Icon = RecreationIcon;
                    break;

                case "FAVOR_OF_LIGHT":
                    a.Icon = FavorOfLightIcon;
                    // FAVOR_OF_LIGHT reacts only to OnCast.
                    a.OnCast += (characters, artifactInput, character, targets, skill, battlemanager) => { OnCast_FavorOfLight(characters, artifactInput, character, targets, skill, battlemanager); };
                    break;

                case "EMPTY_VOID":
                    a.Icon = EyeOfTheEmptyVoidIcon;
                    a.OnAttack += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnAttack_EyeOfVoid(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    break;
                case "FORESIGHT":
                    a.Icon = ForesightIcon;
                    break;
                case "SYNERGY":
                    a.Icon = SynergyIcon;
                    a.OnCast += (characters, artifactInput, character, targets, skill, battlemanager) => { OnCast_Synergy(characters, artifactInput, character, targets, skill, battlemanager); };
                    break;
                case "INEVITABLE_FATE":
                    a.Icon = InevitableFateIcon;
                    break;
                case "DANCING_FENCER":
                    a.Icon = DancingFencerIcon;
                    // DANCING_FENCER is wired to three events: equip, current-bonus calculation
                    // and block. Each event calls its own method, and the subscriptions are
                    // independent of one another.
                    a.OnEquip += (artifactInput, quality, saveInfo) => { OnEquip_DancingFencer(artifactInput, quality, saveInfo); };
                    a.OnAddCurrentBonus += (artifactInput, quality, saveInfo) => { OnAddCurrentBonus_DancingFencer(artifactInput, quality, saveInfo); };
                    a.OnBlock += (characters, artifactInput, attacker, target, damage, battleManager, damageData) => { OnBlock_DancingFencer(characters, artifactInput, attacker, target, damage, battleManager, damageData); };
                    break;
                case "OMEN":
                    a.Icon = OmenIcon;
                    break;
                case "STORMGUARD_BATTLEPLATE":
                    a.Icon = StormguardBattleplateIcon;
                    // OnPreTakeDamageRef handlers return a value, which the lambda passes back
                    // from the handler method. This event takes four arguments: the character, the
                    // artifact, the damage data and the battle manager. It is a different event
                    // from OnPreTakeDamage, which has seven arguments and whose handlers return
                    // nothing.
                    a.OnPreTakeDamageRef += (character, artifactInput, damageData, battleManager) => { return OnPretakeDamageRef_StormGuardBattlePlate(character, artifactInput, damageData, battleManager); };
                    break;
                case "SURGE_OF_CLARITY":
                    a.Icon = SurgeOfClarityIcon;
                    // OnEffectStart passes the character, the effect that started, the artifact
                    // and the battle manager. OnEffectEnd further down uses the same four-value
                    // order.
                    a.OnEffectStart += (character, effect, artifactInput, battleManager) => { OnEffectStart_SurgeOfClarity(character, effect, artifactInput, battleManager); };
                    break;
                case "DEATHRAZE":
                case "DEATHRAZE_DIVINE":
                    a.Icon = DeathrazeIcon;
                    a.OnAttack += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnAttack_DeathRaze(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    break;
                case "AURAMANCER_STONE":
                case "AURAMANCER_STONE_DIVINE":
                    a.Icon = AuramancerStoneIcon;
                    // AURAMANCER_STONE subscribes a start handler, an end handler and an engage
                    // handler. The stacked labels give the divine key the same three
                    // subscriptions.
                    a.OnEffectStart += (character, effect, artifactInput, battleManager) => { OnEffectStart_AuraMancerStone(character, effect, artifactInput, battleManager); };
                    a.OnEffectEnd += (character, effect, artifactInput, battlemanager) => { OnEffectEnd_AuraMancerStone(character, effect, artifactInput, battlemanager); };
                    a.OnEngage += (characters, artifactInput, battleManager) => { OnEngage_VigorAura(characters, artifactInput, battleManager); };
                    break;
                case "ENIGMA":
                    a.Icon = EnigmaIcon;
                    a.OnBattleTimeProc += (characters, character, targets, artifactInput, battlemanager) => { OnBattleProc_Enigma(characters, character, targets, artifactInput, battlemanager); };
                    break;
                case "THE_CORRUPTED":
                case "THE_CORRUPTED_DIVINE":
                    a.Icon = TheCorruptedIcon;
                    // The corrupted pair subscribes to OnEngage through a handler method whose
                    // name differs from the key. The lambda forwards the engage arguments to it
                    // unchanged.
                    a.OnEngage += (characters, artifactInput, battleManager) => { OnEngage_SanguineAura(characters, artifactInput, battleManager); };
                    break;
                case "STARGAZER":
                    a.Icon = StarGazerIcon;
                    a.OnEquip += (artifactInput, quality, saveInfo) => { OnEquip_StarGazers(artifactInput, quality, saveInfo); };
                    a.OnAttack += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnAttack_StarGazer(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    break;
                // This divine case repeats the STARGAZER case's body exactly, including both
                // handler methods, so the two keys behave the same.
                case "STARGAZER_DIVINE":
                    a.Icon = StarGazerIcon;
                    a.OnEquip += (artifactInput, quality, saveInfo) => { OnEquip_StarGazers(artifactInput, quality, saveInfo); };
                    a.OnAttack += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnAttack_StarGazer(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    break;
                case "ILLUMINA":
                case "ILLUMINA_DIVINE":
                    a.Icon = IllumiaIcon;
                    a.OnCast += (characters, artifactInput, character, targets, skill, battlemanager) => { OnCast_Illumia(characters, artifactInput, character, targets, skill, battlemanager); };
                    break;
                case "VAMPRIC_CHEST":
                case "VAMPRIC_CHEST_DIVINE":
                    a.Icon = VampricChestGuardIcon;
                    a.OnAttack += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnAttack_VampricChestGuard(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    break;
                case "WINDSTALKER":
                    a.Icon = WindstalkerIcon;
                    break;
                case "WOEFUL_SILVER":

                    a.Icon = WoefulSilverIcon;
                    // OnGetBaseAttackDamage handlers return a value, and this lambda passes it
                    // back from the handler. The event passes the artifact, the attacker, the
                    // damage, an element value and the battle manager, with the artifact first.
                    a.OnGetBaseAttackDamage += (artifactInput, attacker, damage, element, battleManager) => { return OnGetBaseAttackDamage_WoefulSilver(artifactInput, attacker, damage, element, battleManager); };
                    break;
                case "APPRENT_COMP":
                    a.Icon = ApprenticeCompendiumIcon;
                    a.OnEquip += (artifactInput, quality, saveInfo) => { OnEquip_ApprenticeComp(artifactInput, quality, saveInfo); };
                    break;
                case "UNBREAKABLE_WILL":
                    a.Icon = UnbreakableWillIcon;
                    // UNBREAKABLE_WILL subscribes a handler for when an effect starts and a
                    // matching one for when an effect ends.
                    a.OnEffectStart += (character, effect, artifactInput, battleManager) => { OnEffectStart_UnbreakableWill(character, effect, artifactInput, battleManager); };
                    a.OnEffectEnd += (character, effect, artifactInput, battlemanager) => { OnEffectEnd_UnbreakableWill(character, effect, artifactInput, battlemanager); };
                    break;
                case "DEVIL_TAIL":
                    a.Icon = DevilTailIcon;
                    // OnHealCrit uses the same five-value shape as OnHeal: the character
                    // collection, the artifact, the healed amount, the skill key and the battle
                    // manager.
                    a.OnHealCrit += (characters, artifactInput, healedAmount, associatedSkillKey, battleManager) => { OnHealCrit_DevilTail(characters, artifactInput, healedAmount, associatedSkillKey, battleManager); };
                    break;
                case "GLUTTONY":
                    a.Icon = GluttonyIcon;
                    break;
                case "INNER_PEACE":
                    a.Icon = InnerPeaceIcon;
                    break;
                case "OVERFLOWING_CHAOS":
                    a.Icon = OverflowingChaosIcon;
                    a.OnEquip += (artifactInput, quality, saveInfo) => { OnEquip_Overflowing_Chaos(artifactInput, quality, saveInfo); };
                    break;
                case "SILENT_SHADOW":
                    a.Icon = SilentShadowIcon;
                    break;
                case "DELEGATION":
                    a.Icon = DelegationIcon;
                    a.OnEquip += (artifactInput, quality, saveInfo) => { OnEquip_Delegation(artifactInput, quality, saveInfo); };
                    // DELEGATION combines an OnEquip handler with an OnAttack handler on the same
                    // artifact.
                    a.OnAttack += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnAttack_Delegation(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    break;
                case "SHROUD":
                    a.Icon = ShroudIcon;
                    a.OnBlock += (characters, artifactInput, attacker, target, damage, battleManager, damageData) => { OnBlock_Shroud(characters, artifactInput, attacker, target, damage, battleManager, damageData); };
                    break;
                case "UMBRA_LIGHTNING":
                    a.Icon = UmbraLightningIcon;
                    a.OnCast += (characters, artifactInput, character, targets, skill, battlemanager) => { OnCast_UmbraLightning(characters, artifactInput, character, targets, skill, battlemanager); };
                    // UMBRA_LIGHTNING subscribes to both OnCast and OnHeal, using a separate
                    // method for each.
                    a.OnHeal += (characters, artifactInput, healedAmount, skillKey, battleManager) => { OnHeal_UmbraLightning(characters, artifactInput, healedAmount, skillKey, battleManager); };
                    break;
                case "REDEMPTION":
                    a.Icon = RedemptionIcon;
                    break;
                case "LATE_SPRING":
                    a.Icon = LateSpring;
                    break;
                case "PURITY":
                    a.Icon = PurityIcon;
                    a.OnEngage += (characters, artifactInput, battleManager) => { OnEngage_Purity(characters, artifactInput, battleManager); };
                    // PURITY subscribes to OnEngage and OnAttack, using separate methods.
                    a.OnAttack += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnAttack_Purity(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    break;
                case "SERPANT_CLAW":
                    a.Icon = SerpantHideIcon;
                    a.OnCast += (characters, artifactInput, character, targets, skill, battlemanager) => { OnCast_SerpantClaw(characters, artifactInput, character, targets, skill, battlemanager); };
                    break;
                case "ZEALOUS_CRUSADE":
                    a.Icon = ZealousCrusadeIcon;
                    break;
                case "FORTUNE_WILD":
                case "FORTUNE_WILD_DIVINE":
                    a.Icon = FortuneoftheWildIcon;
                    // FORTUNE_WILD and its divine key share one OnGetBaseAttackDamage handler, and
                    // the lambda passes back the handler's return value.
                    a.OnGetBaseAttackDamage += (artifactInput, attacker, damage, element, battleManager) => { return OnGetBaseAttackDamage_FortuneOfTheWild(artifactInput, attacker, damage, element, battleManager); };
                    break;
                case "LIFE_EDGE":
                    a.Icon = LifeEdgeIcon;
                    break;
                case "RIGHTEOUS_MIGHT":
                case "RIGHTEOUS_MIGHT_DIVINE":
                    a.Icon = RighteousMightIcon;
                    break;
                case "FIERY_SOUL":
                    a.Icon = FierySoulIcon;
                    break;
                case "VALYIRE":
                    a.Icon = ValkyireIcon;
                    break;
                case "DEATH_BARGAIN":
                case "DEATH_BARGAIN_DIVINE":
                    a.Icon = DeathBargainIcon;
                    // Both DEATH_BARGAIN keys subscribe the same OnEquip method through the
                    // stacked labels.
                    a.OnEquip += (artifactInput, quality, saveInfo) => { OnEquip_DeathBargin(artifactInput, quality, saveInfo); };
                    break;
                case "INSIGHT":
                    a.Icon = InsightIcon;
                    a.OnHealCrit += (characters, artifactInput, healedAmount, associatedSkillKey, battleManager) => { OnHealCrit_Insight(characters, artifactInput, healedAmount, associatedSkillKey, battleManager); };
                    break;
                case "DREAMSHADOW":
                case "DREAMSHADOW_DIVINE":
                    a.Icon = DreamshadowIcon;
                    // The DREAMSHADOW pair shares one base-damage handler whose result the lambda
                    // returns.
                    a.OnGetBaseAttackDamage += (artifactInput, attacker, damage, element, battleManager) => { return OnGetBaseAttackDamage_DreamShadow(artifactInput, attacker, damage, element, battleManager); };
                    break;
                case "THIEF_KILT":
                    a.Icon = ThiefKiltIcon;
                    break;
                case "AZURE_FEATHER":
                    a.Icon = AzureIcon;
                    break;
                case "GROWING_THOUGHTS":
                    a.Icon = SeveranceIcon;
                    a.OnEquip += (artifactInput, quality, saveInfo) => { OnEquip_GrowingThoughts(artifactInput, quality, saveInfo); };
                    break;
                case "BOLSTER":
                case "BOLSTER_DIVINE":
                    a.OnCast += (characters, artifactInput, character, targets, skill, battlemanager) => { OnCast_Bolster(characters, artifactInput, character, targets, skill, battlemanager); };
                    break;
                case "GHOST":
                    a.Icon = GhostIcon;
                    break;
                case "REACTIVE_ARMOR":
                    a.Icon = ReactiveArmorIcon;
                    // REACTIVE_ARMOR and REACTIVE_ARMOR_DIVINE keep separate cases with separate
                    // post-damage methods, and both use the same icon.
                    a.OnPostTakeDamage += (characters, artifactInput, attacker, target, damage, battlemanager, damageData) => { OnPostTakeDamage_ReactiveArmor(characters, artifactInput, attacker, target, damage, battlemanager, damageData); };
                    break;
                case "REACTIVE_ARMOR_DIVINE":
                    a.Icon = ReactiveArmorIcon;
                    a.OnPostTakeDamage += (characters, artifactInput, attacker, target, damage, battlemanager, damageData) => { OnPostTakeDamage_ReactiveArmorDivine(characters, artifactInput, attacker, target, damage, battlemanager, damageData); };
                    break;
                case "CHILLED_MAUL":
                case "CHILLED_MAUL_DIVINE":
                    a.Icon = ChilledMaulIcon;
                    a.OnAttack += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnAttack_ChilledMaul(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    break;
                case "SCULPTOR_OF_SUN":
                    a.Icon = SculptorOfTheSunIcon;
                    a.OnCast += (characters, artifactInput, character, targets, skill, battlemanager) => { OnCast_SculpterOfTheSun(characters, artifactInput, character, targets, skill, battlemanager); };
                    break;
                case "SCULPTOR_OF_SUN_DIVINE":
                    a.Icon = SculptorOfTheSunIcon;
                    // SCULPTOR_OF_SUN_DIVINE uses its own OnCast method rather than the plain
                    // key's method.
                    a.OnCast += (characters, artifactInput, character, targets, skill, battlemanager) => { OnCast_SculpterOfTheSunDivine(characters, artifactInput, character, targets, skill, battlemanager); };
                    break;
                case "GIFT_OF_MOON":
                    a.Icon = GiftOfTheMoonIcon;
                    break;
                case "PEACESONG":
                    a.Icon = PeacesongIcon;
                    a.OnAttack += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnAttack_Peacesong(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    a.OnCast += (characters, artifactInput, character, targets, skill, battlemanager) => { OnCast_Peacesong(characters, artifactInput, character, targets, skill, battlemanager); };
                    break;
                case "PEACESONG_DIVINE":
                    a.Icon = PeacesongIcon;
                    // This divine case subscribes the same two methods as PEACESONG, so apart from
                    // whatever the artifact's own data holds, the two keys are wired identically.
                    a.OnAttack += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnAttack_Peacesong(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    a.OnCast += (characters, artifactInput, character, targets, skill, battlemanager) => { OnCast_Peacesong(characters, artifactInput, character, targets, skill, battlemanager); };
                    break;
                case "MALICE":
                case "MALICE_DIVINE":
                    a.Icon = MaliceIcon;
                    // The MALICE pair shares one post-damage handler. The lambda names its
                    // parameter battleManager where similar lambdas use battlemanager, which
                    // changes nothing because lambda parameter names are local to the lambda.
                    a.OnPostTakeDamage += (characters, artifactInput, attacker, target, damage, battleManager, damageData) => { OnPostTakeDamage_Malice(characters, artifactInput, attacker, target, damage, battleManager, damageData); };
                    break;
                case "HEART_STOPPER":
                    a.Icon = TheHeartStopperIcon;
                    break;
                case "SOULESS_BEACON":
                    a.Icon = SoullessBeaconIcon;
                    a.OnPreTakeDamageRef += (character, artifactInput, damageData, battleManager) => { return OnPretakeDamageRef_SoulessBeacon(character, artifactInput, damageData, battleManager); };
                    break;
                case "FLOURISH":
                    a.Icon = FlourishIcon;
                    a.OnEffectStart += (character, effect, artifactInput, battleManager) => { OnEffectStart_Flourish(character, effect, artifactInput, battleManager); };
                    // FLOURISH combines an OnEffectStart handler with an OnCharacterPreHeal
                    // handler whose returned value the lambda passes back to the invoker.
                    a.OnCharacterPreHeal += (Character character, Artifact artifactInput, int healAmount, string associatedSkillKey, BattleManager battleManager) => { return OnPreHeal_Flourish(character, artifactInput, healAmount, associatedSkillKey, battleManager); };
                    break;
                case "RECKONING_LANTERN":
                    a.Icon = LanternofReckoningIcon;
                    a.OnEquip += (artifactInput, quality, saveInfo) => { OnEquip_ReckoningLantern(artifactInput, quality, saveInfo); };
                    a.OnAttack += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnAttack_ReckoningLantern(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    break;
                case "HOLLOWED_CORE":
                    a.Icon = HollowedCoreIcon;
                    break;
                // This case has the same body as HOLLOWED_CORE just above, so both keys get the
                // same icon and neither gets a handler from this loop.
                case "HOLLOWED_CORE_NORMAL":
                    a.Icon = HollowedCoreIcon;
                    break;
                case "KILT_SPRING":
                    a.Icon = GridleofSpringIcon;
                    a.OnEffectStart += (character, effect, artifactInput, battleManager) => { OnEffectStart_KiltOfSpring(character, effect, artifactInput, battleManager); };
                    break;
                case "BLACK_ICE":
                case "BLACK_ICE_DIVINE":
                    a.Icon = BlackIceIcon;
                    // OnCrit takes the same seven values as OnAttack. The BLACK_ICE pair shares
                    // this handler through the stacked labels.
                    a.OnCrit += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnCrit_BlackIce(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    break;
                case "RADIANT_PRIDE":
                    a.Icon = RadiantPrideIcon;
                    a.OnAddCurrentBonus += (artifactInput, quality, saveInfo) => { OnAddCurrentBonus_RadiantPride(artifactInput, quality, saveInfo); };
                    break;
                case "DIVIDED_JUSTICE":
                    a.Icon = DividedJusticeIcon;
                    a.OnEquip += (artifactInput, quality, saveInfo) => { OnEquip_DividedJustice(artifactInput, quality, saveInfo); };
                    break;
                case "STAR_GRASPS":
                    a.Icon = StarGraspsIcon;
                    a.OnCast += (characters, artifactInput, character, targets, skill, battlemanager) => { OnCast_StarGrasp(characters, artifactInput, character, targets, skill, battlemanager); };
                    break;
                case "LIFEMENDER":
                    a.Icon = LifemenderIcon;
                    a.OnAttack += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnAttack_Lifemender(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    break;
                case "THE_OMINOUS_ONE":
                    a.Icon = TheOminousOneIcon;
                    a.OnEquip += (artifactInput, quality, saveInfo) => { OnEquip_TheOminousOne(artifactInput, quality, saveInfo); };
                    // THE_OMINOUS_ONE wires an equip handler and an attack handler, each a
                    // separate method.
                    a.OnAttack += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnAttack_TheOminousOne(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    break;
                case "DRACULA_WILL":
                    a.Icon = DraculaWillIcon;
                    break;
                case "MIASMA":
                    a.Icon = MiasmaIcon;
                    break;
                case "LOYALTY":
                    a.Icon = LoyaltyIcon;
                    a.OnBattleTimeProc += (characters, character, targets, artifactInput, battlemanager) => { OnBattleProc_Loyalty(characters, character, targets, artifactInput, battlemanager); };
                    break;
                case "SCOURGEBORNE":
                    a.Icon = ScourgeborneIcon;
                    a.OnAttack += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnAttack_ScourgeBorne(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    break;
                case "PERSISTENCE":
                    a.Icon = PersistenceIcon;
                    break;
                case "TOXIC_MAKER_DIVINE":
                    a.Icon = ToxicMakeIcon;
                    break;
                case "SWORD_SUN_MOON_DIVINE":
                    a.Icon = SwordofSunMoonIcon;
                    // SWORD_SUN_MOON_DIVINE attaches OnAttack_SunMoonSword_Divine, while the plain
                    // SWORD_SUN_MOON case further down attaches OnAttack_SunMoonSword. Both assign
                    // the same icon.
                    a.OnAttack += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnAttack_SunMoonSword_Divine(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    break;
                case "UNHOLY_STEEL":
                    a.Icon = UnholySteelIcon;
                    break;
                case "EQUALITY":
                    a.Icon = EqualityIcon;
                    a.OnBlock += (characters, artifactInput, attacker, target, damage, battleManager, damageData) => { OnBlock_Equality(characters, artifactInput, attacker, target, damage, battleManager, damageData); };
                    break;
                case "SOLARFLARE":
                    a.Icon = SolarFlareIcon;

                    a.OnEquip += (artifactInput, quality, saveInfo) => { OnEquip_SolarFlare(artifactInput, quality, saveInfo); };
                    break;

                case "EDGE_OF_TIME":
                case "EDGE_OF_TIME_DIVINE":
                    a.Icon = EdgeofTimeIcon;
                    // EDGE_OF_TIME subscribes a pair of handlers, one for OnShield and one for
                    // OnUnShield. Both events pass the character collection, the artifact, the
                    // character, the target, the amount and the battle manager.
                    a.OnShield += (characters, artifactInput, character, target, amount, battleManager) => { OnShield_EdgeOfTime(characters, artifactInput, character, target, amount, battleManager); };
                    a.OnUnShield += (characters, artifactInput, character, target, amount, battleManager) => { OnUnShield_EdgeOfTime(characters, artifactInput, character, target, amount, battleManager); };
                    break;
                case "RUNE_FORGED_BLADE":
                    a.Icon = RuneForgedBladeIcon;
                    // The lambda's first parameter is named Characters with a capital C. Lambda
                    // parameter names are local, so this behaves the same as the other OnBlock
                    // subscriptions.
                    a.OnBlock += (Characters, artifactInput, attacker, target, damage, battleManager, damageData) => { OnBlock_RuneForgedBlade(Characters, artifactInput, attacker, target, damage, battleManager, damageData); };
                    break;
                case "RUNE_FORGED_BLADE_DIVINE":
                    a.Icon = RuneForgedBladeIcon;
                    a.OnBlock += (Characters, artifactInput, attacker, target, damage, battleManager, damageData) => { OnBlock_RuneForgedBladeDivine(Characters, artifactInput, attacker, target, damage, battleManager, damageData); };
                    break;
                case "ASHWOOD":
                    a.Icon = AshwoodIcon;
                    a.OnAttack += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnAttack_Ashwood(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    break;
                case "ASHWOOD_DIVINE":
                    a.Icon = AshwoodIcon;
                    // ASHWOOD_DIVINE uses its own attack method, while the icon is shared with
                    // ASHWOOD.
                    a.OnAttack += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnAttack_AshwoodDivine(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    break;
                case "OBSIDIAN_GLORY":
                    a.Icon = ObsidianGloryIcon;
                    a.OnEngage += (characters, artifactInput, battleManager) => { OnEngage_OBSIDIAN_GLORY(characters, artifactInput, battleManager); };
                    break;
                case "ESSENCE_SCULPTOR":
                    a.Icon = EssenceScuplotricon;
                    break;
                case "QUEEN_TRIBUTE":
                    a.Icon = TributeOfTheQueenIcon;
                    a.OnCast += (characters, artifactInput, character, targets, skill, battlemanager) => { OnCast_QueenTribute(characters, artifactInput, character, targets, skill, battlemanager); };
                    break;
                case "QUEEN_TRIBUTE_DIVINE":
                    a.Icon = TributeOfTheQueenIcon;
                    // QUEEN_TRIBUTE_DIVINE hooks into OnCrit, while the plain QUEEN_TRIBUTE case
                    // above hooks into OnCast. The two keys therefore react to different events,
                    // not just through different methods.
                    a.OnCrit += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnCrit_QueenTributeDivine(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    break;
                case "SWORD_SUN_MOON":
                    a.Icon = SwordofSunMoonIcon;
                    a.OnAttack += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnAttack_SunMoonSword(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    break;
                case "INFINITY":
                    a.Icon = InfinityIcon;
                    break;
                case "NIGHTKISS_DIVINE":
                    a.Icon = NightKissIcon;
                    // This divine key subscribes the same OnEquip method that the separate
                    // NIGHTKISS case further down subscribes, and both use the same icon.
                    a.OnEquip += (artifactInput, quality, saveInfo) => { OnEquip_NightKiss(artifactInput, quality, saveInfo); };
                    break;
                case "PROLONGED_PAIN":
                    a.Icon = ProlongedPainIcon;
                    a.OnEquip += (artifactInput, quality, saveInfo) => { OnEquip_ProlongedPain(artifactInput, quality, saveInfo); };
                    break;
                case "SPRINTER_OF_THE_FOREST":
                    a.Icon = SprinterOfTheFOrestIcon;
                    break;
                case "TEMPEST_FURY":
                    a.Icon = TempestFuryIcon;
                    a.OnCast += (characters, artifactInput, character, targets, skill, battlemanager) => { OnCast_TempestFury(characters, artifactInput, character, targets, skill, battlemanager); };
                    break;
                case "PRIMORDIAL_STEEL":
                    a.Icon = PrimoridalSteelIcon;
                    a.OnEquip += (artifactInput, quality, saveInfo) => { OnEquip_PrimordialSteel(artifactInput, quality, saveInfo); };
                    break;
                case "INPURE_GLOBE":
                    a.Icon = InpureGlobeIcon;
                    break;
                case "TOLMON_CRUELTY_DIVINE":
                    a.Icon = TolmonCrueltyIcon;
                    break;
                case "ANGUISH_DIVINE":
                    a.Icon = AnguishIcon;
                    a.OnAttack += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnAttack_Anguish(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    break;
                case "FROZEN_HELL":
                    a.Icon = FrozenHellIcon;
                    a.OnEquip += (artifactInput, quality, saveInfo) => { OnEquip_FrozenHell(artifactInput, quality, saveInfo); };
                    break;
                case "RAMPAGE_DIVINE":
                    a.Icon = RampageIcon;
                    a.OnCrit += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnCrit_Rampage(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    // RAMPAGE_DIVINE registers one handler for critical hits and another for
                    // non-critical hits. This is the same pair of methods that the plain RAMPAGE
                    // case further down registers.
                    a.OnNonCrit += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnNonCrit_Rampage(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    break;
                case "REVENGE":
                    a.Icon = RevengeIcon;
                    // OnPreTakeDamage has seven arguments, with the attacker and target in the
                    // middle, and its handlers return nothing. Here the handler method's name uses
                    // a different verb than the event's name.
                    a.OnPreTakeDamage += (characters, artifactInput, attacker, target, damage, battlemanager, damageData) => { OnPreDamaged_Revenge(characters, artifactInput, attacker, target, damage, battlemanager, damageData); };
                    break;
                case "STARLIGHT":
                    a.Icon = StarlightIcon;
                    a.OnEquip += (artifactInput, quality, saveInfo) => { OnEquip_Starlight(artifactInput, quality, saveInfo); };
                    break;
                case "HELLSEDGE_DIVINE":
                    a.Icon = HellsEdgeIcon;
                    break;
                case "ALTERATION_OF_MINDS":
                    a.Icon = AlterationOfMindIcon;
                    break;
                case "TWISTED_BARGAIN":
                    a.Icon = TwistedBargainIcon;
                    // TWISTED_BARGAIN sends both OnCast and OnChannelTick to one method. This
                    // works because both events pass the same six arguments in the same order, so
                    // a cast and each channel tick run identical logic.
                    a.OnCast += (characters, artifactInput, character, targets, skill, battlemanager) => { OnCastOrChannelTick_TwistedBargain(characters, artifactInput, character, targets, skill, battlemanager); };
                    a.OnChannelTick += (characters, artifactInput, character, targets, skill, battlemanager) => { OnCastOrChannelTick_TwistedBargain(characters, artifactInput, character, targets, skill, battlemanager); };
                    break;
                case "THE_SUNWALKER":
                    a.Icon = TheSunwalkerIcon;
                    break;
                case "EXTRA_OFFERING":
                    a.Icon = ExtraOfferingIcon;
                    break;
                case "SUPERNOVA":
                    a.Icon = SuperNovaIcon;
                    a.OnEquip += (artifactInput, quality, saveInfo) => { OnEquip_SuperNova(artifactInput, quality, saveInfo); };
                    a.OnEngage += (characters, artifactInput, battleManager) => { OnEngage_SuperNova(characters, artifactInput, battleManager); };
                    break;
                case "SKELETON_SWORD_DIVINE":
                    a.Icon = SkeletonSwordIcon;
                    a.OnAttack += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnAttack_SkeletonSword(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    break;
                case "SHOOTING_STAR_DIVINE":
                    a.Icon = ShootingStarIcon;
                    break;
                case "STORMBRINGER_DIVINE":
                    a.Icon = StormBringerIcon;
                    a.OnAttack += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnAttack_StormBringer(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    break;
                case "ZOMBIFICATION":
                    a.Icon = ZombificationIcon;
                    a.OnEquip += (artifactInput, quality, saveInfo) => { OnEquip_Zombification(artifactInput, quality, saveInfo); };
                    break;
                case "VENOM":
                    a.Icon = VenomIcon;
                    a.OnEquip += (artifactInput, quality, saveInfo) => { OnEquip_Venom(artifactInput, quality, saveInfo); };
                    // OnEnemyPreDeath passes only the artifact, the enemy and the battle manager.
                    a.OnEnemyPreDeath += (artifactInput, enemy, battleManager) => { OnEnemyPreDeath_Venom(artifactInput, enemy, battleManager); };
                    break;
                case "SCALES_OF_THE_DEEP":
                    a.Icon = ScalesOfTheDeepIcon;
                    a.OnEquip += (artifactInput, quality, saveInfo) => { OnEquip_ScalesOfTheDeep(artifactInput, quality, saveInfo); };
                    break;
                case "INFUSED_MANTLE":
                    a.Icon = InfusedMantleIcon;
                    a.OnEngage += (characters, artifactInput, battleManager) => { OnEngage_InfusedMantle(characters, artifactInput, battleManager); };
                    a.OnHealthChange += (character, artifactInput, health) => { OnHealthChange_InfusedMantle(character, artifactInput, health); };
                    break;
                case "BONE_CHILL":
                    a.Icon = BoneChillIcon;
                    // OnEnemyPostTakeIceDamage passes seven values in this order: the current
                    // characters, the artifact, the damage source, the character, the damage
                    // amount, the battle manager and the damage data.
                    a.OnEnemyPostTakeIceDamage += (currentCharacters, artifactInput, damageSource, character, damageAmount, battleManager, damageData) => { OnEnemyPostTakeIceDamage_BoneChill(currentCharacters, artifactInput, damageSource, character, damageAmount, battleManager, damageData); };
                    break;
                case "TWISTER":
                    a.Icon = TwisterIcon;
                    a.OnCrit += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnCrit_Twister(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    break;
                case "TWISTER_DIVINE":
                    a.Icon = TwisterIcon;
                    a.OnCrit += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnCrit_Twister(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    break;
                case "STONE_OF_MADNESS":
                    a.Icon = StoneOfMadnessIcon;
                    a.OnEquip += (artifactInput, quality, saveInfo) => { OnEquip_StoneOfMadness(artifactInput, quality, saveInfo); };
                    break;
                case "S_CRYPT":
                    // These three keys take icons from map-style icon fields rather than
                    // item-style fields. No handlers are attached to them.
                    a.Icon = M_CryptMapIcon;
                    break;
                case "S_WAREHOUSE":
                    a.Icon = M_WarehouseMapIcon;
                    break;
                case "S_FIRELAND":
                    a.Icon = M_FirelandMapIcon;
                    break;
                case "SUN_REACH":
                    a.Icon = ReachOfTheSunIcon;
                    break;
                case "SERPANT_BLOOD":
                    a.Icon = SerpantBloodIcon;
                    // OnManaChange passes the current mana and the maximum mana first, then the
                    // artifact and the battle manager. SERPANT_BLOOD also subscribes an engage
                    // handler on the next line.
                    a.OnManaChange += (currentMana, maxMana, artifactInput, battlemanager) => { OnManaChange_SerpantBlood(currentMana, maxMana, artifactInput, battlemanager); };
                    a.OnEngage += (characters, artifactInput, battleManager) => { OnEngage_SerpantBlood(characters, artifactInput, battleManager); };
                    break;
                case "DARK_INTENT":
                    a.Icon = DarkIntentIcon;
                    break;
                case "PENANCE":
                    a.Icon = PenanceIcon;
                    a.OnCast += (characters, artifactInput, character, targets, skill, battlemanager) => { OnCast_Penance(characters, artifactInput, character, targets, skill, battlemanager); };
                    break;
                case "MANA_EATER":
                    a.Icon = ManaEaterIcon;
                    a.OnCast += (characters, artifactInput, character, targets, skill, battlemanager) => { OnCast_ManaEater(characters, artifactInput, character, targets, skill, battlemanager); };
                    break;
                case "SOUL_THUNDER":
                    a.Icon = SouloftheThunderIcon;
                    a.OnEquip += (artifactInput, quality, saveInfo) => { OnEquip_ThunderSoul(artifactInput, quality, saveInfo); };
                    break;
                case "EQUILIBRIUM":
                    a.Icon = EquilibriumIcon;
                    // EQUILIBRIUM listens to three element-specific post-damage events, one each
                    // for fire, ice and lightning, with a separate handler method for each
                    // element.
                    a.OnEnemyPostTakeFireDamage += (currentCharacters, artifactInput, damageSource, character, damageAmount, battleManager, damageData) => { OnEnemyPostTakeFireDamage_Equilibrium(currentCharacters, artifactInput, damageSource, character, damageAmount, battleManager, damageData); };
                    a.OnEnemyPostTakeIceDamage += (currentCharacters, artifactInput, damageSource, character, damageAmount, battleManager, damageData) => { OnEnemyPostTakeIceDamage_Equilibrium(currentCharacters, artifactInput, damageSource, character, damageAmount, battleManager, damageData); };
                    a.OnEnemyPostTakeLightningDamage += (currentCharacters, artifactInput, damageSource, character, damageAmount, battleManager, damageData) => { OnEnemyPostTakeLightningDamage_Equilibrium(currentCharacters, artifactInput, damageSource, character, damageAmount, battleManager, damageData); };
                    break;
                case "ELEMENTALIST":
                    a.Icon = ElementalistIcon;
                    break;
                case "SOUL_FORGE":
                    a.Icon = SoulForgeIcon;
                    a.OnAttack += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnAttack_SoulForge(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    break;
                case "INTERVENTION":
                    a.Icon = InterventionIcon;
                    // INTERVENTION subscribes to OnAddCurrentBonusLast, which is a separate event
                    // from OnAddCurrentBonus. The handler is called only where that event is
                    // raised.
                    a.OnAddCurrentBonusLast += (artifactInput, quality, saveInfo) => { OnAddCurrentBonusLast_Intervention(artifactInput, quality, saveInfo); };
                    break;
                case "INNER_FLAME":
                    a.Icon = InnerFlameIcon;
                    a.OnEngage += (characters, artifactInput, battleManager) => { OnEngage_InnerFlame(characters, artifactInput, battleManager); };
                    break;
                case "STARS_RECURVE":
                    a.Icon = StarRecurveIcon;
                    a.OnAddCurrentBonus += (artifactInput, quality, saveInfo) => { OnAddCurrentBonus_StarsRecurve(artifactInput, quality, saveInfo); };
                    break;
                case "STARS_RECURVE_DIVINE":
                    a.Icon = StarRecurveIcon;
                    a.OnAddCurrentBonus += (artifactInput, quality, saveInfo) => { OnAddCurrentBonus_StarsRecurveDivine(artifactInput, quality, saveInfo); };
                    break;
                case "THE_BUTCHER":
                    a.Icon = TheButcherIcon;
                    // The plain and divine butcher keys each have their own current-bonus method,
                    // and both use the same icon.
                    a.OnAddCurrentBonus += (artifactInput, quality, saveInfo) => { OnAddCurrentBonus_Butcher(artifactInput, quality, saveInfo); };
                    break;
                case "THE_BUTCHER_DIVINE":
                    a.Icon = TheButcherIcon;
                    a.OnAddCurrentBonus += (artifactInput, quality, saveInfo) => { OnAddCurrentBonus_ButcherDivine(artifactInput, quality, saveInfo); };
                    break;
                case "THE_PURIFIER":
                    a.Icon = ThePurifierIcon;
                    a.OnAttack += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnAttack_Purifier(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    break;
                case "THE_PURIFIER_DIVINE":
                    a.Icon = ThePurifierIcon;
                    a.OnAttack += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnAttack_PurifierDivine(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    break;
                case "MEDITATION":
                    a.Icon = MeditationIcon;
                    a.OnEngage += (characters, artifactInput, battleManager) => { OnEngage_Meditation(characters, artifactInput, battleManager); };
                    // MEDITATION pairs an engage handler with a health-change handler.
                    a.OnHealthChange += (character, artifactInput, health) => { OnHealthChange_Meditation(character, artifactInput, health); };
                    break;
                case "ANARCHY":
                case "ANARCHY_DIVINE":
                    a.Icon = AnarchyIcon;
                    a.OnCast += (characters, artifactInput, character, targets, skill, battlemanager) => { OnCast_Anarchy(characters, artifactInput, character, targets, skill, battlemanager); };
                    break;
                case "ENCHANTED_GLOVE":
                    a.Icon = EnchantedGloveIcon;
                    break;
                case "ENCHANTED_AXE":
                    a.Icon = EnchantedAxeIcon;
                    break;
                case "ENCHANTED_SHIELD":
                    a.Icon = EnchantedShieldIcon;
                    break;
                case "ENCHANTED_CHESTPLATE":
                    a.Icon = EnchantedChestPlateIcon;
                    break;
                case "TRIUNE_STONE":
                    a.Icon = TriuneStoneIcon;
                    a.OnEngage += (characters, artifactInput, battleManager) => { OnEngage_TriuneStone(characters, artifactInput, battleManager); };
                    break;
                case "FIRE_EMBLEM":
                    a.Icon = FireEmblemIcon;
                    a.OnCrit += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnCrit_FireEmblem(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    break;
                case "VOODOO_TOTEM":
                    a.Icon = VoodooTotemIcon;
                    // VOODOO_TOTEM subscribes only to OnEffectEnd and has no matching start
                    // handler.
                    a.OnEffectEnd += (character, effect, artifactInput, battlemanager) => { OnEffectEnd_VoodooTotem(character, effect, artifactInput, battlemanager); };
                    break;
                case "ELEMENTAL_GREATSTAFF":
                    a.Icon = ElementalGreatStaffIcon;
                    a.OnAddCurrentBonus += (artifactInput, quality, saveInfo) => { OnAddCurrentBonus_ElementalGreatstaff(artifactInput, quality, saveInfo); };
                    break;
                case "REINFORCED_HELM":
                    a.Icon = ReinforcedHelmIcon;
                    // The reinforced, fortified, simple, enchanted and corrupted equipment keys in
                    // this part of the switch assign an icon and nothing else. Adding a plain item
                    // of this kind needs just a case label and an icon assignment.
                    break;
                case "REINFORCED_BELT":
                    a.Icon = ReinforcedBeltIcon;
                    break;
                case "REINFORCED_SWORD":
                    a.Icon = ReinforcedSwordIcon;
                    break;
                case "REINFORCED_SHIELD":
                    a.Icon = ReinforcedShieldIcon;
                    break;
                case "REINFORCED_ARROW":
                    a.Icon = ReinforcedArrowIcon;
                    break;
                case "REINFORCED_CHESTPLATE":
                    a.Icon = ReinforcedChestplateIcon;
                    break;
                case "FROSTFIRE_ARMOR":
                    a.Icon = FrostfireArmorIcon;
                    break;
                case "BLACK_WAND":
                    a.Icon = BlackWandIcon;
                    break;
                case "FORTIFIED_BOW":
                    a.Icon = FortifiedBowIcon;
                    break;
                case "FORTIFIED_BOOT":
                    a.Icon = FortifiedBootIcon;
                    break;
                case "RIDDLE":
                    a.Icon = RiddleIcon;
                    // RIDDLE's OnCast subscription follows the standard six-argument cast shape.
                    a.OnCast += (characters, artifactInput, character, targets, skill, battlemanager) => { OnCast_Riddle(characters, artifactInput, character, targets, skill, battlemanager); };
                    break;
                case "LION_HEART":
                    a.Icon = LionHeartIcon;
                    break;
                case "FORTIFIED_BATTLEPLATE":
                    a.Icon = FortifiedBatteplateIcon;
                    break;
                case "FORTIFIED_LOOP":
                    a.Icon = FortifiedLoopIcon;

                    break;
                case "BLESSED_HELM":
                    a.Icon = BlessedHelmIcon;
                    break;
                case "TOXIC_MAKER":
                    a.Icon = ToxicMakeIcon;
                    break;
                case "COWL_OF_SACRED_HOPE":
                    a.Icon = CowlOfSacredHopeIcon;
                    break;
                case "VILE_GREATAXE":
                    a.Icon = VileGreatAxe;
                    break;
                case "HAUNTED_GAUNTLETS":
                    a.Icon = HauntedGauntletIcon;
                    break;
                case "PENETRATION":
                    a.Icon = PenetrtaionIcon;
                    break;
                case "SHAMANIC_CODEX":
                    a.Icon = ShamanicCodexIcon;
                    break;

                case "RESTORED_LEGWRAPS":
                    a.Icon = RestoredLegwrapsIcon;
                    break;
                case "STORMBRINGER":
                    a.Icon = StormBringerIcon;
                    // STORMBRINGER subscribes the same attack method as STORMBRINGER_DIVINE above,
                    // with the same icon, so the two keys are wired identically.
                    a.OnAttack += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnAttack_StormBringer(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    break;
                case "JERKIN_OF_FADED_MAGIC":
                    a.Icon = JerkinOfFadeMagicIcon;
                    break;
                case "FALLEN_FLAMES":
                case "FALLEN_FLAMES_DIVINE":
                    a.Icon = FallenFlamesIcon;
                    a.OnEngage += (characters, artifactInput, battleManager) => { OnEngage_FallenFlames(characters, artifactInput, battleManager); };
                    // FALLEN_FLAMES subscribes to both OnEngage and OnEnemyEngage. OnEnemyEngage
                    // passes only the artifact and the battle manager, with no character
                    // collection.
                    a.OnEnemyEngage += (artifactInput, battleManager) => { OnEnemyEngage_FallenFlames(artifactInput, battleManager); };
                    break;
                case "SPELLSONG":
                    a.Icon = SpellSongIcon;
                    a.OnBlock += (characters, artifactInput, attacker, target, damage, battleManager, damageData) => { OnBlock_SpellSong(characters, artifactInput, attacker, target, damage, battleManager, damageData); };
                    break;
                case "SPELLSONG_DIVINE":
                    a.Icon = SpellSongIcon;
                    // SPELLSONG_DIVINE's block handler is a separate method from SPELLSONG's.
                    a.OnBlock += (characters, artifactInput, attacker, target, damage, battleManager, damageData) => { OnBlock_SpellSongDivine(characters, artifactInput, attacker, target, damage, battleManager, damageData); };
                    break;
                case "FROZEN_SPIRIT":
                    a.Icon = FrozenSpiritIcon;
                    a.OnEnemyPostTakeIceDamage += (currentCharacters, artifactInput, damageSource, character, damageAmount, battleManager, damageData) => { OnEnemyPostTakeIceDamage_FrozenSpirit(currentCharacters, artifactInput, damageSource, character, damageAmount, battleManager, damageData); };
                    break;
                case "LIGHTNING_AEGIS":
                    a.Icon = LightningAegisIcon;
                    break;
                case "NIGHTKISS":
                    a.Icon = NightKissIcon;
                    // NIGHTKISS uses exactly the same body as NIGHTKISS_DIVINE earlier in the
                    // switch.
                    a.OnEquip += (artifactInput, quality, saveInfo) => { OnEquip_NightKiss(artifactInput, quality, saveInfo); };
                    break;
                case "LIGHTNINGFIST":
                    a.Icon = LightningFistIcon;
                    break;
                case "HELLSEDGE":
                    a.Icon = HellsEdgeIcon;
                    break;
                case "REMORSE":
                    a.Icon = RemorseIcon;
                    // REMORSE's battle-time lambda keeps the event's order, with the artifact
                    // fourth after the targets.
                    a.OnBattleTimeProc += (characters, character, targets, artifactInput, battlemanager) => { OnBattleProc_Remorse(characters, character, targets, artifactInput, battlemanager); };
                    break;
                case "INSANITY":
                    a.Icon = InsanityIcon;
                    a.OnEquip += (artifactInput, quality, saveInfo) => { OnEquip_Insanity(artifactInput, quality, saveInfo); };
                    break;
                case "SIMPLE_SHIELD":
                    a.Icon = SimpleShiledIcon;
                    break;
                case "SIMPLE_BOOT":
                    a.Icon = SimpleBootIcon;
                    break;
                case "SIMPLE_AXE":
                    a.Icon = SimpleAxeIcon;
                    break;
                case "SIMPLE_HELM":
                    a.Icon = SimpleHelmIcon;
                    break;
                case "SIMPLE_BOW":
                    a.Icon = SimpleBowIcon;
                    break;
                case "IQSIOR_CAPE":
                    a.Icon = IqsiorCapeIcon;
                    break;
                case "SIMPLE_DAGGER":
                    a.Icon = SimpleDaggerIcon;
                    break;
                case "SIMPLE_HAT":
                    a.Icon = SimpleHatIcon;
                    break;
                case "MOON_ORB":
                    a.Icon = MoonOrbIcon;
                    break;
                case "SIMPLE_RING":
                    a.Icon = SimpleRing;
                    break;
                case "SEPITUS_CLAW":
                    a.Icon = SepitusClawIcon;
                    break;
                
                case "FORTIFIED_HELM":
                    a.Icon = FortifiedHelmIcon;

                    break;
                case "FORTIFIED_AXE":
                    a.Icon = FortifiedAxeIcon;
                    break;
                case "FORTIFIED_SHIELD":
                    a.Icon = FortifiedShieldIcon;
                    break;
                case "FORTIFIED_ARROW":
                    a.Icon = FortifiedArrowIcon;
                    break;
                case "FORTIFIED_WAND":
                    a.Icon = FortifiedWandIcon;
                    break;
                case "FORTIFIED_RING":
                    a.Icon = FortifiedRingIcon;
                    break;
                case "MANA_CRYSTAL":
                    a.Icon = ManaCrystalIcon;
                    a.OnCast += (characters, artifactInput, character, targets, skill, battlemanager) => { OnCast_ManaCrystal(characters, artifactInput, character, targets, skill, battlemanager); };
                    break;
                case "SKELETON_SWORD":
                    a.Icon = SkeletonSwordIcon;
                    // SKELETON_SWORD subscribes the same attack method as SKELETON_SWORD_DIVINE.
                    a.OnAttack += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnAttack_SkeletonSword(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    break;
                case "GUMP_EYE":
                    a.Icon = GumpEyeIcon;
                    // GUMP_EYE hooks into OnBattleTimeProc.
                    a.OnBattleTimeProc += (characters, character, targets, artifactInput, battlemanager) => { OnBattleProc_GumpEye(characters, character, targets, artifactInput, battlemanager); };
                    break;
                case "IQSIOR_STAFF":
                case "IQSIOR_STAFF_DIVINE":
                    a.Icon = IqsiorStaffIcon;
                    break;
                case "HOU_YI_BOW":
                    a.Icon = HouYiBowIcon;
                    break;
                case "GEM_OF_RICHES":
                    a.Icon = GemOfRichesIcon;
                    break;
                case "IMMORTALITY":
                    a.Icon = ImmortalityIcon;
                    break;
                case "REINFORCED_AXE":
                    a.Icon = ReinforcedAxeIcon;
                    break;
                case "REINFORCED_ARMOR":
                    a.Icon = ReinforcedArmorIcon;
                    break;
                case "ASTONISHING_GLOVE":
                    a.Icon = AstonishingGloveIcon;
                    break;
                case "DESPAIR_AMULET":
                    a.Icon = DespairAmuletIcon;
                    break;
                case "BOOK_OF_DREAD":
                case "BOOK_OF_DREAD_DIVINE":
                    a.Icon = BookofDreadIcon;
                    // The BOOK_OF_DREAD pair shares one OnHeal handler.
                    a.OnHeal += (characters, artifactInput, healedAmount, skillKey, battleManager) => { OnHeal_BookOfDread(characters, artifactInput, healedAmount, skillKey, battleManager); };
                    break;
                case "ANGUISH":
                    a.Icon = AnguishIcon;
                    // ANGUISH attaches the same attack method as ANGUISH_DIVINE, with the same
                    // icon.
                    a.OnAttack += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnAttack_Anguish(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    break;
                case "REINFORCED_CAPE":
                    a.Icon = ReinforcedCapeIcon;
                    break;
                case "REINFORCED_BOW":
                    a.Icon = ReinforcedBowIcon;
                    break;
                case "ETERNAL_RING":
                    a.Icon = EternalRingIcon;
                    break;
                case "LUMINOUS_WORD":
                case "LUMINOUS_WORD_DIVINE":

                    a.Icon = LuminousWordIcon;
                    // The LUMINOUS_WORD pair shares one attack handler through the stacked labels.
                    a.OnAttack += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnAttack_LuminousWord(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    break;
               
                case "PARTNERSHIP":
                    a.Icon = PartnershipIcon;
                    a.OnAddCurrentBonus += (artifactInput, quality, saveInfo) => { OnAddCurrentBonus_Partnership(artifactInput, quality, saveInfo); };
                    break;
                case "SHOOTING_STAR":
                    a.Icon = ShootingStarIcon;
                    break;
                case "REINFORCED_RING":
                    a.Icon = ReinforcedRingIcon;
                    break;
                case "NORRIX_FLUTE":
                    a.Icon = NorrixFluteIcon;
                    break;
                case "LUXURY":
                    a.Icon = LuxuryIcon;
                    break;
                case "TOOTH_NAIL":
                    a.Icon = ToonAndNailIcon;
                    a.OnBlock += (characters, artifactInput, attacker, target, damage, battleManager, damageData) => { OnBlock_ToothAndNail(characters, artifactInput, attacker, target, damage, battleManager, damageData); };
                    break;
                case "TOOTH_NAIL_DIVINE":
                    a.Icon = ToonAndNailIcon;
                    // TOOTH_NAIL_DIVINE subscribes the same block method as TOOTH_NAIL, so the
                    // divine key adds no separate handling here.
                    a.OnBlock += (characters, artifactInput, attacker, target, damage, battleManager, damageData) => { OnBlock_ToothAndNail(characters, artifactInput, attacker, target, damage, battleManager, damageData); };
                    break;
                case "MOTIVATION_I":
                case "MOTIVATION_DIVINE":
                    a.Icon = MotivationIcon;
                    break;
                case "TOLMON_CRUELTY_I":
                    a.Icon = TolmonCrueltyIcon;
                    break;
                // Three stacked labels share one body, so all three keys receive the same icon and
                // no handlers.
                case "AFFLUENCE_N":
                case "AFFLUENCE_B":
                case "AFFLUENCE_I":
                    a.Icon = AffluenceIcon;
                    break;
                case "GENEROSITY_I":
                    a.Icon = GenerosityIcon;
                    // GENEROSITY_I subscribes an engage handler whose method name does not follow
                    // the key. The lambda forwards the three engage arguments to it unchanged.
                    a.OnEngage += (characters, artifactInput, battleManager) => { OnEngageBrutalityAura(characters, artifactInput, battleManager); };

                    break;
                case "THOR_I":
                    a.Icon = ThorIcon;
                    a.OnCrit += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnCrit_Thor(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    break;
                case "THOR_DIVINE":
                    a.Icon = ThorIcon;
                    // THOR_DIVINE keeps the THOR icon but crits through OnCrit_ThorDivine, while
                    // THOR_I uses OnCrit_Thor.
                    a.OnCrit += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnCrit_ThorDivine(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    break;
                case "FURY_N":
                case "FURY_B":
                case "FURY_I":
                    a.Icon = FuryIcon;
                    break;
                case "TEMPEST_N":
                case "TEMPEST_B":
                case "TEMPEST_I":
                    a.Icon = TempestIcon;
                    break;
                case "SERENITY_N":
                case "SERENITY_B":
                case "SERENITY_I":
                    a.Icon = SerenityIcon;
                    break;
                case "LIGHT_VIGIL":
                    a.Icon = LightVigilIcon;
                    break;
                case "ENCHANTED_ARROW":
                    a.Icon = EnchantedArrowIcon;
                    break;
                case "ENCHANTED_SWORD":
                    a.Icon = EnchantedSwordIcon;
                    break;
                case "DEMONIC_CLOAK":
                    a.Icon = DemonicCloakIcon;
                    // The current-bonus handlers in this stretch, for DEMONIC_CLOAK,
                    // ARCANE_KNOWLEDGE, WISDOM and MEEK_CUNNING, each receive the artifact, the
                    // quality and the save information, the same as OnEquip.
                    a.OnAddCurrentBonus += (artifactInput, quality, saveInfo) => { OnAddCurrentBonus_DemoicCloak(artifactInput, quality, saveInfo); };
                    break;
                case "ARCANE_KNOWLEDGE":
                    a.Icon = ArcaneKnowledgeIcon;
                    a.OnAddCurrentBonus += (artifactInput, quality, saveInfo) => { OnAddCurrentBonus_ArcaneKnowledge(artifactInput, quality, saveInfo); };
                    break;
                case "RUBIK_CUBE":
                    a.Icon = RubikCubeIcon;
                    break;
                case "WISDOM":
                    a.Icon = WisdomIcon;
                    a.OnAddCurrentBonus += (artifactInput, quality, saveInfo) => { OnAddCurrentBonus_Wisdom(artifactInput, quality, saveInfo); };
                    break;
                case "ENCHANTED_HAT":
                    a.Icon = EnchantedHatIcon;
                    break;
                case "ENCHANTED_ARMOR":
                    a.Icon = EnchantedArmorIcon;
                    break;
                case "DEMONIC_GLOVE":
                    a.Icon = DemonicGloveIcon;
                    break;
                case "DAZZLING_LIGHT":
                    a.Icon = DazzlingLightIcon;
                    break;
                case "MEEK_CUNNING":
                    a.Icon = MeekCunningIcon;
                    a.OnAddCurrentBonus += (artifactInput, quality, saveInfo) => { OnAddCurrentBonus_MeekCunning(artifactInput, quality, saveInfo); };
                    break;
                case "RAMPAGE":
                    a.Icon = RampageIcon;
                    // RAMPAGE attaches the same crit and non-crit pair as RAMPAGE_DIVINE.
                    a.OnCrit += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnCrit_Rampage(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    a.OnNonCrit += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnNonCrit_Rampage(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    break;
                case "CORRUPTED_AXE":
                    a.Icon = CorruptedArtifactAxe;
                    break;
                case "CORRUPTED_SWORD":
                    a.Icon = CorruptedArtifactSword;
                    break;
                case "CORRUPTED_WAND":
                    a.Icon = CorruptedArtifactWand;
                    break;
                case "CORRUPTED_BOW":
                    a.Icon = CorruptedArtifactBow;
                    break;
                case "CORRUPTED_ARMOR":
                    a.Icon = CorruptedArtifactArmor;
                    break;

                case "CORRUPTED_JEWEL":
                    a.Icon = CorruptedArtifactAccessory;

                    break;

                case "ENCHANTED_BOW":
                    a.Icon = EnchantedBowIcon;
                    break;
                case "ENCHANTED_HELM":
                    a.Icon = EnchantedHelmicon;
                    break;
                case "REQUIEM":
                case "REQUIEM_DIVINE":
                    a.Icon = RequiemIcon;
                    break;
                case "IVORY_CONQUEROR":
                    a.Icon = IvoryConquerorIcon;
                    break;
                case "ENDLESS_GLORY":
                    a.Icon = EndlessGloryIcon;
                    break;
                case "WINDFORCE":
                case "WINDFORCE_DIVINE":
                    a.Icon = WindforceIcon;
                    a.OnEquip += (artifactInput, quality, saveInfo) => { OnEquip_WindForce(artifactInput, quality, saveInfo); };
                    // The WINDFORCE pair registers an equip handler and an attack handler through
                    // the stacked labels.
                    a.OnAttack += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnAttack_Windforce(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    break;
                case "RUBIK_SPHERE":
                    a.Icon = RubikSphereIcon;
                    break;
                case "ENCHANTED_WAND":
                    a.Icon = EnchantedWandIcon;
                    break;
                case "ENCHANTED_AMULET":
                    a.Icon = EnchantedAmuletIcon;
                    break;
                case "FLUX":
                    a.Icon = FluxIcon;
                    break;
                case "VALHALLA":
                    a.Icon = ValhallaIcon;
                    break;
                case "EDGE_OF_ETERNITY":
                case "EDGE_OF_ETERNITY_DIVINE":
                    a.Icon = EdgeofEternityIcon;
                    a.OnAttack += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnAttack_EdgeOfEternity(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    break;
                case "DOOM_GUARD":
                case "DOOM_GUARD_DIVINE":
                    a.Icon = DoomGuardIcon;
                    // The DOOM_GUARD pair shares one OnHeal handler.
                    a.OnHeal += (characters, artifactInput, healedAmount, skillKey, battleManager) => { OnHeal_DoomGuard(characters, artifactInput, healedAmount, skillKey, battleManager); };
                    break;
                case "VENGENCE":
                    a.Icon = VengenceIcon;
                    break;
                case "MERCY":
                    a.Icon = MercyIcon;
                    a.OnAddCurrentBonus += (artifactInput, quality, saveInfo) => { OnAddCurrentBonus_Mercy(artifactInput, quality, saveInfo); };
                    break;
                case "SIMPLE_BELT":
                    a.Icon = SimpleBeltIcon;
                    break;
                case "REINFORCED_WAND":
                    a.Icon = ReinforcedWandIcon;
                    break;
                case "REINFORCED_BOOT":
                    a.Icon = ReinforcedBootIcon;
                    break;
                case "FORTIFIED_SWORD":
                    a.Icon = FortifiedSwordIcon;
                    break;
                case "NORRIX_CARCASS":
                    a.Icon = NorrixCarcassIcon;
                    break;
                case "DEMONIC_ARMOR":
                    a.Icon = DemonicArmorIcon;
                    break;
                case "WISPERWIND":
                    a.Icon = WindWisperIcon;
                    break;
                case "SONG_OF_HOPE":
                    a.Icon = SongofHopeIcon;
                    break;
                case "HOLY_WOOL":
                    a.Icon = HolyWoolIcon;
                    break;
                case "SEISM":
                    a.Icon = SeismIcon;
                    break;
                case "RAINBOW_SOUL":
                    a.Icon = RainBowSoulIcon;
                    // RAINBOW_SOUL hooks only into OnEquip.
                    a.OnEquip += (artifactInput, quality, saveInfo) => { OnEquip_RainbowSoul(artifactInput, quality, saveInfo); };
                    break;
                case "DEMONIC_SWORD":
                    a.Icon = DemonicSwordIcon;
                    break;
                case "DEMONIC_BOOT":
                    a.Icon = DemonicBootIcon;
                    break;
                case "FOREST_POUCH":
                    a.Icon = ForestPouchIcon;
                    break;
                case "NATURE_TUNIC":
                    a.Icon = NatureTunicIcon;
                    break;
                case "HAND_OF_MADNESS":
                    a.Icon = HandofMadnessIcon;
                    a.OnAddCurrentBonus += (artifactInput, quality, saveInfo) => { OnAddCurrentBonus_HandofMadness(artifactInput, quality, saveInfo); };
                    break;
                case "SUNLIGHT":
                    a.Icon = SunlightIcon;
                    a.OnAttack += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnAttack_Sunlight(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    break;
                case "FAITHKEEPER":
                    a.Icon = FaithkeeperIcon;
                    a.OnAddCurrentBonus += (artifactInput, quality, saveInfo) => { OnAddCurrentBonus_FaithKeeper(artifactInput, quality, saveInfo); };
                    break;
                case "CELESTIA":
                    a.Icon = DawnlightIcon;
                    a.OnCast += (characters, artifactInput, character, targets, skill, battlemanager) => { OnCast_Celestia(characters, artifactInput, character, targets, skill, battlemanager); };
                    break;
                case "CELESTIA_DIVINE":
                    a.Icon = DawnlightIcon;
                    // CELESTIA_DIVINE casts through its own method, while its icon field is shared
                    // with CELESTIA.
                    a.OnCast += (characters, artifactInput, character, targets, skill, battlemanager) => { OnCast_CelestiaDivine(characters, artifactInput, character, targets, skill, battlemanager); };
                    break;
                case "DRAGONHEART":
                    a.Icon = DragonheartIcon;
                    // DRAGONHEART uses the battle-time event, whose argument order puts the
                    // artifact fourth.
                    a.OnBattleTimeProc += (characters, character, targets, artifactInput, battlemanager) => { OnBattleProc_DragonHeart(characters, character, targets, artifactInput, battlemanager); };
                    break;
                case "SHIVERSPINE":
                    a.Icon = ShiverspineIcon;
                    a.OnEquip += (artifactInput, quality, saveInfo) => { OnEquip_Shiverspine(artifactInput, quality, saveInfo); };
                    // SHIVERSPINE subscribes an equip handler and a cast handler, each a separate
                    // method.
                    a.OnCast += (characters, artifactInput, character, targets, skill, battlemanager) => { OnCast_Shiverspine(characters, artifactInput, character, targets, skill, battlemanager); };
                    break;
                case "ETERNAL_WARS":
                case "ETERNAL_WARS_DIVINE":
                    a.Icon = ShroudEternalWarsIcon;
                    // The ETERNAL_WARS pair shares one pre-damage handler on the seven-argument
                    // OnPreTakeDamage event.
                    a.OnPreTakeDamage += (characters, artifactInput, attacker, target, damage, battlemanager, damageData) => { OnPreDamaged_Eternal_Wars(characters, artifactInput, attacker, target, damage, battlemanager, damageData); };
                    break;
                case "GAUNTLETS_OF_HOLY_MIGHT":
                    a.Icon = GauntletsofHolyMightIcon;
                    // GAUNTLETS_OF_HOLY_MIGHT reacts to critical hits through OnCrit.
                    a.OnCrit += (characters, artifactInput, character, targets, damage, battleManager, damageData) => { OnCrit_GauntletOfHolyMight(characters, artifactInput, character, targets, damage, battleManager, damageData); };
                    break;



            }
            // Assigning through the indexer adds the key or overwrites an existing entry; it never
            // throws on a duplicate. If two artifacts in the JSON share a Key, the later one in
            // list order ends up in artifactsMap, while both stay in Artifacts and in
            // ArtifactList. The map is not cleared first, so keys left from an earlier run on the
            // same map object remain. A null Key makes this line throw ArgumentNullException.
            artifactData.artifactsMap[a.Key] = a;
        }
        // The List constructor copies the array's element references into a new list, so the list
        // and the array point at the same Artifact objects, including the icons and handlers set
        // above. Adding to or removing from ArtifactList later does not change the array.
        ADM.artifactData.ArtifactList = new List<Artifact>(ADM.artifactData.Artifacts);

        // Yielding null makes Unity resume the coroutine on the next frame, after which it ends. A
        // caller that yields on this coroutine therefore continues one frame after all the data
        // above is already in place.
        yield return null;
    }
}
