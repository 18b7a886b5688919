/*
 * Prepares the loaded boss table for battle in one pass over BDM.bossData.Bosses. For each boss it
 * adjusts base stats for the game mode. For each difficulty it then resolves skill keys into Skill
 * objects from SkillDataController's table, picks model and portrait prefabs by exact boss key,
 * and subscribes the boss's reaction methods to that difficulty's battle events. The reaction
 * methods and prefab fields are declared elsewhere in this partial class; this code only connects
 * them. Skill keys are matched against the skill table as it stands at call time, so keys with no
 * match there at that moment add nothing to SkillListObj. Models of front-position bosses are
 * collected into ListOfBossModels as the last step for each boss.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public partial class BossDataController : MonoBehaviour
{
	/// <summary>
	/// Wires every boss and each of its difficulties from the loaded boss data: attaches skill
	/// objects with reset cooldowns, assigns model and portrait prefabs by boss key, subscribes the
	/// boss-specific battle reactions, and gathers the models of bosses in position 0. Each call
	/// appends to the skill lists and adds to the event handlers again, so calling it twice on the
	/// same data leaves duplicate skills and makes every reaction fire twice.
	/// </summary>
	public void FillinBossInfo()
    {
        // Built once, before the loop, so the same delegate instance is the one added to the
        // SEPITUS difficulties below. Because it is a single stored instance, it could later be
        // removed from those events with -= by reference, which the inline anonymous delegates
        // elsewhere do not allow.
        summonCrystalHandler = delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
        {
            // The wrapper passes its three arguments through unchanged. summonCrystalHandler is
            // reassigned at the start of every call, so after a second call the field holds only
            // the new instance, and the handlers added by the first call can no longer be reached
            // through it.
            OnPreEngage_Septius(character, battleManager, modSaveAttribute);
        };
        // Bosses are walked in list order, which is also the order their models reach
        // ListOfBossModels. A boss with an empty Difficulties list skips every branch below, so no
        // Model is assigned to it in this pass, and it is collected at the end only if Model was
        // already non-null. An empty Bosses list changes nothing except summonCrystalHandler.
        foreach (Boss b in BDM.bossData.Bosses)
        {
            // Base stats are adjusted per boss before any difficulty is processed, so the
            // difficulty loop below always sees the stats for the current game mode.
            updateBossBaseStatsByGameMode(b);

            // Everything from here down runs once per difficulty. Model and portrait assignments
            // are per boss and simply repeat with the same values, but the event subscriptions are
            // per difficulty, so each difficulty gets its own handler.
            foreach (BossDifficultyData bd in b.Difficulties)
            {
                //adds in the skill objs for the skills
                foreach (string skillsKey in bd.SkillList)
                {
                    // Nested scan over the full skill table for every key, so the cost is keys
                    // times skills. There is no break after a match, so if two skills share a key
                    // both are added.
                    foreach (Skill skill in SkillDataController.SDM.skillData.Skills)
                    {
                        // A key with no matching skill adds nothing and raises no error, so a
                        // mistyped key in the data silently leaves the boss without that skill.
                        if (skillsKey == skill.Key)
                        {
                            // The cooldown is reset on the shared Skill object taken from the
                            // skill table, and that same reference is what gets added to the list.
                            // Any boss or difficulty that lists the same key holds the very same
                            // object.
                            skill.cooldownRemaining = skill.initalCooldown;
                            // SkillListObj keeps the order of SkillList, since keys are walked in
                            // list order. A key listed twice produces two entries.
                            bd.SkillListObj.Add(skill);
                        }
                    }
                }
    
                // Boss keys are matched by exact, case-sensitive string comparison. A boss whose
                // key matches no branch keeps whatever Model it already had and gets no special
                // reactions.
                if (b.Key == "SKELETON_KING")
                {
                    // SKELETON_KING assigns only visuals here; it subscribes no battle events in
                    // this method.
                    b.Model = SkeletonPrefab;
                    // BossHeadPrefab and BossHeadPrefab_Sprite are separate slots. Branches that
                    // set only the first leave the second holding whatever it held before this
                    // pass.
                    b.BossHeadPrefab = SK_Level_Prefab;
                    // SKELETON_KING sets the sprite slot and REANIMATED_SK does not. Both use
                    // SkeletonPrefab and SK_Level_Prefab, so apart from that sprite they differ
                    // only by REANIMATED_SK's death reaction.
                    b.BossHeadPrefab_Sprite = SKHeadPrefabSprite;
                }
                else if (b.Key == "BRAGON")
                {
                    // Model is also the value read by the end-of-boss check, so a BRAGON with
                    // enemyPosition 0 adds BragonPrefab to ListOfBossModels.
                    b.Model = BragonPrefab;
                    // BRAGON gets no separate portrait sprite, so BossHeadPrefab_Sprite keeps its
                    // prior value.
                    b.BossHeadPrefab = BragonHeadPrefabSprite;

                    // The reaction is subscribed with +=, so it is added alongside any handlers
                    // already on this difficulty rather than replacing them.
                    bd.OnPreEngage += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute) {
                        // The anonymous delegate uses only its own parameters and this controller,
                        // so it carries no per-difficulty state. The handler learns about the
                        // fight only from the character, battle manager and save attribute it is
                        // called with.
                        OnPreEngage_Bragon(character, battleManager, modSaveAttribute);
                    };

                    // OnHealthChange is a separate event from OnPreEngage, so the two BRAGON
                    // reactions fire independently, each when its own event is raised.
                    bd.OnHealthChange += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        // For a BRAGON with three difficulties this block runs three times. The
                        // result is one OnHealthChange handler on each difficulty, not three on a
                        // single one.
                        OnHealthChange_Bragon(character, battleManager, modSaveAttribute);
                    };
                }
                else if (b.Key == "KETO")
                {
                    // KETO pairs an engagement setup with a health-change reaction, like BRAGON.
                    b.Model = KetoProfab;
                    // KETO fills only the model and portrait slots, so its sprite slot keeps any
                    // earlier value.
                    b.BossHeadPrefab = KetoHeadPrefeab;
                    // The engagement and health reactions go on different events, so the order of
                    // these two statements does not decide which one runs first in battle.
                    bd.OnPreEngage += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        OnPreEngage_Keto(character, battleManager, modSaveAttribute);
                    };

                    // KETO uses the same event pair as BRAGON but its own OnHealthChange_Keto
                    // method, so the two bosses share only the event wiring.
                    bd.OnHealthChange += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        OnHealthChange_Keto(character, battleManager, modSaveAttribute);
                    };
                }
                else if (b.Key == "KETO_CRYSTAL")
                {
                    // The crystal has its own model, while its portrait is borrowed, as noted
                    // next.
                    b.Model = KetoCrystalProfab;
                    // The crystal portrait is shared with SEPITUS_CRYSTAL.
                    b.BossHeadPrefab = SepCrystalHead_Prefab;
                    // The parameter names here do not line up with their types: the
                    // List<Character> is named skill and the Skill is named targets. They are
                    // passed straight through in the same order to OnCast_KetoCrystal.
                    bd.OnCast += delegate (Character self, Character caster, List<Character> skill, Skill targets, BattleManager battleManager)
                    {
                        // Of all the reactions in this method, this is the only one that receives
                        // a Skill and a List<Character>, and it has no MonsterModSaveAttribute to
                        // pass on.
                        OnCast_KetoCrystal(self, caster, skill, targets, battleManager);
                    };
                }
                else if (b.Key == "IGNATIUS")
                {
                    // IGNATIUS sets all three visual slots, so none of their earlier values
                    // survive this pass.
                    b.Model = IgnatiusPrefab;
                    b.BossHeadPrefab = IgnatiusHeadPrefab;
                    b.BossHeadPrefab_Sprite = IgnatiusHeadPrefabSprite;

                    // This engagement-plus-health pair is the most common wiring here. It is
                    // shared by BRAGON, KETO, IGNATIUS, AURDON, RUNSHERROX, LOM, SARGARIS, DROTO,
                    // ORRA_HAMMERSTONE, MUMP, ZIX, VOLKAN and RALDON.
                    bd.OnPreEngage += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute) {
                        // OnPreEngage_Ignatius receives exactly the three arguments the event is
                        // raised with, in the same order.
                        OnPreEngage_Ignatius(character, battleManager, modSaveAttribute);
                    };

                    // The health reaction is added to the same difficulty object bd as the
                    // engagement reaction above, so both belong to that one difficulty.
                    bd.OnHealthChange += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        OnHealthChange_Ignatius(character, battleManager, modSaveAttribute);
                    };
                }
                else if (b.Key == "SEDOK")
                {
                    // SEDOK's model and portrait are reused by SEDOK_SHADOW, but only SEDOK sets
                    // the sprite slot.
                    b.Model = SedokPrefab;
                    b.BossHeadPrefab = SedokHeadPrefab;
                    b.BossHeadPrefab_Sprite = SedokHeadPrefabSprite;
                    // SEDOK subscribes a health reaction only. Nothing is added to its
                    // OnPreEngage, unlike most bosses in this method that have a health reaction.
                    bd.OnHealthChange += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        OnHealthChange_Sedok(character, battleManager, modSaveAttribute);
                    };
                }
                else if (b.Key == "SEDOK_SHADOW")
                {
                    // SEDOK_SHADOW reuses SEDOK's model and portrait but has its own health-change
                    // reaction.
                    b.Model = SedokPrefab;
                    // Only two visual slots are set, so SEDOK_SHADOW's sprite slot is left as it
                    // was.
                    b.BossHeadPrefab = SedokHeadPrefab;

                    // OnHealthChange_SedokShadow is a different method from OnHealthChange_Sedok.
                    // The two bosses share visuals but react to health changes through separate
                    // code.
                    bd.OnHealthChange += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        OnHealthChange_SedokShadow(character, battleManager, modSaveAttribute);
                    };
                }
                else if (b.Key == "CLINT" || b.Key == "GLINT")
                {
                    //shared between clint and glint
                    b.Model = SealDemonPrefab;
                    // One branch serves both keys, so CLINT and GLINT get identical visuals and
                    // the same before-death reaction on every difficulty.
                    b.BossHeadPrefab = SealDemonHeadPrefab;

                    // OnBeforeDeath and OnDeath are distinct events on the difficulty, and no boss
                    // in this method subscribes to both. CLINT and GLINT use only the before-death
                    // one.
                    bd.OnBeforeDeath += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        OnBeforeDeath_SealDemon(character, battleManager, modSaveAttribute);
                    };
                }
                else if (b.Key == "AURDON")
                {
                    // AURDON sets all three visual slots from its own prefabs and shares none of
                    // them with another key.
                    b.Model = AurdonPrefab;
                    b.BossHeadPrefab = AurdonHeadPrefab;
                    b.BossHeadPrefab_Sprite = AurdonHeadPrefabSprite;
                    // AURDON uses the common engagement-plus-health pair with its own two methods.
                    bd.OnPreEngage += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute) {
                        OnPreEngage_Aurdon(character, battleManager, modSaveAttribute);
                    };

                    // If the data lists AURDON's key for two separate bosses, each boss's
                    // difficulties get their own copy of this handler, since subscriptions are
                    // made per difficulty object.
                    bd.OnHealthChange += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        OnHealthChange_Aurdon(character, battleManager, modSaveAttribute);
                    };
                }
                else if (b.Key == "RUNSHERROX")
                {
                    // The key checked is RUNSHERROX while the prefabs are named Rusherrox; only
                    // the exact key string decides the match.
                    b.Model = RusherroxPrefab;
                    b.BossHeadPrefab = RusherroxHeadPrefab;
                    b.BossHeadPrefab_Sprite = RusherroxHeadPrefabSprite;
                    // RUNSHERROX wires three reactions. The third one, below, has a four-parameter
                    // signature unlike the first two.
                    bd.OnPreEngage += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute) {
                        OnPreEngage_Rusherrox(character, battleManager, modSaveAttribute);
                    };

                    // The health reaction is independent of the engagement reaction and of the
                    // pre-death reaction added next.
                    bd.OnHealthChange += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        OnHealthChange_Rusherrox(character, battleManager, modSaveAttribute);
                    };

                    // Unlike the other reactions, this one receives both the dying character and
                    // the boss, so it can respond to deaths other than the boss's own.
                    bd.OnCharacterPreDeath += delegate (Character deadCharacter, Character bossCharacter, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        // The dying character is passed first and the boss second, the same order
                        // as the delegate's own parameters, so the handler can tell the two apart.
                        OnCharacterPreDeath_Rusherrox(deadCharacter, bossCharacter, battleManager, modSaveAttribute);
                    };
                }
                else if (b.Key == "RUNSHERROX_FOLLOWER")
                {
                    // The follower uses the Lump model and portrait, which LUMP and IZKI_MINION
                    // also use.
                    b.Model = LumpPrefab;
                    b.BossHeadPrefab = LumpHead_Prefab;

                    // OnSpawn is subscribed in this method only here, for RUNSHERROX_FOLLOWER.
                    bd.OnSpawn += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        OnSpawn_RusherroxFollower(character, battleManager, modSaveAttribute);
                    };

                    // The follower pairs its spawn reaction with an OnDeath reaction rather than a
                    // before-death one.
                    bd.OnDeath += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        OnDeath_RusherroxFollower(character, battleManager, modSaveAttribute);
                    };
                }
                else if (b.Key == "LOM")
                {
                    // LOM sets all three visual slots from its own prefabs.
                    b.Model = LomPrefab;
                    b.BossHeadPrefab = LomHeadPrefab;
                    b.BossHeadPrefab_Sprite = LomHeadPrefabSprite;

                    // LOM uses the common engagement-plus-health pair.
                    bd.OnPreEngage += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute) {
                        OnPreEngage_Lom(character, battleManager, modSaveAttribute);
                    };

                    // The health handler is added after the engagement handler, but the two are on
                    // separate events, so neither affects when the other fires.
                    bd.OnHealthChange += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        OnHealthChange_Lom(character, battleManager, modSaveAttribute);
                    };
                }
                else if (b.Key == "REANIMATED_SK")
                {
                    // Reanimated variants reuse the model and portrait of the matching base boss
                    // but set no separate sprite. Each has its own death reaction.
                    b.Model = SkeletonPrefab;
                    // REANIMATED_SK takes SKELETON_KING's portrait prefab and leaves its sprite
                    // slot untouched.
                    b.BossHeadPrefab = SK_Level_Prefab;

                    // Each reanimated boss hooks only OnDeath, so none of them gets an engagement
                    // or health reaction from this method.
                    bd.OnDeath += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        OnDeath_ReanimatedSK(character, battleManager, modSaveAttribute);
                    };
                }
                else if (b.Key == "REANIMATED_CASS")
                {
                    // REANIMATED_CASS borrows CASSANDRA's model and portrait; only CASSANDRA also
                    // sets CassHead_PrefabSprite.
                    b.Model = CassandraPrefab;
                    b.BossHeadPrefab = CassHead_Prefab;

                    // The reaction is specific to this variant. CASSANDRA itself subscribes no
                    // events here.
                    bd.OnDeath += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        OnDeath_ReanimatedCass(character, battleManager, modSaveAttribute);
                    };
                }
                else if (b.Key == "REANIMATED_GRUNZAR")
                {
                    // GrunzarPrefab is shared by GRUNZAR, REANIMATED_GRUNZAR, THOGG and MHOGG.
                    // Each of them with enemyPosition 0 adds the same prefab to ListOfBossModels
                    // again.
                    b.Model = GrunzarPrefab;
                    b.BossHeadPrefab = GrunzarHead_Prefab;

                    // Like the other reanimated variants, the only reaction added is on OnDeath.
                    bd.OnDeath += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        OnDeath_ReanimatedGrunzar(character, battleManager, modSaveAttribute);
                    };
                }
                else if (b.Key == "REANIMATED_GORL")
                {
                    // GorlPrefab and GorlHeadPrefab are shared with GORL, which also sets the
                    // sprite slot and uses an engagement reaction instead.
                    b.Model = GorlPrefab;
                    b.BossHeadPrefab = GorlHeadPrefab;

                    // REANIMATED_GORL's death reaction is its own method, separate from anything
                    // GORL subscribes.
                    bd.OnDeath += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        OnDeath_ReanimatedGorl(character, battleManager, modSaveAttribute);
                    };
                } else if (b.Key == "GUMP")
                {
                    // GUMP sets visuals and no reactions. MUMP reuses all three of these visual
                    // values.
                    b.Model = GumpPrefab;
                    b.BossHeadPrefab = GUMP_Level_Prefab;
                    b.BossHeadPrefab_Sprite = GumpHeadPrefabSprite;
                }
                else if (b.Key == "IQSIOR")
                {
                    // IQSIOR sets visuals and no reactions. RALDON reuses all three of these
                    // visual values.
                    b.Model = IqsiorPrefab;
                    b.BossHeadPrefab = IQSIOR_Level_Prefab;
                    b.BossHeadPrefab_Sprite = IqsiorHeadPrefabSprite;

                }
                else if (b.Key == "LUMP" || b.Key == "IZKI_MINION")
                {
                    // One branch covers both LUMP and IZKI_MINION: identical visuals and no
                    // reactions.
                    b.Model = LumpPrefab;
                    b.BossHeadPrefab = LumpHead_Prefab;
                }
                else if (b.Key == "SOLARIA")
                {
                    // SOLARIA sets all three visual slots and subscribes nothing.
                    b.Model = SolariaPrefab;
                    b.BossHeadPrefab = SolariaHeadPrefab;
                    b.BossHeadPrefab_Sprite = SolariaHeadPrefabSprite;

                }
                else if (b.Key == "LUNARIA")
                {
                    // LUNARIA sets only model and portrait, so its sprite slot keeps its earlier
                    // value, and it subscribes nothing.
                    b.Model = LunariaPrefab;
                    b.BossHeadPrefab = LunariaHead_Prefab;

                }
                else if (b.Key == "SEPITUS")
                {
                    // SEPITUS's model is HowlingPrefab; no other key in this method uses it.
                    b.Model = HowlingPrefab;
                    b.BossHeadPrefab = SeptitusHeadPrefab;
                    b.BossHeadPrefab_Sprite = SeptitusHeadPrefabSprite;
                    // This adds the stored summonCrystalHandler, which forwards to
                    // OnPreEngage_Septius. The shared instance is subscribed to every SEPITUS
                    // difficulty.
                    bd.OnPreEngage += summonCrystalHandler;
                }
                else if (b.Key == "SEPITUS_CRYSTAL")
                {
                    // SEPITUS_CRYSTAL's model is its own, while its portrait is shared with
                    // KETO_CRYSTAL.
                    b.Model = SepitusCrystalPrefab;
                    b.BossHeadPrefab = SepCrystalHead_Prefab;

                    // The OnPostTakeDamage reaction also receives the DamageData of the hit.
                    // STONE_GOLEM is the only other boss that uses it.
                    bd.OnPostTakeDamage += delegate (Character character, DamageData damageData, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        // DamageData is forwarded second, between the character and the battle
                        // manager, matching the parameter order of the OnPostTakeDamage delegate.
                        OnPostTakeDamage_ManaCrystal(character, damageData, battleManager, modSaveAttribute);
                    };

                    // The crystal has both a post-damage reaction and a death reaction, and they
                    // are on separate events.
                    bd.OnDeath += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute) {
                        OnDeath_SepitusCrystal(character, battleManager, modSaveAttribute);
                    };
                }
                else if (b.Key == "DESPAIR")
                {
                    // DESPAIR sets all three visual slots from its own prefabs.
                    b.Model = DespairPrefab;
                    b.BossHeadPrefab = DespairHead_Prefab;
                    b.BossHeadPrefab_Sprite = DespairHeadPrefabSprite;

                    // DESPAIR reacts only on death; nothing is added to its engagement or health
                    // events.
                    bd.OnDeath += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        OnDeath_Despair(character, battleManager, modSaveAttribute);
                    };
                }
                else if (b.Key == "NORRIX")
                {
                    // NORRIX's three visual values are reused in full by BEEZT.
                    b.Model = NorrixPrefab;
                    b.BossHeadPrefab = NorrixHead_Prefab;
                    b.BossHeadPrefab_Sprite = NorrixHead_PrefabSprite;

                    // NORRIX has only a death reaction. BEEZT, which shares its visuals, has a
                    // health reaction instead.
                    bd.OnDeath += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        OnDeath_Norrix(character, battleManager, modSaveAttribute);
                    };
                }
                else if (b.Key == "NORRIX_PIPE")
                {
                    // NORRIX_PIPE still gets its model here, but the end-of-boss check keeps it
                    // out of ListOfBossModels whatever its enemyPosition.
                    b.Model = NorrixPipePrefab;
                    b.BossHeadPrefab = NorrixPipeHeadPrefab;

                    // The pipe's death reaction is its own method, separate from NORRIX's.
                    bd.OnDeath += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        OnDeath_NorrixPipe(character, battleManager, modSaveAttribute);
                    };
                }
                else if (b.Key == "CASSANDRA")
                {
                    // CASSANDRA sets visuals and no reactions. REANIMATED_CASS shares its model
                    // and portrait.
                    b.Model = CassandraPrefab;
                    b.BossHeadPrefab = CassHead_Prefab;
                    b.BossHeadPrefab_Sprite = CassHead_PrefabSprite;

                }
                else if (b.Key == "TOLMON")
                {
                    // TOLMON sets all three visual slots from its own prefabs.
                    b.Model = TolmonPrefab;
                    b.BossHeadPrefab = TolmonHead_Prefab;
                    b.BossHeadPrefab_Sprite = TolmonHead_PrefabSprite;

                    // TOLMON subscribes an engagement reaction only.
                    bd.OnPreEngage += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute) {
                        OnPreEngage_Tolmon(character, battleManager, modSaveAttribute);
                    };
                }
                else if (b.Key == "MIRROR_TANK")
                {
                    // MIRROR_TANK sets two visual slots and subscribes nothing.
                    b.Model = Mirror_Tank_Prefab;
                    b.BossHeadPrefab = Mirror_TankHead_Prefab;

                }
                else if (b.Key == "MIRROR_HEALER")
                {
                    // MIRROR_HEALER is the only mirror boss here that sets a sprite slot or
                    // subscribes a reaction.
                    b.Model = Mirror_Healer_Prefab;
                    b.BossHeadPrefab = Mirror_HealerHead_Prefab;
                    b.BossHeadPrefab_Sprite = Mirror_HealerHead_Prefab_Sprite;

                    // The healer's death reaction is added per difficulty, like every other
                    // subscription in this loop.
                    bd.OnDeath += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        OnDeath_MirroredHealer(character, battleManager, modSaveAttribute);
                    };
                }
                else if (b.Key == "MIRROR_BERZERKER")
                {
                    // MIRROR_BERZERKER sets model and portrait only, with no reactions.
                    b.Model = Mirror_Berzerker_Prefab;
                    b.BossHeadPrefab = Mirror_ZerkerHead_Prefab;

                }
                else if (b.Key == "MIRROR_RANGER")
                {
                    // MIRROR_RANGER sets model and portrait only, with no reactions.
                    b.Model = Mirror_Ranger_Prefab;
                    b.BossHeadPrefab = Mirror_RangerHead_Prefab;
                }
                else if (b.Key == "PIOUS")
                {
                    // PIOUS sets two visual slots and no reactions; TELFORD reuses both values.
                    b.Model = PiousPrefab;
                    b.BossHeadPrefab = PiousHead_Prefab;

                }
                else if (b.Key == "GRUNZAR")
                {
                    // GRUNZAR sets all three visual slots and subscribes nothing. THOGG and MHOGG
                    // copy all three values.
                    b.Model = GrunzarPrefab;
                    b.BossHeadPrefab = GrunzarHead_Prefab;
                    b.BossHeadPrefab_Sprite = GrunzarHead_PrefabSprite;

                }
                else if (b.Key == "IZKI")
                {
                    // IZKI sets all three visual slots from its own prefabs.
                    b.Model = IzkiPrefab;
                    b.BossHeadPrefab = IzkiHead_Prefab;
                    b.BossHeadPrefab_Sprite = IzkiHead_PrefabSprite;

                    // Like Rusherrox, Izki reacts to character deaths that happen before its own.
                    bd.OnCharacterPreDeath += delegate (Character deadCharacter, Character bossCharacter, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        // The dying character is passed first and the boss second, the same order
                        // used for the RUNSHERROX pre-death reaction.
                        OnCharacterPreDeath_Izki(deadCharacter, bossCharacter, battleManager, modSaveAttribute);
                    };
                }
                else if (b.Key == "SARGARIS")
                {

                    // SARGARIS wires three reactions: health change, engagement and before-death.
                    b.Model = SargarisPrefab;
                    b.BossHeadPrefab = SargarisHead_Prefab;
                    b.BossHeadPrefab_Sprite = SargarisHead_PrefabSprite;

                    // Here the health reaction is added before the engagement one. Since they are
                    // different events, this order has no effect on behaviour.
                    bd.OnHealthChange += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        OnHealthChange_Sargaris(character, battleManager, modSaveAttribute);
                    };

                    bd.OnPreEngage += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute) {
                        OnPreEngage_Sargaris(character, battleManager, modSaveAttribute);
                    };

                    // SARGARIS uses OnBeforeDeath, not OnDeath.
                    bd.OnBeforeDeath += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute) {
                        OnBeforeDeath_Sargaris(character, battleManager, modSaveAttribute);
                    };
                    
                }
                else if (b.Key == "DROTO")
                {
                    // DROTO subscribes the same three events as SARGARIS, each with its own DROTO
                    // method.
                    b.Model = DrotoPrefab;
                    b.BossHeadPrefab = DrotoHead_Prefab;
                    b.BossHeadPrefab_Sprite = DrotoHead_PrefabSprite;

                    bd.OnPreEngage += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute) {
                        OnPreEngage_Droto(character, battleManager, modSaveAttribute);
                    };

                    bd.OnHealthChange += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        OnHealthChange_Droto(character, battleManager, modSaveAttribute);
                    };

                    // OnBeforeDeath_Droto is a different method from OnBeforeDeath_Droto_Pet,
                    // which LOCKJAW uses.
                    bd.OnBeforeDeath += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        OnBeforeDeath_Droto(character, battleManager, modSaveAttribute);
                    };


                }
                else if (b.Key == "LOCKJAW")
                {
                    // LOCKJAW sets model and portrait only, so its sprite slot keeps its earlier
                    // value.
                    b.Model = LockJawPrefab;
                    b.BossHeadPrefab = LockJawHead_Prefab;

                    // LOCKJAW uses the Droto pet before-death handler rather than one of its own.
                    bd.OnBeforeDeath += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        OnBeforeDeath_Droto_Pet(character, battleManager, modSaveAttribute);
                    };
                }
                else if (b.Key == "ATIEL")
                {
                    // ATIEL sets all three visual slots and no reactions. CLARA copies the same
                    // values.
                    b.Model = AteilPrefab;
                    b.BossHeadPrefab = AtielHead_Prefab;
                    b.BossHeadPrefab_Sprite = AtielHead_PrefabSprite;

                }
                else if (b.Key == "ORRA_HAMMERSTONE")
                {
                    // ORRA_HAMMERSTONE subscribes engagement, health and death reactions.
                    b.Model = OrraPrefab;
                    b.BossHeadPrefab = OrraHeadPrefab;
                    b.BossHeadPrefab_Sprite = OrraHeadPrefabSprite;

                    bd.OnPreEngage += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute) {
                        OnPreEngage_Orra(character, battleManager, modSaveAttribute);
                    };

                    bd.OnHealthChange += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        OnHealthChange_Orra(character, battleManager, modSaveAttribute);
                    };

                    // Unlike SARGARIS and DROTO, ORRA's third reaction is on OnDeath rather than
                    // OnBeforeDeath.
                    bd.OnDeath += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        OnDeath_Orra(character, battleManager, modSaveAttribute);
                    };
                }
                else if (b.Key == "HOPELESS_GOLEM")
                {
                    // TrioGolemPrefab and TrioGolemHeadPrefab are shared by all three golem keys,
                    // and none of the three sets a sprite slot.
                    b.Model = TrioGolemPrefab;
                    b.BossHeadPrefab = TrioGolemHeadPrefab;

                    // HOPELESS_GOLEM pairs an engagement reaction with a death reaction.
                    bd.OnPreEngage += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute) {
                        OnPreEngage_HopelessGolem(character, battleManager, modSaveAttribute);
                    };

                    bd.OnDeath += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        OnDeath_HopelessGolem(character, battleManager, modSaveAttribute);
                    };
                }
                else if (b.Key == "HEARTLESS_GOLEM")
                {
                    // HEARTLESS_GOLEM's handlers are named SourceryGolem. Matching depends on the
                    // key alone, so the handler names need not follow it.
                    b.Model = TrioGolemPrefab;
                    b.BossHeadPrefab = TrioGolemHeadPrefab;

                    // HEARTLESS_GOLEM gets the same engagement-plus-death wiring as
                    // HOPELESS_GOLEM, but with different methods.
                    bd.OnPreEngage += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute) {
                        OnPreEngage_SourceryGolem(character, battleManager, modSaveAttribute);
                    };

                    bd.OnDeath += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        OnDeath_SourceryGolem(character, battleManager, modSaveAttribute);
                    };
                }
                else if (b.Key == "MINDLESS_GOLEM")
                {
                    // MINDLESS_GOLEM has no engagement reaction, only the death reaction below.
                    b.Model = TrioGolemPrefab;
                    b.BossHeadPrefab = TrioGolemHeadPrefab;

                    bd.OnDeath += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        OnDeath_ToughnessGolem(character, battleManager, modSaveAttribute);
                    };
                }
                else if (b.Key == "MEVOR_SHADOWGUARD")
                {
                    // MEVOR_SHADOWGUARD sets all three visual slots from its own prefabs.
                    b.Model = MevorPrefab;
                    b.BossHeadPrefab = MevorHeadPrefab;
                    b.BossHeadPrefab_Sprite = MevorHeadPrefabSprite;

                    // MEVOR subscribes an engagement reaction only.
                    bd.OnPreEngage += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute) {
                        OnPreEngage_Mevor(character, battleManager, modSaveAttribute);
                    };
                }
                else if (b.Key == "EDWIN_LIGHTWARDEN")
                {
                    // EDWIN_LIGHTWARDEN sets all three visual slots.
                    b.Model = EdwinPrefab;
                    b.BossHeadPrefab = EdwinHeadPrefab;
                    b.BossHeadPrefab_Sprite = EdwinHeadPrefabSprite;

                    // EDWIN is the only boss in this method that subscribes to both OnPreEngage
                    // and OnPostEngage.
                    bd.OnPreEngage += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute) {
                        OnPreEngage_Edwin(character, battleManager, modSaveAttribute);
                    };

                    // OnPostEngage is used here by EDWIN_LIGHTWARDEN, CLARA and ALBERT_AGELESS.
                    bd.OnPostEngage += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        OnPostEngage_Edwin(character, battleManager, modSaveAttribute);
                    };
                }
                else if (b.Key == "ARNEY")
                {
                    // ARNEY sets all three visual slots, and its sprite is also given to BRNEY.
                    b.Model = ArneyPrefab;
                    b.BossHeadPrefab = ArneyHeadPrefab;
                    b.BossHeadPrefab_Sprite = ArneyHeadPrefabSprite;

                    // ARNEY pairs an engagement reaction with a before-death reaction.
                    bd.OnPreEngage += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute) {
                        OnPreEngage_Arney(character, battleManager, modSaveAttribute);
                    };

                    bd.OnBeforeDeath += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        OnBeforeDeath_Arney(character, battleManager, modSaveAttribute);
                    };
                }
                else if (b.Key == "BRNEY")
                {
                    // BRNEY sets its own model and portrait prefab.
                    b.Model = BrneyPrefab;
                    b.BossHeadPrefab = BrneyHeadPrefab;
                    // BRNEY has its own model and portrait prefab but shows ARNEY's sprite.
                    b.BossHeadPrefab_Sprite = ArneyHeadPrefabSprite;

                    // BRNEY subscribes an engagement reaction only, with no before-death reaction
                    // like ARNEY's.
                    bd.OnPreEngage += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        OnPreEngage_Brney(character, battleManager, modSaveAttribute);
                    };
                }
                else if (b.Key == "MUMP")
                {
                    // MUMP reuses GUMP's visuals and adds three reactions of its own.
                    b.Model = GumpPrefab;
                    // The portrait and sprite values are the same ones GUMP sets.
                    b.BossHeadPrefab = GUMP_Level_Prefab;
                    b.BossHeadPrefab_Sprite = GumpHeadPrefabSprite;

                    // MUMP's three reactions are on engagement, health change and death.
                    bd.OnPreEngage += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute) {
                        OnPreEngage_Mump(character, battleManager, modSaveAttribute);
                    };

                    bd.OnHealthChange += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        OnHealthChange_Mump(character, battleManager, modSaveAttribute);
                    };

                    bd.OnDeath += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        OnDeath_Mump(character, battleManager, modSaveAttribute);
                    };

                }
                else if (b.Key == "ZIX")
                {
                    // ZIX uses the BloodDemon prefabs, and no other key in this method uses them.
                    b.Model = BloodDemonPrefab;
                    b.BossHeadPrefab = BloodDemonHead_Prefab;
                    b.BossHeadPrefab_Sprite = BloodDemonHead_PrefabSprite;

                    // ZIX subscribes the same three events as MUMP and ORRA_HAMMERSTONE:
                    // engagement, health and death.
                    bd.OnPreEngage += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute) {
                        OnPreEngage_Zix(character, battleManager, modSaveAttribute);
                    };

                    bd.OnHealthChange += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        OnHealthChange_Zix(character, battleManager, modSaveAttribute);
                    };

                    bd.OnDeath += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        OnDeath_Zix(character, battleManager, modSaveAttribute);
                    };

                }
                else if (b.Key == "GORL")
                {
                    // GORL sets all three visual slots. REANIMATED_GORL shares the model and
                    // portrait.
                    b.Model = GorlPrefab;
                    b.BossHeadPrefab = GorlHeadPrefab;
                    b.BossHeadPrefab_Sprite = GorlHeadPrefabSprite;

                    // GORL subscribes an engagement reaction only.
                    bd.OnPreEngage += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute) {
                        OnPreEngage_Gorl(character, battleManager, modSaveAttribute);
                    };
                }
                else if (b.Key == "CLARA")
                {
                    // CLARA reuses ATIEL's visuals in full.
                    b.Model = AteilPrefab;
                    b.BossHeadPrefab = AtielHead_Prefab;
                    b.BossHeadPrefab_Sprite = AtielHead_PrefabSprite;

                    // CLARA has only a post-engagement reaction, and ATIEL, whose visuals it
                    // shares, has none.
                    bd.OnPostEngage += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        OnPostEngage_Clara(character, battleManager, modSaveAttribute);
                    };
                }
                //TELFORD
                else if (b.Key == "TELFORD")
                {
                    // TELFORD reuses PIOUS's visuals and has no reactions.
                    b.Model = PiousPrefab;
                    // TELFORD sets two visual slots only, leaving its sprite slot as it was.
                    b.BossHeadPrefab = PiousHead_Prefab;
                }
                //BEEZT
                else if (b.Key == "BEEZT")
                {
                    // BEEZT reuses NORRIX's visuals but has a health-change reaction instead of
                    // NORRIX's death reaction.
                    b.Model = NorrixPrefab;
                    // BEEZT takes NORRIX's model, portrait and sprite in full.
                    b.BossHeadPrefab = NorrixHead_Prefab;
                    b.BossHeadPrefab_Sprite = NorrixHead_PrefabSprite;

                    bd.OnHealthChange += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        OnHealthChange_Beezt(character, battleManager, modSaveAttribute);
                    };
                }
                //ALBERT
                else if (b.Key == "ALBERT_AGELESS")
                {
                    // ALBERT_AGELESS sets all three visual slots from its own prefabs.
                    b.Model = AlbertPrefab;
                    b.BossHeadPrefab = AlbertHead_Prefab;
                    b.BossHeadPrefab_Sprite = AlbertHeadPrefabSprite;

                    // ALBERT reacts only after engagement; nothing is added to its OnPreEngage.
                    bd.OnPostEngage += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        OnPostEngage_Albert(character, battleManager, modSaveAttribute);
                    };
                }
                //VOLKAN
                else if (b.Key == "VOLKAN")
                {
                    // VOLKAN sets all three visual slots from its own prefabs.
                    b.Model = VolkanPrefab;
                    b.BossHeadPrefab = VolkanHead_Prefab;
                    b.BossHeadPrefab_Sprite = VolkanHeadPrefabSprite;

                    // The health reaction is added before the engagement one here, as with
                    // SARGARIS, and on separate events this order does not matter.
                    bd.OnHealthChange += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        OnHealthChange_Volkan(character, battleManager, modSaveAttribute);
                    };

                    bd.OnPreEngage += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute) {
                        OnPreEngage_Volkan(character, battleManager, modSaveAttribute);
                    };
                }
                //RALDON
                else if (b.Key == "RALDON")
                {
                    // RALDON reuses IQSIOR's visuals.
                    b.Model = IqsiorPrefab;
                    // The portrait slot gets IQSIOR's level prefab.
                    b.BossHeadPrefab = IQSIOR_Level_Prefab;

                    b.BossHeadPrefab_Sprite = IqsiorHeadPrefabSprite;

                    // RALDON adds both a health and an engagement reaction, while IQSIOR, whose
                    // visuals it shares, adds none.
                    bd.OnHealthChange += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        OnHealthChange_Raldon(character, battleManager, modSaveAttribute);
                    };

                    bd.OnPreEngage += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute) {
                        OnPreEngage_Raldon(character, battleManager, modSaveAttribute);
                    };
                }
                //SID
                else if (b.Key == "SID")
                {
                    // SID sets all three visual slots from its own prefabs.
                    b.Model = SidPrefeb;
                    b.BossHeadPrefab = SidHeadPrefab;
                    b.BossHeadPrefab_Sprite = SidHeadPrefabSprite;

                    // SID subscribes an engagement reaction only.
                    bd.OnPreEngage += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute) {
                        OnPreEngage_Sid(character, battleManager, modSaveAttribute);
                    };
                }
                else if (b.Key == "THOGG")
                {
                    // THOGG and MHOGG both reuse GRUNZAR's visuals and differ only in their
                    // engagement handler.
                    b.Model = GrunzarPrefab;
                    // THOGG's three visual values are GRUNZAR's in full.
                    b.BossHeadPrefab = GrunzarHead_Prefab;
                    b.BossHeadPrefab_Sprite = GrunzarHead_PrefabSprite;

                    bd.OnPreEngage += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute) {
                        OnPreEngage_Thogg(character, battleManager, modSaveAttribute);
                    };
                }
                else if (b.Key == "MHOGG")
                {
                    // MHOGG's visuals are identical to THOGG's; only the handler added below
                    // differs.
                    b.Model = GrunzarPrefab;
                    b.BossHeadPrefab = GrunzarHead_Prefab;
                    b.BossHeadPrefab_Sprite = GrunzarHead_PrefabSprite;

                    bd.OnPreEngage += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute) {
                        OnPreEngage_Mhogg(character, battleManager, modSaveAttribute);
                    };
                }
                //StoneGolem
                else if (b.Key == "STONE_GOLEM")
                {
                    // STONE_GOLEM's model and portrait come from its own prefabs.
                    b.Model = StoneGolemPrefab;
                    b.BossHeadPrefab = StoneGolemHeadPrefab;
                    // The same object is assigned both as the portrait prefab and as the sprite.
                    b.BossHeadPrefab_Sprite = StoneGolemHeadPrefab;

                    // The attack behaviour is taken from OtherGameDataController and assigned once
                    // per difficulty. It is the same value each time.
                    b.doesAttack = OtherGameDataController.StoneGolemAttack;

                    // STONE_GOLEM subscribes three reactions, each with a different delegate
                    // signature.
                    bd.OnPreEngage += delegate (Character character, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        OnPreEngage_StoneGolem(character, battleManager, modSaveAttribute);
                    };

                    // The damage reaction receives the DamageData for the hit, passed second.
                    bd.OnPostTakeDamage += delegate (Character character, DamageData damageData, BattleManager battleManager, MonsterModSaveAttribute modSaveAttribute)
                    {
                        OnPostTakeDamage_StoneGolem(character, damageData, battleManager, modSaveAttribute);
                    };

                    // This handler takes a heal amount and no MonsterModSaveAttribute, so it
                    // follows a different signature from the other reactions.
                    bd.OnPostPartyCharacterHeal += delegate (Character character, int amount, BattleManager battleManager)
                    {
                        // The heal amount is forwarded as an int in second position, and no save
                        // attribute is passed.
                        OnPostPartyCharacterHeal_StoneGolem(character, amount, battleManager);
                    };
                }
            }

            // Runs once per boss, after all of its difficulties. Only bosses with a model and
            // enemyPosition 0 are collected, and NORRIX_PIPE is always excluded. The list is never
            // de-duplicated, so a prefab shared by several front bosses, such as GrunzarPrefab, is
            // added once for each of them.
            if (b.Model != null && b.enemyPosition == 0 && b.Key != "NORRIX_PIPE")
                ListOfBossModels.Add(b.Model);
        }
    }
}
