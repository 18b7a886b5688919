/*
 * Each test builds a live level-1 battle with BattleTank, attaches effects to its tank, and checks
 * the tank's state along with the effect's callbacks, which lambdas count or record. Debuff makes
 * a three-second generic debuff keyed TEST, and its options select visuals or stacking. The timing
 * checks advance the engine clock with Run and Step, so they depend on that duration.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Effects begin, tick, stack, are dispelled and end on a battle's character.</summary>
    public class EffectTests : TestScene
    {
        /// <summary>The start's lasting managers (talents, player data), then the menu, which sends a new player into level 1's battle: its tank.</summary>
        static Character BattleTank()
        {
            Program.RegisterScenes();
            Engine.LoadScene(Program.FIRST_SCENE);
            // One step lets the first scene's lasting managers set up before the menu replaces it.
            // The second of running gives the menu time to move into the battle whose manager is
            // read next.
            Engine.Step();
            Engine.LoadScene("0_menu");
            Engine.Run(1f);
            return UtilsManager.getCurrentSceneBattleManager().Tank;
        }

        static EffectData Debuff(Dictionary<string, object> options)
        {
            // The three-second duration is what the timing assertions count against: at 2 s the
            // effect still runs, and at 3.5 s it has ended.
            return UtilsManager.getGenericSkillEffect(new Skill { SkillName = "Test", Key = "TEST", duration = 3f }, EffectData.EffectType.Debuff, options);
        }

        [Fact]
        public void EffectBeginsTicksAndEndsOnACharacter()
        {
            Character tank = BattleTank();
            EffectData effect = Debuff(new Dictionary<string, object> { { UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_COMMON_CHARACTER_DEBUFF_SWIRL_RED } });
            int begun = 0, ticks = 0, ended = 0;
            effect.OnBeginEffect += (c, e, p, b, eff) => begun++;
            effect.OnTick += (c, eff, b) => ticks++;
            effect.OnEndEffect += (c, e, p, b, eff) => ended++;

            // Begin fires inside AddOngoingEffect itself, before any engine time passes.
            tank.AddOngoingEffect(effect);
            Assert.Equal(1, begun);
            Assert.True(tank.effectExist("TEST"));

            Engine.Run(2f);
            Assert.True(tank.effectExist("TEST"));
            Assert.True(ticks >= 2);
            Assert.Equal(0, ended);
            GameObject vfx = Assert.Single(effect.VFXs);
            Assert.True(vfx != null);

            // 2 s plus 1.5 s is 3.5 s, past the 3 s duration, so the effect is gone and its end
            // callback has fired exactly once.
            Engine.Run(1.5f);
            Assert.False(tank.effectExist("TEST"));
            Assert.True(ticks >= 3);
            Assert.Equal(1, ended);
            // The VFX object reads as null only after one more step, a frame after the effect
            // ends.
            Engine.Step();
            Assert.True(vfx == null);
        }

        [Fact]
        public void DispelEndsTheEffectAndStacksTrackedTogetherMerge()
        {
            Character tank = BattleTank();
            var calls = new List<string>();
            EffectData dispelled = Debuff(new Dictionary<string, object>());
            dispelled.OnDispelEffect += (c, e, p, b, eff) => calls.Add("dispel");
            dispelled.OnEndEffect += (c, e, p, b, eff) => calls.Add("end");
            tank.AddOngoingEffect(dispelled);
            // Dispel fires before end, as the recorded order shows.
            tank.RemoveOneEffectByType(EffectData.EffectType.Debuff);
            Assert.Equal(new[] { "dispel", "end" }, calls);
            Assert.False(tank.effectExist("TEST"));

            var stacking = new Dictionary<string, object> { { UtilsManager.OPT_EFF_ISTACKABLE, true }, { UtilsManager.OPT_EFF_TRACKSTACKSTGT, true } };
            EffectData first = Debuff(stacking);
            int oldStacks = -1;
            first.OnStackChanged += (eff, c, b, old) => oldStacks = old;
            tank.AddOngoingEffect(first);
            // The second TEST debuff merges into the first: the first's stack goes from 1 to 2,
            // and OnStackChanged receives the old count of 1.
            tank.AddOngoingEffect(Debuff(stacking));
            Assert.Equal(1, oldStacks);
            Assert.Equal(2, first.currentStack);
            Assert.Equal(2, tank.getNumOfStacksByEffectKey("TEST"));
        }

        [Fact]
        public void SuffocationArrowBlocksHealingUntilItEndsOrIsDispelled()
        {
            Character tank = BattleTank();
            Skill arrow = SkillDataController.SDM.getSkillByKey("SUFFOCATION_ARROW");
            tank.AddOngoingEffect(SkillDataController.getSuffocationArrowEffect(arrow));
            Assert.True(tank.isStunned);
            Assert.False(tank.canBeHealed);
            tank.RemoveOneEffectByType(EffectData.EffectType.Debuff);
            Assert.False(tank.isStunned);
            Assert.True(tank.canBeHealed);

            tank.AddOngoingEffect(SkillDataController.getSuffocationArrowEffect(arrow));
            // One extra second leaves margin, so the effect expires on its own and healing comes
            // back without a dispel.
            Engine.Run(arrow.duration + 1f);
            Assert.False(tank.effectExist("SUFFOCATION_ARROW"));
            Assert.True(tank.canBeHealed);
        }
    }
}

