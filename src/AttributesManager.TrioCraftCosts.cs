/*
 * Builds the crafting cost lists for artifact attributes, one static method per attribute, each
 * returning a new List of TrioCraftRequirement entries that pair a resource key string with a
 * whole-number amount. Most methods multiply fixed per-tier base amounts by the tier argument, so
 * cost grows linearly with tier. The two spirit-stack methods and AUG_QUALITY return the same
 * amounts at every tier. Every list has two or three entries with GOLD first. The methods share no
 * state, so they can be called in any order and repeated calls with the same tier give equal
 * lists.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class AttributesManager : MonoBehaviour
{
    #region E RADIANT HEAL
    /// <summary>
    /// E RADIANT HEAL charges 6900 GOLD, 1 FEATHER and 2 O_SOURC per tier. For example, tier 3
    /// gives 20700 GOLD, 3 FEATHER and 6 O_SOURC, in that order.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_E_RADIANT_HEAL(ArtifactAttribute baseAttribute, int tier) {
        // Base amounts are floats, so the multiply by tier below runs in single precision after
        // tier is widened to float. Products stay exact only up to 16,777,216, which for 6900
        // means tiers up to 2431.
        float goldRequirement = 6900;
        // Convert.ToInt64 on a float rounds to the nearest whole number, ties to even, and throws
        // OverflowException if the value falls outside the long range. A zero tier yields 0 GOLD
        // and a negative tier a negative amount, because nothing here clamps the result.
        TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldRequirement * tier));
        float FEATHERRequirement = 1;
        TrioCraftRequirement FEATHERTrioCraftReq = new TrioCraftRequirement("FEATHER", System.Convert.ToInt64(FEATHERRequirement * tier));
        float O_SOURCRequirement = 2;
        TrioCraftRequirement O_SOURCTrioCraftReq = new TrioCraftRequirement("O_SOURC", System.Convert.ToInt64(O_SOURCRequirement * tier));
        // A new list is built on every call, so changing a returned list has no effect on what
        // later calls return.
        List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();
        // GOLD is added first here and in every other method of this class, and the remaining
        // entries keep the order they are added in.
        list.Add(goldTrioCraftReq);
        list.Add(FEATHERTrioCraftReq);
        list.Add(O_SOURCTrioCraftReq);
        return list;
    }
    #endregion E RADIANT HEAL
    #region E RENEW
    /// <summary>
    /// E RENEW matches the E RADIANT HEAL shape with a lower gold base and MUTATION_CRYSTAL in
    /// place of O_SOURC. For example, tier 2 gives 6100*2 = 12200 GOLD, 2 FEATHER and 4
    /// MUTATION_CRYSTAL.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_E_RENEW(ArtifactAttribute baseAttribute, int tier) {
        float goldRequirement = 6100;
        TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldRequirement * tier));
        float FEATHERRequirement = 1;
        TrioCraftRequirement FEATHERTrioCraftReq = new TrioCraftRequirement("FEATHER", System.Convert.ToInt64(FEATHERRequirement * tier));
        float MUTATION_CRYSTALRequirement = 2;
        // The key string is passed exactly as written, so its spelling must match whatever key set
        // consumes these requirements.
        TrioCraftRequirement MUTATION_CRYSTALTrioCraftReq = new TrioCraftRequirement("MUTATION_CRYSTAL", System.Convert.ToInt64(MUTATION_CRYSTALRequirement * tier));
        List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();
        list.Add(goldTrioCraftReq);
        list.Add(FEATHERTrioCraftReq);
        list.Add(MUTATION_CRYSTALTrioCraftReq);
        return list;
    }
    #endregion E RENEW
    #region E STAR CALL DMG
    /// <summary>
    /// E STAR CALL DMG returns only two entries and has the smallest gold base in this class, 300
    /// per tier. For example, tier 4 gives 1200 GOLD and 12 O_SOURC.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_E_STAR_CALL_DMG(ArtifactAttribute baseAttribute, int tier) {
        float goldRequirement = 300;
        TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldRequirement * tier));
        float O_SOURCRequirement = 3;
        TrioCraftRequirement O_SOURCTrioCraftReq = new TrioCraftRequirement("O_SOURC", System.Convert.ToInt64(O_SOURCRequirement * tier));
        List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();
        list.Add(goldTrioCraftReq);
        list.Add(O_SOURCTrioCraftReq);
        return list;
    }
    #endregion E STAR CALL DMG
    #region E RAPTURE DMG
    /// <summary>
    /// E RAPTURE DMG charges 10000 GOLD and 2 O_SOURC per tier. For example, tier 2 gives 20000
    /// GOLD and 4 O_SOURC. With a base this large, the float product stays exact only up to tier
    /// 1677.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_E_RAPTURE_DMG(ArtifactAttribute baseAttribute, int tier) {
        float goldRequirement = 10000;
        TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldRequirement * tier));
        float O_SOURCRequirement = 2;
        TrioCraftRequirement O_SOURCTrioCraftReq = new TrioCraftRequirement("O_SOURC", System.Convert.ToInt64(O_SOURCRequirement * tier));
        List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();
        list.Add(goldTrioCraftReq);
        list.Add(O_SOURCTrioCraftReq);
        return list;
    }
    #endregion E RAPTURE DMG
    #region E SHADOW RIPPLE
    /// <summary>
    /// E SHADOW RIPPLE charges 5900 GOLD, 1 O_HOSTI and 2 MUTATION_CRYSTAL per tier. For example,
    /// tier 5 traces to 29500 GOLD, 5 O_HOSTI and 10 MUTATION_CRYSTAL.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_E_SHADOW_RIPPLE(ArtifactAttribute baseAttribute, int tier) {
        float goldRequirement = 5900;
        TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldRequirement * tier));
        float O_HOSTIRequirement = 1;
        TrioCraftRequirement O_HOSTITrioCraftReq = new TrioCraftRequirement("O_HOSTI", System.Convert.ToInt64(O_HOSTIRequirement * tier));
        float MUTATION_CRYSTALRequirement = 2;
        TrioCraftRequirement MUTATION_CRYSTALTrioCraftReq = new TrioCraftRequirement("MUTATION_CRYSTAL", System.Convert.ToInt64(MUTATION_CRYSTALRequirement * tier));
        List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();
        list.Add(goldTrioCraftReq);
        list.Add(O_HOSTITrioCraftReq);
        list.Add(MUTATION_CRYSTALTrioCraftReq);
        return list;
    }
    #endregion E SHADOW RIPPLE
    #region E CATA DMG
    /// <summary>
    /// E CATA DMG uses one non-gold key at a higher count, 4 O_HOSTI per tier, beside 8700 GOLD.
    /// For example, tier 3 gives 26100 GOLD and 12 O_HOSTI.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_E_CATA_DMG(ArtifactAttribute baseAttribute, int tier) {
        float goldRequirement = 8700;
        TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldRequirement * tier));
        float O_HOSTIRequirement = 4;
        TrioCraftRequirement O_HOSTITrioCraftReq = new TrioCraftRequirement("O_HOSTI", System.Convert.ToInt64(O_HOSTIRequirement * tier));
        List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();
        list.Add(goldTrioCraftReq);
        list.Add(O_HOSTITrioCraftReq);
        return list;
    }
    #endregion E CATA DMG
    #region E BLOSSOM EFFECT
    /// <summary>
    /// E BLOSSOM EFFECT uses the same keys, counts and order as E RADIANT HEAL, but with an 8400
    /// gold base. For example, tier 2 gives 16800 GOLD, 2 FEATHER and 4 O_SOURC.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_E_BLOSSOM_EFFECT(ArtifactAttribute baseAttribute, int tier) {
        float goldRequirement = 8400;
        TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldRequirement * tier));
        float FEATHERRequirement = 1;
        TrioCraftRequirement FEATHERTrioCraftReq = new TrioCraftRequirement("FEATHER", System.Convert.ToInt64(FEATHERRequirement * tier));
        float O_SOURCRequirement = 2;
        TrioCraftRequirement O_SOURCTrioCraftReq = new TrioCraftRequirement("O_SOURC", System.Convert.ToInt64(O_SOURCRequirement * tier));
        List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();
        list.Add(goldTrioCraftReq);
        list.Add(FEATHERTrioCraftReq);
        list.Add(O_SOURCTrioCraftReq);
        return list;
    }
    #endregion E BLOSSOM EFFECT
    #region E AURA EFFECT
    /// <summary>
    /// E AURA EFFECT charges 8800 GOLD, 2 MUTATION_CRYSTAL and 1 O_SOURC per tier. For example,
    /// tier 3 gives 26400 GOLD, 6 MUTATION_CRYSTAL and 3 O_SOURC.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_E_AURA_EFFECT(ArtifactAttribute baseAttribute, int tier) {
        float goldRequirement = 8800;
        TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldRequirement * tier));
        float MUTATION_CRYSTALRequirement = 2;
        TrioCraftRequirement MUTATION_CRYSTALTrioCraftReq = new TrioCraftRequirement("MUTATION_CRYSTAL", System.Convert.ToInt64(MUTATION_CRYSTALRequirement * tier));
        float O_SOURCRequirement = 1;
        TrioCraftRequirement O_SOURCTrioCraftReq = new TrioCraftRequirement("O_SOURC", System.Convert.ToInt64(O_SOURCRequirement * tier));
        List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();
        list.Add(goldTrioCraftReq);
        // MUTATION_CRYSTAL is added before O_SOURC here, so this list ends with O_SOURC, unlike
        // the methods above that add O_SOURC second.
        list.Add(MUTATION_CRYSTALTrioCraftReq);
        list.Add(O_SOURCTrioCraftReq);
        return list;
    }
    #endregion E AURA EFFECT
    #region E SPIRIT ORB STACK
    /// <summary>
    /// E SPIRIT ORB STACK multiplies by the literal 1 rather than by tier. It therefore returns
    /// 6900 GOLD and 1 O_SOURC for every tier, including zero or negative ones.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_E_SPIRIT_ORB_STACK(ArtifactAttribute baseAttribute, int tier) {
        float goldRequirement = 6900;
        // Multiplying by 1 leaves the float unchanged, so the conversion gives exactly 6900 and
        // cannot overflow whatever tier holds.
        TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldRequirement * 1));
        float O_SOURCRequirement = 1;
        TrioCraftRequirement O_SOURCTrioCraftReq = new TrioCraftRequirement("O_SOURC", System.Convert.ToInt64(O_SOURCRequirement * 1));
        List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();
        list.Add(goldTrioCraftReq);
        list.Add(O_SOURCTrioCraftReq);
        return list;
    }
    #endregion E SPIRIT ORB STACK
    #region E SPIRIT RITUAL STACK
    /// <summary>
    /// E SPIRIT RITUAL STACK also ignores tier by multiplying by 1. It always returns 4200 GOLD and
    /// 2 FEATHER.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_E_SPIRIT_RITUAL_STACK(ArtifactAttribute baseAttribute, int tier) {
        float goldRequirement = 4200;
        TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldRequirement * 1));
        float FEATHERRequirement = 2;
        TrioCraftRequirement FEATHERTrioCraftReq = new TrioCraftRequirement("FEATHER", System.Convert.ToInt64(FEATHERRequirement * 1));
        List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();
        list.Add(goldTrioCraftReq);
        list.Add(FEATHERTrioCraftReq);
        return list;
    }
    #endregion E SPIRIT RITUAL STACK
    #region E CAST SPEED
    /// <summary>
    /// E CAST SPEED shares the 4200 gold base with E SPIRIT RITUAL STACK, but it scales with tier
    /// and adds O_SOURC. For example, tier 4 gives 16800 GOLD, 4 FEATHER and 8 O_SOURC.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_E_CAST_SPEED(ArtifactAttribute baseAttribute, int tier) {
        float goldRequirement = 4200;
        TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldRequirement * tier));
        float FEATHERRequirement = 1;
        TrioCraftRequirement FEATHERTrioCraftReq = new TrioCraftRequirement("FEATHER", System.Convert.ToInt64(FEATHERRequirement * tier));
        float O_SOURCRequirement = 2;
        TrioCraftRequirement O_SOURCTrioCraftReq = new TrioCraftRequirement("O_SOURC", System.Convert.ToInt64(O_SOURCRequirement * tier));
        List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();
        list.Add(goldTrioCraftReq);
        list.Add(FEATHERTrioCraftReq);
        list.Add(O_SOURCTrioCraftReq);
        return list;
    }
    #endregion E CAST SPEED
    #region M PARTY PHY DMG
    /// <summary>
    /// M PARTY PHY DMG charges 4700 GOLD and 2 O_HOSTI per tier. For example, tier 3 gives 14100
    /// GOLD and 6 O_HOSTI.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_M_PARTY_PHY_DMG(ArtifactAttribute baseAttribute, int tier) {
        float goldRequirement = 4700;
        TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldRequirement * tier));
        float O_HOSTIRequirement = 2;
        TrioCraftRequirement O_HOSTITrioCraftReq = new TrioCraftRequirement("O_HOSTI", System.Convert.ToInt64(O_HOSTIRequirement * tier));
        List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();
        list.Add(goldTrioCraftReq);
        list.Add(O_HOSTITrioCraftReq);
        return list;
    }
    #endregion M PARTY PHY DMG
    #region M PARTY FIRE DMG
    /// <summary>
    /// M PARTY FIRE DMG charges 4900 GOLD, 1 O_HOSTI and 1 O_SOURC per tier. For example, tier 2
    /// gives 9800 GOLD, 2 O_HOSTI and 2 O_SOURC.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_M_PARTY_FIRE_DMG(ArtifactAttribute baseAttribute, int tier) {
        float goldRequirement = 4900;
        TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldRequirement * tier));
        float O_HOSTIRequirement = 1;
        TrioCraftRequirement O_HOSTITrioCraftReq = new TrioCraftRequirement("O_HOSTI", System.Convert.ToInt64(O_HOSTIRequirement * tier));
        float O_SOURCRequirement = 1;
        TrioCraftRequirement O_SOURCTrioCraftReq = new TrioCraftRequirement("O_SOURC", System.Convert.ToInt64(O_SOURCRequirement * tier));
        List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();
        list.Add(goldTrioCraftReq);
        list.Add(O_HOSTITrioCraftReq);
        list.Add(O_SOURCTrioCraftReq);
        return list;
    }
    #endregion M PARTY FIRE DMG
    #region M PARTY ICE DMG
    /// <summary>
    /// M PARTY ICE DMG returns the same amounts as M PARTY FIRE DMG. Each body holds its own
    /// constants, so changing one does not change the other.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_M_PARTY_ICE_DMG(ArtifactAttribute baseAttribute, int tier) {
        float goldRequirement = 4900;
        TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldRequirement * tier));
        float O_HOSTIRequirement = 1;
        TrioCraftRequirement O_HOSTITrioCraftReq = new TrioCraftRequirement("O_HOSTI", System.Convert.ToInt64(O_HOSTIRequirement * tier));
        float O_SOURCRequirement = 1;
        TrioCraftRequirement O_SOURCTrioCraftReq = new TrioCraftRequirement("O_SOURC", System.Convert.ToInt64(O_SOURCRequirement * tier));
        List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();
        list.Add(goldTrioCraftReq);
        list.Add(O_HOSTITrioCraftReq);
        list.Add(O_SOURCTrioCraftReq);
        return list;
    }
    #endregion M PARTY ICE DMG
    #region M PARTY LIGHTNING DMG
    /// <summary>
    /// M PARTY LIGHTNING DMG repeats the 4900/1/1 per-tier table of the fire and ice methods. For
    /// example, tier 6 gives 29400 GOLD, 6 O_HOSTI and 6 O_SOURC.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_M_PARTY_LIGHTNING_DMG(ArtifactAttribute baseAttribute, int tier) {
        float goldRequirement = 4900;
        TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldRequirement * tier));
        float O_HOSTIRequirement = 1;
        TrioCraftRequirement O_HOSTITrioCraftReq = new TrioCraftRequirement("O_HOSTI", System.Convert.ToInt64(O_HOSTIRequirement * tier));
        float O_SOURCRequirement = 1;
        TrioCraftRequirement O_SOURCTrioCraftReq = new TrioCraftRequirement("O_SOURC", System.Convert.ToInt64(O_SOURCRequirement * tier));
        List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();
        list.Add(goldTrioCraftReq);
        list.Add(O_HOSTITrioCraftReq);
        list.Add(O_SOURCTrioCraftReq);
        return list;
    }
    #endregion M PARTY LIGHTNING DMG
    #region M PARTY ATTK SPD
    /// <summary>
    /// M PARTY ATTK SPD charges 5000 GOLD, 1 FEATHER and 2 O_SOURC per tier. For example, tier 3
    /// gives 15000 GOLD, 3 FEATHER and 6 O_SOURC.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_M_PARTY_ATTK_SPD(ArtifactAttribute baseAttribute, int tier) {
        float goldRequirement = 5000;
        TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldRequirement * tier));
        float FEATHERRequirement = 1;
        TrioCraftRequirement FEATHERTrioCraftReq = new TrioCraftRequirement("FEATHER", System.Convert.ToInt64(FEATHERRequirement * tier));
        float O_SOURCRequirement = 2;
        TrioCraftRequirement O_SOURCTrioCraftReq = new TrioCraftRequirement("O_SOURC", System.Convert.ToInt64(O_SOURCRequirement * tier));
        List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();
        list.Add(goldTrioCraftReq);
        list.Add(FEATHERTrioCraftReq);
        list.Add(O_SOURCTrioCraftReq);
        return list;
    }
    #endregion M PARTY ATTK SPD
    #region M PARTY CRIT CHANCE
    /// <summary>
    /// M PARTY CRIT CHANCE charges 6980 GOLD, 2 O_HOSTI and 1 FEATHER per tier. For example, tier 3
    /// traces to 6980*3 = 20940 GOLD, 6 O_HOSTI and 3 FEATHER.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_M_PARTY_CRIT_CHANCE(ArtifactAttribute baseAttribute, int tier) {
        float goldRequirement = 6980;
        TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldRequirement * tier));
        float O_HOSTIRequirement = 2;
        TrioCraftRequirement O_HOSTITrioCraftReq = new TrioCraftRequirement("O_HOSTI", System.Convert.ToInt64(O_HOSTIRequirement * tier));
        float FEATHERRequirement = 1;
        TrioCraftRequirement FEATHERTrioCraftReq = new TrioCraftRequirement("FEATHER", System.Convert.ToInt64(FEATHERRequirement * tier));
        List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();
        list.Add(goldTrioCraftReq);
        list.Add(O_HOSTITrioCraftReq);
        list.Add(FEATHERTrioCraftReq);

        return list;
    }
    #endregion M PARTY CRIT CHANCE
    #region M PARTY CRIT DAMAGE
    /// <summary>
    /// M PARTY CRIT DAMAGE charges 6280 GOLD, 2 O_HOSTI and 3 MUTATION_CRYSTAL per tier. For
    /// example, tier 2 gives 12560 GOLD, 4 O_HOSTI and 6 MUTATION_CRYSTAL.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_M_PARTY_CRIT_DAMAGE(ArtifactAttribute baseAttribute, int tier) {
        float goldRequirement = 6280;
        TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldRequirement * tier));
        float O_HOSTIRequirement = 2;
        TrioCraftRequirement O_HOSTITrioCraftReq = new TrioCraftRequirement("O_HOSTI", System.Convert.ToInt64(O_HOSTIRequirement * tier));
        float MUTATION_CRYSTALRequirement = 3;
        TrioCraftRequirement MUTATION_CRYSTALTrioCraftReq = new TrioCraftRequirement("MUTATION_CRYSTAL", System.Convert.ToInt64(MUTATION_CRYSTALRequirement * tier));
        List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();
        list.Add(goldTrioCraftReq);
        list.Add(O_HOSTITrioCraftReq);
        list.Add(MUTATION_CRYSTALTrioCraftReq);
        return list;
    }
    #endregion M PARTY CRIT DAMAGE
    #region M PARTY CRIT HEAL CHANCE
    /// <summary>
    /// M PARTY CRIT HEAL CHANCE charges 5900 GOLD, 1 O_TOUGH and 2 O_SOURC per tier. For example,
    /// tier 4 gives 23600 GOLD, 4 O_TOUGH and 8 O_SOURC.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_M_PARTY_CRIT_HEAL_CHANCE(ArtifactAttribute baseAttribute, int tier) {
        float goldRequirement = 5900;
        TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldRequirement * tier));
        float O_TOUGHRequirement = 1;
        TrioCraftRequirement O_TOUGHTrioCraftReq = new TrioCraftRequirement("O_TOUGH", System.Convert.ToInt64(O_TOUGHRequirement * tier));
        float O_SOURCRequirement = 2;
        TrioCraftRequirement O_SOURCTrioCraftReq = new TrioCraftRequirement("O_SOURC", System.Convert.ToInt64(O_SOURCRequirement * tier));
        List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();
        list.Add(goldTrioCraftReq);
        list.Add(O_TOUGHTrioCraftReq);
        list.Add(O_SOURCTrioCraftReq);
        return list;
    }
    #endregion M PARTY CRIT HEAL CHANCE
    #region M PARTY CRIT HEAL DAMAGE
    /// <summary>
    /// M PARTY CRIT HEAL DAMAGE matches the crit heal chance table except for a 6100 gold base. For
    /// example, tier 2 gives 12200 GOLD, 2 O_TOUGH and 4 O_SOURC.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_M_PARTY_CRIT_HEAL_DAMAGE(ArtifactAttribute baseAttribute, int tier) {
        float goldRequirement = 6100;
        TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldRequirement * tier));
        float O_TOUGHRequirement = 1;
        TrioCraftRequirement O_TOUGHTrioCraftReq = new TrioCraftRequirement("O_TOUGH", System.Convert.ToInt64(O_TOUGHRequirement * tier));
        float O_SOURCRequirement = 2;
        TrioCraftRequirement O_SOURCTrioCraftReq = new TrioCraftRequirement("O_SOURC", System.Convert.ToInt64(O_SOURCRequirement * tier));
        List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();
        list.Add(goldTrioCraftReq);
        list.Add(O_TOUGHTrioCraftReq);
        list.Add(O_SOURCTrioCraftReq);
        return list;
    }
    #endregion M PARTY CRIT HEAL DAMAGE
    #region M PARTY DODGE CHANCE
    /// <summary>
    /// M PARTY DODGE CHANCE charges 6000 GOLD and 2 FEATHER per tier. For example, tier 5 gives
    /// 30000 GOLD and 10 FEATHER.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_M_PARTY_DODGE_CHANCE(ArtifactAttribute baseAttribute, int tier) {
        float goldRequirement = 6000;
        TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldRequirement * tier));
        float FEATHERRequirement = 2;
        TrioCraftRequirement FEATHERTrioCraftReq = new TrioCraftRequirement("FEATHER", System.Convert.ToInt64(FEATHERRequirement * tier));
        List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();
        list.Add(goldTrioCraftReq);
        list.Add(FEATHERTrioCraftReq);
        return list;
    }
    #endregion M PARTY DODGE CHANCE
    #region M SIPHON LIFE DMG
    /// <summary>
    /// M SIPHON LIFE DMG charges 6000 GOLD and 2 O_HOSTI per tier. For example, tier 2 gives 12000
    /// GOLD and 4 O_HOSTI.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_M_SIPHON_LIFE_DMG(ArtifactAttribute baseAttribute, int tier) {
        float goldRequirement = 6000;
        TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldRequirement * tier));
        float O_HOSTIRequirement = 2;
        TrioCraftRequirement O_HOSTITrioCraftReq = new TrioCraftRequirement("O_HOSTI", System.Convert.ToInt64(O_HOSTIRequirement * tier));
        List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();
        list.Add(goldTrioCraftReq);
        list.Add(O_HOSTITrioCraftReq);
        return list;
    }
    #endregion M SIPHON LIFE DMG
    #region M PARTY NEM DAMAGE
    /// <summary>
    /// M PARTY NEM DAMAGE has the largest gold base in this class, 10300 per tier, plus 2 O_HOSTI
    /// and 1 CHAOS_CRYSTAL. For example, tier 3 gives 30900 GOLD, 6 O_HOSTI and 3 CHAOS_CRYSTAL.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_M_PARTY_NEM_DAMAGE(ArtifactAttribute baseAttribute, int tier) {
        float goldRequirement = 10300;
        // At 10300 per tier, the float product stays exact only through tier 1628. Past that, the
        // converted GOLD amount may be off by a few units.
        TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldRequirement * tier));
        float O_HOSTIRequirement = 2;
        TrioCraftRequirement O_HOSTITrioCraftReq = new TrioCraftRequirement("O_HOSTI", System.Convert.ToInt64(O_HOSTIRequirement * tier));
        float CHAOS_CRYSTALRequirement = 1;
        TrioCraftRequirement CHAOS_CRYSTALTrioCraftReq = new TrioCraftRequirement("CHAOS_CRYSTAL", System.Convert.ToInt64(CHAOS_CRYSTALRequirement * tier));
        List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();
        list.Add(goldTrioCraftReq);
        list.Add(O_HOSTITrioCraftReq);
        list.Add(CHAOS_CRYSTALTrioCraftReq);
        return list;
    }
    #endregion M PARTY NEM DAMAGE
    #region M VAMP EFFECT
    /// <summary>
    /// M VAMP EFFECT charges 4900 GOLD and 3 O_TOUGH per tier. For example, tier 2 gives 9800 GOLD
    /// and 6 O_TOUGH.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_M_VAMP_EFFECT(ArtifactAttribute baseAttribute, int tier) {
        float goldRequirement = 4900;
        TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldRequirement * tier));
        float O_TOUGHRequirement = 3;
        TrioCraftRequirement O_TOUGHTrioCraftReq = new TrioCraftRequirement("O_TOUGH", System.Convert.ToInt64(O_TOUGHRequirement * tier));
        List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();
        list.Add(goldTrioCraftReq);
        list.Add(O_TOUGHTrioCraftReq);
        return list;
    }
    #endregion M VAMP EFFECT
    #region M DECAY AURA DMG
    /// <summary>
    /// M DECAY AURA DMG charges 4200 GOLD and 3 O_TOUGH per tier. For example, tier 3 gives 12600
    /// GOLD and 9 O_TOUGH.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_M_DECAY_AURA_DMG(ArtifactAttribute baseAttribute, int tier) {
        float goldRequirement = 4200;
        TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldRequirement * tier));
        float O_TOUGHRequirement = 3;
        TrioCraftRequirement O_TOUGHTrioCraftReq = new TrioCraftRequirement("O_TOUGH", System.Convert.ToInt64(O_TOUGHRequirement * tier));
        List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();
        list.Add(goldTrioCraftReq);
        list.Add(O_TOUGHTrioCraftReq);
        return list;
    }
    #endregion M DECAY AURA DMG
    #region M RAPID SHOT DMG
    /// <summary>
    /// M RAPID SHOT DMG charges 6300 GOLD, 2 O_HOSTI and 2 O_SOURC per tier. For example, tier 2
    /// gives 12600 GOLD, 4 O_HOSTI and 4 O_SOURC.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_M_RAPID_SHOT_DMG(ArtifactAttribute baseAttribute, int tier) {
        float goldRequirement = 6300;
        TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldRequirement * tier));
        float O_HOSTIRequirement = 2;
        TrioCraftRequirement O_HOSTITrioCraftReq = new TrioCraftRequirement("O_HOSTI", System.Convert.ToInt64(O_HOSTIRequirement * tier));
        float O_SOURCRequirement = 2;
        TrioCraftRequirement O_SOURCTrioCraftReq = new TrioCraftRequirement("O_SOURC", System.Convert.ToInt64(O_SOURCRequirement * tier));
        List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();
        list.Add(goldTrioCraftReq);
        list.Add(O_HOSTITrioCraftReq);
        list.Add(O_SOURCTrioCraftReq);
        return list;
    }
    #endregion M RAPID SHOT DMG
    #region M POISON DMG
    /// <summary>
    /// M POISON DMG has the highest MUTATION_CRYSTAL count in this class, 5 per tier, beside 6000
    /// GOLD and 1 FEATHER. For example, tier 3 gives 18000 GOLD, 3 FEATHER and 15 MUTATION_CRYSTAL.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_M_POISON_DMG(ArtifactAttribute baseAttribute, int tier) {
        float goldRequirement = 6000;
        TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldRequirement * tier));
        float FEATHERRequirement = 1;
        TrioCraftRequirement FEATHERTrioCraftReq = new TrioCraftRequirement("FEATHER", System.Convert.ToInt64(FEATHERRequirement * tier));
        float MUTATION_CRYSTALRequirement = 5;
        TrioCraftRequirement MUTATION_CRYSTALTrioCraftReq = new TrioCraftRequirement("MUTATION_CRYSTAL", System.Convert.ToInt64(MUTATION_CRYSTALRequirement * tier));
        List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();
        list.Add(goldTrioCraftReq);
        list.Add(FEATHERTrioCraftReq);
        list.Add(MUTATION_CRYSTALTrioCraftReq);
        return list;
    }
    #endregion M POISON DMG
    #region ORRA ALL HP FLAT
    /// <summary>
    /// ORRA ALL HP FLAT charges 3700 GOLD and 2 O_TOUGH per tier. For example, tier 4 gives 14800
    /// GOLD and 8 O_TOUGH.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_ORRA_ALL_HP_FLAT(ArtifactAttribute baseAttribute, int tier) {
        float goldRequirement = 3700;
        TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldRequirement * tier));
        float O_TOUGHRequirement = 2;
        TrioCraftRequirement O_TOUGHTrioCraftReq = new TrioCraftRequirement("O_TOUGH", System.Convert.ToInt64(O_TOUGHRequirement * tier));
        List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();
        list.Add(goldTrioCraftReq);
        list.Add(O_TOUGHTrioCraftReq);
        return list;
    }
    #endregion ORRA ALL HP FLAT
    #region ORRA ALL HP REGEN FLAT
    /// <summary>
    /// ORRA ALL HP REGEN FLAT charges 4000 GOLD, 2 O_TOUGH and 1 MUTATION_CRYSTAL per tier. For
    /// example, tier 3 gives 12000 GOLD, 6 O_TOUGH and 3 MUTATION_CRYSTAL.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_ORRA_ALL_HP_REGEN_FLAT(ArtifactAttribute baseAttribute, int tier) {

        float goldRequirement = 4000;
        TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldRequirement * tier));
        float O_TOUGHRequirement = 2;
        TrioCraftRequirement O_TOUGHTrioCraftReq = new TrioCraftRequirement("O_TOUGH", System.Convert.ToInt64(O_TOUGHRequirement * tier));
        float MUTATION_CRYSTALRequirement = 1;
        TrioCraftRequirement MUTATION_CRYSTALTrioCraftReq = new TrioCraftRequirement("MUTATION_CRYSTAL", System.Convert.ToInt64(MUTATION_CRYSTALRequirement * tier));
        List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();
        list.Add(goldTrioCraftReq);
        list.Add(O_TOUGHTrioCraftReq);
        list.Add(MUTATION_CRYSTALTrioCraftReq);

        return list;
    }
    #endregion ORRA ALL HP REGEN FLAT
    #region ORRA ALL FIRE RES
    /// <summary>
    /// ORRA ALL FIRE RES charges 1000 GOLD and 3 O_TOUGH per tier. For example, tier 5 gives 5000
    /// GOLD and 15 O_TOUGH.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_ORRA_ALL_FIRE_RES(ArtifactAttribute baseAttribute, int tier) {
        float goldRequirement = 1000;
        TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldRequirement * tier));
        float O_TOUGHRequirement = 3;
        TrioCraftRequirement O_TOUGHTrioCraftReq = new TrioCraftRequirement("O_TOUGH", System.Convert.ToInt64(O_TOUGHRequirement * tier));
        List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();
        list.Add(goldTrioCraftReq);
        list.Add(O_TOUGHTrioCraftReq);
        return list;
    }
    #endregion ORRA ALL FIRE RES
    #region ORRA ALL FIRE DMG P
    /// <summary>
    /// ORRA ALL FIRE DMG P charges 4000 GOLD, 1 O_HOSTI and 2 O_TOUGH per tier. For example, tier 2
    /// gives 8000 GOLD, 2 O_HOSTI and 4 O_TOUGH.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_ORRA_ALL_FIRE_DMG_P(ArtifactAttribute baseAttribute, int tier) {
        float goldRequirement = 4000;
        TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldRequirement * tier));
        float O_HOSTIRequirement = 1;
        TrioCraftRequirement O_HOSTITrioCraftReq = new TrioCraftRequirement("O_HOSTI", System.Convert.ToInt64(O_HOSTIRequirement * tier));
        float O_TOUGHRequirement = 2;
        TrioCraftRequirement O_TOUGHTrioCraftReq = new TrioCraftRequirement("O_TOUGH", System.Convert.ToInt64(O_TOUGHRequirement * tier));
        List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();
        list.Add(goldTrioCraftReq);
        list.Add(O_HOSTITrioCraftReq);
        list.Add(O_TOUGHTrioCraftReq);
        return list;
    }
    #endregion ORRA ALL FIRE DMG P
    #region ORRA P PHYS RES
    /// <summary>
    /// ORRA P PHYS RES returns the same per-tier amounts and order as ORRA ALL FIRE DMG P. For
    /// example, tier 3 gives 12000 GOLD, 3 O_HOSTI and 6 O_TOUGH.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_ORRA_P_PHYS_RES(ArtifactAttribute baseAttribute, int tier) {
        float goldRequirement = 4000;
        TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldRequirement * tier));
        float O_HOSTIRequirement = 1;
        TrioCraftRequirement O_HOSTITrioCraftReq = new TrioCraftRequirement("O_HOSTI", System.Convert.ToInt64(O_HOSTIRequirement * tier));
        float O_TOUGHRequirement = 2;
        TrioCraftRequirement O_TOUGHTrioCraftReq = new TrioCraftRequirement("O_TOUGH", System.Convert.ToInt64(O_TOUGHRequirement * tier));
        List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();
        list.Add(goldTrioCraftReq);
        list.Add(O_HOSTITrioCraftReq);
        list.Add(O_TOUGHTrioCraftReq);
        return list;
    }
    #endregion ORRA P PHYS RES
    #region ORRA P BLOCK CHANCE
    /// <summary>
    /// ORRA P BLOCK CHANCE charges 6000 GOLD, 2 O_HOSTI and 2 O_SOURC per tier. For example, tier 3
    /// gives 18000 GOLD, 6 O_HOSTI and 6 O_SOURC.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_ORRA_P_BLOCK_CHANCE(ArtifactAttribute baseAttribute, int tier) {
        float goldRequirement = 6000;
        TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldRequirement * tier));
        float O_HOSTIRequirement = 2;
        TrioCraftRequirement O_HOSTITrioCraftReq = new TrioCraftRequirement("O_HOSTI", System.Convert.ToInt64(O_HOSTIRequirement * tier));
        float O_SOURCRequirement = 2;
        TrioCraftRequirement O_SOURCTrioCraftReq = new TrioCraftRequirement("O_SOURC", System.Convert.ToInt64(O_SOURCRequirement * tier));
        List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();
        list.Add(goldTrioCraftReq);
        list.Add(O_HOSTITrioCraftReq);
        list.Add(O_SOURCTrioCraftReq);
        return list;
    }
    #endregion ORRA P BLOCK CHANCE
    #region ORRA P MAX BLOCK
    /// <summary>
    /// ORRA P MAX BLOCK has a low gold base but high material counts: 2000 GOLD, 7 O_HOSTI and 8
    /// FEATHER per tier. For example, tier 2 gives 4000 GOLD, 14 O_HOSTI and 16 FEATHER.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_ORRA_P_MAX_BLOCK(ArtifactAttribute baseAttribute, int tier) {
        float goldRequirement = 2000;
        TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldRequirement * tier));
        float O_HOSTIRequirement = 7;
        TrioCraftRequirement O_HOSTITrioCraftReq = new TrioCraftRequirement("O_HOSTI", System.Convert.ToInt64(O_HOSTIRequirement * tier));
        float FEATHERRequirement = 8;
        TrioCraftRequirement FEATHERTrioCraftReq = new TrioCraftRequirement("FEATHER", System.Convert.ToInt64(FEATHERRequirement * tier));
        List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();
        list.Add(goldTrioCraftReq);
        list.Add(O_HOSTITrioCraftReq);
        list.Add(FEATHERTrioCraftReq);
        return list;
    }
    #endregion ORRA P MAX BLOCK
    #region ORRA P MAX RES
    /// <summary>
    /// ORRA P MAX RES charges 9000 GOLD, 8 O_TOUGH and 1 CHAOS_CRYSTAL per tier. For example, tier
    /// 2 gives 18000 GOLD, 16 O_TOUGH and 2 CHAOS_CRYSTAL.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_ORRA_P_MAX_RES(ArtifactAttribute baseAttribute, int tier) {
        float goldRequirement = 9000;
        TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldRequirement * tier));
        float O_TOUGHRequirement = 8;
        TrioCraftRequirement O_TOUGHTrioCraftReq = new TrioCraftRequirement("O_TOUGH", System.Convert.ToInt64(O_TOUGHRequirement * tier));
        float CHAOS_CRYSTALRequirement = 1;
        TrioCraftRequirement CHAOS_CRYSTALTrioCraftReq = new TrioCraftRequirement("CHAOS_CRYSTAL", System.Convert.ToInt64(CHAOS_CRYSTALRequirement * tier));
        List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();
        list.Add(goldTrioCraftReq);
        list.Add(O_TOUGHTrioCraftReq);
        list.Add(CHAOS_CRYSTALTrioCraftReq);
        return list;
    }
    #endregion ORRA P MAX RES
    #region ORRA CHAOS STRKE DAMAGE
    /// <summary>
    /// ORRA CHAOS STRKE DAMAGE charges 7000 GOLD, 7 O_HOSTI and 1 CHAOS_CRYSTAL per tier. For
    /// example, tier 3 gives 21000 GOLD, 21 O_HOSTI and 3 CHAOS_CRYSTAL.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_ORRA_CHAOS_STRKE_DAMAGE(ArtifactAttribute baseAttribute, int tier) {
        float goldRequirement = 7000;
        TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldRequirement * tier));
        float O_HOSTIRequirement = 7;
        TrioCraftRequirement O_HOSTITrioCraftReq = new TrioCraftRequirement("O_HOSTI", System.Convert.ToInt64(O_HOSTIRequirement * tier));
        float CHAOS_CRYSTALRequirement = 1;
        TrioCraftRequirement CHAOS_CRYSTALTrioCraftReq = new TrioCraftRequirement("CHAOS_CRYSTAL", System.Convert.ToInt64(CHAOS_CRYSTALRequirement * tier));
        List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();
        list.Add(goldTrioCraftReq);
        list.Add(O_HOSTITrioCraftReq);
        list.Add(CHAOS_CRYSTALTrioCraftReq);
        return list;
    }
    #endregion ORRA CHAOS STRKE DAMAGE
    #region ORRA SHIELD BASH DAMAGE
    /// <summary>
    /// ORRA SHIELD BASH DAMAGE charges 5000 GOLD and 7 O_TOUGH per tier. For example, tier 2 gives
    /// 10000 GOLD and 14 O_TOUGH.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_ORRA_SHIELD_BASH_DAMAGE(ArtifactAttribute baseAttribute, int tier) {
        float goldRequirement = 5000;
        TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldRequirement * tier));
        float O_TOUGHRequirement = 7;
        TrioCraftRequirement O_TOUGHTrioCraftReq = new TrioCraftRequirement("O_TOUGH", System.Convert.ToInt64(O_TOUGHRequirement * tier));
        List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();
        list.Add(goldTrioCraftReq);
        list.Add(O_TOUGHTrioCraftReq);
        return list;
    }
    #endregion ORRA SHIELD BASH DAMAGE
    #region ORRA LEADERSHIP EFFECT
    /// <summary>
    /// ORRA LEADERSHIP EFFECT charges 5000 GOLD and 3 FEATHER per tier. For example, tier 4 gives
    /// 20000 GOLD and 12 FEATHER.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_ORRA_LEADERSHIP_EFFECT(ArtifactAttribute baseAttribute, int tier) {
        float goldRequirement = 5000;
        TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldRequirement * tier));
        float FEATHERRequirement = 3;
        TrioCraftRequirement FEATHERTrioCraftReq = new TrioCraftRequirement("FEATHER", System.Convert.ToInt64(FEATHERRequirement * tier));
        List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();
        list.Add(goldTrioCraftReq);
        list.Add(FEATHERTrioCraftReq);
        return list;
    }
    #endregion ORRA LEADERSHIP EFFECT
    #region SMITE DMG
    /// <summary>
    /// SMITE DMG charges 3500 GOLD and 3 O_HOSTI per tier. For example, tier 3 gives 10500 GOLD and
    /// 9 O_HOSTI.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_SMITE_DMG(ArtifactAttribute baseAttribute, int tier) {
        float goldRequirement = 3500;
        TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldRequirement * tier));
        float O_HOSTIRequirement = 3;
        TrioCraftRequirement O_HOSTITrioCraftReq = new TrioCraftRequirement("O_HOSTI", System.Convert.ToInt64(O_HOSTIRequirement * tier));
        List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();
        list.Add(goldTrioCraftReq);
        list.Add(O_HOSTITrioCraftReq);
        return list;
    }
    #endregion SMITE DMG
    #region JUDGEMENT DMG
    /// <summary>
    /// JUDGEMENT DMG uses the same gold base as SMITE DMG, with O_SOURC in place of O_HOSTI. For
    /// example, tier 2 gives 7000 GOLD and 6 O_SOURC.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_JUDGEMENT_DMG(ArtifactAttribute baseAttribute, int tier) {
        float goldRequirement = 3500;
        TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldRequirement * tier));
        float O_SOURCRequirement = 3;
        TrioCraftRequirement O_SOURCTrioCraftReq = new TrioCraftRequirement("O_SOURC", System.Convert.ToInt64(O_SOURCRequirement * tier));
        List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();
        list.Add(goldTrioCraftReq);
        list.Add(O_SOURCTrioCraftReq);
        return list;
    }
    #endregion JUDGEMENT DMG
    #region ORRA INFECTED ARMOR DAMAGE
    /// <summary>
    /// ORRA INFECTED ARMOR DAMAGE charges 4000 GOLD and 2 O_HOSTI per tier. For example, tier 5
    /// gives 20000 GOLD and 10 O_HOSTI.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_ORRA_INFECTED_ARMOR_DAMAGE(ArtifactAttribute baseAttribute, int tier) {
        float goldRequirement = 4000;
        TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldRequirement * tier));
        float O_HOSTIRequirement = 2;
        TrioCraftRequirement O_HOSTITrioCraftReq = new TrioCraftRequirement("O_HOSTI", System.Convert.ToInt64(O_HOSTIRequirement * tier));
        List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();
        list.Add(goldTrioCraftReq);
        list.Add(O_HOSTITrioCraftReq);
        return list;
    }
    #endregion ORRA INFECTED ARMOR DAMAGE
    #region AUG QUALITY
    /// <summary>
    /// AUG QUALITY converts its base amounts with no multiplier at all. It always returns 3000
    /// GOLD, 4 O_SOURC and 3 O_TOUGH regardless of tier.
    /// </summary>
    public static List<TrioCraftRequirement> OnGetTrioCraftReq_AUG_QUALITY(ArtifactAttribute baseAttribute, int tier) {
        float goldRequirement = 3000;
        // Without a tier factor, the float 3000 converts to exactly 3000, so this conversion can
        // neither lose precision nor overflow.
        TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", System.Convert.ToInt64(goldRequirement));
        float O_SOURCRequirement = 4;
        TrioCraftRequirement O_SOURCTrioCraftReq = new TrioCraftRequirement("O_SOURC", System.Convert.ToInt64(O_SOURCRequirement));
        float O_TOUGHRequirement = 3;
        TrioCraftRequirement O_TOUGHTrioCraftReq = new TrioCraftRequirement("O_TOUGH", System.Convert.ToInt64(O_TOUGHRequirement));
        List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();
        list.Add(goldTrioCraftReq);
        list.Add(O_SOURCTrioCraftReq);
        // O_TOUGH comes last here, after O_SOURC, which gives this list three entries in GOLD,
        // O_SOURC, O_TOUGH order.
        list.Add(O_TOUGHTrioCraftReq);

        return list;
    }
    #endregion AUG QUALITY
}
