/*
 * Fills an item detail panel for one of three kinds of item: an artifact that is still masked, a
 * revealed artifact, or a stackable material. Initialize picks the branch and starts it as a
 * coroutine. Each branch sets text sections, colors and badges, and the artifact branch also sets
 * upgrade stars, a quality particle and socket slots from the item's save info. refreshSockets and
 * refreshSocketDesc rebuild the socket row and socket text, and can be called on their own, so
 * refreshSocketDesc also re-derives the name, colors and description. Reset returns the panel to
 * an empty look before it is reused, as Favorite does before it reinitializes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.FantasyInventory.Scripts.Data;
using Assets.FantasyInventory.Scripts.Enums;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.FantasyInventory.Scripts.Interface.Elements{

	public class ItemInfo : MonoBehaviour {

		public Text Name;
		/// <summary>
		/// SocketSlot components built by refreshSockets, in the same order as the save info's
		/// sockets, so entry h is refreshed with the gem at socket h.
		/// </summary>
		public List<SocketSlot> socketSlots = new List<SocketSlot>();

		public TextMeshProUGUI DescriptionTextMeshPro;
		public TextMeshProUGUI SocketDescriptionTextMeshPro;
		public TextMeshProUGUI AugmentationDescriptionPro;
		public TextMeshProUGUI TrioDescriptionPro;
		public TextMeshProUGUI MutationDescriptionPro;
		public TextMeshProUGUI ItemlevelDescriptionPro;
		public Text UniqueText;
		public Image Icon;
		public Image Frame;
		public Image LeftWing;
		public Image RightWing;
		public GameObject StarContainer;
		public GameObject ParticleContainer;
		public GameObject PefectQualityParticlePrefab;
		/// <summary>
		/// Instance spawned under ParticleContainer for a perfect-quality artifact; it is destroyed
		/// along with the other ParticleContainer children, so this reference can outlive its
		/// object.
		/// </summary>
		private GameObject PefectQualityParticle;
		public Image ArtifactTypeIcon;
		public Image FavoriteIcon;
		public Button FavoriteBtn;
		public Sprite NotFavoriteImg;
		public Sprite FavoriteImg;

		public Image DivineIcon;
		public Image PerfectIcon;

		public GameObject socketContainer;
		public GameObject socketPrefab;
		/// <summary>
		/// Passed by reference to the hover check every LateUpdate; it starts at -1.
		/// </summary>
		public int selectedTooltipIndex = -1;
		public GameObject TalentInfoTooltip;
		/// <summary>
		/// Entries that removeAllTooltips takes out of TooltipController.icons before clearing this
		/// list.
		/// </summary>
		public List<Icon> tooltips = new List<Icon>();
		public GUIController TooltipController;
		public Camera cam;
		/// <summary>
		/// Passed to getDescriptionByArtifact by both InitializeCO and refreshSocketDesc.
		/// </summary>
		public bool showUpgradeInfo = false;
		/// <summary>
		/// Turns hover tooltips on or off for the divine and perfect badges, the favorite button
		/// and each socket slot.
		/// </summary>
		public bool showTooltip = true;
		public GameObject RuneborderContainer;

		public BattleSuccessUIManager BattleSuccessUIManager;


        /// <summary>
        /// Runs after every Update each frame and hands the description text, its RectTransform and
        /// the camera to the hover check, which may change selectedTooltipIndex.
        /// </summary>
        private void LateUpdate()
        {
            UtilsManager.checkTalentLevelItemInfoHover(DescriptionTextMeshPro, ref selectedTooltipIndex, cam,
                DescriptionTextMeshPro.GetComponent<RectTransform>());
        }

		/// <summary>
		/// Drops tracked tooltips so a hidden panel leaves no entries in the tooltip controller.
		/// </summary>
		private void OnDisable()
		{
			removeAllTooltips();
		}

		/// <summary>
		/// Clears every text section, puts back the default icon and the normal frame color, hides
		/// badges and the rune border, and destroys particle and socket children. Call it before
		/// Initialize when the same panel shows a different item.
		/// </summary>
		public void Reset()
		{
			Name.text = string.Empty;
			TrioDescriptionPro.text = string.Empty;
			ItemlevelDescriptionPro.text = string.Empty;
			MutationDescriptionPro.text = string.Empty;
			AugmentationDescriptionPro.text = string.Empty;
			SocketDescriptionTextMeshPro.text = string.Empty;
			DescriptionTextMeshPro.text = string.Empty;

			removeAllTooltips();

			Icon.sprite = ImageCollection.Instance.DefaultItemIcon;
			Frame.color = OtherGameDataController.NormalColor;
			if (StarContainer != null)
			{
				// Stars are relocked before the container is hidden, so the next artifact starts
				// with none unlocked.
				foreach (Transform child in StarContainer.transform)
				{
					child.Find("locked").gameObject.SetActive(true);
				}
				StarContainer.SetActive(false);
			}
			UniqueText.gameObject.SetActive(true);
			UniqueText.text = string.Empty;
			ArtifactTypeIcon.gameObject.SetActive(false);
			FavoriteIcon.sprite = NotFavoriteImg;
			FavoriteIcon.gameObject.SetActive(false);
			DivineIcon.gameObject.SetActive(false);
			PerfectIcon.gameObject.SetActive(false);

			RuneborderContainer.SetActive(false);

			// Unity's Destroy takes effect at the end of the frame, so these children stay under
			// the container until then.
			foreach (Transform child in ParticleContainer.transform) {
				GameObject.Destroy(child.gameObject);
			}
			foreach (Transform child in socketContainer.transform) {
				GameObject.Destroy(child.gameObject);
			}
		}

		/// <summary>
		/// Masked artifacts take the placeholder branch, revealed artifacts take the full branch,
		/// and anything else is treated as a material. Each coroutine runs synchronously up to its
		/// single final yield, so the panel is filled before StartCoroutine returns. The
		/// component's object must be active for the coroutine to start.
		/// </summary>
		public void Initialize(Item itemObj,ItemParams itemParams,  bool shop = false, bool showAcquired = false, bool canFavorite = true, bool customFavoriteAction = false) {
			if(itemObj.isArtifact){
				if(itemObj.isMasked){
					StartCoroutine(InitializeMaskedCO(itemObj));
				}else{
					StartCoroutine(InitializeCO(itemObj, itemParams, shop, canFavorite, customFavoriteAction));
				}
			}else{
				StartCoroutine(InitializeMaterialCO(itemObj,showAcquired));
			}
		}

		/// <summary>
		/// Shows a placeholder: the masked sprite, "Unknown" plus the type mask text, a purchase
		/// hint, white colors, no badges and no sockets. The four secondary sections are activated
		/// here even though they are emptied below.
		/// </summary>
		private IEnumerator InitializeMaskedCO(Item itemObj)
		{
			TrioDescriptionPro.gameObject.SetActive(true);
			AugmentationDescriptionPro.gameObject.SetActive(true);
			MutationDescriptionPro.gameObject.SetActive(true);
			ItemlevelDescriptionPro.gameObject.SetActive(true);

			FavoriteIcon.gameObject.SetActive(false);
			DivineIcon.gameObject.SetActive(false);
			PerfectIcon.gameObject.SetActive(false);

			StarContainer.SetActive(false);
			RuneborderContainer.SetActive(false);
			Icon.sprite = itemObj.maskedSprite;
			foreach (Transform child in ParticleContainer.transform) {
				GameObject.Destroy(child.gameObject);
			}

			Name.text = string.Format("Unknown {0}", ArtifactDataController.ADM.getArtifactTypeMaskTextByArtifactType(itemObj.ArtifactObject.Type));
			DescriptionTextMeshPro.text = string.Format("Purchase this item to unlock and acquire it");
			Frame.color = OtherGameDataController.WhiteColor;
			Name.color = OtherGameDataController.WhiteColor;

			// A chained assignment: all six texts end up empty.
			UniqueText.text = TrioDescriptionPro.text = AugmentationDescriptionPro.text = SocketDescriptionTextMeshPro.text
			 			= ItemlevelDescriptionPro.text = MutationDescriptionPro.text = string.Empty;

			foreach (Transform child in socketContainer.transform) {
				GameObject.Destroy(child.gameObject);
			}
			// Cleared together with the destroyed socket objects so socketSlots matches the
			// container.
			socketSlots.Clear();
			yield return null;
		}

		/// <summary>
		/// Fills the panel for a revealed artifact. It sets the badges and quality visuals first,
		/// then the stars, name and rarity colors, then the description, trio, augmentation,
		/// mutation and item-level sections, then the sockets, type icon and favorite state. Last,
		/// it clears the item's new flag.
		/// </summary>
		private IEnumerator InitializeCO(Item itemObj, ItemParams itemParams, bool shop = false, bool canFavorite = true, bool customFavoriteAction = false)
		{
			TrioDescriptionPro.gameObject.SetActive(true);
			AugmentationDescriptionPro.gameObject.SetActive(true);
			MutationDescriptionPro.gameObject.SetActive(true);
			ItemlevelDescriptionPro.gameObject.SetActive(true);
			RuneborderContainer.SetActive(false);

			FavoriteIcon.gameObject.SetActive(canFavorite);
			Icon.sprite = itemObj.ArtifactObject.getIcon(itemObj.ArtifactSaveInfo);

			foreach (Transform child in ParticleContainer.transform) {
				GameObject.Destroy(child.gameObject);
			}

			// When the icon has no HoverTooltip, neither branch runs and the collider keeps its
			// current state. The tooltip text is only set when tooltips are shown and both the
			// artifact and its save info exist.
			if(DivineIcon.GetComponent<HoverTooltip>() != null && this.showTooltip == false){
				DivineIcon.GetComponent<BoxCollider2D>().enabled = false;
				DivineIcon.GetComponent<HoverTooltip>().disableHoverInfo = true;
			}else if(DivineIcon.GetComponent<HoverTooltip>() != null && this.showTooltip && itemObj.ArtifactObject != null && itemObj.ArtifactSaveInfo != null){
				DivineIcon.GetComponent<BoxCollider2D>().enabled = true;
				DivineIcon.GetComponent<HoverTooltip>().disableHoverInfo = false;
				DivineIcon.GetComponent<HoverTooltip>().tooltipText = string.Format("<color=#FF911F>Divine Artifact</color> - This is a stronger version of {0}", itemObj.ArtifactObject.getArtifactName(itemObj.ArtifactSaveInfo));
			}

			bool isDivine = itemObj.ArtifactObject.isDivine;
			DivineIcon.gameObject.SetActive((isDivine));

			// MAP artifacts skip the perfect badge, wing tint and quality particle, so PerfectIcon
			// stays as it was left, which Reset leaves hidden.
			if(itemObj.ArtifactObject.Type != Artifact.ArtifactType.MAP){	
				if(PerfectIcon.GetComponent<HoverTooltip>() != null && this.showTooltip == false){
					PerfectIcon.GetComponent<BoxCollider2D>().enabled = false;
					PerfectIcon.GetComponent<HoverTooltip>().disableHoverInfo = true;
				}else if(PerfectIcon.GetComponent<HoverTooltip>() != null && this.showTooltip && itemObj.ArtifactObject != null && itemObj.ArtifactSaveInfo != null){
					PerfectIcon.GetComponent<BoxCollider2D>().enabled = true;
					PerfectIcon.GetComponent<HoverTooltip>().disableHoverInfo = false;
					PerfectIcon.GetComponent<HoverTooltip>().tooltipText = string.Format("<color=#FF911F>Perfect Artifact</color> - This artifact has a base quality of 10 or above");
				}

				
				// Cursed artifacts get dark grey wings, and all others get white wings.
				LeftWing.color = (itemObj.ArtifactSaveInfo.isCursed ? OtherGameDataController.DarkGreyColor: OtherGameDataController.WhiteColor);
				RightWing.color = (itemObj.ArtifactSaveInfo.isCursed ? OtherGameDataController.DarkGreyColor: OtherGameDataController.WhiteColor);

				// Upgrades are subtracted so that only base quality counts. For example,
				// hiddenQuality 12 with 3 upgrades gives 9, which is then compared against
				// MaxQuality.
				if(itemObj.ArtifactSaveInfo.hiddenQuality - itemObj.ArtifactSaveInfo.numOfUpgrade >=  OtherGameDataController.MaxQuality){
					PefectQualityParticle = Instantiate(PefectQualityParticlePrefab);
					// With worldPositionStays set to false, the particle keeps the prefab's local
					// position relative to the container.
					PefectQualityParticle.transform.SetParent(ParticleContainer.transform, false);

					PerfectIcon.gameObject.SetActive(true);
				}else{
					PerfectIcon.gameObject.SetActive(false);
				}
			}
			

			UniqueText.text = ArtifactDataController.ADM.getArtifactTypeDescByArtifact(itemObj.ArtifactObject, itemObj.ArtifactSaveInfo);
			
			// The first loop locks every star, and the second unlocks them in child order until
			// numOfUpgrade is reached. For example, 2 upgrades with 5 stars unlocks the first two
			// and leaves three locked. If there are more upgrades than stars, all of them end up
			// unlocked.
			if(StarContainer != null){
				StarContainer.SetActive(true);
				int i = 0;
				foreach (Transform child in StarContainer.transform)
				{
					child.Find("locked").gameObject.SetActive(true);
				}
				foreach (Transform child in StarContainer.transform)
				{
					if(i < itemObj.ArtifactSaveInfo.numOfUpgrade){
						child.Find("locked").gameObject.SetActive(false);
					}else{
						break;
					}
					i++;
				}
			}
			
			Name.text = itemObj.ArtifactObject.getArtifactName(itemObj.ArtifactSaveInfo);
            // The rune border was hidden above, so here it is only turned on. refreshSocketDesc
            // sets it again in both directions.
            Runeword runeword = SocketDataController.getRunewordByArtifactSaveInfo(itemObj.ArtifactSaveInfo);
			if(runeword != null){
				RuneborderContainer.SetActive(true);
			}

			Frame.color =  OtherGameDataController.getArtifactColorbyRarity(itemObj.ArtifactObject.getRarity(itemObj.ArtifactSaveInfo));
			Name.color =  OtherGameDataController.getArtifactTextColorbyRarity(itemObj.ArtifactObject.getRarity(itemObj.ArtifactSaveInfo));

			List<string> description = OtherGameDataController.getDescriptionByArtifact(itemObj.ArtifactObject, AttributesManager.ATRM.getTotallQualityBySaveInfo(itemObj.ArtifactSaveInfo), false, itemObj.ArtifactSaveInfo, showUpgradeInfo, true);
			DescriptionTextMeshPro.text = string.Join(Environment.NewLine,
				description.ToArray()
    		);

			List<string> TrioEnchantmentText = AttributesManager.ATRM.getTrioEnchantmentTextBySaveInfo(itemObj.ArtifactSaveInfo);
			TrioDescriptionPro.text = string.Join(Environment.NewLine,
				TrioEnchantmentText.ToArray());

			List<string> AugmentationText = AttributesManager.ATRM.getAugmentationTextBySaveInfo(itemObj.ArtifactSaveInfo, true);
			int index = 0;
			foreach (var attribute in itemObj.ArtifactSaveInfo.SaveAttributes)
			{
				if(attribute.addedType == ArtifactAttribute.AddedType.AUGMENTATION){
					if(attribute.isLocked){
						AugmentationText[index] = string.Format("<sprite=3>{0}", AugmentationText[index]);
					}
					index++;
				}
			}
			AugmentationDescriptionPro.gameObject.SetActive(true);
			AugmentationDescriptionPro.text = string.Join(Environment.NewLine,
				AugmentationText.ToArray());

			foreach(ArtifactAttribute attribute in AttributesManager.ATRM.getArtifactBaseAttributes(itemObj.ArtifactObject, itemObj.ArtifactSaveInfo, false, true)){
			}


			int numOfMutation = AttributesManager.ATRM.getNumberofMutationBySaveInfo(itemObj.ArtifactSaveInfo);
			// The mutation section is only visible when there is at least one mutation, but its
			// text is set either way.
			MutationDescriptionPro.gameObject.SetActive((numOfMutation > 0));
			List<string> MutationText = AttributesManager.ATRM.getMutationTextBySaveInfo(itemObj.ArtifactSaveInfo);
			MutationDescriptionPro.text = string.Join(Environment.NewLine,
				MutationText.ToArray());

			// PlayerPrefs.GetInt returns 0 for a missing key, so the iLevel and Quality lines stay
			// hidden until the setting is stored as 1.
			if(PlayerPrefs.GetInt(OtherGameDataController.TOTAL_QUALITY_KEY) == 1){
				ItemlevelDescriptionPro.text = "iLevel " + itemObj.ArtifactObject.getHiddenItemLevel(itemObj.ArtifactSaveInfo) +"\nQuality "+ AttributesManager.ATRM.getTotallQualityBySaveInfo(itemObj.ArtifactSaveInfo);
			}else{
				ItemlevelDescriptionPro.text = string.Empty;
			}
			

			// refreshSocketDesc writes the description, name, unique text, colors and item level
			// again with the same values, and it sets the rune border.
			refreshSockets(itemObj);
			refreshSocketDesc(itemObj);

			ArtifactTypeIcon.gameObject.SetActive(true);
			ArtifactTypeIcon.sprite = ArtifactDataController.ADM.getSpriteByArtifactType(itemObj.ArtifactObject);

			if(itemObj.ArtifactSaveInfo.isFavorited){
				FavoriteIcon.sprite = FavoriteImg;
			}else{
				FavoriteIcon.sprite = NotFavoriteImg;
			}
			// When a caller supplies its own favorite handler, the button's listeners are left
			// alone. RemoveAllListeners only removes listeners added at runtime, so listeners set
			// in the inspector stay.
			if(customFavoriteAction == false){
				FavoriteBtn.onClick.RemoveAllListeners();
				FavoriteBtn.onClick.AddListener(() => {this.Favorite(itemObj);});
			}

			if(FavoriteBtn.GetComponent<HoverTooltip>() != null && this.showTooltip){
				FavoriteBtn.GetComponent<BoxCollider2D>().enabled = true;
				FavoriteBtn.GetComponent<HoverTooltip>().disableHoverInfo = false;
				FavoriteBtn.GetComponent<HoverTooltip>().tooltipText = string.Format("<color=#FF911F>Favorite</color> - Favorited artifacts will not be included in the Sell All ... actions");
			}else if(FavoriteBtn.GetComponent<HoverTooltip>() != null){
				FavoriteBtn.GetComponent<BoxCollider2D>().enabled = false;
				FavoriteBtn.GetComponent<HoverTooltip>().disableHoverInfo = true;
			}

			// This clears the new flag in the stored player data, then hides the NEW label on the
			// matching inventory entry if one exists.
			if(itemObj.ArtifactSaveInfo.isNew){
				PlayerDataController.PDM.removeNewFromArtifactSaveInfoById(itemObj.ArtifactSaveInfo.savedArtifactId);
			}


			if(itemObj != null && itemObj.ItemGameObject != null && itemObj.ItemGameObject.GetComponent<InventoryItem>()){
				itemObj.ItemGameObject.GetComponent<InventoryItem>().NewText.gameObject.SetActive(false);
			}
			yield return null;
		} 

		/// <summary>
		/// Rebuilds one slot per socket. Jewels stack in a column at x 0. Runes stack in a column
		/// at x 170 when any jewel exists, and at x 0 otherwise. Each column steps down by 170. For
		/// example, [JEWEL, RUNE, RUNE, JEWEL] places slots at (0,0), (170,0), (170,-170) and
		/// (0,-170).
		/// </summary>
		public void refreshSockets(Item itemObj){
			foreach (Transform child in socketContainer.transform) {
				GameObject.Destroy(child.gameObject);
			}
			socketSlots.Clear();
			// Materials have no sockets, so for them the call only empties the container and the
			// list.
			if(!itemObj.isArtifact){
				return;
			}
			int i = 0;
			int jewelCounter = 0;
			int runeCounter = 0;
			bool hasJewels = itemObj.ArtifactSaveInfo.sockets.FindAll(socket => socket.matType == StackableMaterial.MaterialType.JEWEL).Count > 0;
			foreach (Socket socket in itemObj.ArtifactSaveInfo.sockets) {
				float xPos = socket.matType == StackableMaterial.MaterialType.JEWEL ? 0f: (hasJewels ? 170f: 0f);
				float yPos = socket.matType == StackableMaterial.MaterialType.JEWEL ? jewelCounter * -170f : runeCounter * -170f;
				// The object is created without a parent, so its world position equals (xPos,
				// yPos). SetParent with false then keeps that value as the local position inside
				// the container.
				GameObject socketPreb = Instantiate(this.socketPrefab, new Vector3(xPos, yPos, 0),Quaternion.identity);
				SocketSlot socketSlot = socketPreb.GetComponent<SocketSlot>();
				socketSlot.showTooltip = this.showTooltip;
				// Hover is always flagged from showTooltip. The collider and tooltip are only
				// switched on, so when showTooltip is false they keep the prefab's settings.
				socketPreb.GetComponent<HoverTooltip>().disableHoverInfo = !this.showTooltip;
				if(this.showTooltip){
					socketPreb.GetComponent<BoxCollider2D>().enabled = true;
					socketPreb.GetComponent<HoverTooltip>().enabled = true;
				}
				DragReceiver dt = socketPreb.GetComponent<DragReceiver>();
				socketPreb.transform.SetParent(socketContainer.transform, false);
				// The drag receiver and the slot share the socket's position in the save list, so
				// a drop on slot i targets socket i whatever its type.
				dt.socketIndex = i;
				socketSlot.index = i;
				socketSlot.ItemType = (socket.matType == StackableMaterial.MaterialType.JEWEL ? ItemType.Jewel : ItemType.Rune);
				socketSlots.Add(socketSlot);
				i++;


				if(socket.matType == StackableMaterial.MaterialType.JEWEL){
					jewelCounter++;
				}else{
					runeCounter++;
				}
			}

			for(int h = 0; h < this.socketSlots.Count; h++){
				this.socketSlots[h].Refresh(SocketDataController.getGemByArtifactSaveInfo(itemObj.ArtifactSaveInfo, h));
			}
		}

		/// <summary>
		/// Lists the attributes that each socketed material grants: its general socket attributes,
		/// plus the set for the artifact's slot type (weapon, armor or accessory). Runes are
		/// skipped while a runeword is active. For non-artifacts it only clears the socket text.
		/// </summary>
		public void refreshSocketDesc(Item itemObj){
			
			if(!itemObj.isArtifact){
				this.SocketDescriptionTextMeshPro.text = string.Empty;
				return;
			}
			List<string> texts =  new List<string>();
			Runeword runeword = SocketDataController.getRunewordByArtifactSaveInfo(itemObj.ArtifactSaveInfo);
			RuneborderContainer.SetActive(runeword != null);
			foreach (Socket socket in itemObj.ArtifactSaveInfo.sockets) {
				StackableMaterial materialSlot = MaterialDataController.MATDM.getMaterialByKey(socket.gemKey);
				// Sockets whose key resolves to no material add no lines.
				if(materialSlot != null){
					if(materialSlot.materialType == StackableMaterial.MaterialType.RUNE && runeword != null){
						continue;
					}

					MaterialAttributes[] attributes = materialSlot.allSocketAttributes;
					if(itemObj.ArtifactObject.SlotType == Artifact.ArtifactSlotType.WEAPON){
						attributes = attributes.Concat(materialSlot.weaponSocketAttributes).ToArray();
					}else if(itemObj.ArtifactObject.SlotType == Artifact.ArtifactSlotType.ARMOR){
						attributes = attributes.Concat(materialSlot.armorSocketAttributes).ToArray();
					}else if(itemObj.ArtifactObject.SlotType == Artifact.ArtifactSlotType.ACCESSORY){
						attributes = attributes.Concat(materialSlot.accSocketAttributes).ToArray();
					}
					foreach(MaterialAttributes materialAttribute in attributes){
						// The socket's pre-text, post-text and reference id are written onto the
						// object that DeepClone returns, not onto the attribute that
						// getBaseAttributByType returns, and the material attribute's number is
						// passed in as the value to format.
						ArtifactAttribute baseAttribute = PlayerDataController.DeepClone(AttributesManager.ATRM.getBaseAttributByType(materialAttribute.attriubteType));
						baseAttribute.preText = materialAttribute.preText;
						baseAttribute.postText = materialAttribute.postText;
						baseAttribute.refId = materialAttribute.refId;
						string text = AttributesManager.ATRM.getTextByAttribute(baseAttribute, 10, false, 1, false, AttributesManager.ATRM.isAttributeWeaponElemental(baseAttribute.attributeType),null, null, null, ArtifactAttribute.AddedType.STAND_ALONE, materialAttribute.number, false, false, false);
						texts.Add(text);
					}
					
				}
			}

			this.SocketDescriptionTextMeshPro.text = string.Join(Environment.NewLine,
				texts.ToArray()
			);

			List<string> description = OtherGameDataController.getDescriptionByArtifact(itemObj.ArtifactObject, AttributesManager.ATRM.getTotallQualityBySaveInfo(itemObj.ArtifactSaveInfo), false, itemObj.ArtifactSaveInfo, showUpgradeInfo, true);
			DescriptionTextMeshPro.text = string.Join(Environment.NewLine,
				description.ToArray()
    		);
			Name.text = itemObj.ArtifactObject.getArtifactName(itemObj.ArtifactSaveInfo);
			UniqueText.text =  ArtifactDataController.ADM.getArtifactTypeDescByArtifact(itemObj.ArtifactObject, itemObj.ArtifactSaveInfo);
			Frame.color =  OtherGameDataController.getArtifactColorbyRarity(itemObj.ArtifactObject.getRarity(itemObj.ArtifactSaveInfo));
			Name.color =  OtherGameDataController.getArtifactTextColorbyRarity(itemObj.ArtifactObject.getRarity(itemObj.ArtifactSaveInfo));

			
			if(PlayerPrefs.GetInt(OtherGameDataController.TOTAL_QUALITY_KEY) == 1){
				ItemlevelDescriptionPro.text = "iLevel " + itemObj.ArtifactObject.getHiddenItemLevel(itemObj.ArtifactSaveInfo) +"\nQuality "+ AttributesManager.ATRM.getTotallQualityBySaveInfo(itemObj.ArtifactSaveInfo);
			}else{
				ItemlevelDescriptionPro.text = string.Empty;
			}
			
		}


		/// <summary>
		/// Fills the panel for a stackable material: its icon, name, white colors, a tag line, its
		/// description and an optional acquired count. The artifact-only sections, badges and stars
		/// are hidden.
		/// </summary>
		private IEnumerator InitializeMaterialCO(Item itemObj, bool showAcquired = false) {
			Name.text = TrioDescriptionPro.text = ItemlevelDescriptionPro.text = MutationDescriptionPro.text = AugmentationDescriptionPro.text
			 			= SocketDescriptionTextMeshPro.text = DescriptionTextMeshPro.text = string.Empty;

			Icon.sprite = itemObj.StackableMaterial.Icon;
			Name.text = itemObj.StackableMaterial.Name;
			Name.color = OtherGameDataController.WhiteColor;
			Frame.color = OtherGameDataController.WhiteColor;

			// For example, a RUNE produces "( Material, Non Equippable, Socketable )", an OTHER
			// produces "( Material, Non Equippable, Other )", and any other type produces just "(
			// Material, Non Equippable )".
			string tags = "( Material, Non Equippable";
			if(itemObj.StackableMaterial.materialType == StackableMaterial.MaterialType.JEWEL || itemObj.StackableMaterial.materialType ==  StackableMaterial.MaterialType.RUNE){
				tags += ", Socketable";
			}

			if(itemObj.StackableMaterial.materialType == StackableMaterial.MaterialType.OTHER){
				tags += ", Other";
			}
			tags += " )";
			UniqueText.text = tags;


			StarContainer.SetActive(false);

			List<string> description = new List<string>();
			description.Add(itemObj.StackableMaterial.Description);
			// Lines from the material's description handler come after its base description.
			description = description.Concat(itemObj.StackableMaterial.GetDescriptionEventHandler(itemObj.StackableMaterial)).ToList();

			if(showAcquired){
				// The leading newline leaves a blank line before the count.
				description.Add(string.Format("\nAcquired: {0}", itemObj.Count));
			}			

			DescriptionTextMeshPro.text = string.Join(Environment.NewLine,
				description.ToArray()
    		);

			TrioDescriptionPro.gameObject.SetActive(false);

			// A maximumStack of -1 hides the stack line, though its text is still written.
			AugmentationDescriptionPro.gameObject.SetActive((itemObj.StackableMaterial.maximumStack != -1));
			AugmentationDescriptionPro.text = string.Format("<color=#{0}>Maximum stack: {1}</color>",OtherGameDataController.LightGreyColorHex, itemObj.StackableMaterial.maximumStack);
			
			MutationDescriptionPro.gameObject.SetActive(false);
			ItemlevelDescriptionPro.gameObject.SetActive(false);
			ArtifactTypeIcon.gameObject.SetActive(false);
			FavoriteIcon.gameObject.SetActive(false);

			RuneborderContainer.SetActive(false);
			DivineIcon.gameObject.SetActive(false);
			PerfectIcon.gameObject.SetActive(false);

			refreshSockets(itemObj);
			yield return null;
		} 

		/// <summary>
		/// Toggles the favorite flag on the save info and in stored player data. On the inventory
		/// entry, the favorited icon is shown only when the artifact is not equipped. Reset and
		/// Initialize then redraw the panel with the item's own Params and rebind this handler. The
		/// sell-all button is refreshed afterward. Non-artifacts are ignored.
		/// </summary>
		public void Favorite(Item SelectedItemObj){
			if(!SelectedItemObj.isArtifact){
				return;
			}
			bool favorite = !SelectedItemObj.ArtifactSaveInfo.isFavorited;
			SelectedItemObj.ArtifactSaveInfo.isFavorited = favorite;
			PlayerDataController.PDM.setFavoriteArtifactSaveInfoById(SelectedItemObj.ArtifactSaveInfo.savedArtifactId, favorite);
			if(SelectedItemObj.ItemGameObject && SelectedItemObj.ItemGameObject.GetComponent<InventoryItem>()){
				SelectedItemObj.ItemGameObject.GetComponent<InventoryItem>().FavoritedIcon.gameObject.SetActive(!SelectedItemObj.ArtifactSaveInfo.isEquipped && SelectedItemObj.ArtifactSaveInfo.isFavorited);
			}
			Reset();
			Initialize(SelectedItemObj, SelectedItemObj.Params, false, false, true);

			if(this.BattleSuccessUIManager != null){
				this.BattleSuccessUIManager.updateSellAllBtn();
			}
		}

		public void StartVFX(GameObject prefab){
			// Looks up SelectedItem/ParticleContainer by child path under this object rather than
			// using the ParticleContainer field. Both effects spawn at that transform's position,
			// and the icon effect reuses the current icon sprite when there is one.
			Transform ItemIconObj = this.gameObject.transform.Find("SelectedItem").gameObject.transform.Find("ParticleContainer").transform;
            StartCoroutine(SpriteManager.SpawnItemupgradeIconPosFirst(ItemIconObj, SpriteManager.SPM.VFX_UPGRADE_ITEM_ICON, this.Icon != null ? this.Icon.sprite : null, ItemIconObj.position.x, ItemIconObj.position.y));
			StartCoroutine(SpriteManager.SpawnVFXPosFirst(ItemIconObj, prefab, 2f, null, ItemIconObj.position.x, ItemIconObj.position.y));
		}


		/// <summary>
		/// Does nothing, and leaves the list as it is, unless both the tooltip controller and the
		/// camera are set. Otherwise it removes each tracked icon from the controller, empties the
		/// list and hides the talent tooltip.
		/// </summary>
		private  void removeAllTooltips()
		{
			if(this.TooltipController == null || this.cam == null){
				return;
			}

			foreach (var tooltip in tooltips)
			{
				this.TooltipController.icons.Remove(tooltip);
			}
			tooltips.Clear();
			if(this.TalentInfoTooltip != null){
				this.TalentInfoTooltip.SetActive(false);
			}
		}
	}
}
