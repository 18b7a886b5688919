using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class HazardTests : TestScene
    {
        Character inside, outside;

        void Board()
        {
            Program.RegisterScenes();
            Engine.LoadScene(Program.FIRST_SCENE);
            Engine.Step();
            System.Console.WriteLine("PDM data " + (PlayerDataController.PDM.currentPlayerData != null));
            GameObject bm = new GameObject("BattleManager");
            bm.SetActive(false);
            bm.AddComponent<BattleManager>().isDummy = true;
            bm.SetActive(true);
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
            GameObject zoneObj = new GameObject("HushZone");
            zoneObj.AddComponent<CircleCollider2D>().isTrigger = true;
            HushZone zone = zoneObj.AddComponent<HushZone>();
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
            hammer.caster = outside;
            hammer.skill = new Skill { aoeRadius = 1f, BaseEffectMulti = 1f };
            hammer.detonate();
            Engine.Step();
            Assert.True(inside.currentHealth < insideHealth);
            Assert.Equal(outsideHealth, outside.currentHealth);
        }
    
        [Fact]
        public void ProbeLeaveAndExpire()
        {
            Board();
            GameObject zoneObj = new GameObject("HushZone");
            zoneObj.AddComponent<CircleCollider2D>().isTrigger = true;
            HushZone zone = zoneObj.AddComponent<HushZone>();
            zone.duration = 1f;
            Engine.Step();
            zone.detonate();
            Engine.Step();
            Assert.True(inside.effectExist("SILENT"));
            outside.GetComponent<Character>();
            GameObject.Find("OutsideModel").transform.position = new Vector3(0.2f, 0f, 0f);
            Engine.Step();
            Assert.True(outside.effectExist("SILENT"));
            GameObject.Find("OutsideModel").transform.position = new Vector3(5f, 0f, 0f);
            Engine.Step();
            Assert.False(outside.effectExist("SILENT"));
            Engine.Run(1.2f);
            Assert.True(zone == null);
            Assert.False(inside.effectExist("SILENT"));
        }
    }
}
