/*
 * Computes the [min, max] range, as a two-element array, for one artifact attribute at a given
 * tier and quality. It starts from the attribute's tier bounds, then replaces them according to
 * the added type: trio-craft tier bounds, a fixed talent override, a quality-scaled band for
 * ROLL_BASE, or the saved attribute's own added type. Saved overrides are applied next, then the
 * enhancement percentage, then negation, so overrides are both scaled and sign-flipped.
 */
using System;
using UnityEngine;

public partial class AttributesManager : MonoBehaviour
{
    public float[] getAttributeRealMINMAX(ArtifactAttribute attribute, int quality, int tier, bool isBase, bool isWeaponEleDmg, ArtifactSaveAttribute saveAttribute = null, Artifact artifact = null, ArtifactSaveInfo saveInfo = null, ArtifactAttribute.AddedType addedType = ArtifactAttribute.AddedType.AUGMENTATION, float talentMasterMinMaxOverride = -9999, float enchancedEffect = 0f)
    {
        float[] result = new float[2];
        float minArtifactAttributeValue = getTierMinbyAttributeAndTier(attribute, tier);
        float maxArtifactAttributeValue = getTierMaxbyAttributeAndTier(attribute, tier);

        if (addedType == ArtifactAttribute.AddedType.TRIO_CRAFT)
        {
            minArtifactAttributeValue = getTierMinbyAttributeAndTier(attribute, tier, ArtifactAttribute.AddedType.TRIO_CRAFT);
            maxArtifactAttributeValue = getTierMaxbyAttributeAndTier(attribute, tier, ArtifactAttribute.AddedType.TRIO_CRAFT);
        }
        else if (addedType == ArtifactAttribute.AddedType.STAND_ALONE && talentMasterMinMaxOverride != -9999)
        {
            minArtifactAttributeValue = talentMasterMinMaxOverride;
            maxArtifactAttributeValue = talentMasterMinMaxOverride;
        }
        else if (addedType == ArtifactAttribute.AddedType.ROLL_BASE)
        {
            // Without a saved attribute, ROLL_BASE keeps the default tier bounds.
            if (saveAttribute != null)
            {
                minArtifactAttributeValue = (attribute.T0_MIN_BASE_OVERRIDE != 0) ? attribute.T0_MIN_BASE_OVERRIDE : attribute.T1_MIN;
                maxArtifactAttributeValue = (attribute.T0_MAX_BASE_OVERRIDE != 0) ? attribute.T0_MAX_BASE_OVERRIDE : attribute.T1_MAX;

                // Example: min 10, max 20, tierQuality 5, quality 5 gives totalQuality 25 and
                // qualityRatio 0.4; at tier 2 with overlap 1 and bonus ratio 1, min becomes
                // 10+2-0.4=11.6 and max 20+2+0.4=22.4.
                float totalQuality = (attribute.tierQuality * 4) + quality;
                float qualityRatio = (maxArtifactAttributeValue -minArtifactAttributeValue) / totalQuality;
                float newMinArtifactAttributeValue = minArtifactAttributeValue;
                newMinArtifactAttributeValue += attribute.tierQuality * qualityRatio * (tier - 1);
                // Tiers above 1 lower their min and tiers below 5 raise their max by the overlap,
                // so adjacent tier ranges overlap.
                newMinArtifactAttributeValue -= qualityRatio * attribute.tierQualityOverlap * ((tier > 1) ? 1 : 0);
                // The bonus factor is ratio^(tier-1)-1, which is zero at tier 1, so tier 1 gets no
                // extra.
                newMinArtifactAttributeValue += minArtifactAttributeValue * (float)(Math.Pow(attribute.mythicalTierBonusRatio, tier - 1) - 1);

                float newMaxArtifactAttributeValue = maxArtifactAttributeValue;
                newMaxArtifactAttributeValue += attribute.tierQuality * (tier - 1) * qualityRatio;
                newMaxArtifactAttributeValue += attribute.tierQualityOverlap * qualityRatio * ((tier < 5) ? 1 : 0);
                newMaxArtifactAttributeValue += maxArtifactAttributeValue * (float)(Math.Pow(attribute.mythicalTierBonusRatio, tier - 1) - 1);

                minArtifactAttributeValue = newMinArtifactAttributeValue;
                maxArtifactAttributeValue = newMaxArtifactAttributeValue;
            }
        }
        else
        {
            if (saveAttribute != null)
            {
                minArtifactAttributeValue = getTierMinbyAttributeAndTier(attribute, tier, saveAttribute.addedType);
                maxArtifactAttributeValue = getTierMaxbyAttributeAndTier(attribute, tier, saveAttribute.addedType);
            }
        }

        if (saveAttribute != null)
        {
            // -1 marks an unset override; a set override replaces the value chosen by added type.
            if (saveAttribute.minOverride != -1)
            {
                minArtifactAttributeValue = saveAttribute.minOverride;
            }
            if (saveAttribute.maxOverride != -1)
            {
                maxArtifactAttributeValue = saveAttribute.maxOverride;
            }
        }

        if (artifact != null)
        {
            //affect base attrs only
            if (saveAttribute == null || ((saveAttribute.addedType == ArtifactAttribute.AddedType.BASE || saveAttribute.addedType == ArtifactAttribute.AddedType.NONE || saveAttribute.addedType == ArtifactAttribute.AddedType.ROLL_BASE) && enchancedEffect != 0))
            {
                // Example: enchancedEffect 25 multiplies both bounds by 1.25; with no saved
                // attribute a zero effect multiplies by 1 and changes nothing.
                minArtifactAttributeValue *= (1 + (enchancedEffect / 100));
                maxArtifactAttributeValue *= (1 + (enchancedEffect / 100));
            }
        }

        if (saveAttribute != null)
        {
            // Negation comes after scaling, so a negative attribute keeps the scaled magnitude;
            // min and max swap order in value.
            if (saveAttribute.isNegative)
            {
                minArtifactAttributeValue = -minArtifactAttributeValue;
                maxArtifactAttributeValue = -maxArtifactAttributeValue;
            }
        }

        result[0] = minArtifactAttributeValue;
        result[1] = maxArtifactAttributeValue;

        return result;
    }
}
