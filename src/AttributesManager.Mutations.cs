/*
 * Builds mutation candidates for artifacts and edits the quality and craft entries saved on an
 * artifact. The two pool builders read the artifact's definition: one merges fixed ID tables per
 * pool type, the other turns the tags on the artifact's base attributes into matching enhance or
 * weaken attributes. The static helpers look up the saved artifact through
 * PlayerDataController.PDM and change its SaveAttributes list in place, so changes land in the
 * current player data. getInfinityAttribute returns a base attribute whose T1 range is replaced by
 * a fixed range chosen by the saved attribute's type.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class AttributesManager : MonoBehaviour
{
    /// <summary>
    /// Returns the union of the fixed ID tables for every pool type the artifact lists, in
    /// first-seen order and without duplicates. For example, HEALER_OFFENSIVE plus HEALER_DEFENSIVE
    /// yields 10 + 10 IDs, but the shared 48 appears once, giving 19. An empty MutationPoolType
    /// gives an empty list.
    /// </summary>
    public List<int> getPossibleMutationByMutationPoolType(Artifact artifact)
    {
        List<int> possibleMutations = new List<int>();
        foreach (var type in artifact.MutationPoolType)
        {
            // Starts empty, so a pool type with no branch below adds nothing to the result.
            List<int> mutations = new List<int>();
            if(type==Artifact.ArtifactCharacterType.TANK_OFFENSIVE)
                mutations = new List<int> {1,4,5,6,103,104,105,106,107};
            else if(type == Artifact.ArtifactCharacterType.TANK_DEFENSIVE)
                mutations = new List<int> {2,3,7,8,108,109,110,111,112};
            else if(type == Artifact.ArtifactCharacterType.BERZERKER_OFFENSIVE)
                mutations = new List<int> {12,15,16,17,118,119,120,121,122};
            else if(type == Artifact.ArtifactCharacterType.BERZERKER_DEFENSIVE)
                mutations = new List<int> {13,14,18,19,123,124,125,126,127};
            else if(type == Artifact.ArtifactCharacterType.RANGER_OFFENSIVE)
                mutations = new List<int> {23,26,27,28,133,134,135,136,137};
            else if(type == Artifact.ArtifactCharacterType.RANGER_DEFENSIVE)
                mutations = new List<int> {24,25,29,30,138,139,140,141,142};
            else if(type == Artifact.ArtifactCharacterType.HEALER_OFFENSIVE)
                mutations = new List<int> {34,37,38,39,48,148,149,150,151,152};
            else if(type == Artifact.ArtifactCharacterType.HEALER_DEFENSIVE)
                mutations = new List<int> {35,36,40,41,48,153,154,155,156,157};
            else if(type == Artifact.ArtifactCharacterType.All_OFFENSIVE)
                mutations = new List<int> {44,46,47,61,163,164,165,166,167};
            else if(type == Artifact.ArtifactCharacterType.ALL_DEFENSIVE)
                mutations = new List<int> {45,48,49,50,51,168,169,170,171,172};

            // Union drops IDs already collected. Reassigning the list keeps the earlier order and
            // appends only new IDs.
            possibleMutations = possibleMutations.Union(mutations).ToList();
        }
        return possibleMutations;
    }
    /// <summary>
    /// Returns one enhance or weaken attribute per distinct tag found on the artifact's base
    /// attributes. Only the enhance pool also gets the artifact's own possibleMutationAttributes,
    /// so getNegative returns tag-derived entries alone.
    /// </summary>
    public List<ArtifactAttribute> getMutationPoolByArtifact(Artifact artifact, ArtifactSaveInfo saveInfo, bool getNegative)
    {
        List<ArtifactAttribute> artifactAttributes = ATRM.getArtifactBaseAttributes(artifact, saveInfo, false, true);
        // Collects tags once each even when several base attributes share them, so each tag
        // contributes a single pool entry.
        var tags = new List<ArtifactAttribute.AttributeTag>();
        foreach (var attribute in artifactAttributes)
        {
            foreach (var tag in attribute.tags)
            {
                if (!tags.Contains(tag))
                    tags.Add(tag);
            }
        }

        var mutationPool = new List<ArtifactAttribute>();
        var negativeMutationPool = new List<ArtifactAttribute>();
        // Both pools grow in step here, so at this point their entries line up index by index per
        // tag.
        foreach (var tag in tags)
        {
            // Tags without a case, if any exist, add to neither pool.
            switch (tag)
            {
                case ArtifactAttribute.AttributeTag.PHYSICAL:
                    mutationPool.Add(ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.ENHANCE_ATTR_PHYSICAL));
                    negativeMutationPool.Add(ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.WEAKEN_ATTR_PHYSICAL));
                    break;
                case ArtifactAttribute.AttributeTag.FIRE:
                    mutationPool.Add(ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.ENHANCE_ATTR_FIRE));
                    negativeMutationPool.Add(ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.WEAKEN_ATTR_FIRE));
                    break;
                case ArtifactAttribute.AttributeTag.ICE:
                    mutationPool.Add(ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.ENHANCE_ATTR_ICE));
                    negativeMutationPool.Add(ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.WEAKEN_ATTR_ICE));
                    break;
                case ArtifactAttribute.AttributeTag.LIGHTNING:
                    mutationPool.Add(ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.ENHANCE_ATTR_LIGHTNING));
                    negativeMutationPool.Add(ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.WEAKEN_ATTR_LIGHTNING));
                    break;
                case ArtifactAttribute.AttributeTag.NEMESIS:
                    mutationPool.Add(ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.ENHANCE_ATTR_NEMESIS));
                    negativeMutationPool.Add(ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.WEAKEN_ATTR_NEMESIS));
                    break;
                case ArtifactAttribute.AttributeTag.MANA:
                    mutationPool.Add(ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.ENHANCE_ATTR_MANA));
                    negativeMutationPool.Add(ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.WEAKEN_ATTR_MANA));
                    break;
                case ArtifactAttribute.AttributeTag.HEALPOWER:
                    mutationPool.Add(ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.ENHANCE_ATTR_HEALPOWER));
                    negativeMutationPool.Add(ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.WEAKEN_ATTR_HEALPOWER));
                    break;
                case ArtifactAttribute.AttributeTag.HEALTH:
                    mutationPool.Add(ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.ENHANCE_ATTR_HEALTH));
                    negativeMutationPool.Add(ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.WEAKEN_ATTR_HEALTH));
                    break;
                case ArtifactAttribute.AttributeTag.CRITICAL:
                    mutationPool.Add(ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.ENHANCE_ATTR_CRITIAL));
                    negativeMutationPool.Add(ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.WEAKEN_ATTR_CRITIAL));
                    break;
            }
        }

        // Added after the tag loop and only to the positive pool, so these extras are never
        // mirrored by a weaken entry. A type already produced by a tag can appear twice.
        foreach (var attributeType in artifact.possibleMutationAttributes)
            mutationPool.Add(ATRM.getBaseAttributByType(attributeType));

        if (getNegative)
            return negativeMutationPool;
        else
            return mutationPool;
    }

	/// <summary>
	/// Despite looping, this removes only the first TRIO_CRAFT entry it finds and then stops. The
	/// artifact is looked up again for the removal rather than reusing the enumerated list.
	/// </summary>
	public static void removeAllTrioCraftAttributesBySaveId(int artifactSaveId)
	{
		foreach (ArtifactSaveAttribute attribute in PlayerDataController.PDM.getArtifactSaveInfoById(artifactSaveId).SaveAttributes)
		{
		    if (attribute.addedType == ArtifactAttribute.AddedType.TRIO_CRAFT)
			{
                PlayerDataController.PDM.getArtifactSaveInfoById(artifactSaveId).SaveAttributes.Remove(attribute);
				// Stops enumerating right after Remove, since continuing a foreach over a list
				// that was just modified would throw.
				break;
			}
		}
	}

	/// <summary>
	/// Removes the first existing TRIO_CRAFT entry, then appends a new one to the first saved
	/// artifact whose savedArtifactId matches. If no artifact matches, the removal call still runs,
	/// and nothing is added.
	/// </summary>
	public static void addTrioCraftAttributeToSaveId(ArtifactAttribute baseAttribute, int tier, OtherGameDataController.DarkAltarType trioType,
        int artifactSaveId)
	{
		// Runs before the add so the new entry replaces an earlier trio craft instead of stacking
		// beside it.
		removeAllTrioCraftAttributesBySaveId(artifactSaveId);


		foreach (ArtifactSaveInfo info in PlayerDataController.PDM.currentPlayerData.ArtifactSaveData )
		{
		    if (info.savedArtifactId == artifactSaveId)
		    {
                ArtifactSaveAttribute savedAttribute = new ArtifactSaveAttribute();
		        savedAttribute.attributeType = baseAttribute.attributeType;
		        savedAttribute.addedType = ArtifactAttribute.AddedType.TRIO_CRAFT;
		        savedAttribute.trioType = trioType;
		        savedAttribute.tier = tier;
		        // The integer overload of Random.Range excludes its upper bound, so quality is a
		        // whole number from 1 to 10.
		        var random = UnityEngine.Random.Range(1, 11);
		        savedAttribute.quality = random;
                info.SaveAttributes.Add(savedAttribute);
		        break;
            }
		}
	}
	/// <summary>
	/// Raises by one the quality of an augmentation entry below MaxQuality. The entry is chosen by
	/// shuffling the eligible types and taking the first. Without eligible augmentations nothing
	/// changes.
	/// </summary>
	public static void addQualityToRandomAug(int artifactSaveId)
	{
		// Holds one type per eligible entry, so a type with two eligible augmentations appears
		// twice in the list before the shuffle.
		List<ArtifactAttribute.AttriubteType> attributes = new List<ArtifactAttribute.AttriubteType>();
		foreach (var attribute in PlayerDataController.PDM.getArtifactSaveInfoById(artifactSaveId).SaveAttributes)
		{
			if (attribute.addedType == ArtifactAttribute.AddedType.AUGMENTATION)
				if (attribute.quality < OtherGameDataController.MaxQuality)
					attributes.Add(attribute.attributeType);
		}
	    // Guards the [0] index below, which would throw on an empty list.
	    if (attributes.Count == 0) return;
        attributes.Shuffle();
		var att = attributes[0];
		// Finds the first entry of the chosen type that is still eligible. If several entries
		// share the type, the earliest one is raised.
		foreach (var attribute in PlayerDataController.PDM.getArtifactSaveInfoById(artifactSaveId).SaveAttributes)
		{
			if (attribute.addedType == ArtifactAttribute.AddedType.AUGMENTATION && attribute.quality < OtherGameDataController.MaxQuality && attribute.attributeType == att)
			{
				// Quality stays at or below MaxQuality because entries are checked to be below it
				// before the increment.
				attribute.quality += 1;
				break;
			}
		}
	}
	/// <summary>
	/// Raises by one the quality of the first mutation entry below MaxQuality, in list order. If
	/// every mutation is at the cap or none exist, nothing changes.
	/// </summary>
	public static void addQualityToMutation(int artifactSaveId)
	{

		foreach (var attribute in PlayerDataController.PDM.getArtifactSaveInfoById(artifactSaveId).SaveAttributes)
		{
			if (attribute.addedType == ArtifactAttribute.AddedType.MUTATION)
				if (attribute.quality < OtherGameDataController.MaxQuality)
				{
                    attribute.quality += 1;
                    break;
				}
		}
	
	}

    /// <summary>
    /// Looks up the base attribute for the saved type and overwrites its T1_MIN and T1_MAX with a
    /// fixed range. For example, INCREASE_RANGER_NEMESIS_DAMAGE_FLAT gets 60 to 100. Types with no
    /// branch below leave both bounds at 0.
    /// </summary>
    public ArtifactAttribute getInfinityAttribute(ArtifactSaveAttribute savedAttribute)
    {
        // These defaults of 0 are what unmatched types end up with.
        int min = 0;
        int max = 0;
        if (savedAttribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_FIRE_DAMAGE_FLAT ||
            savedAttribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_ICE_DAMAGE_FLAT ||
            savedAttribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_LIGHTNING_DAMAGE_FLAT)
        {
            min = 180 ;
            max = 200;
        }
        else if (savedAttribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_NEMESIS_DAMAGE_FLAT)
        {
            min = 130;
            max = 190;
        }
        else if (savedAttribute.attributeType ==  ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_FIRE_DAMAGE_FLAT ||
                 savedAttribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_ICE_DAMAGE_FLAT ||
                 savedAttribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_LIGHTNING_DAMAGE_FLAT)
        {
            min = 400 ;
            max = 450;
        }
        else if (savedAttribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_NEMESIS_DAMAGE_FLAT)
        {
            min = 300;
            max = 350;
        }
        else if (savedAttribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_FIRE_DAMAGE_FLAT ||
                 savedAttribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_ICE_DAMAGE_FLAT ||
                 savedAttribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_LIGHTNING_DAMAGE_FLAT)
        {
            min = 130 ;
            max = 180;
        }
        else if (savedAttribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_NEMESIS_DAMAGE_FLAT)
        {
            min = 60;
            max = 100;
        }
        else if (savedAttribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_FIRE_DAMAGE_FLAT ||
                 savedAttribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_ICE_DAMAGE_FLAT ||
                 savedAttribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_LIGHTNING_DAMAGE_FLAT)
        {
            min = 200 ;
            max = 220;
        }
        else if (savedAttribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_NEMESIS_DAMAGE_FLAT)
        {
            min = 130;
            max = 190;
        }   
        else if (savedAttribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_FLAT)
        {
            min = 90 ;
            max = 110;
        }
        else if (savedAttribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_PERCENT)
        {
            min = 5;
            max = 7;
        }

        var attribute = new ArtifactAttribute();
        // Replaces the freshly constructed object on the line above. The range is then written
        // onto whatever object getBaseAttributByType returns.
        attribute = getBaseAttributByType(savedAttribute.attributeType);
        attribute.T1_MIN = min;
        attribute.T1_MAX = max;

        return attribute;
    }

}
