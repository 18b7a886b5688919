/*
 * Spawns, tracks and removes the temporary objects of boss fights: souls, eye bats, soul lanterns,
 * typhoons, geysers, elemental totems, and a stress counter with its bar. Souls, eye bats and
 * totems go into CurrentEnvItems, which the consume, count and removal methods read and edit. Soul
 * and eye-bat destroy events also take their objects out of that list. The repeating spawners are
 * coroutines that wait, then spawn only while the battle manager reports engaged. Much of the soul
 * logic looks up the mid-position boss container and gives its boss character effects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class BattleFieldItemManager : MonoBehaviour {

	/// <summary>
	/// Callback type that MoveToPosition calls with the moved object once its lerp reaches the
	/// target.
	/// </summary>
	public delegate void SoulMoveFinishDelegate(GameObject Soul);
	public SoulMoveFinishDelegate SoulMoveFinished;

	public Camera cam;

	public BattleManager BattleManagerObj;
	public GameObject SpawnArea;
	public GameObject BossSpawnArea;
	public List<GameObject> CurrentEnvItems;
	public GameObject SoulLanternPrefab;
	public GameObject SoulLanternDestoryParticlePrefab;
	public GameObject SoulPrefab;
	public GameObject Stressbar;
	/// <summary>
	/// Tooltip entry this manager last registered for the stress bar; addStressBar removes it
	/// before adding a new one, so repeated refreshes leave one entry rather than many.
	/// </summary>
	Icon StressBarTooltip;
	public GUIController ToolTipController;

	public GameObject GeyserPrefab;
	public GameObject GeyserBorderPrefab;
	/// <summary>
	/// Geysers in movement-spot order, so the index lists passed to startEruption refer to spot
	/// positions.
	/// </summary>
	public List<Geyser> GeyserSpawned = new List<Geyser>();
	private List<GameObject> GeyserBordersSpawned = new List<GameObject>();

	/// <summary>
	/// Share of the mid boss's spell power dealt as ice damage to each living character when a soul
	/// is destroyed; e.g. spell power 200 gives (int)(200 * 0.3) = 60.
	/// </summary>
	public static float souDestroySpellpowerMulit = .3f;

	public int maxStressCounter = 10;
	public int currentStressCounter;

	/// <summary>
	/// Places a typhoon effect at a random X across the boss spawn area's width and hands the same
	/// bounds to its controller; e.g. a width of 800 gives X in [-400, 400]. The starting direction
	/// is 0 or -1 with even odds, and its lifetime comes from TYPHOON_DURATION.
	/// </summary>
	public void addTyphoon(float time)
	{
		AudioManager.PlayOneShotAudio("ENEMY_WIND_FAST", -1, false);
		RectTransform SpawnAreaTransform = BossSpawnArea.transform.GetComponent<RectTransform>();
		float minX = -SpawnAreaTransform.rect.width / 2;
		float maxX = SpawnAreaTransform.rect.width / 2;
		GameObject newTyphoon = Instantiate(SpriteManager.SPM.VFX_COMMON_ENEMY_TYPHOON);
		newTyphoon.transform.SetParent(BossSpawnArea.transform, false);
		// The X range is built and applied as local position inside the spawn
		// area.
		newTyphoon.transform.localPosition = new Vector3(Random.Range(minX, maxX), 0, 0);
		newTyphoon.GetComponent<TyphoonVFXController>().minX = minX;
		newTyphoon.GetComponent<TyphoonVFXController>().maxX = maxX;
		newTyphoon.GetComponent<TyphoonVFXController>().currentDirection = Random.value > .5f ? 0 : -1;
		newTyphoon.GetComponent<TyphoonVFXController>().selfDestructTime = TalentDataController.TYPHOON_DURATION;
	}

	/// <summary>
	/// Clicking the lantern starts removeSoulLantern as a coroutine on BattleManagerObj.
	/// </summary>
	public void addSoulLantern(EnemyContainer container)
	{
		GameObject SoulLantern = Instantiate(SoulLanternPrefab, container.UI.transform.position, Quaternion.identity);
		SoulLantern.transform.SetParent(container.UI.transform, false);
		// SetParent with worldPositionStays false keeps the old world coordinates as a local
		// offset, so the world position is assigned again to put the lantern on the container.
		SoulLantern.transform.position = container.UI.transform.position;
		SoulLantern.GetComponent<Button>().onClick.AddListener(() => BattleManagerObj.StartCoroutine(removeSoulLantern(SoulLantern)));
	}

	/// <summary>
	/// Plays the burst effect and sound. Then, if a mid boss exists, it plays its skill_1
	/// animation, strips HAUNT and HAUNTED from every current character, and adds up what
	/// removeEffectByKey returns. The boss gets that many returned-soul effects, and the lantern is
	/// destroyed one second later.
	/// </summary>
	public IEnumerator removeSoulLantern(GameObject lantern)
	{
		BattleManagerObj.StartCoroutine(SpriteManager.SpawnVFX(lantern.transform, SoulLanternDestoryParticlePrefab, 1));
		AudioManager.PlayOneShotAudio("ENEMY_NEGATIVE_WHOOSH", -1, false);

		if (BattleManagerObj.getEnemyContainerByBossPosition(Boss.Position.Mid) == null)
			yield break;

		BattleManagerObj.getEnemyContainerByBossPosition(Boss.Position.Mid).ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");

		int count = 0;
		foreach(Character character in BattleManagerObj.currentCharacters)
		{
			count += character.removeEffectByKey("HAUNT");
			count += character.removeEffectByKey("HAUNTED");
		}

		for (int i = 0; i < count; i++)
		{
			BattleManagerObj.getEnemyContainerByBossPosition(Boss.Position.Mid).BossCharacterObj.AddOngoingEffect(OtherGameDataController.GDM.getReturnedSoulEffect(SkillDataController.SDM.getSkillByKey("HAUNT"), BattleManagerObj.getEnemyContainerByBossPosition(Boss.Position.Mid).BossCharacterObj));
		}

		yield return new WaitForSeconds(1);
		Destroy(lantern);
	}

	public void SpawnSoulInterface(float interval)
	{
		StartCoroutine(SpawnSoul(interval));
	}

	/// <summary>
	/// Runs until the coroutine is stopped. Each tick waits the interval; ticks that fall while the
	/// battle is not engaged are skipped, but the loop goes on.
	/// </summary>
	public IEnumerator SpawnSoul(float interval)
	{
		while (true)
		{
			yield return new WaitForSeconds(interval);
			if (BattleManagerObj.engaged)
				addSoul();
		}
	}

	/// <summary>
	/// Sends each soul-keyed item toward the caster's position at call time; each arrival runs
	/// OnSoulMoveFinished, which turns that soul into a boss effect.
	/// </summary>
	public void moveAllSouls(float time, Character caster)
	{
		foreach (GameObject Soul in CurrentEnvItems)
		{
			if (Soul.GetComponent<EnvItemData>() != null && Soul.GetComponent<EnvItemData>().Key == "SOUL")
				StartCoroutine(MoveToPosition(Soul.transform, new Vector3(caster.transform.position.x, caster.transform.position.y, caster.transform.position.z), time, OnSoulMoveFinished, Soul));
		}

		// Waits the same duration as the moves, then plays the boss buff effect and sound once for
		// the whole group.
		if(CurrentEnvItems.Count > 0)
			StartCoroutine(OnAllSoulMoveFinished(time));
	}

	/// <summary>
	/// Spawns a soul at a random point in the spawn area and resets scale and rotation. It gives
	/// EnvItemData the references its destroy event passes on to OnDestroySoul, then tracks the
	/// soul.
	/// </summary>
	public void addSoul()
	{
		Vector3 SpawnPostion = getRandomSpawnPosition();

		GameObject Soul = Instantiate(SoulPrefab);
		Soul.transform.SetParent(SpawnArea.transform);
		Soul.transform.localPosition = SpawnPostion;
		Soul.transform.localScale = new Vector3(1.0f,1.0f, 1.0f);
		Soul.transform.rotation = Quaternion.identity;
		Soul.GetComponent<EnvItemData>().Battlemanager = BattleManagerObj;
		Soul.GetComponent<EnvItemData>().BattleFieldItemmanager = this;
		Soul.GetComponent<EnvItemData>().currentObject = Soul;
		Soul.GetComponent<EnvItemData>().OnDestroyItem += (EnvItemData envObject, BattleManager battleManager, BattleFieldItemManager battleFieldItemmanager)=>OnDestroySoul(envObject, battleManager, battleFieldItemmanager);
		CurrentEnvItems.Add(Soul);
	}

	public void consumeOneSoul()
	{
		foreach(GameObject Soul in CurrentEnvItems)
		{
			if (Soul != null && Soul.GetComponent<EnvItemData>() != null && Soul.GetComponent<EnvItemData>().Key == "SOUL")
			{
				// Removing inside the foreach is only possible because of the break right after;
				// continuing the enumeration over a changed list would throw.
				CurrentEnvItems.Remove(Soul);
				Destroy(Soul);
				break;
			}
		}
	}

	/// <summary>
	/// Untracks the soul, then deals ice damage from the mid boss to every living character and
	/// clears norrixMaxSoul.
	/// </summary>
	public void OnDestroySoul(EnvItemData envObject, BattleManager battleManager, BattleFieldItemManager battleFieldItemmanager)
	{
		CurrentEnvItems.Remove(envObject.currentObject);
		foreach(Character character in battleManager.currentCharacters)
		{
			if (!character.isDead)
			{
				EnemyContainer boss = battleManager.getEnemyContainerByBossPosition(Boss.Position.Mid);

				DamageData damageData = new DamageData();
				damageData.element = DamageData.DamageElement.Ice;
				damageData.Amount = (int)(boss.BossCharacterObj.getPlayerSpellPowerValue() * souDestroySpellpowerMulit);
				damageData.DamageSource = boss.BossCharacterObj;
				battleManager.norrixMaxSoul = false;
				character.damage(damageData, true);
			}
		}
	}

	private void OnSoulMoveFinished(GameObject Soul)
	{
		// Untracked before Destroy so later list scans don't meet the destroyed soul.
		CurrentEnvItems.Remove(Soul);
		BattleManagerObj.getEnemyContainerByBossPosition(Boss.Position.Mid).BossCharacterObj.AddOngoingEffect(OtherGameDataController.GDM.getScalingReturnedSoulEffect(SkillDataController.SDM.getSkillByKey("HAUNT"), BattleManagerObj.getEnemyContainerByBossPosition(Boss.Position.Mid).BossCharacterObj));
		Destroy(Soul);

	}

	private IEnumerator OnAllSoulMoveFinished(float time)
	{
		yield return new WaitForSeconds(time);
		SpriteManager.SPM.SpawnVFXInterface(BattleManagerObj.getEnemyContainerByBossPosition(Boss.Position.Mid).BossCharacterObj, SpriteManager.SPM.VFX_COMMON_BUFF_PURPLE, 1.5f, null);
		AudioManager.PlayOneShotAudio("ENEMY_BUFF_THREE", -1, false);
	}

	/// <summary>
	/// Destroy only takes effect at the end of the frame, so the destroyed items still pass the
	/// null and key checks in RemoveAll below and are matched by key.
	/// </summary>
	public void removeAllEnvItemsByKey(string key)
	{
		foreach(GameObject CurrentEnvItem in CurrentEnvItems)
		{
			if (CurrentEnvItem != null && CurrentEnvItem.GetComponent<EnvItemData>() != null && CurrentEnvItem.GetComponent<EnvItemData>().Key == key)
			{
				Destroy(CurrentEnvItem);
			}
		}

		// Only the destroyed items (and empty entries) are dropped; other items stay tracked.
		CurrentEnvItems.RemoveAll(item => item == null || (item.GetComponent<EnvItemData>() != null && item.GetComponent<EnvItemData>().Key == key));
	}

	public void removeAllEnvItems()
	{
		foreach (GameObject CurrentEnvItem in CurrentEnvItems)
		{
			if (CurrentEnvItem != null)
			{
				Destroy(CurrentEnvItem);
			}
		}

		CurrentEnvItems.Clear();
	}

	public void SpawnEyeInterface(Character caster, Skill skill)
	{
		StartCoroutine(SpawnEye(caster, skill));
	}

	/// <summary>
	/// Like SpawnSoul, but a new 1.5 to 4 second wait is drawn for each tick.
	/// </summary>
	public IEnumerator SpawnEye(Character caster, Skill skill)
	{
		while (true)
		{
			float interval = Random.Range(1.5f, 4f);
			yield return new WaitForSeconds(interval);
			if (BattleManagerObj.engaged)
				addEye(caster, skill);
		}
	}

	/// <summary>
	/// Spawns an eye bat the same way addSoul spawns a soul, also handing EyeBat the caster and
	/// skill; its destroy handler only untracks it.
	/// </summary>
	private void addEye(Character caster, Skill skill)
	{
		Vector3 SpawnPostion = getRandomSpawnPosition();

		GameObject Eye = Instantiate(SkillDataController.SDM.EyeBatPrefab);
		Eye.transform.SetParent(SpawnArea.transform);
		Eye.transform.localPosition = SpawnPostion;
		Eye.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		Eye.transform.rotation = Quaternion.identity;
		Eye.GetComponent<EnvItemData>().Battlemanager = BattleManagerObj;
		Eye.GetComponent<EnvItemData>().BattleFieldItemmanager = this;
		Eye.GetComponent<EnvItemData>().currentObject = Eye;
		Eye.GetComponent<EyeBat>().battleFieldItemmanager = this;
		Eye.GetComponent<EyeBat>().caster = caster;
		Eye.GetComponent<EyeBat>().skill = skill;
		Eye.GetComponent<EnvItemData>().OnDestroyItem += (EnvItemData envObject, BattleManager battleManager, BattleFieldItemManager battleFieldItemmanager) => OnDestroyEyeBat(envObject, battleManager, battleFieldItemmanager);
		CurrentEnvItems.Add(Eye);
	}

	public void OnDestroyEyeBat(EnvItemData envObject, BattleManager battleManager, BattleFieldItemManager battleFieldItemmanager)
	{
		CurrentEnvItems.Remove(envObject.currentObject);
	}

	/// <summary>
	/// Shows and refreshes the bar and rebuilds its tooltip rect. The rect comes from the icon's
	/// screen position turned into GUI coordinates, with 16.5 taken off each axis.
	/// </summary>
	public void addStressBar()
	{
		Stressbar.SetActive(true);

		if(StressBarTooltip != null)
			ToolTipController.icons.Remove(StressBarTooltip);

		RectTransform RT = Stressbar.transform.Find("IconBkg").gameObject.transform.Find("Icon").GetComponent<RectTransform>();
		Vector3 newPos = ScreenToGUIPoint(cam.WorldToScreenPoint(Stressbar.transform.Find("IconBkg").gameObject.transform.Find("Icon").transform.position));
		Icon tooltip = new Icon(IconType.Skill, null, null, new Rect(newPos.x - 16.5f, newPos.y - 16.5f, RT.rect.width, RT.rect.height), "Stress Effect", null, 0f);
		StressBarTooltip = tooltip;

		ToolTipController.icons.Add(tooltip);
		// Float casts keep the fraction from integer division; 3 of 10 gives 0.3, where integer
		// division would give 0 until the bar is full.
		Stressbar.transform.Find("Slider").gameObject.GetComponent<Slider>().value = (float)currentStressCounter / (float) maxStressCounter;
		Stressbar.transform.Find("Text").gameObject.GetComponent<Text>().text = string.Format("{0}/{1}", currentStressCounter, maxStressCounter);
	}

	/// <summary>
	/// Clears tolmonNoStress even when amount is 0. Each step adds one to the counter, refreshes
	/// the bar and adds a global stress effect, stopping at the max. E.g. counter 8 with amount 5
	/// makes two steps to 10 and sets tolmonMaxStress, and the remaining three are dropped.
	/// </summary>
	public void addStress(int amount)
	{
		BattleManagerObj.tolmonNoStress = false;
		for (int i = 0; i < amount; i++)
		{
			if (currentStressCounter >= maxStressCounter)
				return;

			currentStressCounter += 1;
			addStressBar();

			if (currentStressCounter >= maxStressCounter)
				BattleManagerObj.tolmonMaxStress = true;

			BattleManagerObj.addOngoingGlobalEffect(BossDataController.BDM.getStressEffect());
		}

	}

	/// <summary>
	/// One geyser per movement spot, in the same order. The first and last spots also get a border
	/// 0.5 outward: -0.5 on the first, +0.5 on the last. With a single spot, index 0 is both and
	/// gets one border at -0.5.
	/// </summary>
	public void spawnGeysers()
	{
		for (int i = 0; i < BattleManagerObj.BattlePartyPositionManager.MovementSpots.Length; ++i)
		{
			GameObject g = Instantiate(GeyserPrefab);
			g.transform.SetParent(SpawnArea.transform, false);
			// World position is set after parenting so the geyser sits exactly on the spot.
			g.transform.position = BattleManagerObj.BattlePartyPositionManager.MovementSpots[i].transform.position;
			GeyserSpawned.Add(g.GetComponent<Geyser>());

			if (i == 0 || i == BattleManagerObj.BattlePartyPositionManager.MovementSpots.Length - 1)
			{
				float borderOffset = .5f;
				if (i == 0)
					borderOffset *= -1;

				GameObject newborder = Instantiate(GeyserBorderPrefab);
				newborder.transform.SetParent(SpawnArea.transform, false);
				GeyserBordersSpawned.Add(newborder);
				newborder.transform.position = new Vector3(BattleManagerObj.BattlePartyPositionManager.MovementSpots[i].transform.position.x + borderOffset, BattleManagerObj.BattlePartyPositionManager.MovementSpots[i].transform.position.y, BattleManagerObj.BattlePartyPositionManager.MovementSpots[i].transform.position.z);
			}
		}
	}

	/// <summary>
	/// Each inner list is one wave of geyser indices erupting together, with 3.2 seconds after each
	/// wave, the last one included. Indices must be valid for GeyserSpawned.
	/// </summary>
	public IEnumerator startEruption(List<List<int>> indexes)
	{
		foreach (List<int> eruptions in indexes)
		{
			foreach (int p in eruptions)
			{
				GeyserSpawned[p].startErupt(true);
			}
			yield return new WaitForSeconds(3.2f);
		}
		yield break;
	}

	public void removeGeysers()
	{
		foreach (Geyser g in GeyserSpawned)
		{
			// The whole geyser GameObject is destroyed.
			if (g != null)
				Destroy(g.gameObject);
		}
		GeyserSpawned.Clear();
		foreach (GameObject border in GeyserBordersSpawned)
		{
			if (border != null)
				Destroy(border);
		}
		GeyserBordersSpawned.Clear();
	}

	/// <summary>
	/// Uses the last container holding both a boss object and a boss character, and spawns nothing
	/// if there is none. The three totems are tracked so removeAllEnvItems also clears them.
	/// </summary>
	public void spawnElementalTotems()
	{
		Character boss = null;
		foreach(EnemyContainer en in BattleManagerObj.allEnemiesContainers)
		{
			if(en.BossObj != null && en.BossCharacterObj != null)
			{
				boss = en.BossCharacterObj;
			}
		}

		if (boss == null)
			return;

		GameObject fireTotem = GameObject.Instantiate(SkillDataController.SDM.FireTotemPrefab, BattleManagerObj.BattlePartyPositionManager.EnemyGroundSpawnArea.transform);
		fireTotem.GetComponent<ElementalTotem>().battleManager = BattleManagerObj;
		fireTotem.GetComponent<ElementalTotem>().caster = boss;

		GameObject iceTotem = GameObject.Instantiate(SkillDataController.SDM.IceTotemPrefab, BattleManagerObj.BattlePartyPositionManager.EnemyGroundSpawnArea.transform);
		iceTotem.GetComponent<ElementalTotem>().battleManager = BattleManagerObj;
		iceTotem.GetComponent<ElementalTotem>().caster = boss;
		
		GameObject lightningTotem = GameObject.Instantiate(SkillDataController.SDM.LightningTotemPrefab, BattleManagerObj.BattlePartyPositionManager.EnemyGroundSpawnArea.transform);
		lightningTotem.GetComponent<ElementalTotem>().battleManager = BattleManagerObj;
		lightningTotem.GetComponent<ElementalTotem>().caster = boss;

		CurrentEnvItems.Add(fireTotem);
		CurrentEnvItems.Add(iceTotem);
		CurrentEnvItems.Add(lightningTotem);
	}

	public int getNumOfObjectbyKey(string Key)
	{
		int count = 0;
		foreach (GameObject obj in CurrentEnvItems)
		{
			if (obj != null && obj.GetComponent<EnvItemData>() != null && obj.GetComponent<EnvItemData>().Key == Key)
			{
				count += 1;
			}
		}

		return count;
	}

	/// <summary>
	/// Random local point in a range centred on zero; a 600 by 300 rect gives X in [-300, 300] and
	/// Y in [-150, 150].
	/// </summary>
	public Vector3 getRandomSpawnPosition()
	{
		float randomPosX = Random.Range(-SpawnArea.GetComponent<RectTransform>().rect.width / 2, SpawnArea.GetComponent<RectTransform>().rect.width / 2);
		float randomPosY = Random.Range(-SpawnArea.GetComponent<RectTransform>().rect.height / 2, SpawnArea.GetComponent<RectTransform>().rect.height / 2);
		Vector3 returnPos = new Vector3(randomPosX, randomPosY, 0);
		return returnPos;
	}

	/// <summary>
	/// t grows by deltaTime / timeToMove per frame, so the move lasts about timeToMove seconds;
	/// e.g. 2 seconds at 60 frames per second is about 120 frames. If the transform is destroyed
	/// midway, the coroutine exits without calling the callback.
	/// </summary>
	public IEnumerator MoveToPosition(Transform transform, Vector3 position, float timeToMove, SoulMoveFinishDelegate SoulMoveFinished, GameObject Soul)
	{
		Vector3 currentPos = transform.position;
		float t = 0f;
		while (t < 1)
		{
			if (transform == null)
				yield break;
			t += Time.deltaTime / timeToMove;
			transform.position = Vector3.Lerp(currentPos, position, t);
			yield return null;
		}
		SoulMoveFinished(Soul);
	}

	/// <summary>
	/// Flips Y from bottom-up screen space to top-down GUI space: Interpolate(y, H, 0, 0, H) is H -
	/// y, so with H = 1080 a y of 1000 becomes 80.
	/// </summary>
	public Vector2 ScreenToGUIPoint(Vector2 input)
	{
		return new Vector2(input.x, Interpolate(input.y, Screen.height, 0, 0, Screen.height));
	}

	/// <summary>
	/// Linear map of xVar from [xMin, xMax] onto [yMin, yMax]; xMin equal to xMax divides by zero.
	/// </summary>
	public float Interpolate(float xVar, float xMin, float xMax, float yMin, float yMax)
	{
		return (xVar - xMin) / (xMax - xMin) * (yMax - yMin) + yMin;
	}
}
