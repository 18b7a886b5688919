/*
 * Attaches runtime behaviour to the Skill objects held in skillData. Each skill's Key is compared
 * against a long else-if chain. The first matching branch sets display assets (Icon, VFXPrefab and
 * a few VFX values) and adds lambdas to the skill's events; each lambda forwards to this class's
 * handler for that skill. Handlers are appended with +=, so the method should run once per set of
 * Skill objects. OnConsume lambdas read the heal power from OtherGameDataController only when they
 * fire. Every skill, matched or not, then goes into skillData.skillsMap under its Key, and the
 * ICY_TOMB skill is also kept in IcyTombSkill.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public partial class SkillDataController : MonoBehaviour
{
    /// <summary>
    /// Walks skillData.Skills in array order and, for each Skill, takes only the first branch whose
    /// key test passes. The string == operator compares ordinally and case-sensitively, so a key
    /// such as "Lesser_Heal" matches no branch and goes straight to the map store at the bottom.
    /// Handlers are attached with +=, which appends to whatever the event already holds. Running
    /// this method a second time on the same Skill objects would therefore fire every cast, tick or
    /// consume handler twice. The method returns nothing: its result is the changed Skill objects
    /// and the filled skillsMap.
    /// </summary>
    public void FillinSkillInfo()
    {
        // The array reference is read once into a local, so the loop bound and the elements come
        // from this one array even if skillData.Skills is reassigned while the loop runs. An empty
        // array skips the loop entirely and leaves skillsMap as it was.
        Skill[] skills = skillData.Skills;

        // Plain index loop with no early exit. Every element reaches the skillsMap store at the
        // end of the body exactly once, including skills whose Key matches none of the branches.
        for (int i = 0; i < skills.Length; i++)
        {
            // Declared inside the loop body, so each pass gets a fresh variable. The OnConsume
            // lambdas below capture this variable instead of receiving the skill as a parameter.
            // Because the variable belongs to one pass, each closure keeps the Skill it was built
            // for: the RENEW lambda still passes the RENEW skill after the loop has moved on to
            // later entries.
            Skill skill = skills[i];


            if (skill.Key == "LESSER_HEAL")
            {
                // Only Icon and the event bindings change here. A branch that never assigns
                // VFXPrefab leaves the skill with whatever VFXPrefab it already held before this
                // method ran.
                skill.Icon = LessHealIcon;
                // OnCast supplies six values, but the lambda forwards only the first five and
                // drops castTimeSpent. Almost every binding in this method does the same.
                // STAR_CALL's OnCast is the one binding that passes castTimeSpent on to its
                // handler.
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_LesserHeal(caster, targets, usedSkill, battleManager, bossContainer);

                // OnGetDetailedDesc passes three values (skillInput, caster, displayUpgrades), and
                // all three are forwarded unchanged. This description hook is bound only in the
                // branches from LESSER_HEAL through VOID_ZONE, leaving out DISPEL and NEGATE. No
                // branch after VOID_ZONE binds it.
                skill.OnGetDetailedDesc += (skillInput, caster, displayUpgrades) => OnGetDetailedDesc_LesserHeal(skillInput, caster, displayUpgrades);
            }

            else if (skill.Key == "RENEW")
            {
                // RENEW gets both an icon and an effect prefab. Both are plain field assignments
                // made once at setup, so replacing RenewIcon or RenewEffectPrefab afterwards does
                // not reach this Skill unless the method runs again.
                skill.Icon = RenewIcon;
                skill.VFXPrefab = RenewEffectPrefab;

                // Cast logic and consume logic are bound to separate handlers. OnCast_Renew runs
                // when the cast resolves, and OnConsume_Renew runs whenever the skill's OnConsume
                // event is raised for a character.
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Renew(caster, targets, usedSkill, battleManager, bossContainer);


                // OnConsume supplies only (character, caster). The handler also needs the Skill
                // and a heal power, so the lambda adds the captured skill and calls
                // getCurrentHealPower() at the moment the event fires, not at setup. Example: if
                // heal power is 100 while this method runs but 120 when RENEW is consumed,
                // OnConsume_Renew receives 120.
                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_Renew(character, caster, skill, OtherGameDataController.getCurrentHealPower());
                };
                skill.OnGetDetailedDesc += (skillInput, caster, displayUpgrades) => OnGetDetailedDesc_Renew(skillInput, caster, displayUpgrades);
            }

            else if (skill.Key == "DISPEL")
            {
                // DISPEL sets an icon and an effect prefab but binds only OnCast. It gets no
                // OnGetDetailedDesc handler, unlike most of its neighbours in this group.
                skill.Icon = DispelIcon;
                skill.VFXPrefab = DispelEffectPrefab;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Dispel(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "NEGATE")
            {
                // NEGATE binds only OnCast and sets no VFXPrefab. Apart from its icon, its display
                // data stays as loaded.
                skill.Icon = NegateIcon;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Negate(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "RADIANT_HEAL")
            {
                // RADIANT_HEAL binds cast and description handlers but sets no VFXPrefab here.
                // MIRRORED_RADIANT_HEAL further down reuses RadiantHealIcon but gets its own
                // prefab and a vertical offset.
                skill.Icon = RadiantHealIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_RadiantHeal(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnGetDetailedDesc += (skillInput, caster, displayUpgrades) => OnGetDetailedDesc_RadiantHeal(skillInput, caster, displayUpgrades);
            }

            else if (skill.Key == "FLASH_HEAL")
            {
                // FLASH_HEAL is one of the branches in this group that sets an effect prefab along
                // with its cast and description handlers.
                skill.Icon = FlashHealIcon;
                skill.VFXPrefab = FlashHealEffectPrefab;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_FlashHeal(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnGetDetailedDesc += (skillInput, caster, displayUpgrades) => OnGetDetailedDesc_FlashHeal(skillInput, caster, displayUpgrades);
            }

            else if (skill.Key == "SPIRIT_ORB")
            {
                // SPIRIT_ORB follows the common pattern of icon, cast handler and description
                // handler, with no consume or channel hooks.
                skill.Icon = SpiritOrbIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_SpiritOrb(caster, targets, usedSkill, battleManager, bossContainer);
                skill.OnGetDetailedDesc += (skillInput, caster, displayUpgrades) => OnGetDetailedDesc_SpiritOrb(skillInput, caster, displayUpgrades);
            }

            else if (skill.Key == "REJUVENATE")
            {
                // REJUVENATE is the one skill in this group that wires both an instant cast and
                // the channel lifecycle (start, tick, end).
                skill.Icon = RejuvenateIcon;
                // The same OnCast_Rejuvenate handler is bound to OnCast here and to OnChannelTick
                // below. A completed cast and each channel tick therefore run identical logic, and
                // any change to that handler affects both paths.
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Rejuvenate(caster, targets, usedSkill, battleManager, bossContainer);

                // Each channel tick reuses the cast handler. Tick-specific behaviour would need a
                // separate handler, because this lambda cannot tell a tick from a cast.
                skill.OnChannelTick += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Rejuvenate(caster, targets, usedSkill, battleManager, bossContainer);

                // OnChannelStart and OnChannelEnd get their own handlers, which bracket the
                // repeated tick calls above.
                skill.OnChannelStart += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                   => OnChannelStart_Rejuvenate(caster, targets, usedSkill, battleManager, bossContainer);

                // Like the other channel lambdas, this one drops castTimeSpent, so the end handler
                // receives no measure of how long the channel ran.
                skill.OnChannelEnd += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                   => OnChannelEnd_Rejuvenate(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnGetDetailedDesc += (skillInput, caster, displayUpgrades) => OnGetDetailedDesc_Rejuvenate(skillInput, caster, displayUpgrades);
            }

            else if (skill.Key == "CLEANSING_RAY")
            {
                // CLEANSING_RAY assigns no Icon and binds no OnCast, so its gameplay runs only
                // through the three channel events bound here. Its icon stays whatever the loaded
                // data provided.
                skill.OnChannelStart += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnChannelStart_CleasningRay(caster, targets, usedSkill, battleManager, bossContainer);

                // The handler bound to each tick carries an OnCast_ prefix, but it is attached to
                // OnChannelTick, not OnCast.
                skill.OnChannelTick += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_CleasningRay(caster, targets, usedSkill, battleManager, bossContainer);


                skill.OnChannelEnd += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnChannelEnd_CleasningRay(caster, targets, usedSkill, battleManager, bossContainer);

                // The description handler is still bound even though this skill has no OnCast
                // binding.
                skill.OnGetDetailedDesc += (skillInput, caster, displayUpgrades) => OnGetDetailedDesc_CleansingRay(skillInput, caster, displayUpgrades);

            }

            else if (skill.Key == "SPIRIT_RITUAL")
            {
                // SPIRIT_RITUAL: icon, cast handler and description handler, nothing else.
                skill.Icon = SpiritRitualIcon;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_SpiritRitual(caster, targets, usedSkill, battleManager, bossContainer);
                skill.OnGetDetailedDesc += (skillInput, caster, displayUpgrades) => OnGetDetailedDesc_SpiritRitual(skillInput, caster, displayUpgrades);
            }

            else if (skill.Key == "NATURE_GIFT")
            {
                // NATURE_GIFT follows the same three-part pattern of icon, OnCast and
                // OnGetDetailedDesc.
                skill.Icon = NatureGiftIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_NatureGift(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnGetDetailedDesc += (skillInput, caster, displayUpgrades) => OnGetDetailedDesc_NatureGift(skillInput, caster, displayUpgrades);
            }

            else if (skill.Key == "RESTORATION")
            {
                // The RESTORATION key is wired to handlers named BlessingOfGaia, so searching for
                // the key alone will not find its cast or description logic.
                skill.Icon = RestorationIcon;
                skill.VFXPrefab = RestorationEffectPrefab;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_BlessingOfGaia(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnGetDetailedDesc += (skillInput, caster, displayUpgrades) => OnGetDetailedDesc_BlessingOfGaia(skillInput, caster, displayUpgrades);
            }

            else if (skill.Key == "STAR_CALL")
            {
                // STAR_CALL binds a cast handler and a description handler.
                skill.Icon = StarCallIcon;
                // This lambda forwards all six OnCast values, castTimeSpent included. It is the
                // one binding in this method whose handler receives the time already spent
                // casting.
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_StarCall(caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent);

                skill.OnGetDetailedDesc += (skillInput, caster, displayUpgrades) => OnGetDetailedDesc_StarCall(skillInput, caster, displayUpgrades);
            }   


            else if (skill.Key == "IRON_VINES")
            {
                // IRON_VINES: icon plus cast and description handlers.
                skill.Icon = IronVinesIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_IronVines(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnGetDetailedDesc += (skillInput, caster, displayUpgrades) => OnGetDetailedDesc_IronVines(skillInput, caster, displayUpgrades);
            }

            else if (skill.Key == "RESTORATION_TOTEM")
            {
                // RESTORATION_TOTEM sets no Icon, and its handlers are named HealingTotem rather
                // than after the key.
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_HealingTotem(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnGetDetailedDesc += (skillInput, caster, displayUpgrades) => OnGetDetailedDesc_HealingTotem(skillInput, caster, displayUpgrades);
            }

            else if (skill.Key == "HOLY_SHIELD")
            {
                // HOLY_SHIELD combines a cast handler with a consume handler that receives a heal
                // power.
                skill.Icon = HolyShieldIcon;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_HolyShield(caster, targets, usedSkill, battleManager, bossContainer);

                // As with RENEW, the heal power is fetched inside the lambda, so it reflects the
                // value when the shield's consume event fires, not when skills were set up.
                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_HolyShield(character, caster, skill, OtherGameDataController.getCurrentHealPower());
                };

                skill.OnGetDetailedDesc += (skillInput, caster, displayUpgrades) => OnGetDetailedDesc_HolyShield(skillInput, caster, displayUpgrades);
            }

            else if (skill.Key == "TOUGHEN")
            {
                // TOUGHEN sets both an icon and an effect prefab.
                skill.Icon = ToughenIcon;
                skill.VFXPrefab = ToughenEffectPrefab;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Toughen(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnGetDetailedDesc += (skillInput, caster, displayUpgrades) => OnGetDetailedDesc_Toughen(skillInput, caster, displayUpgrades);
            }

            else if (skill.Key == "HEAVEN_MELODY")
            {
                // HEAVEN_MELODY: icon, cast handler and description handler.
                skill.Icon = HeavenMelodyIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                     => OnCast_HeavenMelody(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnGetDetailedDesc += (skillInput, caster, displayUpgrades) => OnGetDetailedDesc_HeavenMelody(skillInput, caster, displayUpgrades);
            }

            else if (skill.Key == "SMITE")
            {
                // SMITE is a damage-named skill, yet its consume lambda passes the current heal
                // power the same way the heal skills do.
                skill.Icon = SmiteIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Smite(caster, targets, usedSkill, battleManager, bossContainer);

                // The captured skill, not a parameter, identifies SMITE to the handler. The
                // per-pass variable from the top of the loop is what keeps this correct.
                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_Smite(character, caster, skill, OtherGameDataController.getCurrentHealPower());
                };

                skill.OnGetDetailedDesc += (skillInput, caster, displayUpgrades) => OnGetDetailedDesc_Smite(skillInput, caster, displayUpgrades);
            }

            else if (skill.Key == "ANGELIC_INFUSION")
            {
                // ANGELIC_INFUSION pairs a cast handler with a heal-power consume handler, like
                // RENEW and HOLY_SHIELD.
                skill.Icon = AngelicInfusionIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_AngelicInfusion(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_AngelicInfusion(character, caster, skill, OtherGameDataController.getCurrentHealPower());
                };

                skill.OnGetDetailedDesc += (skillInput, caster, displayUpgrades) => OnGetDetailedDesc_AngelicInfusion(skillInput, caster, displayUpgrades);
            }

            else if (skill.Key == "AMPLE_HEAL")
            {
                // AMPLE_HEAL: the binding is written on a single line, but it forwards the same
                // five values as the others.
                skill.Icon = AmpleHealIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent) => OnCast_AmpleHeal(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnGetDetailedDesc += (skillInput, caster, displayUpgrades) => OnGetDetailedDesc_AmpleHeal(skillInput, caster, displayUpgrades);
            }

            else if (skill.Key == "SIPHON_LIFE")
            {
                // SIPHON_LIFE's consume handler receives only character, caster and skill. Unlike
                // the heal-power consumers above, no call to OtherGameDataController is made when
                // it fires.
                skill.Icon = SiphonLifeIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_SiphonLife(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_SiphonLife(character, caster, skill);
                };

                skill.OnGetDetailedDesc += (skillInput, caster, displayUpgrades) => OnGetDetailedDesc_SiphonLife(skillInput, caster, displayUpgrades);
            }

            else if (skill.Key == "BANISH")
            {
                // BANISH uses the three-argument consume form as well, with no heal power.
                skill.Icon = BanishIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Banish(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_Banish(character, caster, skill);
                };

                skill.OnGetDetailedDesc += (skillInput, caster, displayUpgrades) => OnGetDetailedDesc_Banish(skillInput, caster, displayUpgrades);
            }

            else if (skill.Key == "SHADOW_RIPPLE")
            {
                // SHADOW_RIPPLE sets an icon and a prefab and binds four events, among them an
                // over-heal hook.
                skill.Icon = ShadowRippleIcon;
                skill.VFXPrefab = ShadowRippleEffectPrefab;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                        => OnCast_ShadowRipple(caster, targets, usedSkill, battleManager, bossContainer);


                // OnOverHealed is bound only here in this method. The lambda forwards all seven
                // values in the order received: a single target rather than a target list, plus
                // the original heal amount and the overhealed portion.
                skill.OnOverHealed += (caster, target, usedSkill, battleManager, originalHealAmount, overHealedAmount, bossContainer)
                        => OnOverHealed_ShadowRipple(caster, target, usedSkill, battleManager, originalHealAmount, overHealedAmount, bossContainer);

                // SHADOW_RIPPLE keeps a description handler like the rest of this group.
                skill.OnGetDetailedDesc += (skillInput, caster, displayUpgrades) => OnGetDetailedDesc_ShadowRipple(skillInput, caster, displayUpgrades);
            }

            else if (skill.Key == "DEMONIC_CONTRACT")
            {
                // DEMONIC_CONTRACT sets a prefab and binds cast, heal-power consume and
                // description handlers.
                skill.Icon = DemonicContractIcon;
                skill.VFXPrefab = DemonicContractEffectPrefab;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_DemonicContract(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_DemonicContract(character, caster, skill, OtherGameDataController.getCurrentHealPower());
                };

                skill.OnGetDetailedDesc += (skillInput, caster, displayUpgrades) => OnGetDetailedDesc_DemonicContract(skillInput, caster, displayUpgrades);
            }

            else if (skill.Key == "MIND_RUSH")
            {
                // MIND_RUSH: icon, cast handler and description handler.
                skill.Icon = MindRushIcon;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_MindRush(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnGetDetailedDesc += (skillInput, caster, displayUpgrades) => OnGetDetailedDesc_MindRush(skillInput, caster, displayUpgrades);
            }

            else if (skill.Key == "VOID_ZONE")
            {
                // VOID_ZONE is the last branch that binds OnGetDetailedDesc.
                skill.Icon = VoidZoneIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_VoidZone(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnGetDetailedDesc += (skillInput, caster, displayUpgrades) => OnGetDetailedDesc_VoidZone(skillInput, caster, displayUpgrades);
            }

            else if (skill.Key == "RAPID_SHOT")
            {
                // RAPID_SHOT only receives an icon and binds no events, so casting it runs none of
                // this class's handlers. RAPID_SHOT_DROTO shares FocusedShotIcon but does bind a
                // cast handler.
                skill.Icon = FocusedShotIcon;

            }

            else if (skill.Key == "INSPIRE")
            {
                // The INSPIRE key uses InspiredIcon and InspireEffectPrefab and binds only OnCast.
                skill.Icon = InspiredIcon;
                skill.VFXPrefab = InspireEffectPrefab;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Inspire(caster, targets, usedSkill, battleManager, bossContainer);

            }


            else if (skill.Key == "CHAOS_STRIKE")
            {
                // CHAOS_STRIKE gets display assets only, with no event bindings.
                // MIRRORED_CHAOS_STRIKE reuses ChaosStrikeIcon with a different prefab and does
                // bind a cast handler.
                skill.Icon = ChaosStrikeIcon;
                skill.VFXPrefab = ChaosStrikePrefab;
            }


            //SC_SKILLS

            else if (skill.Key == "BLOSSOM")
            {
                // BLOSSOM and SALVATION both pair a cast handler with a heal-power consume
                // handler, but neither has a description handler.
                skill.Icon = BlossomIcon;
                skill.VFXPrefab = BlossomEffectPrefab;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Blossom(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_Blossom(character, caster, skill, OtherGameDataController.getCurrentHealPower());
                };
            }

            else if (skill.Key == "SALVATION")
            {
                // SALVATION sets an icon and prefab before the same cast-plus-consume pair used by
                // BLOSSOM.
                skill.Icon = SalvationIcon;
                skill.VFXPrefab = SalvationEffectPrefab;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Salvation(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_Salvation(character, caster, skill, OtherGameDataController.getCurrentHealPower());
                };
            }


            //BLIGHT STUFF

            else if (skill.Key == "POISON_GEYSER")
            {
                // POISON_GEYSER: icon and cast handler only.
                skill.Icon = PoisonGeyserIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_PoisonGeyser(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "ERUPTION_P1")
            {
                // ERUPTION_P1 and ERUPTION_P2 share one icon, one tick handler and one end
                // handler. Only their OnChannelStart handlers differ, so code that must behave
                // differently between the two belongs in the start handlers.
                skill.Icon = EruptionIcon;
                // The tick is bound to OnCast_Eruption, and no OnCast is bound, so this skill acts
                // only through channel events.
                skill.OnChannelTick += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Eruption(caster, targets, usedSkill, battleManager, bossContainer);

               // The P1-specific start handler is the single point where this skill diverges from
               // ERUPTION_P2.
               skill.OnChannelStart += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                  => OnChannelStart_EruptionP1(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnChannelEnd += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnChannelEnd_Eruption(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "ERUPTION_P2")
            {
                skill.Icon = EruptionIcon;
                // The same tick handler as ERUPTION_P1, so a change to OnCast_Eruption affects
                // both keys.
                skill.OnChannelTick += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Eruption(caster, targets, usedSkill, battleManager, bossContainer);

                // P2's own start handler. The OnChannelEnd binding that follows is shared with P1.
                skill.OnChannelStart += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                  => OnChannelStart_EruptionP2(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnChannelEnd += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnChannelEnd_Eruption(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "BLIGHT_BURST")
            {
                // BLIGHT_BURST: icon and cast handler.
                skill.Icon = BlightBurstIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_BlightBurst(caster, targets, usedSkill, battleManager, bossContainer);
            }


            else if (skill.Key == "CAUSTIC_STRIKE")
            {
                // CAUSTIC_STRIKE: icon and cast handler, no consume hook.
                skill.Icon = CausticStrikeIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_CausticStrike(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "DELAYED_DISCHARGE")
            {
                // DELAYED_DISCHARGE binds only OnCast.
                skill.Icon = DelayedDischargeIcon;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_DelayedDischarge(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "PARALYZE")
            {
                // PARALYZE binds only OnCast.
                skill.Icon = ParalyzeIcon;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Paralyze(caster, targets, usedSkill, battleManager, bossContainer);
            }


            //ABSORBER SKILLS
            else if (skill.Key == "WELCOME_TO_THE_SHOW")
            {
                // The key WELCOME_TO_THE_SHOW is wired to an icon and handler named
                // WelcomeToTheDepth, so the key text and the handler name do not line up.
                skill.Icon = WelcomeToTheDepthIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_WelcomeToTheDepth(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "ABSORB_FEAR")
            {
                // ABSORB_FEAR: icon and cast handler.
                skill.Icon = AbsorbFearIcon;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_AbsorbFear(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "ANNIHILATION_STAB")
            {
                // ANNIHILATION_STAB adds a three-argument consume handler next to its cast
                // handler.
                skill.Icon = AnnihilationStabicon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_AnnihilationStab(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_AnnihilationStab(character, caster, skill);
                };
            }

            else if (skill.Key == "DISSECT")
            {
                // DISSECT: icon and cast handler only.
                skill.Icon = DissectIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Dissect(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "NIGHTMARE_HOWL")
            {
                skill.Icon = NightmareHowlIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_NightmareHowl(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "PUPPET_STRING")
            {
                // PUPPET_STRING, PUPPET_MASTER_AWAKEN and PUPPETFY each bind a separate cast
                // handler.
                skill.Icon = PuppetStringIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_PuppetString(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "PUPPET_MASTER_AWAKEN")
            {
                skill.Icon = PuppetMasterAwakenIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_PuppetMasterAwaken(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "PUPPETFY")
            {
                skill.Icon = PuppetfyIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Puppetfy(caster, targets, usedSkill, battleManager, bossContainer);
            }

            //FLAME_CARD_RELATED_STUFF
            else if (skill.Key == "FLAME_ON")
            {
                // FLAME_ON: icon and cast handler.
                skill.Icon = FlameOnIcon;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_FlameOn(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "TURN_UP_THE_HEAT")
            {
                skill.Icon = TurnUpTheHeatIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_TurnUpTheHeat(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "MAXIMUM_FIRE")
            {
                skill.Icon = MaximumFireIcon;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_MaximumFire(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "FIERY_WRATH")
            {
                skill.Icon = FieryWrathIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_FieryWrath(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "MOLTEN_SUREGE")
            {
                // The key is tested exactly as written, "MOLTEN_SUREGE". A skill whose data key
                // reads otherwise will not reach this branch and will get no handler.
                skill.Icon = MoltenSurgeIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_MoltenSurge(caster, targets, usedSkill, battleManager, bossContainer);
            }


            else if (skill.Key == "MAGMA_RUPTURE")
            {
                skill.Icon = MagmaRuptureIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_MagmaRupture(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "SEAL_OF_FLAME")
            {
                // SEAL_OF_FLAME uses SealedFateIcon, the same sprite assigned to SEALED_FATE
                // further down, so both skills show the same icon.
                skill.Icon = SealedFateIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_SealOfFlame(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "LIVING_BOMB")
            {
                // LIVING_BOMB: icon and cast handler.
                skill.Icon = LivingBombIcon;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_LivingBomb(caster, targets, usedSkill, battleManager, bossContainer);
            }


            //NIGHT VISION CARD STUFF

            else if(skill.Key == "SHADOW_SLASH")
            {
                // SHADOW_SLASH binds cast and three-argument consume handlers.
                skill.Icon = ShadowSlashIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_ShadowSlash(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_ShadowSlash(character, caster, skill);
                };
            }

            else if(skill.Key == "A_TRUE_WORLD")
            {
                skill.Icon = ATrueWorldIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_ATrueWorld(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "SHATTER_REALITY")
            {
                skill.Icon = ShatterRealityIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_ShatterReality(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "SHATTER_DREAM")
            {
                skill.Icon = ShatterDreamIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_ShatterDream(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "SILENCING_STRIKE")
            {
                // SILENCING_STRIKE binds cast and consume handlers.
                skill.Icon = SilencingStrikeIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_SilencingStrike(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_SilencingStrike(character, caster, skill);
                };
            }
            

            //SNOW DAY SKILL
            else if(skill.Key == "HEART_PIERCING_BLOW")
            {
                // HEART_PIERCING_BLOW binds cast and consume handlers.
                skill.Icon = HeartPiercingBlowIcon;
                
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_HeartPiercingBlow(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_HeartPiercingBlow(character, caster, skill);
                };
            }

            else if(skill.Key == "BODY_SEAR")
            {
                skill.Icon = BodySearIcon;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_BodySear(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_BodySear(character, caster, skill);
                };
            }

            else if(skill.Key == "MIND_SEAR")
            {
                skill.Icon = MindSearIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_MindSear(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_MindSear(character, caster, skill);
                };
            }

            else if(skill.Key == "FROZEN_PUNCH")
            {
                skill.Icon = FrozenPunchIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_FrozenPunch(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "CHILL_BONE")
            {
                // CHILL_BONE is wired to handlers named ChillBone for the cast and ChilltoBone for
                // the consume, so look for both spellings when tracing this skill.
                skill.Icon = ChillToBoneIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_ChillBone(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_ChilltoBone(character, caster, skill);
                };
            }

            else if (skill.Key == "GAZE_INTO_ABYSS")
            {
                // The GAZE_INTO_ABYSS key maps to handlers named GazeIntoTheAbyss.
                skill.Icon = GazeIntoAbyssIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_GazeIntoTheAbyss(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_GazeIntoTheAbyss(character, caster, skill);
                };
            }

            else if(skill.Key == "BOULDER_SMASH")
            {
                skill.Icon = BoulderSmashIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_BoulderSmash(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "PENETRATING_PUNCH")
            {
                skill.Icon = PenetratingPunchIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_PenetratingPunch(caster, targets, usedSkill, battleManager, bossContainer);

            }

            else if (skill.Key == "CRUMBLING_EARTH")
            {
                skill.Icon = CrumblingEarthIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_CrumblingEarth(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "EXTERMINATION_PUNCH")
            {
                skill.Icon = ExterminationPunchIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_ExterminationPunch(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "REGENERATE")
            {
                skill.Icon = RegenerateIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Regenerate(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "WEAKEN_SPIRIT")
            {
                // The WEAKEN_SPIRIT icon field is named WeakenSpriitIcon. The code uses that name
                // as it stands.
                skill.Icon = WeakenSpriitIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_WeakenSpirit(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_WeakenSpirit(character, caster, skill);
                };
            }

            else if (skill.Key == "WEAKEN_MUSCLE")
            {
                skill.Icon = WeakenMuscleIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_WeakenMuscle(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_WeakenMuscle(character, caster, skill);
                };
            }


            else if (skill.Key == "ROCK_SOLID")
            {
                skill.Icon = RockSolidIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_RockSolid(caster, targets, usedSkill, battleManager, bossContainer);
            }


            //DS_SKILLS
            else if (skill.Key == "SEAL_GUARDIAN")
            {
                // The SEAL_GUARDIAN key maps to the icon and handler named SummonSealGuardian.
                skill.Icon = SummonSealGuardianIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_SummonSealGuardian(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "UNSTABLE_SEAL")
            {
                skill.Icon = UnstableSealIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_UnstableSeal(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "UNHOLY_THRUST")
            {
                skill.Icon = UnholyThrustIcon;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_UnholyThrust(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "BLIGHT")
            {
                skill.Icon = BlightIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Blight(caster, targets, usedSkill, battleManager, bossContainer);
            }


            else if (skill.Key == "THE_FINAL_SEAL")
            {
                // THE_FINAL_SEAL binds only a cast handler and sets no Icon.
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_TheFinalSeal(caster, targets, usedSkill, battleManager, bossContainer);

            }

            else if(skill.Key == "DECAYING_STRIKE")
            {
                skill.Icon = DecayingStrikeIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_DecayingStrike(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "REFLECTIVE_SHIELD")
            {
                skill.Icon = ReflectiveShieldIcon;
                // The prefab is read from SpriteManager.SPM when this method runs, not when the
                // effect plays. It must already hold the prefab at that point, and reassigning
                // that field later leaves this Skill's value unchanged.
                skill.VFXPrefab = SpriteManager.SPM.VFX_COMMON_ENEMY_MIST_PURPLE;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_ReflectiveShield(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "RAISE_THE_ALARM_FOURTY")
            {
                skill.Icon = RaiseTheAlarmIcon;
                // The "FOURTY" and "EIGHTY" keys share RaiseTheAlarmIcon but are bound to
                // different handlers, OnCast_RaiseTheAlarmFourty and OnCast_RaiseTheAlarmEight.
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                         => OnCast_RaiseTheAlarmFourty(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "RAISE_THE_ALARM_EIGHTY")
            {
                skill.Icon = RaiseTheAlarmIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_RaiseTheAlarmEight(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "ENOUGH_IS_ENOUGH")
            {
                skill.Icon = EnoughIsEnoughIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_EnoughIsEnough(caster, targets, usedSkill, battleManager, bossContainer);
            }


            //WORLD ENEMIES

            else if(skill.Key == "BLOOD_THIRSTY_BITE")
            {
                skill.Icon = BloodThirstyBiteIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_BloodThirstyBite(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "GIFT_OF_THE_ELDER")
            {
                skill.Icon = GifOfTheElderIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_GiftOfTheElder(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "INTIMIDATING_HOWL")
            {
                skill.Icon = IntimidatingHowlIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_IntimidatingHowl(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_IntimidatingHowl(character, caster, skill);
                };
            }

            else if(skill.Key == "CALL_OF_THE_WILD")
            {
                skill.Icon = CalloftheWildIcon;
                // The CALL_OF_THE_WILD key maps to OnCast_CallOfTheLycan.
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_CallOfTheLycan(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "SEALED_FATE")
            {
                skill.Icon = SealedFateIcon;
                // SEALED_FATE binds a cast handler and a consume handler that receives the current
                // heal power.
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_SealedFate(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_SealedFate(character, caster, skill, OtherGameDataController.getCurrentHealPower());
                };
            }

            else if(skill.Key == "CURSE_TORMENT")
            {
                skill.Icon = CurseTormentIcon;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_CurseTorment(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "MADNESS_SWIPE")
            {
                // MADNESS_SWIPE's consume handler receives the heal power fetched at consume time,
                // like SEALED_FATE and SUFFERING.
                skill.Icon = MadnessSwipIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_MadnessSwipe(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_MadnessSwipe(character, caster, skill, OtherGameDataController.getCurrentHealPower());
                };
            }

            else if(skill.Key == "LYCAN_CURSE")
            {
                skill.Icon = LycanCurseIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_LycanCurse(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "BLACK_BREW")
            {
                skill.Icon = BlackBrewIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_BlackBrew(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "SUFFERING")
            {
                skill.Icon = SufferingIcon;
                // SUFFERING binds cast and heal-power consume handlers.
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Suffering(caster, targets, usedSkill, battleManager, bossContainer);
   
               skill.OnConsume += (character, caster) =>
                {
                    OnConsume_Suffering(character, caster, skill, OtherGameDataController.getCurrentHealPower());
                };
            }
            else if(skill.Key == "STRINGED_PUPPET")
            {
                skill.Icon = StringedPuppetIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_StringedPuppet(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_StringedPuppet(character, caster, skill);
                };
            }

            else if(skill.Key == "EMBOLDEN")
            {
                skill.Icon = EmboldenIcon;
                // EMBOLDEN binds only OnChannelTick, with no start, end or OnCast binding, so all
                // of its logic runs per tick.
                skill.OnChannelTick += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnChanneltick_Embolden(caster, targets, usedSkill, battleManager, bossContainer);
            }


            //SK SKILLS

            else if(skill.Key == "BLACKOUT_SLASH")
            {
                skill.Icon = BlackoutSlashIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_BlackoutSlash(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "REANIMATE_SK")
            {
                // Four REANIMATE_* keys share RiseMyBrotherIcon but each binds its own cast
                // handler, so they look alike on screen but behave differently.
                skill.Icon = RiseMyBrotherIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_AnimateSK(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "REANIMATE_CASS")
            {
                skill.Icon = RiseMyBrotherIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_AnimateCASS(caster, targets, usedSkill, battleManager, bossContainer);
            }


            else if (skill.Key == "REANIMATE_GRUNZAR")
            {
                skill.Icon = RiseMyBrotherIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_AnimateGrunzar(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "REANIMATE_GORL")
            {
                skill.Icon = RiseMyBrotherIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_AnimateGorl(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "REANIMATE_SK_SLAM")
            {
                // REANIMATE_SK_SLAM shares SlamIcon with the SLAM variants and binds its own
                // OnCast_RESKSlam handler.
                skill.Icon = SlamIcon;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_RESKSlam(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "IMPURE_BLOOM")
            {
                // IMPURE_BLOOM sets no Icon and binds only OnCast.
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_ImpureBloom(caster, targets, usedSkill, battleManager, bossContainer);
            }


            else if(skill.Key == "BULKWORK")
            {
                skill.Icon = BulkworkIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Bulkwork(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "UNHOLY_NOVA")
            {
                skill.Icon = UnholyNovaIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_UnholyNova(caster, targets, usedSkill, battleManager, bossContainer);
            }


            //EK
            else if (skill.Key == "PIN_STRIKE")
            {
                // PIN_STRIKE binds cast and three-argument consume handlers.
                skill.Icon = PinStrikeIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_PinStrike(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_PinStrike(character, caster, skill);
                };
            }

            else if(skill.Key == "DISSOLVE_ESSENCE")
            {
               // DISSOLVE_ESSENCE, HARVEST, DESECRATE, AGONY and the three ACTIVATE_TOTEM keys set
               // no Icon. Only HOWL among these adds a consume handler.
               skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_DissolveEssence(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "HARVEST")
            {

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Harvest(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "HOWL")
            {
                // HOWL binds OnCast_Howl and OnConsume_Howl. FEARFUL_HOWL further down uses
                // separate handlers.
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Howl(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_Howl(character, caster, skill);
                };
            }

            else if (skill.Key == "DESECRATE")
            {
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Desecrate(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "AGONY")
            {
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Agony(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "ACTIVATE_TOTEM_I")
            {
                // The three ACTIVATE_TOTEM keys (I, II, III) each bind a distinct cast handler.
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_ActivateTotemI(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "ACTIVATE_TOTEM_II")
            {
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_ActivateTotemII(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "ACTIVATE_TOTEM_III")
            {
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_ActivateTotemIII(caster, targets, usedSkill, battleManager, bossContainer);
            }

            //armored bear and kain skills.

            else if(skill.Key == "FIERY_DEATH")
            {
                // FIERY_DEATH binds cast and consume handlers.
                skill.Icon = FieryDeathIcon;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_FieryDeath(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_FieryDeath(character, caster, skill);
                };
            }

            else if(skill.Key == "FROZEN_GRAVE")
            {
                skill.Icon = FrozenGraveIcon;

                // OnCastStart is bound along with OnCast, so FROZEN_GRAVE runs one handler when
                // casting begins and another when it completes. Like OnCast, the start lambda
                // drops castTimeSpent.
                skill.OnCastStart += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCastStart_FrozenGrave(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_FrozenGrave(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "SPARK_BLAST")
            {
                skill.Icon = SparkBlastIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_SparkBlast(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "WARDING_POTION")
            {
                // WARDING_POTION and BERZERK_POITION set no Icon. Each binds only its own OnCast
                // handler, and the key "BERZERK_POITION" is tested exactly as written.
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_WardingPotion(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "BERZERK_POITION")
            {
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_BerzerkPotion(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "SHOCK_THERAPY")
            {
                // SHOCK_THERAPY binds cast and consume handlers.
                skill.Icon = ShockTherpyIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_ShockTherapy(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_ShockTherapy(character, caster, skill);
                };
            }

            //CRUSADER SKILLS

            else if(skill.Key == "SLAM")
            {
                // SLAM, SLAM_B and SLAM_I share SlamIcon but bind three different handlers:
                // NORMAL, BRUTAL and INSANE.
                skill.Icon = SlamIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Slam_NORMAL(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "SLAM_B")
            {
                skill.Icon = SlamIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Slam_BRUTAL(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "SLAM_I")
            {
                skill.Icon = SlamIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Slam_INSANE(caster, targets, usedSkill, battleManager, bossContainer);
            }


            //CR_BOSS_SKILLS
            else if (skill.Key == "CR_SLAM")
            {
                // CR_SLAM only receives SlamIcon and binds no events.
                skill.Icon = SlamIcon;
            }

            else if(skill.Key == "SWORD_TOSS")
            {
                // SWORD_TOSS and SWORD_TOSS_INSANE bind separate handlers and set no Icon.
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_SwordToss(caster, targets, usedSkill, battleManager, bossContainer);
            }


            else if(skill.Key == "SWORD_TOSS_INSANE")
            {
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_SwordTossInsane(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "CR_THROW_BOULDER" || skill.Key == "THROW_BOULDER_SARGARIS")
            {
                // Either of two keys enters this branch. || short-circuits, so
                // "THROW_BOULDER_SARGARIS" fails the first test, passes the second, and gets the
                // same icon and handler as CR_THROW_BOULDER.
                skill.Icon = ThorwBoulderIcon;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_ThrowBoulder(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "ENRAGE")
            {
                // ENRAGE sets an icon and binds only OnConsume, so it reacts when consumed but has
                // no cast handler.
                skill.Icon = EnrageIcon;

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_Enrage(character, caster, skill);
                };
            }

            //RAGE SKILLS
            else if (skill.Key == "BLEED" || skill.Key == "BLEED_SARGARIS")
            {
                // BLEED and BLEED_SARGARIS share this consume-only branch. BLEED_TUT below reuses
                // BleedIcon but binds a cast handler instead.
                skill.Icon = BleedIcon;


                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_Bleed(character, caster, skill);
                };

            }

            else if(skill.Key == "BLEED_TUT")
            {
                skill.Icon = BleedIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_BleedTut(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "FEARFUL_HOWL" || skill.Key == "FEARFUL_HOWL_B" || skill.Key == "FEARFUL_HOWL_I")
            {
                // Three difficulty-suffixed keys (plain, _B, _I) share one icon, one cast handler
                // and one consume handler. Any difference between them has to come from the skill
                // data itself, because the bindings are identical.
                skill.Icon = FearfulHowlIcon;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Fearful_Howl(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_Fearful_Howl(character, caster, skill);
                };
            }

            else if (skill.Key == "DECAYING_WIND" || skill.Key == "DECAYING_WIND_B" || skill.Key == "DECAYING_WIND_I")
            {
                // The three DECAYING_WIND keys get only a consume handler. No Icon is set, so each
                // keeps its loaded icon.
                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_DecayingWind(character, caster, skill);
                };
            }

            else if (skill.Key == "NOXIOUS_WIND")
            {
                // NOXIOUS_WIND binds only OnConsume_NoxiousWind. The key NOXIOUS_GUST further down
                // is the one bound to OnCast_NoxiousWind.
                skill.Icon = NoxiousWindIcon;
                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_NoxiousWind(character, caster, skill);
                };
            }

            else if(skill.Key == "SUMMON_SLIME")
            {
                // SUMMON_SLIME, SUMMON_CRYSTAL, TWIN_SUMMON, SUMMON_IZKI and SUMMON_FLUTE all use
                // SummonIcon. TWIN_SUMMON and SUMMON_IZKI bind no handlers at all.
                skill.Icon = SummonIcon;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_SummonSlime(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "SUMMON_CRYSTAL")
            {
                skill.Icon = SummonIcon;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_SummonCrystal(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "TWIN_SUMMON" || skill.Key == "SUMMON_IZKI")
            {
                skill.Icon = SummonIcon;
            }

            //MC INFERNO SKILLS
            else if(skill.Key == "CORRUPTING_HEAL")
            {
                // CORRUPTING_HEAL is the one skill in this method that sets VFXTime, here to 1.0f,
                // along with its prefab.
                skill.Icon = CorruptingHealIcon;
                skill.VFXPrefab = CorruptingHealPrefab;
                skill.VFXTime = 1.0f;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_CorruptingHeal(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "CORRUPTING_STRIKE")
            {
                skill.Icon = CorruptingStrikeIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_CorruptingStrike(caster, targets, usedSkill, battleManager, bossContainer);
            }


            else if(skill.Key == "ICY_TOMB")
            {
                skill.Icon = IcyTombIcon;

                // ICY_TOMB wires three hooks: start of cast, completed cast, and consume.
                skill.OnCastStart += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCastStart_IcyTomb(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_IcyTomb(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_IcyTomb(character, caster, skill);
                };


                // A reference to the ICY_TOMB Skill is kept in a field so other code in this class
                // can reach it without a map lookup. If the array held two ICY_TOMB entries, the
                // later one would overwrite the earlier here.
                IcyTombSkill = skill;
            }

            else if(skill.Key == "SUN_BURST")
            {
                // SUN_BURST, FROST_BURST, ELEMENTAL_BURST and EVER_LASTING_FLAME set no Icon and
                // bind only OnCast.
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_SunBurst(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "FROST_BURST")
            {
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_FrostBurst(caster, targets, usedSkill, battleManager, bossContainer);
            }


            else if(skill.Key == "ELEMENTAL_BURST")
            {
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_ElementalBurst(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "EVER_LASTING_FLAME")
            {
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_EverLastingFlame(caster, targets, usedSkill, battleManager, bossContainer);
            }


            else if(skill.Key == "ICE_SHARDS")
            {
                skill.Icon = IceShardsIcon;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_IceShard_N(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "BLIZZARD")
            {
                // BLIZZARD only receives an icon and binds no events.
                skill.Icon = BlizzardIcon;
            }

            else if(skill.Key == "ICE_ARMOR")
            {
                skill.Icon = IceArmorIcon;
                // ICE_ARMOR binds only a consume handler.
                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_IceArmor(character, caster, skill);
                };
            }

            else if(skill.Key == "SUN_SPEAR_N" || skill.Key == "SUN_SPEAR_B" || skill.Key == "SUN_SPEAR_I")
            {
                // Three SUN_SPEAR keys (_N, _B, _I) share one icon and one cast handler.
                skill.Icon = SunSpearIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_SunSpear(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "FLARE")
            {
                skill.Icon = FlareIcon;
                // FLARE binds OnCast_Flare_N plus a consume handler.
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Flare_N(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_Flare(character, caster, skill);
                };
            }

            else if(skill.Key == "CRESENT_SWEEP" || skill.Key == "CRESENT_SWEEP_B")
            {
                // CRESENT_SWEEP and CRESENT_SWEEP_B share the icon and bind the same
                // OnCast_CresentSweep_N handler.
                skill.Icon = CresentSweepIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_CresentSweep_N(caster, targets, usedSkill, battleManager, bossContainer);
            }

            //LUNAR ELF SKILLS
            else if(skill.Key == "LUNAR_BLESSING")
            {
                // LUNAR_BLESSING only receives an icon.
                skill.Icon = LunarBlessingIcon;
            }

            else if(skill.Key == "ORB_OF_NIGHT")
            {
                skill.Icon = OrbofNightIcon;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_OrbOfNight_N(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_OrbofNight(character, caster, skill);
                };
            }

            else if(skill.Key == "MOON_MIRROR")
            {
                skill.Icon = MirrorOfTheMoonIcon;
                // MOON_MIRROR is bound to the handler named MirrorOfTheMoon_I for its cast, plus a
                // consume handler.
                skill.VFXPrefab = MirrorOfTheMoonSkillEffectPrefab;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_MirrorOfTheMoon_I(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_MirrorOfTheMoon(character, caster, skill);
                };
            }

            else if(skill.Key == "SWIPE"|| skill.Key == "SWIPE_B")
            {
                // SWIPE and SWIPE_B share the icon and handler. DESPAIR_SWIPE further down reuses
                // SwipeIcon with a different handler.
                skill.Icon = SwipeIcon;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Swipe(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "SILENT")
            {
                // SILENT and SILENT_CLINT sit in separate branches but do the same thing:
                // SilentIcon plus OnConsume_Silent.
                skill.Icon = SilentIcon;
                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_Silent(character, caster, skill);
                };
            }

            else if(skill.Key == "SILENT_CLINT")
            {
                skill.Icon = SilentIcon;
                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_Silent(character, caster, skill);
                };
            }
            
            //ELF
            else if (skill.Key == "CRYSTALIZE")
            {
                skill.Icon = CrystalizeIcon;

                // CRYSTALIZE binds a cast handler and a consume handler.
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Crystalize(caster, targets, usedSkill, battleManager, bossContainer);


                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_Crystalize(character, caster, skill);
                };
            }
            else if (skill.Key == "INVIGORATE")
            {
                skill.Icon = InvigorateIcon;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Invigorate(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "ELEMENTAL_INFUSION")
            {
                // The icon field here is named ElementalInfustionIcon and the consume handler
                // OnConsume_ElementalInfustion. The cast handler is OnCast_ElementalInfusion.
                skill.Icon = ElementalInfustionIcon;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_ElementalInfusion(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_ElementalInfustion(character, caster, skill);
                };
            }

            else if (skill.Key == "DROUGHT")
            {
                skill.Icon = DroughtIcon;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Drought(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_Drought(character, caster, skill);
                };
            }

            else if (skill.Key == "MANA_BURN" || skill.Key == "MANA_BURN_INSANE")
            {

                // Both MANA_BURN keys get a cast-start and a cast handler and no Icon.
                skill.OnCastStart += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                   => OnCastStart_ManaBurn(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_ManaBurn(caster, targets, usedSkill, battleManager, bossContainer);
            }


            //NECRO SKILLS
            else if (skill.Key == "HAUNT")
            {
                skill.Icon = HauntIcon;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Haunt(caster, targets, usedSkill, battleManager, bossContainer);


                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_Haunt(character, caster, skill);
                };
            }


            else if (skill.Key == "REAP")
            {
                skill.Icon = ReapIcon;
                // REAP binds OnCast_Reap_N.
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Reap_N(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "SOUL_WEAVE")
            {
                skill.Icon = SoulWeaveIcon;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_SoulWeave(caster, targets, usedSkill, battleManager, bossContainer);
            }


            else if (skill.Key == "NIGHTMARE" || skill.Key == "NIGHTMARE_I")
            {
                // NIGHTMARE and NIGHTMARE_I share icon, cast handler and consume handler
                // OnConsume_NightMare.
                skill.Icon = NightmareIcon;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Nightmare(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_NightMare(character, caster, skill);
                };
            }

            else if (skill.Key == "HUSH_ZONE")
            {

                // HUSH_ZONE sets no Icon and splits its logic between cast start and cast
                // completion.
                skill.OnCastStart += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCastStart_HushZone(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_HushZone(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "ARMOR_UP" || skill.Key == "REANIMATE_CASS_ARMOR_UP")
            {
                // ARMOR_UP and REANIMATE_CASS_ARMOR_UP share one consume-only branch.
                skill.Icon = ArmorUpIcon;
                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_ArmorUp(character, caster, skill);
                };
            }

            else if(skill.Key == "BERZERK")
            {
                // BERZERK only receives an icon.
                skill.Icon = BerzerkIcon;
            }


            //WARRIOR SKILLS
            else if(skill.Key == "CASS_HEAVY_STRIKE_NORMAL" || skill.Key == "CASS_HEAVY_STRIKE_BRUTAL" || skill.Key == "CASS_HEAVY_STRIKE_INSANE")
            {
                // The three CASS_HEAVY_STRIKE keys bind a cast handler and a consume handler.
                // HEAVY_STRIKE_CLINT below shares the icon and OnCast_HeavyStrike but binds no
                // OnConsume.
                skill.Icon = HeavyStrikeIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_HeavyStrike(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_HeavyStrike(character, caster, skill);
                };
            }

            else if(skill.Key == "HEAVY_STRIKE_CLINT")
            {
                skill.Icon = HeavyStrikeIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_HeavyStrike(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "MULTI_SLASH")
            {
                // MULTI_SLASH only receives TripleSlashIcon.
                skill.Icon = TripleSlashIcon;
            }

            else if(skill.Key == "STOMP" || skill.Key == "STOMP_DA")
            {
                // STOMP and STOMP_DA share icon and handler.
                skill.Icon = StompIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Stomp(caster, targets, usedSkill, battleManager, bossContainer);
            }


            else if(skill.Key == "WHIRLWIND")
            {
                skill.Icon = WhirlwindIcon;

                // WHIRLWIND binds only OnChannelTick, so every tick calls OnCast_WhirlWind and no
                // start or end handler runs.
                skill.OnChannelTick += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_WhirlWind(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "SUMMON_FLUTE")
            {
                skill.Icon = SummonIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_SummonFlute(caster, targets, usedSkill, battleManager, bossContainer);
            }


            else if(skill.Key == "SOUL_BLAST")
            {
                skill.Icon = SoulBlastIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_SoulBlast(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "SOUL_EXPLOSION")
            {
                skill.Icon = SoulExplosionIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_SoulExplosion(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "SOULPOCALYPSE")
            {
                skill.Icon = SoulpocalypseIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Soulpocalypse(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "SHAKLE")
            {
                // The SHAKLE key maps to handlers named Shackle and an icon named ShakelIcon.
                skill.Icon = ShakelIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Shackle(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_Shackle(character, caster, skill);
                };
            }

            else if(skill.Key == "CONSUME_SOUL")
            {
                skill.Icon = ConsumeSoulIcon;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_ConsumeSoul(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "MIND_BLAST")
            {
                skill.Icon = MindBlastIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_MindBlast(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_MindBlast(character, caster, skill);
                };
            }

            else if(skill.Key == "TORMENT")
            {
                skill.Icon = TormentIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Torment(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_Torment(character, caster, skill);
                };
            }


            else if(skill.Key == "SWEEP")
            {
                // SWEEP binds only OnCast.
                skill.Icon = SweepIcon;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Sweep(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "DRENCH")
            {
                skill.Icon = DrenchIcon;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Drench(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_Drench(character, caster, skill);
                };
            }

            //FIFI SKILLS
            else if (skill.Key == "STATIC_FIELD")
            {
                // STATIC_FIELD binds cast start and cast, with no Icon.
                skill.OnCastStart += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCastStart_StaticField(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_StaticField(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "BALL_LIGHTNING")
            {
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_BallLightning(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "DEMORALIZING_SHOUT")
            {
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_DemoralizingShout(caster, targets, usedSkill, battleManager, bossContainer);

            }


            else if (skill.Key == "MIRRORED_LESSER_HEAL")
            {
                // MIRRORED_LESSER_HEAL reuses LessHealIcon, as do SOUL_HEAL and
                // LESSER_HEAL_HOLY_ENCHANTED, and sets LesserHealEffectPrefab.
                skill.Icon = LessHealIcon;
                skill.VFXPrefab = LesserHealEffectPrefab;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Mirrored_LesserHeal(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "LIGHTS_FAITH_N_B")
            {
                skill.Icon = LightsFaithIcon;
                skill.VFXPrefab = LightsFaithEffectPrefab;
                // A vertical offset of 35 is set only for LIGHTS_FAITH_N_B, LIGHTS_FAITH_I and
                // MIRRORED_RADIANT_HEAL. Every other skill keeps its existing VFX_Y_OFFSET.
                skill.VFX_Y_OFFSET = 35;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Mirrored_LIGHTS_FAITH_N_B(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "LIGHTS_FAITH_I")
            {
                // LIGHTS_FAITH_I shares icon, prefab and offset with LIGHTS_FAITH_N_B but binds
                // its own _I handler.
                skill.Icon = LightsFaithIcon;
                skill.VFXPrefab = LightsFaithEffectPrefab;
                skill.VFX_Y_OFFSET = 35;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Mirrored_LIGHTS_FAITH_I(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "MIRRORED_RADIANT_HEAL")
            {
                skill.Icon = RadiantHealIcon;
                skill.VFXPrefab = MirroredRadiantHealEffectPrefab;
                skill.VFX_Y_OFFSET = 35;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Mirrored_RadiantHeal(caster, targets, usedSkill, battleManager, bossContainer);
            }


            else if (skill.Key == "MIRRORED_SMITE")
            {
                skill.Icon = SmiteIcon;
                // MIRRORED_SMITE reuses SmiteIcon with SmiteEffectPrefab.
                skill.VFXPrefab = SmiteEffectPrefab;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Mirrored_MIRRORED_SMITE(caster, targets, usedSkill, battleManager, bossContainer);
            }


            else if (skill.Key == "MIRRORED_CHAOS_STRIKE")
            {
                skill.Icon = ChaosStrikeIcon;
                skill.VFXPrefab = MirroredChaosStrikeEffectPrefab;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_MIRRORED_CHAOS_STRIKE(caster, targets, usedSkill, battleManager, bossContainer);
            }


            else if (skill.Key == "CULL_THE_WEAK")
            {
                skill.Icon = CullTheWeakIcon;

                // CULL_THE_WEAK binds cast and consume handlers.
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_CULL_THE_WEAK(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_CULL_THE_WEAK(character, caster, skill);
                };
            }

            //ARCHER > Sniper
            else if (skill.Key == "SUFFOCATION_ARROW")
            {
                // SUFFOCATION_ARROW sets no Icon and binds only OnCast.
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_SUFFOCATION_ARROW(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "POISON_ARROW")
            {
                // The icon comes from TalentDataController.TDM when this method runs. TDM must
                // already be set by then, and later changes to PoisonIcon are not seen here.
                skill.Icon = TalentDataController.TDM.PoisonIcon;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_POISON_ARROW(caster, targets, usedSkill, battleManager, bossContainer);


                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_POISON_ARROW(character, caster, skill);
                };
            }

            else if (skill.Key == "ELEMENTAL_SHOT")
            {

                skill.Icon = ElementalShotIcon;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_ELEMENTAL_SHOT(caster, targets, usedSkill, battleManager, bossContainer);
            }



            else if (skill.Key == "IMPAIR")
            {
                skill.Icon = ImpairIcon;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Impair(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_Impair(character, caster, skill);
                };
            }

            else if (skill.Key == "POISON_CLOUD")
            {
                // POISON_CLOUD binds cast start and cast, with no Icon.
                skill.OnCastStart += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCastStart_PoisonCloud(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_PoisonCloud(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "HEMORRHAGE")
            {
                skill.Icon = HemorrhageIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Hemorrhage(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_Hemorrhage(character, caster, skill);
                };
            }

            else if (skill.Key == "CRUSH")
            {
                skill.Icon = CrushIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Crush(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "ICE_CRUSH")
            {
                skill.Icon = CrushIcon;
                // ICE_CRUSH is bound here to OnCast_IcyCrush with CrushIcon, the same icon as
                // CRUSH.
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_IcyCrush(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "INFECTION")
            {
                // INFECTION binds cast and consume handlers.
                skill.Icon = InfectionIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Infection(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_Infection(character, caster, skill);
                };
            }

            else if (skill.Key == "EMPOWER")
            {
                // EMPOWER and PETRIFY each bind only a consume handler.
                skill.Icon = EmpowerIcon;

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_Empower(character, caster, skill);
                };
            }


            else if (skill.Key == "PETRIFY")
            {
                skill.Icon = PetrifyIcon;

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_Petrify(character, caster, skill);
                };
            }

            //TALENT POISON DART
            else if (skill.Key == "NOXIOUS_GUST")
            {
                skill.Icon = NoxiousGustIcon;
                skill.VFXPrefab = NoxiousGustEffectsPrefab;
                // The NOXIOUS_GUST key is bound to OnCast_NoxiousWind. The NOXIOUS_WIND key itself
                // binds only a consume handler.
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_NoxiousWind(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "TOXIC_SWEEP")
            {
                skill.Icon = ToxicSweepIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_ToxicSweep(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "CORRODE")
            {
                // CORRODE binds only a consume handler.
                skill.Icon = CorrodeIcon;
                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_Corrode(character, caster, skill);
                };
            }

            else if (skill.Key == "FIERY_BITE")
            {
                // The FIERY_BITE key uses BiteIcon.
                skill.Icon = BiteIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_FieryBite(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "LEECH")
            {
                skill.Icon = LeechIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Leech(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "FROZEN_SLAM")
            {
                // FROZEN_SLAM shares SlamIcon with the SLAM variants.
                skill.Icon = SlamIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                            => OnCast_FrozenSlam(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "CHANNEL_HEAL")
            {
                // CHANNEL_HEAL binds OnCast and OnConsume, but no channel events.
                skill.Icon = ChannelHealIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_ChannelHeal(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_ChannelHeal(character, caster, skill);
                };
            }

            else if (skill.Key == "DECAY")
            {
                skill.Icon = DecayIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Decay(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_Decay(character, caster, skill);
                };
            }

            else if (skill.Key == "UNHOLY_MIGHT")
            {
                skill.Icon = UnholyMightIcon;
                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_UnholyMight(character, caster, skill);
                };
            }


            else if(skill.Key == "RAPID_SHOT_DROTO")
            {
                skill.Icon = FocusedShotIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_RapidShotDroto(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "DRAIN_SHOT")
            {

                // DRAIN_SHOT binds only a consume handler.
                skill.Icon = DrainShotIcon;
                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_DrainShot(character, caster, skill);
                };
            }

            else if(skill.Key == "SOOTHING_SONG")
            {
                // The SOOTHING_SONG key uses SoothingRoarIcon and OnCast_SoothingRoar.
                skill.Icon = SoothingRoarIcon;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_SoothingRoar(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "FREEZE_TRAP")
            {
                // FREEZE_TRAP reuses IcyTombIcon, so it shows the same icon as ICY_TOMB while
                // binding a different handler.
                skill.Icon = IcyTombIcon;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_FreezeTrap(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "DETONATE_TRAP")
            {
                // DETONATE_TRAP splits its logic between cast start and cast completion.
                skill.OnCastStart += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCastStart_DetonateTrap(caster, targets, usedSkill, battleManager, bossContainer);


                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_DetonateTrap(caster, targets, usedSkill, battleManager, bossContainer);
            }


            else if(skill.Key == "TAUNT")
            {
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Taunt(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "TEAR_FLESH")
            {
                // TEAR_FLESH binds only a consume handler.
                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_TearFlesh(character, caster, skill);
                };
            }


            else if (skill.Key == "FURIOUS_SWIPE")
            {
                // The FURIOUS_SWIPE key uses StompIcon and binds OnCast_SlamDrotoPets.
                skill.Icon = StompIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_SlamDrotoPets(caster, targets, usedSkill, battleManager, bossContainer);
            }


            else if (skill.Key == "REVIVE_LOCKJAW")
            {
                // REVIVE_LOCKJAW and REVIVE_DROTO each bind one cast handler and set no Icon.
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_ReviveLockJaw(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "REVIVE_DROTO")
            {
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_ReviveLDroto(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "DESPAIR_SWIPE")
            {
                skill.Icon = SwipeIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_DespairSwipe(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "DEFILE")
            {
                // The DEFILE key binds OnCast_DefileAtiel and OnConsume_Defile.
                skill.Icon = DefileIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_DefileAtiel(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_Defile(character, caster, skill);
                };
            }

            else if (skill.Key == "WITHER")
            {
                skill.Icon = WitherIcon;

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_Wither(character, caster, skill);
                };
            }

            else if (skill.Key == "DEATH_CALLING")
            {
                skill.Icon = DeathCallingIcon;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_DeathCalling(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "POISONIOUS_STAFF")
            {
                // The two POISONIOUS_STAFF keys share ImbuePoisonIcon but bind separate handlers.
                // The _B_I key gets the BrutalInsane variant.
                skill.Icon = ImbuePoisonIcon;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_ImbuePoison(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "POISONIOUS_STAFF_B_I")
            {
                skill.Icon = ImbuePoisonIcon;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_ImbuePoisonBrutalInsane(caster, targets, usedSkill, battleManager, bossContainer);
            }


            else if (skill.Key == "PERPETUAL_BLOW")
            {
                // PERPETUAL_BLOW only receives an icon.
                skill.Icon = PerpetualBlowIcon;
            }


            else if (skill.Key == "GARROTE")
            {
                skill.Icon = GarroteIcon;
                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_Garrote(character, caster, skill);
                };
            }


            //MUMP
            else if (skill.Key == "HARMONIZE")
            {
                skill.Icon = HarmonizeIcon;
                // HARMONIZE binds only OnChannelTick.
                skill.OnChannelTick += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnChanneltick_Harmonize(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "CATACLYSM")
            {
                skill.Icon = CataclysmIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Cataclysm(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "PYRO_HAMMER")
            {
                // PYRO_HAMMER binds cast start and cast.
                skill.OnCastStart += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCastStart_PyroHammer(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_PyroHammer(caster, targets, usedSkill, battleManager, bossContainer);
            }


            //ARYA
            else if (skill.Key == "FLAME_SMASH")
            {
                // FLAME_SMASH is bound to OnCast_FlameSmath.
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_FlameSmath(caster, targets, usedSkill, battleManager, bossContainer);
            }


            else if (skill.Key == "INFERNAL_CURSE")
            {
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_InfernalCurse(caster, targets, usedSkill, battleManager, bossContainer);
            }


            else if (skill.Key == "BLESSING_OF_THE_FLAME_GOD")
            {
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_BlessingOfTheFlameGod(caster, targets, usedSkill, battleManager, bossContainer);
            }


            //RAEL
            else if (skill.Key == "ATONE_YELLOW")
            {
                // The ATONE_YELLOW key binds OnCast_Atone.
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Atone(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "HOLY_JUSTICE")
            {
                // HOLY_JUSTICE binds cast start and cast, with no Icon.
                skill.OnCastStart += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCastStart_HolyJustice(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                 => OnCast_HolyJustice(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "BLESSING_OF_LIGHT")
            {
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_BlessingOfLight(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "JUDGEMENT")
            {
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Judgement(caster, targets, usedSkill, battleManager, bossContainer);
            }


            else if (skill.Key == "BREAK_WEAPONS")
            {
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_BreakWeapons(caster, targets, usedSkill, battleManager, bossContainer);
            }



            //SILATH
            else if (skill.Key == "STEALTH")
            {
                // The SILATH group of keys sets no icons and each binds a single OnCast handler.
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Stealth(caster, targets, usedSkill, battleManager, bossContainer);
            }


            else if(skill.Key == "INCAPACITATE")
            {
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Incapacitate(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "BACK_STAB")
            {
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_BackStab(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "OPEN_VEIN")
            {
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_OpenVein(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "DARK_SEAL")
            {
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_DarkSeal(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "FLURRY_OF_BLOWS")
            {
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_FlurryOfBlows(caster, targets, usedSkill, battleManager, bossContainer);
            }


            else if (skill.Key == "SHADOW_BLESSING")
            {
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_ShadowBlessing(caster, targets, usedSkill, battleManager, bossContainer);
            }


            else if(skill.Key == "DRAIN_MAGIC")
            {
                // DRAIN_MAGIC sets an icon and binds only OnCast.
                skill.Icon = DrainMagicIcon;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_DrainMagic(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "ICE_CRUSH")
            {
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_IceCrush(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "HELLFIRE_BURST")
            {
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_HellfireBurst(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "STIFFEN")
            {
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Stiffen(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "SUN_RAY")
            {
                // SUN_RAY binds channel start and tick but no OnChannelEnd.
                skill.OnChannelStart += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                  => OnChannelStart_SunRay(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnChannelTick += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_SunRay(caster, targets, usedSkill, battleManager, bossContainer);
            }


            else if (skill.Key == "ELEMENTAL_SHIELD")
            {
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_ElementalShield(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "COMBUSTING_MIST")
            {
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_CombustingMist(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "BANEFUL_BLAST")
            {
                // BANEFUL_BLAST binds cast start and cast, with the handler names spelled
                // BaneFulBlast.
                skill.OnCastStart += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                   => OnCastStart_BaneFulBlast(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_BaneFulBlast(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "SUMMON_RUNES")
            {
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_SummonRunes(caster, targets, usedSkill, battleManager, bossContainer);
            }


            //MYSTIC
            else if(skill.Key == "MUMP_CALLING")
            {
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_MumpCalling(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "SWING_OF_DARKNESS")
            {
                // SWING_OF_DARKNESS binds OnCast_SwingOfDarkNess.
                skill.Icon = SwingOfDarknessIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_SwingOfDarkNess(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "NUMBING_STRIKE")
            {
                // NUMBING_STRIKE binds cast and consume handlers.
                skill.Icon = NumbingStrikeIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_NumbingStrike(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_NumbingStrike(character, caster, skill);
                };
            }

            //POINTY
            else if(skill.Key == "MANA_SPARK")
            {
                // MANA_SPARK binds cast and consume handlers.
                skill.Icon = ManaSparkIcon;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_ManaSpark(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_ManaSpark(character, caster, skill);
                };
            }

            else if(skill.Key == "SIPHON_MANA")
            {
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_SiphonMana(caster, targets, usedSkill, battleManager, bossContainer);
            }


            //FUYU
            else if(skill.Key == "REVERSE!")
            {
                // The key includes the trailing "!". Because the comparison is exact, data must
                // carry "REVERSE!" with that character for this handler to be bound.
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Reverse(caster, targets, usedSkill, battleManager, bossContainer);
            }


            //Entropy
            else if(skill.Key == "SOUL_HEAL")
            {
                // SOUL_HEAL reuses LessHealIcon.
                skill.Icon = LessHealIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_SoulHeal(caster, targets, usedSkill, battleManager, bossContainer);
            }


            //NAMA
            else if(skill.Key == "UNHOLY_MAGIC")
            {
                // UNHOLY_MAGIC, UNREACHABLE_BALANCE, NULLIFY and NO_MAGIC each bind a cast handler
                // and a consume handler.
                skill.Icon = UnholyMagicIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_UnholyMagic(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_UnholyMagic(character, caster, skill);
                };
            }


            else if(skill.Key == "UNREACHABLE_BALANCE")
            {
                skill.Icon = UnreachableBalanceIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_UnreachableBalance(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_UnreachableBalance(character, caster, skill);
                };
            }

            else if(skill.Key == "NULLIFY")
            {
                skill.Icon = NullifyIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Nullify(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_Nullify(character, caster, skill);
                };
            }

            else if(skill.Key == "BRUTAL_SLAM")
            {
                skill.Icon = BrutalSlamIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_BrutalSlam(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "NO_MAGIC")
            {
                skill.Icon = NoMagicIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_NoMagic(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_NoMagic(character, caster, skill);
                };
            }


            else if(skill.Key == "HYPERDRIVE" || skill.Key == "HYPERDRIVE_CLINT")
            {
                // HYPERDRIVE and HYPERDRIVE_CLINT share icon and handler.
                skill.Icon = HyperdriveIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_HyperDrive(caster, targets, usedSkill, battleManager, bossContainer);
            }


            //jin
            else if(skill.Key == "FREEZING_CHARGE")
            {
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_FreezingCharge(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "ICE_BLAST")
            {
                // ICE_BLAST binds cast start and cast.
                skill.OnCastStart += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCastStart_IceBlast(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_IceBlast(caster, targets, usedSkill, battleManager, bossContainer);
            }


            else if(skill.Key == "LIGHTNING_NOVA")
            {
                skill.Icon = LightningNovaIcon;

                // LIGHTNING_NOVA binds cast and consume handlers.
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_LightningNova(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_LightningNova(character, caster, skill);
                };
            }


            else if(skill.Key == "TERRIFY")
            {
                // TERRIFY binds cast start and cast.
                skill.OnCastStart += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCastStart_Terrify(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Terrify(caster, targets, usedSkill, battleManager, bossContainer);
            }


            else if(skill.Key == "DISRUPTION")
            {
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_Disruption(caster, targets, usedSkill, battleManager, bossContainer);
            }


            else if(skill.Key == "UNHOLY_CHANT")
            {
                skill.Icon = UnholyChantIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_UnholyChant(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if (skill.Key == "STEAL_ESSENCE")
            {
                skill.Icon = StealEssenceIcon;
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_StealEssence(caster, targets, usedSkill, battleManager, bossContainer);
            }

            else if(skill.Key == "GIVE_ESSENCE")
            {
                skill.Icon = GiveEssenceIcon;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_GiveEssence(caster, targets, usedSkill, battleManager, bossContainer);
            }


            else if(skill.Key == "TIME_LOCK")
            {
                skill.Icon = TimeLockIcon;
                // TIME_LOCK binds cast and consume handlers.
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_TimeLock(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnConsume += (character, caster) =>
                {
                    OnConsume_TimeLock(character, caster, skill);
                };
            }



            else if(skill.Key == "LESSER_HEAL_HOLY_ENCHANTED")
            {
                skill.Icon = LessHealIcon;
                // LESSER_HEAL_HOLY_ENCHANTED reuses LessHealIcon and LesserHealEffectPrefab and is
                // bound to OnCast_LesserHeal_HolyEchanted.
                skill.VFXPrefab = LesserHealEffectPrefab;

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_LesserHeal_HolyEchanted(caster, targets, usedSkill, battleManager, bossContainer);
            }


            else if(skill.Key == "SHIELD_BASH")
            {
                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_ShieldBash(caster, targets, usedSkill, battleManager, bossContainer);
            }


            else if(skill.Key == "LIGHTNING_ARROW")
            {
                // LIGHTNING_ARROW binds cast start and cast, with no Icon.
                skill.OnCastStart += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCastStart_LightningArrow(caster, targets, usedSkill, battleManager, bossContainer);

                skill.OnCast += (caster, targets, usedSkill, battleManager, bossContainer, castTimeSpent)
                    => OnCast_LightningArrow(caster, targets, usedSkill, battleManager, bossContainer);
            }

            // Runs for every skill after the chain, whether or not a branch matched, so keys with
            // no branch are still stored with their loaded values. The skill is stored under its
            // own Key through the indexer. Lookups by Key therefore return the same object whose
            // events were just filled in.
            skillData.skillsMap[skill.Key] = skill;
        }
    }
}
