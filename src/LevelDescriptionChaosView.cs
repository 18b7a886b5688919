/*
 * Builds the chaos panel of a level description: a column of crystal slots for maximumChaosLevel,
 * lit up to the current tier, and, once tier is above zero, a scrolling list of corruption effects
 * and rewards. The owner sets the public fields (tier, maximumChaosLevel, attributes, isLocked,
 * isDepth, isDungeon) and then calls refresh. refresh rebuilds the crystal column first and then
 * either shows the locked overlay or fills the list. Each call destroys and recreates every
 * generated child, so it can be repeated whenever those fields change.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LevelDescriptionChaosView : MonoBehaviour {
	public GameObject ChaosViewLocked;

	public GameObject ChaosViewFeedCrystalBtn;

	public GameObject ChaosViewContinueFeedCrystalBtn;

	public GameObject ChaosViewCleanseBtn;

	public List<Text> ChaosViewCurrentCrystal = new List<Text>();

	public GameObject ChaosViewCrystalGreyImage;

	public GameObject ChaosViewCrystalImage;

	public GameObject ChaosViewCrystalContainer;

	public GameObject ChaosViewCrystalPrefab;

	/// <summary>
	/// Crystal slot objects created by initChaosContainerView, in top-to-bottom order; refresh
	/// walks them again to light their icons.
	/// </summary>
	private List<GameObject> ChaosViewCrystals = new List<GameObject>();

	public GameObject ChaosNoCorruptionView;

	public GameObject ChaosCorruptedView;

	public GameObject ChaosCorruptedViewScrollViewContent;

	public GameObject ChaosCorruptedViewAttributePrefab;

	/// <summary>
	/// Save attributes listed as rows in the corrupted view and passed to the EXP and gold bonus
	/// totals.
	/// </summary>
	public List<MonsterModSaveAttribute> attributes = new List<MonsterModSaveAttribute>();

	/// <summary>
	/// When true, the drop-rate and chaos crystal rows are left out of the list.
	/// </summary>
	public bool isDepth = false;

	public Text ExplainationText;

	public string explainationText = "The next encounter will contain the following";

	public bool isLocked = false;

	public bool isDungeon = false;

	/// <summary>
	/// Current chaos tier; 0 means no corruption, and the tier-specific texts below cover values 1
	/// to 5.
	/// </summary>
	public int tier = 0;

	/// <summary>
	/// Number of crystal slots drawn; outside dungeons it is also passed to the item quality
	/// calculation.
	/// </summary>
	public int maximumChaosLevel = 0;

	/// <summary>
	/// Clears and recreates the crystal column, then sets the explanation label. For tier 3 and
	/// maximumChaosLevel 5 it makes five slots at local y 0, -30, -60, -90 and -120, with icons
	/// shown on the first three.
	/// </summary>
	public void initChaosContainerView() {

		foreach(Transform child in this.ChaosViewCrystalContainer.transform){
			GameObject.Destroy(child.gameObject);
		}

		this.ChaosViewCrystals.Clear();

		for(int i=0; i< this.maximumChaosLevel; i++){
			GameObject ChaosViewCrystal = Instantiate(this.ChaosViewCrystalPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			ChaosViewCrystal.transform.localPosition = new Vector3(0, i*-30, 0);
			// SetParent with false keeps the local position set just above rather than preserving
			// the world position.
			ChaosViewCrystal.transform.SetParent(this.ChaosViewCrystalContainer.transform, false);
			this.ChaosViewCrystals.Add(ChaosViewCrystal);
			ChaosViewCrystal.transform.Find("Icon").gameObject.SetActive(i < this.tier ? true: false);
		}

		this.ExplainationText.text = this.explainationText;
	}

	/// <summary>
	/// Rebuilds the crystal column, then either shows only the locked overlay or updates crystal
	/// counts and regenerates the effect list under ChaosCorruptedViewScrollViewContent. Rows are
	/// stacked downward starting at y -20, and the content height is set from the row count at the
	/// end.
	/// </summary>
	public void refresh(){
		this.initChaosContainerView();
		if(this.isLocked){
			this.ChaosViewLocked.SetActive(true);
			return;
		}
		this.ChaosViewLocked.SetActive(false);
		// Owned chaos crystal count, written into every label in ChaosViewCurrentCrystal.
		long currentChaosCystalAmt = MaterialDataController.MATDM.getMaterialOwnedByKey("CHAOS_CRYSTAL");
		
		foreach(Text text in this.ChaosViewCurrentCrystal){
			text.text = currentChaosCystalAmt.ToString();
		}

		// destroy child
		foreach(Transform child in this.ChaosCorruptedViewScrollViewContent.transform){
			GameObject.Destroy(child.gameObject);
		}

		// check if player has initiated corruption or not
		bool isCorrupted = this.tier > 0 ? true : false;
		this.ChaosViewCrystalImage.SetActive(false);
		this.ChaosViewCrystalGreyImage.SetActive(true);
		this.ChaosNoCorruptionView.SetActive(!isCorrupted);
		this.ChaosViewFeedCrystalBtn.SetActive(!isCorrupted);
		this.ChaosCorruptedView.SetActive(isCorrupted);

		if(!isCorrupted) return;

		int counter = 1;
		// Lights slot n (counting from 1) when tier is at least n, matching the icons already set
		// in initChaosContainerView.
		foreach(GameObject obj in this.ChaosViewCrystals){
			obj.transform.Find("Icon").gameObject.SetActive(this.tier >= counter ? true: false);
			counter++;
		}

		// Further feeding is offered only while tier is below maximumChaosLevel.
		this.ChaosViewContinueFeedCrystalBtn.SetActive(isCorrupted && this.tier < this.maximumChaosLevel);

		Vector3 currentPos = Vector3.zero;
		currentPos.y -= 20f; // first one to show below the title
		int listCount = 0;

			// generate attribute component
		foreach(MonsterModSaveAttribute attribute in this.attributes){

			// Instantiating at currentPos and then parenting with false makes currentPos the row's
			// offset inside the scroll content.
			GameObject newAttributePrefab = GameObject.Instantiate(this.ChaosCorruptedViewAttributePrefab, currentPos, Quaternion.identity) as GameObject;
			newAttributePrefab.transform.position = currentPos;
			newAttributePrefab.transform.SetParent(this.ChaosCorruptedViewScrollViewContent.transform, false);
			newAttributePrefab.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = string.Format("{0}", MonsterModManager.MMC.getAttributeDescByType(attribute, attribute.quality, false));
			newAttributePrefab.transform.Find("Text").GetComponent<TextMeshProUGUI>().color = OtherGameDataController.ErrorColor;
			

			// Each attribute row moves the next row down 40 units; the summary rows below move it
			// by 20 or 40.
			currentPos.y -= 40f;
			listCount++;

		}

		// exp and increase 
		GameObject newAttributePrefab2 = GameObject.Instantiate(this.ChaosCorruptedViewAttributePrefab, currentPos, Quaternion.identity) as GameObject;
		newAttributePrefab2.transform.position = currentPos;
		newAttributePrefab2.transform.SetParent(this.ChaosCorruptedViewScrollViewContent.transform, false);
		newAttributePrefab2.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = string.Format(
			"<color=#FF911F>+{0}% EXP Gained</color>", MonsterModManager.MMC.getTotalEXPIncreaseBySaveAttributes(this.attributes).ToString()
		);
		currentPos.y -= 20f;
		listCount++;

		GameObject newAttributePrefab3 = GameObject.Instantiate(this.ChaosCorruptedViewAttributePrefab, currentPos, Quaternion.identity) as GameObject;
		newAttributePrefab3.transform.position = currentPos;
		newAttributePrefab3.transform.SetParent(this.ChaosCorruptedViewScrollViewContent.transform, false);
		newAttributePrefab3.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = string.Format(
			"<color=#FF911F>+{0}% Gold Gained</color>", MonsterModManager.MMC.getTotalGoldIncreaseBySaveAttributes(this.attributes).ToString()
		);
		currentPos.y -= 20f;
		listCount++;

		if(!this.isDepth){
			// add drop rate chaotic 
			GameObject newAttributePrefabDropRateChaotic = GameObject.Instantiate(this.ChaosCorruptedViewAttributePrefab, currentPos, Quaternion.identity) as GameObject;
			newAttributePrefabDropRateChaotic.transform.position = currentPos;
			newAttributePrefabDropRateChaotic.transform.SetParent(this.ChaosCorruptedViewScrollViewContent.transform, false);
			
			if(this.tier > 0){
				// The percentage is tier × CHAOS_DROP_MULTI × 100, formatted with n0, so it shows
				// no decimals and has group separators.
				newAttributePrefabDropRateChaotic.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = string.Format(
					"<color=#FF911F>+{0}% Drop Rate, able to drop chaotic items</color>", ( this.tier * GlobalConfigManager.CHAOS_DROP_MULTI * 100f ).ToString("n0")
				);
				currentPos.y -= 40f;
			}

			// At tier 5 this text replaces the drop-rate text on the same row rather than adding
			// another row.
			if(this.tier == 5){
				newAttributePrefabDropRateChaotic.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = string.Format(
					"<color=#FF911F>Guaranteed to drop 1 chaotic item</color>"
				);
			}
			listCount++;
		}

		if(!this.isDepth){
			// add current chaos crystal
			GameObject newAttributePrefabChaosCrystalCurrent = GameObject.Instantiate(this.ChaosCorruptedViewAttributePrefab, currentPos, Quaternion.identity) as GameObject;
			newAttributePrefabChaosCrystalCurrent.transform.position = currentPos;
			newAttributePrefabChaosCrystalCurrent.transform.SetParent(this.ChaosCorruptedViewScrollViewContent.transform, false);
			
			// Both values stay 0 for any tier outside 1 to 5, giving "Drops 0-0".
			int minChaosCrystal = 0;
			int maxChaosCrystal = 0;
			if(this.tier == 1){
				minChaosCrystal = GlobalConfigManager.CHAOS_CRYSTAL_MIN_I;
				maxChaosCrystal = GlobalConfigManager.CHAOS_CRYSTAL_MAX_I;
			}
			if(this.tier == 2){
				minChaosCrystal = GlobalConfigManager.CHAOS_CRYSTAL_MIN_II;
				maxChaosCrystal = GlobalConfigManager.CHAOS_CRYSTAL_MAX_II;
			}
			if(this.tier == 3){
				minChaosCrystal = GlobalConfigManager.CHAOS_CRYSTAL_MIN_III;
				maxChaosCrystal = GlobalConfigManager.CHAOS_CRYSTAL_MAX_III;
			}

			if(this.tier == 4){
				minChaosCrystal = GlobalConfigManager.CHAOS_CRYSTAL_MIN_IV;
				maxChaosCrystal = GlobalConfigManager.CHAOS_CRYSTAL_MAX_IV;
			}

			if(this.tier == 5){
				minChaosCrystal = GlobalConfigManager.CHAOS_CRYSTAL_MIN_V;
				maxChaosCrystal = GlobalConfigManager.CHAOS_CRYSTAL_MAX_V;
			}

			newAttributePrefabChaosCrystalCurrent.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = string.Format("<color=#FF911F>Drops {0}-{1} Chaos Crystal</color>", minChaosCrystal, maxChaosCrystal);

			currentPos.y -= 20f;
			listCount++;
		}

			// buff item quality
			GameObject newAttributePrefab4 = GameObject.Instantiate(this.ChaosCorruptedViewAttributePrefab, currentPos, Quaternion.identity) as GameObject;
			newAttributePrefab4.transform.position = currentPos;
			newAttributePrefab4.transform.SetParent(this.ChaosCorruptedViewScrollViewContent.transform, false);


			// Dungeons use a fixed level of 5 for the quality bonus; other levels use
			// maximumChaosLevel.
			int itemQualityIncrease1 = MonsterModManager.getMinMaxQualityIncreaseByLevelAndTier(this.tier, 5, this.isDungeon);
			if(this.isDungeon){
				itemQualityIncrease1 = MonsterModManager.getMinMaxQualityIncreaseByLevelAndTier(this.tier, 5, this.isDungeon);
			} else {
				itemQualityIncrease1 = MonsterModManager.getMinMaxQualityIncreaseByLevelAndTier(this.tier, this.maximumChaosLevel, this.isDungeon);
			}


			newAttributePrefab4.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = string.Format(
				"<color=#FF911F>Dropped items have +{0} quality</color>", itemQualityIncrease1
			);
			currentPos.y -= 20f;
			listCount++;

			// buff augment
			GameObject newAttributePrefab5 = GameObject.Instantiate(this.ChaosCorruptedViewAttributePrefab, currentPos, Quaternion.identity) as GameObject;
			newAttributePrefab5.transform.position = currentPos;
			newAttributePrefab5.transform.SetParent(this.ChaosCorruptedViewScrollViewContent.transform, false);
			
			// At most one of these branches matches; for a tier outside 1 to 5 the row keeps the
			// prefab's own text.
			if(this.tier == 1){
				newAttributePrefab5.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = string.Format(
					"<color=#FF911F>Dropped items have a chance to be augmented with tier I augmentations</color>"
				);
			}

			if(this.tier == 2){
				newAttributePrefab5.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = string.Format(
					"<color=#FF911F>Dropped items have a chance to be augmented with tier I or II augmentations</color>"
				);
			}

			if(this.tier == 3){
				newAttributePrefab5.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = string.Format(
					"<color=#FF911F>Dropped items have a chance to be augmented with tier I or II augmentations</color>"
				);
			}

			if(this.tier == 4){
				newAttributePrefab5.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = string.Format(
					"<color=#FF911F>Dropped items have a chance to be augmented with tier II augmentations</color>"
				);
			}

			if(this.tier == 5){
				newAttributePrefab5.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = string.Format(
					"<color=#FF911F>Dropped items have a chance to be augmented with tier III augmentations</color>"
				);
			}


			currentPos.y -= 40f;

			listCount++;

			//borders
			int totalPixel = listCount * 40;
			RectTransform viewContentRectTransform = this.ChaosCorruptedViewScrollViewContent.GetComponent(typeof(RectTransform)) as RectTransform;
			viewContentRectTransform.sizeDelta = new Vector2(viewContentRectTransform.sizeDelta.x, totalPixel);

	}
}
