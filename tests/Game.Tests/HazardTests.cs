/*
 * Checks that two area hazards reach only the character within their range. Board loads the first
 * scene's managers, adds a dummy BattleManager and builds two characters whose separate model
 * objects link back to them through a CharacterManager and carry a 0.2-radius collider, one at x =
 * 0.5 and one at x = 5. Each test creates its hazard at the origin, detonates it, steps the engine
 * once, then checks that only the near character was affected.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class HazardTests : TestScene
    {
        Character inside, outside;

        /// <summary>
        /// The first scene's managers, a battle root (a dummy one: no board is set up) and two characters whose
        /// models carry a CharacterManager and a collider, one at the origin's edge, one far away.
        /// </summary>
        void Board()
        {
            Program.RegisterScenes();
            Engine.LoadScene(Program.FIRST_SCENE);
            Engine.Step();
            GameObject battle = new GameObject("BattleManager");
            // The object stays inactive while the component is added, so isDummy is already set
            // when Unity runs the component's Awake on activation.
            battle.SetActive(false);
            battle.AddComponent<BattleManager>().isDummy = true;
            battle.SetActive(true);
            inside = Fighter("Inside", new Vector3(0.5f, 0f, 0f));
            outside = Fighter("Outside", new Vector3(5f, 0f, 0f));
            Engine.Step();
        }

        static Character Fighter(string name, Vector3 position)
        {
            Character character = new GameObject(name).AddComponent<Character>();
            GameObject model = new GameObject(name + "Model");
            model.transform.position = position;
            model.AddComponent<Rigidbody2D>();
            model.AddComponent<CharacterManager>().attachedCharacter = character;
            model.AddComponent<CircleCollider2D>().radius = 0.2f;
            return character;
        }

        [Fact]
        public void HushZoneSilencesOnlyTheCharacterInside()
        {
            Board();
            GameObject zoneObject = new GameObject("HushZone");
            // The trigger keeps CircleCollider2D's default 0.5 radius at the origin, so it
            // overlaps the inside model (0.5 away, radius 0.2) but not the outside one 5 away.
            zoneObject.AddComponent<CircleCollider2D>().isTrigger = true;
            HushZone zone = zoneObject.AddComponent<HushZone>();
            Engine.Step();

            zone.detonate();
            Engine.Step();

            Assert.True(inside.effectExist("SILENT"));
            Assert.False(outside.effectExist("SILENT"));
        }

        [Fact]
        public void PyroHammerHitsOnlyTheCharacterWithinItsRadius()
        {
            Board();
            long insideHealth = inside.currentHealth, outsideHealth = outside.currentHealth;
            PyroHammer hammer = new GameObject("PyroHammer").AddComponent<PyroHammer>();
            // The caster is the far character, which is expected to keep its health all the same.
            hammer.caster = outside;
            // A radius of 1 covers the inside character at 0.5 but not the outside one at 5.
            hammer.skill = new Skill { aoeRadius = 1f, BaseEffectMulti = 1f };

            hammer.detonate();
            Engine.Step();

            Assert.True(inside.currentHealth < insideHealth);
            Assert.Equal(outsideHealth, outside.currentHealth);
        }
    }
}
