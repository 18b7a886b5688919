/*
 * Prices and applies altar crafting actions on saved artifacts, and turns artifact attributes into
 * the rich-text lines shown to the player. The requirement getters return fixed GOLD and material
 * lists. The action callbacks change an ArtifactSaveInfo (augment or mutation quality, socket
 * kinds, altar-tagged attributes), and most of them then call
 * PlayerDataController.PDM.SavePlayerData(false). For text, getTextByAttribute looks up the base
 * definition with getBaseAttributByType and adds any upgrade count and the enhancement total from
 * getAttributeEnhancedEffect. It then asks getAttributeRealMINMAX for a range, derives the shown
 * value from quality, and wraps it in color tags, sprites, pre/post text and a Roman-numeral tier
 * suffix. The save-info helpers walk SaveAttributes (augments, altar attributes) or
 * enhancementAttr (mutations, enhancements) to count entries or build one text line per entry.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using static ArtifactAttribute;


public partial class AttributesManager : MonoBehaviour
{
    #region //Trio Crafting and Trio Craft Callbacks
    /// <summary>
    /// Costs a flat 12000 GOLD and 30 MUTATION_CRYSTAL, because neither baseAttribute nor tier is
    /// read. System.Convert.ToInt64 rounds each float to the nearest whole number, so a fractional
    /// amount would be rounded rather than truncated.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_MUT_QUALITY(ArtifactAttribute baseAttribute, int tier)
    {
        float goldReq = 12000;
        TrioCraftRequirement goldReqObj = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldReq));

        float materialReq = 30;
        TrioCraftRequirement materialReqObj = new TrioCraftRequirement("MUTATION_CRYSTAL", System.Convert.ToInt64(materialReq));

        List<TrioCraftRequirement> reqObjects = new List<TrioCraftRequirement>();
        reqObjects.Add(goldReqObj);
        reqObjects.Add(materialReqObj);

        return reqObjects;
    }
        
    /// <summary>
    /// Costs a flat 100000 GOLD, 3 CHAOS_CRYSTAL and 8 THE_MAKER. The tier parameter is accepted
    /// but does not change any amount.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_RE_AUG(ArtifactAttribute baseAttribute, int tier) // tier of the augment
    {
        float goldReq = 100000;
        TrioCraftRequirement goldReqObj = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldReq));

        float materialReq = 3;
        TrioCraftRequirement materialReqObj = new TrioCraftRequirement("CHAOS_CRYSTAL", System.Convert.ToInt64(materialReq));

        float materialReq2 = 8;
        TrioCraftRequirement materialReqObj2 = new TrioCraftRequirement("THE_MAKER", System.Convert.ToInt64(materialReq2));

        List<TrioCraftRequirement> reqObjects = new List<TrioCraftRequirement>();
        reqObjects.Add(goldReqObj);
        reqObjects.Add(materialReqObj);
        reqObjects.Add(materialReqObj2);

        return reqObjects;
    }

    /// <summary>
    /// Raises quality on augment(s) of the saved artifact chosen by addQualityToRandomAug, found
    /// through savedArtifactId. The save runs after the change so that the new quality is written
    /// out.
    /// </summary>
    public static void OnTrioCraft_AUG_QUALITY(ArtifactAttribute baseAttribute, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, int tier)
    {
        // pick a random aug or multiple random augs.
        addQualityToRandomAug(artifactSaveInfo.savedArtifactId);
        PlayerDataController.PDM.SavePlayerData(false);
    }

    /// <summary>
    /// Same pattern as the augment version: change the mutation quality of the artifact named by
    /// savedArtifactId, then persist player data.
    /// </summary>
    public static void OnTrioCraft_MUT_QUALITY(ArtifactAttribute baseAttribute, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, int tier)
    {
        addQualityToMutation(artifactSaveInfo.savedArtifactId);
        PlayerDataController.PDM.SavePlayerData(false);
    }

    public static void OnTrioCraft_RE_AUG(ArtifactAttribute baseAttribute, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, int tier)
    {

    }

    /// <summary>
    /// Turning a jewel socket into a rune socket costs 40000 GOLD, 2 ANGELIC_CRYSTAL and 4
    /// THE_MAKER. The reverse direction below uses the same gold but swaps the weighting, needing 5
    /// ANGELIC_CRYSTAL and 2 THE_MAKER.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_JewelSocketToRune(ArtifactAttribute baseAttribute, int tier)  
    {
        float goldReq = 40000;
        TrioCraftRequirement goldReqObj = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldReq));

        float materialReq = 2;
        TrioCraftRequirement materialReqObj = new TrioCraftRequirement("ANGELIC_CRYSTAL", System.Convert.ToInt64(materialReq));

        float materialReq2 = 4;
        TrioCraftRequirement materialReqObj2 = new TrioCraftRequirement("THE_MAKER", System.Convert.ToInt64(materialReq2));

        List<TrioCraftRequirement> reqObjects = new List<TrioCraftRequirement>();
        reqObjects.Add(goldReqObj);
        reqObjects.Add(materialReqObj);
        reqObjects.Add(materialReqObj2);

        return reqObjects;
    }

    public static List<TrioCraftRequirement> OnGetTrioCraftReq_RuneSocketToJewel(ArtifactAttribute baseAttribute, int tier)
    {
        float goldReq = 40000;
        TrioCraftRequirement goldReqObj = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldReq));

        float materialReq = 5;
        TrioCraftRequirement materialReqObj = new TrioCraftRequirement("ANGELIC_CRYSTAL", System.Convert.ToInt64(materialReq));

        float materialReq2 = 2;
        TrioCraftRequirement materialReqObj2 = new TrioCraftRequirement("THE_MAKER", System.Convert.ToInt64(materialReq2));

        List<TrioCraftRequirement> reqObjects = new List<TrioCraftRequirement>();
        reqObjects.Add(goldReqObj);
        reqObjects.Add(materialReqObj);
        reqObjects.Add(materialReqObj2);

        return reqObjects;
    }

    /// <summary>
    /// Converts only the first RUNE socket found to a JEWEL socket; the sockets are searched in
    /// list order. If no socket is a rune, the loop ends and nothing changes.
    /// </summary>
    public static void OnTrioCraft_RUNE_TO_JEWEL(ArtifactAttribute baseAttribute, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, int tier)
    {
        foreach (Socket s in artifactSaveInfo.sockets)
        {
            if (s.matType == StackableMaterial.MaterialType.RUNE)
            {
                // A rune already in the socket goes back to the material inventory as one unit,
                // and the key is cleared before the kind changes. Without this, a gem keyed for
                // one socket kind would stay inside a socket of the other kind.
                if (s.gemKey != string.Empty)
                {
                    MaterialDataController.MATDM.acquireMaterial(s.gemKey, 1, false);
                    s.gemKey = string.Empty;
                }

                s.matType = StackableMaterial.MaterialType.JEWEL;
                // Stopping here keeps the change to one socket per craft. Removing the break would
                // flip every rune socket at once.
                break;
            }
        }
    }

    /// <summary>
    /// Mirror of the rune-to-jewel callback: the first JEWEL socket gives back its gem, is emptied,
    /// and becomes a RUNE socket.
    /// </summary>
    public static void OnTrioCraft_JEWEL_TO_RUNE(ArtifactAttribute baseAttribute, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, int tier)
    {
        foreach (Socket s in artifactSaveInfo.sockets)
        {
            if (s.matType == StackableMaterial.MaterialType.JEWEL)
            {
                if (s.gemKey != string.Empty)
                {
                    MaterialDataController.MATDM.acquireMaterial(s.gemKey, 1, false);
                    s.gemKey = string.Empty;
                }

                s.matType = StackableMaterial.MaterialType.RUNE;
                break;
            }
        }
    }

    /// <summary>
    /// Allowed only on mutated artifacts that have at least one rune socket.
    /// </summary>
    public static bool OnTrioCraftGetIsValid_RUNE_TO_JEWEL(ArtifactAttribute baseAttribute, Artifact artifact, ArtifactSaveInfo artifactSaveInfo)
    {
        // Mutations are counted from enhancementAttr through getNumberofMutationBySaveInfo, so
        // enhancementAttr must be non-null here. Any artifact without a MUTATION entry is rejected
        // before the sockets are looked at.
        if (ATRM.getNumberofMutationBySaveInfo(artifactSaveInfo) <= 0)
            return false;

        bool hasRune = false;
        if (artifactSaveInfo.sockets.Count <= 0)
            return false;

        foreach (Socket s in artifactSaveInfo.sockets)
        {
            if (s.matType == StackableMaterial.MaterialType.RUNE)
            {
                hasRune = true;
                break;
            }
        }
       
        if (!hasRune)
            return false;

        return true;
    }

    /// <summary>
    /// Allowed only on mutated artifacts that have at least one jewel socket.
    /// </summary>
    public static bool OnTrioCraftGetIsValid_JEWEL_TO_RUNE(ArtifactAttribute baseAttribute, Artifact artifact, ArtifactSaveInfo artifactSaveInfo)
    {
        // Same mutation gate as the rune check, then the search for at least one JEWEL socket.
        if (ATRM.getNumberofMutationBySaveInfo(artifactSaveInfo) <= 0)
            return false;

        bool hasJewel = false;
        if (artifactSaveInfo.sockets.Count <= 0)
            return false;

        foreach (Socket s in artifactSaveInfo.sockets)
        {
            if (s.matType == StackableMaterial.MaterialType.JEWEL)
            {
                hasJewel = true;
                break;
            }
        }

        if (!hasJewel)
            return false;

        return true;
    }

    /// <summary>
    /// The three altar callbacks differ only in the DarkAltarType passed on.
    /// getTrioEnchantmentTextBySaveInfo later reads that stored type to choose the line prefix.
    /// </summary>
    public static void OnTrioCraft_ORRA(ArtifactAttribute baseAttribute, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, int tier)
    {
        addTrioCraftAttributeToSaveId(baseAttribute, tier, OtherGameDataController.DarkAltarType.Orra, artifactSaveInfo.savedArtifactId);
        PlayerDataController.PDM.SavePlayerData(false);
    }

    public static void OnTrioCraft_Mevor(ArtifactAttribute baseAttribute, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, int tier)
    {
        addTrioCraftAttributeToSaveId(baseAttribute, tier, OtherGameDataController.DarkAltarType.Mevor, artifactSaveInfo.savedArtifactId);
        PlayerDataController.PDM.SavePlayerData(false);
    }

    public static void OnTrioCraft_Edwin(ArtifactAttribute baseAttribute, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, int tier)
    {
        addTrioCraftAttributeToSaveId(baseAttribute, tier, OtherGameDataController.DarkAltarType.Edwin, artifactSaveInfo.savedArtifactId);
        PlayerDataController.PDM.SavePlayerData(false);
    }
    #endregion

    #region Attributes Texts and Callbacks

    /// <summary>
    /// Tiers 1–3 read the stored per-tier minimum. Any other tier, including 0 or negative ones,
    /// scales T3_MIN in the last branch. For the TRIO_CRAFT added type, the tier value is thrown
    /// away and the result is rebuilt from the trio-craft fields instead.
    /// </summary>
    public float getTierMinbyAttributeAndTier(ArtifactAttribute attribute, int tier, ArtifactAttribute.AddedType addedType = ArtifactAttribute.AddedType.AUGMENTATION)
    {
        float value = attribute.T1_MIN;
        if(tier == 1)
        {
            value = attribute.T1_MIN;
        }
        else if (tier == 2)
        {
            value = attribute.T2_MIN;
        }
        else if (tier == 3)
        {
            value = attribute.T3_MIN;
        }
        else
        {
            // The scaled branch grows T3_MIN by the bonus ratio once per tier above 3. For
            // example, T3_MIN 8, ratio 0.1 and tier 5 give 8 + 8·0.2 = 9.6. Tier 0 with the same
            // ratio gives 8·0.7 = 5.6.
            float bonusRatio = attribute.augmentTierBonusRatio * (tier - 3);
            value = attribute.T3_MIN + attribute.T3_MIN * bonusRatio;
        }

        if(addedType == ArtifactAttribute.AddedType.TRIO_CRAFT)
        {
            // trio craft min and max are calculated differently depending on the tier and quality of the attribute.
            value = attribute.T1_TRIO_CRAFT_MIN;
            float maxValue = attribute.T1_TRIO_CRAFT_MAX;
            float result = value;
            // The step is a tenth of the T1 trio-craft spread. Each tier above 1 shifts the
            // minimum up by tierQuality steps, and from tier 2 on the minimum drops by
            // tierQualityOverlap steps.
            float step = (maxValue - value) / 10f;
            result += attribute.tierQuality * step * (tier - 1);
            result -= step * attribute.tierQualityOverlap * (tier > 1 ? 1 : 0);
            // Adds compound growth on top. For example, MIN 10, MAX 20, tierQuality 2, overlap 1,
            // ratio 1.5 and tier 3 give step 1 and 10 + 4 − 1 + 10·(2.25 − 1) = 25.5. At tier 1
            // every added term is zero, so the result is exactly T1_TRIO_CRAFT_MIN.
            result += value * (float)(System.Math.Pow(attribute.trioCraftingRatio, tier - 1) - 1d);
            return result;
        }

        return value;
    }

    /// <summary>
    /// Same tier logic as the minimum, but reading the MAX fields. In the trio-craft case the
    /// overlap is added instead of subtracted, so neighbouring tiers' ranges can overlap.
    /// </summary>
    public float getTierMaxbyAttributeAndTier(ArtifactAttribute attribute, int tier, ArtifactAttribute.AddedType addedType = ArtifactAttribute.AddedType.AUGMENTATION)
    {
        float value = attribute.T1_MAX;
        if (tier == 1)
        {
            value = attribute.T1_MAX;
        }
        else if (tier == 2)
        {
            value = attribute.T2_MAX;
        }
        else if (tier == 3)
        {
            value = attribute.T3_MAX;
        }
        else
        {
            float bonusRatio = attribute.augmentTierBonusRatio * (tier - 3);
            value = attribute.T3_MAX + attribute.T3_MAX * bonusRatio;
        }

        if (addedType == ArtifactAttribute.AddedType.TRIO_CRAFT)
        {
            // trio craft min and max are calculated differently depending on the tier and quality of the attribute.
            value = attribute.T1_TRIO_CRAFT_MAX;
            float minValue = attribute.T1_TRIO_CRAFT_MIN;
            float result = value;
            float step = (value - minValue) / 10f;
            result += attribute.tierQuality * (tier - 1) * step;
            // The overlap raises the maximum only for tiers below 5. With the numbers from the
            // minimum example, tier 3 gives 20 + 4 + 1 + 20·1.25 = 50, while tier 5 would get no
            // overlap term.
            result += attribute.tierQualityOverlap * step * (tier < 5 ? 1 : 0);
            result += value * (float)(System.Math.Pow(attribute.trioCraftingRatio, tier - 1) - 1d);
            return result;
        }

        return value;
    }

    /// <summary>
    /// Builds one display line for an attribute. In value mode (getMinMax false), the line reads as
    /// color/sprite prefix, sign, value, attribute text, post text and tier, then the upgrade
    /// marker. In range mode it shows min and max instead. The quality used is the passed quality
    /// plus the number of upgrades stored on saveInfo for this type and added type.
    /// </summary>
    public string getTextByAttribute(ArtifactAttribute attribute, int quality = 0, bool getMinMax = false, int tier = 0, bool isBase = true, bool isWeaponEleDmg = false, ArtifactSaveAttribute saveAttribute = null, Artifact artifact = null, ArtifactSaveInfo saveInfo = null, AddedType addedType = AddedType.AUGMENTATION, float talentMasterMinMaxOverride = -9999f, bool addColor = true, bool showZero = false, bool showUpgradeInfo = false)
    {
        int upgradeLevel = 0;
        string upgradeString = string.Empty;

        // Upgrade data is read only in value mode with a save info. In range mode, upgradeString
        // therefore stays empty and the upgrade count does not raise the quality.
        if(!getMinMax && saveInfo != null)
        {
            int upgradeTimes = saveInfo.getNumOfAttrUpgradeByTypeAndAddedType(addedType, attribute.attributeType);
            if (upgradeTimes > 0)
            {
                string type = string.Empty;
                if(artifact != null && saveInfo != null)
                {
                    // The slot sprite index is picked from the artifact's slot type: weapon,
                    // armor, or anything else.
                    type = string.Format("<sprite={0}>", artifact.SlotType == Artifact.ArtifactSlotType.WEAPON ? 4: artifact.SlotType == Artifact.ArtifactSlotType.ARMOR ? 5 : 6);
                }

                // Once the upgrade count reaches
                // GlobalConfigManager.MAXIMUM_ATTRIBUTE_UPGRADE_TIMES, the marker switches to the
                // second color.
                bool isMaxedOut = upgradeTimes >= GlobalConfigManager.MAXIMUM_ATTRIBUTE_UPGRADE_TIMES;
                string hexColor = isMaxedOut ? "6DFF74" : "E8F05A";

                upgradeString = string.Format("<color=#{2}>({0}{1})</color>", type, upgradeTimes, hexColor);
            }

            // This stores the same count as upgradeTimes. It is added to quality below, so 3
            // upgrades on a quality 5 attribute are calculated as quality 8.
            upgradeLevel = saveInfo.getNumOfAttrUpgradeByTypeAndAddedType(addedType, attribute.attributeType);
        }

        // gets the base to see which type of attribute this is.
        ArtifactAttribute baseAttribute = AttributesManager.ATRM.getBaseAttributByType(attribute.attributeType);
        // With isBase false, the passed attribute's own flags (sign, color, intOnly, maxQuality)
        // drive the formatting instead of the base definition's.
        if (!isBase)
        {
            baseAttribute = attribute;
        }

        // gets the enhanced effect in case it's needed. Do not use this if this is a showing value.
        float enhancedBaseAmount = getAttributeEnhancedEffect(saveInfo, attribute);

        // gets the min and max attribute values
        int overallMaxquality = quality + upgradeLevel;
        // The enhancement total is handed to the min/max calculation as well as being used for the
        // sprites below. overallMaxquality is the same combined quality used for the displayed
        // value.
        float[] minMax = getAttributeRealMINMAX(attribute, overallMaxquality, tier, isBase, isWeaponEleDmg, saveAttribute, artifact, saveInfo, addedType, talentMasterMinMaxOverride, enhancedBaseAmount);
        float min = minMax[0];
        float max = minMax[1];

        // calculates the actual value based on the quality and the min and max.
        float minmaxDelta = ArtifactDataController.getQualityDeltaFloat(min, max, overallMaxquality);
        // Weapon-elemental attributes replace the range-based value with a value taken from the
        // artifact's physical damage. min and max are still used for range mode.
        if(isWeaponEleDmg)
        {
            minmaxDelta = getTotalElementalDamageByWeaponDamage(attribute, overallMaxquality, artifact);
        }

        // gets the + or - symbol in front of the value.
        string symbol = "+";
        // The sign is chosen from the definition first, then cleared when the value is already
        // negative, because the number's own minus sign is printed. It is also cleared when the
        // attribute has no symbol.
        if (baseAttribute.isNegative)
        {
            symbol = "-";
        }
        if (minmaxDelta < 0 || !baseAttribute.hasSymbol)
        {
            symbol = string.Empty;
        }

        // gets the text color.
        string colorText = string.Empty;
        string endText = string.Empty;
        // Only element-linked and heal-power attributes get an opening color tag. The closing tag
        // below is added under exactly the same conditions, so the tags always pair up.
        if (addColor)
        {
            if (baseAttribute.associatedElement != DamageData.DamageElement.None)
            {
                colorText += string.Format("<color=#{0}>", OtherGameDataController.GDM.getDamageTextColorByElementType(baseAttribute.associatedElement));
            }
            else if (baseAttribute.attributeType == AttriubteType.INCREASE_HEALPOWER_FLAT
                || baseAttribute.attributeType == AttriubteType.INCREASE_HEALPOWER_PERCENT)
            {
                colorText += string.Format("<color=#{0}>", OtherGameDataController.GDM.HealpowerAttributeColor);
            }
        }
        
        // Enhancement sprites mark only base-like lines (no save attribute, or BASE, NONE or
        // ROLL_BASE). A positive total shows one sprite, a negative total another, and zero shows
        // none.
        if(saveAttribute == null || saveAttribute.addedType == AddedType.BASE || saveAttribute.addedType == AddedType.NONE || saveAttribute.addedType == AddedType.ROLL_BASE)
        {
            if(enhancedBaseAmount > 0)
            {
                colorText += string.Format("<sprite=1>");
            }
            else if (enhancedBaseAmount < 0)
            {
                colorText += string.Format("<sprite=2>");
            }
        }

        colorText += string.Format("{0}", attribute.preText);   


        // gets the actual text.
        string attributeText = getBasicTextByAttribute(attribute, saveAttribute);
        
        // gets the icons for quality and tier.
        endText += string.Format("{0}", attribute.postText);
        // Only NONE and AUGMENTATION saved attributes get the max-quality sprite and the tier
        // suffix. The suffix goes into endText after postText.
        if (saveAttribute != null)
        {
            if (saveAttribute.addedType == AddedType.NONE || saveAttribute.addedType == AddedType.AUGMENTATION)
            {
                if (saveAttribute.quality >= baseAttribute.maxQuality)
                {
                    colorText += string.Format("<sprite=0>");
                }

                if (saveAttribute.addedType != AddedType.MUTATION && attribute.hasTier)
                {
                    int tierAmount = attribute.tier;
                    // A nonzero tier argument overrides the attribute's own tier. For example,
                    // tier 0 with attribute.tier 2 gives the suffix "-II".
                    if (tier != 0)
                    {
                        tierAmount = tier;
                    }

                    endText += string.Format("-{0}", getTierTextBytier(tierAmount));
                }
            }
        }

        // rounds the total value.
        if (baseAttribute.intOnly)
        {
            // Rounding happens after min and max were taken, so it only affects the value shown.
            // Non-integer values keep one decimal: 12.34 becomes Round(123.4)/10 = 12.3.
            minmaxDelta = Mathf.RoundToInt(minmaxDelta);
        }
        else
        {
            minmaxDelta = (Mathf.Round(minmaxDelta * 10)) / 10;
        }


        if (addColor)
        {
            if (baseAttribute.associatedElement != DamageData.DamageElement.None)
            {
                endText += string.Format("</color>");
            }
            else if (baseAttribute.attributeType == AttriubteType.INCREASE_HEALPOWER_FLAT
                    || baseAttribute.attributeType == AttriubteType.INCREASE_HEALPOWER_PERCENT)
            {
                endText += string.Format("</color>");
            }
        }

        // In range mode, upgradeString is always empty because it is filled only when getMinMax is
        // false.
        if (getMinMax)
        {
            if (min == max)
            {
                // A fixed value of zero, or a definition with showNumber off, prints only the text
                // with no number or sign.
                if (min == 0 || !baseAttribute.showNumber)
                {
                    return string.Format("{0}{1}{2} {3}", colorText, attributeText, endText, upgradeString);
                }
                else
                {
                    return string.Format("{0}{1}{2}{3}{4} {5}", colorText, symbol, baseAttribute.intOnly ? Mathf.RoundToInt(min) : min, attributeText, endText, upgradeString);
                }
            }
            else
            {
                // Each end of the range is rounded on its own and prefixed with the same sign. For
                // example, min 1.26 and max 3 print as "+1.3 to +3" before the text.
                return string.Format("{0}{1}{2} to {3}{4}{5}{6}", colorText, symbol, baseAttribute.intOnly ? Mathf.RoundToInt(min) : (Mathf.Round(min * 10)) / 10, symbol, baseAttribute.intOnly ? Mathf.RoundToInt(max) : (Mathf.Round(max * 10)) / 10, attributeText, endText);
            }
        }
        else
        {
            // Rolled base attributes show a tier suffix only while the PlayerPrefs flag under
            // TOTAL_QUALITY_KEY equals 1. In that case saveAttribute must be non-null, because its
            // tier is read on the return line.
            bool hasT1EqualAugment = attribute.addedType == AddedType.ROLL_BASE && PlayerPrefs.GetInt(OtherGameDataController.TOTAL_QUALITY_KEY) == 1;

            string minmaxDeltaText = minmaxDelta.ToString();
            // A zero value prints no number unless showZero is set, leaving the sign and text.
            if (minmaxDelta == 0 && !showZero)
            {
                minmaxDeltaText = string.Empty;
            }

            // Appends the width of the range (max − min) with one decimal, for example 2.5 for a
            // range of 1 to 3.5.
            if (showUpgradeInfo)
            {
                float deltaRange = max - min;
                minmaxDeltaText += string.Format("<color=#E8F05A>({0})</color>", deltaRange.ToString("F1"));
            }
            return string.Format("{0}{1}{2}{3}{4}{5} {6}", colorText, symbol, minmaxDeltaText, attributeText, endText, hasT1EqualAugment && attribute.hasTier ? string.Format("-{0}", getTierTextBytier(saveAttribute.tier)) : string.Empty, upgradeString);
        }
    }

    /// <summary>
    /// Uses the base definition's text. For TALENT_LEVEL and SKILL_LEVEL, the text becomes a key
    /// built from the refId, such as " SKILL_" followed by the id.
    /// </summary>
    public string getBasicTextByAttribute(ArtifactAttribute attribute, ArtifactSaveAttribute saveAttribute = null)
    {
        ArtifactAttribute baseAttribute = AttributesManager.ATRM.getBaseAttributByType(attribute.attributeType);
        string attributeText = baseAttribute.text;

        // A non-empty refId on the save attribute wins. A null or empty one falls back to the
        // attribute's own refId.
        string refIdToUse = saveAttribute != null && saveAttribute.refId != null && saveAttribute.refId != string.Empty ? saveAttribute.refId : attribute.refId;
        if (attribute.attributeType == AttriubteType.TALENT_LEVEL)
        {
            attributeText = string.Format(" TALENT_{0}", refIdToUse);
        }
        else if (attribute.attributeType == AttriubteType.SKILL_LEVEL)
        {
            attributeText = string.Format(" SKILL_{0}", refIdToUse);
        }

        return string.Format("{0}", attributeText);
    }

    /// <summary>
    /// Derives an elemental damage value from the artifact's physical damage. It maps the
    /// weapon-elemental type to the physical flat type of the same group, sums that base
    /// attribute's quality value, and multiplies by the artifact's elemental multiplier for the
    /// same quality, rounding to an integer.
    /// </summary>
    public static int getTotalElementalDamageByWeaponDamage(ArtifactAttribute attribute, int quality, Artifact artifact)
    {
        ArtifactAttribute.AttriubteType associatedAttribute = AttriubteType.INCREASE_TANK_PHYSICAL_DAMAGE_FLAT;
        // Any type outside the five listed groups keeps the tank physical type set as the starting
        // value.
        if(attribute.attributeType == AttriubteType.INCREASE_TANK_FIRE_DAMAGE_WEAPONELE
            || attribute.attributeType == AttriubteType.INCREASE_TANK_ICE_DAMAGE_WEAPONELE
            || attribute.attributeType == AttriubteType.INCREASE_TANK_LIGHTNING_DAMAGE_WEAPONELE
            || attribute.attributeType == AttriubteType.INCREASE_TANK_NEMESIS_DAMAGE_WEAPONELE)
        {
            associatedAttribute = AttriubteType.INCREASE_TANK_PHYSICAL_DAMAGE_FLAT;
        }
        else if(attribute.attributeType == AttriubteType.INCREASE_BERZERKER_FIRE_DAMAGE_WEAPONELE
            || attribute.attributeType == AttriubteType.INCREASE_BERZERKER_ICE_DAMAGE_WEAPONELE
            || attribute.attributeType == AttriubteType.INCREASE_BERZERKER_LIGHTNING_DAMAGE_WEAPONELE
            || attribute.attributeType == AttriubteType.INCREASE_BERZERKER_NEMESIS_DAMAGE_WEAPONELE)
        {
            associatedAttribute = AttriubteType.INCREASE_BERZERKER_PHYSICAL_DAMAGE_FLAT;
        }
        else if (attribute.attributeType == AttriubteType.INCREASE_RANGER_FIRE_DAMAGE_WEAPONELE
            || attribute.attributeType == AttriubteType.INCREASE_RANGER_ICE_DAMAGE_WEAPONELE
            || attribute.attributeType == AttriubteType.INCREASE_RANGER_LIGHTNING_DAMAGE_WEAPONELE
            || attribute.attributeType == AttriubteType.INCREASE_RANGER_NEMESIS_DAMAGE_WEAPONELE)
        {
            associatedAttribute = AttriubteType.INCREASE_RANGER_PHYSICAL_DAMAGE_FLAT;
        }
        else if (attribute.attributeType == AttriubteType.INCREASE_HEALER_FIRE_DAMAGE_WEAPONELE
            || attribute.attributeType == AttriubteType.INCREASE_HEALER_ICE_DAMAGE_WEAPONELE
            || attribute.attributeType == AttriubteType.INCREASE_HEALER_LIGHTNING_DAMAGE_WEAPONELE
            || attribute.attributeType == AttriubteType.INCREASE_HEALER_NEMESIS_DAMAGE_WEAPONELE)
        {
            associatedAttribute = AttriubteType.INCREASE_HEALER_PHYSICAL_DAMAGE_FLAT;
        }
        else if (attribute.attributeType == AttriubteType.INCREASE_ALL_FIRE_DAMAGE_WEAPONELE
            || attribute.attributeType == AttriubteType.INCREASE_ALL_ICE_DAMAGE_WEAPONELE
            || attribute.attributeType == AttriubteType.INCREASE_ALL_LIGHTNING_DAMAGE_WEAPONELE
            || attribute.attributeType == AttriubteType.INCREASE_ALL_NEMESIS_DAMAGE_WEAPONELE)
        {
            associatedAttribute = AttriubteType.INCREASE_ALL_PHYSICAL_DAMAGE_FLAT;
        }

        int baseAttribute = 0;
                
        // saveInfo is null here, so rolled attributes come from
        // artifact.tempRolledSavedAttributes. artifact must be non-null.
        List<ArtifactAttribute> baseArtAttr = ATRM.getArtifactBaseAttributes(artifact, null, false, true);

        foreach (ArtifactAttribute baseArtAt in baseArtAttr)
        {
            if (baseArtAt.attributeType == associatedAttribute)
            {
                // Each matching attribute contributes its T1_MIN–T1_MAX value for the given
                // quality, rounded before summing. For example, two matches that round to 10 each
                // give 20.
                baseAttribute += Mathf.RoundToInt(ArtifactDataController.getQualityDeltaFloat(baseArtAt.T1_MIN, baseArtAt.T1_MAX, quality));
            }
        }

        // The multiplier comes from the artifact's min/max elemental multiplier at the same
        // quality. For example, 20 × 0.5 returns 10.
        float multiplier = ArtifactDataController.getQualityDeltaFloat(artifact.minEleDmgModMulti, artifact.maxEleDmgModMulti, quality);
        return Mathf.RoundToInt(baseAttribute * multiplier);
    }

    /// <summary>
    /// Scans the attribute data in order and returns the DeepClone result for the first entry of
    /// the given type, or null if there is none. Several callers in this file use the result
    /// without a null check, so a type missing from the data makes them throw.
    /// </summary>
    public ArtifactAttribute getBaseAttributByType(AttriubteType type)
    {
        foreach (ArtifactAttribute attribute in ATRM.AttributeData.ArtifactAttributes)
        {
            if (attribute.attributeType == type)
            {
                return PlayerDataController.DeepClone(attribute);
            }
        }

        return null;
    }

    /// <summary>
    /// The artifact's base attributes: the attributes its data carries (relatedEffect), then, with
    /// includeRolledAttributes, one per rolled attribute (ROLL or ROLL_BASE) of the save info, or of
    /// the artifact's freshly rolled attributes when there is no save info, each keeping its added
    /// type, refId, tier and quality. onlyUpgradeable leaves out the attributes that are not
    /// isUpgradeAble. Every entry is a copy.
    /// </summary>
    public List<ArtifactAttribute> getArtifactBaseAttributes(Artifact artifact, ArtifactSaveInfo saveInfo, bool onlyUpgradeable, bool includeRolledAttributes)
    {
        List<ArtifactAttribute> baseAttributes = new List<ArtifactAttribute>();

        if (artifact.relatedEffect != null && artifact.relatedEffect.attributes != null)
        {
            foreach (ArtifactAttribute attribute in artifact.relatedEffect.attributes)
            {
                baseAttributes.Add(PlayerDataController.DeepClone(attribute));
            }
        }

        if (includeRolledAttributes)
        {
            // With no save info, the artifact's temporary rolled list is used. Whichever list is
            // chosen must be non-null.
            List<ArtifactSaveAttribute> rolledAttributes = saveInfo != null ? saveInfo.SaveAttributes : artifact.tempRolledSavedAttributes;
            foreach (ArtifactSaveAttribute saveAttribute in rolledAttributes)
            {
                // Only ROLL and ROLL_BASE entries count as base attributes; augments, mutations
                // and altar entries are skipped.
                if (saveAttribute.addedType != AddedType.ROLL && saveAttribute.addedType != AddedType.ROLL_BASE)
                {
                    continue;
                }

                ArtifactAttribute attribute = getBaseAttributByType(saveAttribute.attributeType);
                attribute.addedType = saveAttribute.addedType;
                attribute.refId = saveAttribute.refId;
                attribute.tier = saveAttribute.tier;
                attribute.quality = saveAttribute.quality;
                attribute.isNegative = saveAttribute.isNegative;
                baseAttributes.Add(attribute);
            }
        }

        if (onlyUpgradeable)
        {
            // The filter runs after both sources are merged, so it applies to the data attributes
            // and the rolled attributes alike.
            baseAttributes = baseAttributes.Where(attribute => attribute.isUpgradeAble).ToList();
        }

        return baseAttributes;
    }
    #endregion

    #region Save Info Texts and Callbacks
    /// <summary>
    /// Returns an empty string for any input; saveInfo is not read.
    /// </summary>
    public string getTextBySaveInfo(ArtifactSaveInfo saveInfo)
    {
        return string.Empty;
    }

    /// <summary>
    /// Returns one line per TRIO_CRAFT entry in SaveAttributes, in list order. An empty list is
    /// returned when there are none.
    /// </summary>
    public List<string> getTrioEnchantmentTextBySaveInfo(ArtifactSaveInfo saveInfo)
    {
        List<string> saveTexts = new List<string>();

        foreach (ArtifactSaveAttribute saveAttribute in saveInfo.SaveAttributes)
        {
            if (saveAttribute.addedType == AddedType.TRIO_CRAFT)
            {
                string trioText = string.Empty;
                // The prefix comes from the stored altar type. Any type other than the three
                // listed gets no prefix.
                if (saveAttribute.trioType == OtherGameDataController.DarkAltarType.Orra)
                {
                    trioText = string.Format("Orra: ");
                }
                else if (saveAttribute.trioType == OtherGameDataController.DarkAltarType.Mevor)
                {
                    trioText = string.Format("Mevor: ");
                }
                else if (saveAttribute.trioType == OtherGameDataController.DarkAltarType.Edwin)
                {
                    trioText = string.Format("Edwin: ");
                }

                // saveInfo is passed through, so these lines include upgrade counts and the
                // enhancement total. artifact is null, which leaves the upgrade marker without a
                // slot sprite.
                saveTexts.Add(string.Format("{0}{1}", trioText, getTextByAttribute(getBaseAttributByType(saveAttribute.attributeType), saveAttribute.quality, false, saveAttribute.tier, true, false, saveAttribute, null, saveInfo, saveAttribute.addedType)));
            }
        }
        return saveTexts;
    }

    /// <summary>
    /// Counts AUGMENTATION entries in SaveAttributes; entries of other added types are ignored.
    /// </summary>
    public int getNumberofAugmentationBySaveInfo(ArtifactSaveInfo saveInfo)
    {
        int counter = 0;
        foreach (ArtifactSaveAttribute saveAttribute in saveInfo.SaveAttributes)
        {
            if (saveAttribute.addedType == AddedType.AUGMENTATION)
            {
                counter++;
            }
        }

        return counter;
    }

    /// <summary>
    /// Counts only augments that are both AUGMENTATION entries and flagged isLocked, so the result
    /// is never more than getNumberofAugmentationBySaveInfo.
    /// </summary>
    public int getNumberofLockedAugmentationBySaveInfo(ArtifactSaveInfo saveInfo)
    {
        int counter = 0;
        foreach (ArtifactSaveAttribute saveAttribute in saveInfo.SaveAttributes)
        {
            if (saveAttribute.addedType == AddedType.AUGMENTATION && saveAttribute.isLocked)
            {
                counter++;
            }
        }

        return counter;
    }

    public List<ArtifactAttribute> getAugmentationAttributesBySaveInfo(ArtifactSaveInfo saveInfo)
    {
        List<ArtifactAttribute> augmentationAttributes = new List<ArtifactAttribute>();
        foreach (ArtifactSaveAttribute saveAttribute in saveInfo.SaveAttributes)
        {
            if (saveAttribute.addedType == AddedType.AUGMENTATION)
            {
                augmentationAttributes.Add(getBaseAttributByType(saveAttribute.attributeType));
            }
        }
        return augmentationAttributes;
    }

    /// <summary>
    /// index is 1-based over augment entries only. For example, with augments A, B and C among
    /// other entries, index 2 returns B. Index 0 or anything past the count returns null.
    /// </summary>
    public ArtifactSaveAttribute getAugmentationSavedAttributesByIndex(ArtifactSaveInfo saveInfo, int index)
    {
        
        int counter = 1;
        foreach (ArtifactSaveAttribute saveAttribute in saveInfo.SaveAttributes)
        {
            if (saveAttribute.addedType == AddedType.AUGMENTATION)
            {
                if (counter == index)
                {
                    return saveAttribute;
                }
                counter++;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns one line per augment, optionally prefixed with "Augment:". Passing a null save info
    /// means no upgrade marker, no upgrade quality and an enhancement total of 0.
    /// </summary>
    public List<string> getAugmentationTextBySaveInfo(ArtifactSaveInfo saveInfo, bool showAugmentationText = true)
    {
        List<string> augmentationTexts = new List<string>();

        foreach (ArtifactSaveAttribute saveAttribute in saveInfo.SaveAttributes)
        {
            if (saveAttribute.addedType == AddedType.AUGMENTATION)
            {
                string augmentText = string.Empty;
                if(showAugmentationText)
                {
                    augmentText = "Augment:";
                }

                augmentationTexts.Add(string.Format("{0}{1}", augmentText, getTextByAttribute(getBaseAttributByType(saveAttribute.attributeType), saveAttribute.quality, false, saveAttribute.tier, true, false, saveAttribute, null, null, AddedType.AUGMENTATION)));
            }
        }

        return augmentationTexts;
    }

    /// <summary>
    /// Maps tiers 1–15 to Roman numerals. Any other value, including 0, returns "none", which the
    /// callers still put after a dash.
    /// </summary>
    public string getTierTextBytier(int tier)
    {
        if (tier == 1)
        {
            return "I";
        }
        else if (tier == 2)
        {
            return "II";
        }
        else if (tier == 3)
        {
            return "III";
        }
        else if (tier == 4)
        {
            return "IV";
        }
        else if (tier == 5)
        {
            return "V";
        }
        else if (tier == 6)
        {
            return "VI";
        }
        else if (tier == 7)
        {
            return "VII";
        }
        else if (tier == 8)
        {
            return "VIII";
        }
        else if (tier == 9)
        {
            return "IX";
        }
        else if (tier == 10)
        {
            return "X";
        }
        else if (tier == 11)
        {
            return "XI";
        }
        else if (tier == 12)
        {
            return "XII";
        }
        else if (tier == 13)
        {
            return "XIII";
        }
        else if (tier == 14)
        {
            return "XIV";
        }
        else if (tier == 15)
        {
            return "XV";
        }

        return "none";
    }

    /// <summary>
    /// Unlike the augment counters, this one walks enhancementAttr, not SaveAttributes.
    /// enhancementAttr must be non-null, since there is no null check here.
    /// </summary>
    public int getNumberofMutationBySaveInfo(ArtifactSaveInfo saveInfo)
    {
        int counter = 0;
        foreach (ArtifactSaveAttribute saveAttribute in saveInfo.enhancementAttr)
        {
            if (saveAttribute.addedType == AddedType.MUTATION)
            {
                counter++;
            }
        }

        return counter;
    }


    /// <summary>
    /// Every mutation line is built with tier 1, AUGMENTATION as the added type and no save info.
    /// The tier and upgrade data of the mutation entry therefore do not reach the min/max
    /// calculation.
    /// </summary>
    public List<string> getMutationTextBySaveInfo(ArtifactSaveInfo saveInfo)
    {
        List<string> mutationTexts = new List<string>();

        foreach (ArtifactSaveAttribute saveAttribute in saveInfo.enhancementAttr)
        {
            if (saveAttribute.addedType == AddedType.MUTATION)
            {
                ArtifactAttribute att = new ArtifactAttribute();
                att = getBaseAttributByType(saveAttribute.attributeType);
                mutationTexts.Add(string.Format("Mutated: {0}", getTextByAttribute(att, saveAttribute.quality, false, 1, true, false, saveAttribute, null, null, AddedType.AUGMENTATION)));
            }
        }
        return mutationTexts;
    }

    /// <summary>
    /// Sums the T1_MIN of every enhance or weaken entry whose element or stat matches a tag on
    /// baseAttribute. Both enhance and weaken add T1_MIN, so any reduction has to come from the
    /// sign of that value in the data.
    /// </summary>
    public float getAttributeEnhancedEffect(ArtifactSaveInfo saveInfo, ArtifactAttribute baseAttribute)
    {
        // A missing save info or enhancement list means no enhancement, which also lets text built
        // without save info skip this lookup.
        if (saveInfo == null || saveInfo.enhancementAttr == null)
        {
            return 0;
        }

        float enhacment = 0;

        // Entries of other types, such as MUTATION entries in the same list, match no case and add
        // nothing. For example, a fire-tagged attribute with fire entries of T1_MIN 5 and −2
        // totals 3.
        foreach (ArtifactSaveAttribute saveAttribute in saveInfo.enhancementAttr)
        {
            ArtifactAttribute att = getBaseAttributByType(saveAttribute.attributeType);
            switch (att.attributeType)
            {
                case AttriubteType.ENHANCE_ATTR_PHYSICAL:
                case AttriubteType.WEAKEN_ATTR_PHYSICAL:
                    {
                        if (baseAttribute.tags.Contains(AttributeTag.PHYSICAL))
                        {
                            enhacment += att.T1_MIN;
                        }
                        break;
                    }
                case AttriubteType.ENHANCE_ATTR_FIRE:
                case AttriubteType.WEAKEN_ATTR_FIRE:
                    {
                        if (baseAttribute.tags.Contains(AttributeTag.FIRE))
                        {
                            enhacment += att.T1_MIN;
                        }
                        break;
                    }
                case AttriubteType.ENHANCE_ATTR_ICE:
                case AttriubteType.WEAKEN_ATTR_ICE:
                    {
                        if (baseAttribute.tags.Contains(AttributeTag.ICE))
                        {
                            enhacment += att.T1_MIN;
                        }
                        break;
                    }
                case AttriubteType.ENHANCE_ATTR_LIGHTNING:
                case AttriubteType.WEAKEN_ATTR_LIGHTNING:
                    {
                        if (baseAttribute.tags.Contains(AttributeTag.LIGHTNING))
                        {
                            enhacment += att.T1_MIN;
                        }
                        break;
                    }
                case AttriubteType.ENHANCE_ATTR_NEMESIS:
                case AttriubteType.WEAKEN_ATTR_NEMESIS:
                    {
                        if (baseAttribute.tags.Contains(AttributeTag.NEMESIS))
                        {
                            enhacment += att.T1_MIN;
                        }
                        break;
                    }
                case AttriubteType.ENHANCE_ATTR_MANA:
                case AttriubteType.WEAKEN_ATTR_MANA:
                    {
                        if (baseAttribute.tags.Contains(AttributeTag.MANA))
                        {
                            enhacment += att.T1_MIN;
                        }
                        break;
                    }
                case AttriubteType.ENHANCE_ATTR_HEALPOWER:
                case AttriubteType.WEAKEN_ATTR_HEALPOWER:
                    {
                        if (baseAttribute.tags.Contains(AttributeTag.HEALPOWER))
                        {
                            enhacment += att.T1_MIN;
                        }
                        break;
                    }
                case AttriubteType.ENHANCE_ATTR_HEALTH:
                case AttriubteType.WEAKEN_ATTR_HEALTH:
                    {
                        if (baseAttribute.tags.Contains(AttributeTag.HEALTH))
                        {
                            enhacment += att.T1_MIN;
                        }
                        break;
                    }
                case AttriubteType.ENHANCE_ATTR_CRITIAL:
                case AttriubteType.WEAKEN_ATTR_CRITIAL:
                    {
                        if (baseAttribute.tags.Contains(AttributeTag.CRITICAL))
                        {
                            enhacment += att.T1_MIN;
                        }
                        break;
                    }
            }
        }

        // The total is left unrounded. getTextByAttribute compares it with zero to pick the
        // enhancement sprite and passes it into the min/max calculation.
        return enhacment;
    }
    #endregion
}
