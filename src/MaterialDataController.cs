/*
 * Loads the material catalogue and implements what each material does when used, equipped or
 * described. The first instance becomes the static MATDM, survives scene loads and runs
 * LoadMaterialDataCO. That method parses the JSON, gives each known key an Icon sprite, subscribes
 * per-key handlers to the material's events and records every entry in materialsMap. Lookups read
 * that map or the array, while ownership changes read and write the player's stackableMaterials
 * and gold and raise MaterialChange. The handlers grant resources for tarot cards, upgrade or
 * mutate artifact save data for ores, crystals and feathers, raise skill levels, and apply or
 * describe gem and rune socket attributes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;


public class MaterialDataController : MonoBehaviour {
    /// <summary>
    /// acquireMaterial raises this after changing a non-gold material's amount. Gold changes,
    /// globalLogUseMaterial and acquireAllMaterials do not raise it.
    /// </summary>
    public static event Action MaterialChange;//This is an EVENT
    public MaterialData materialData;

    public static MaterialDataController MATDM;

    /// <summary>
    /// Sprites assigned in the inspector and copied onto catalogue entries by key during loading.
    /// An unassigned field leaves that entry's Icon null, unless the entry has useImgResourcePath
    /// set.
    /// </summary>
    [Header("Icons")]    
    public Sprite ChariotIcon;
    public Sprite DeathIcon;
    public Sprite CupIcon;
    public Sprite MoonIcon;
    public Sprite TheWorldIcon;
    public Sprite PentaclesIcon;
    public Sprite DevilIcon;
    public Sprite JudgementIcon;
    public Sprite StrengthIcon;
    public Sprite TowerIcon;
    public Sprite GoldIcon;
    public Sprite MutationCrystalIcon;
    public Sprite ChaosCrystalIcon;
    public Sprite FeatherofCleasingIcon;
    public Sprite OreOfHostilityIcon;
    public Sprite OreOfTouchnessIcon;
    public Sprite OreOfSourceryIcon;
    public Sprite StoneoftheMakerIcon;
    public Sprite AngelicCrystalIcon;
    public Sprite CursedSoulIcon;
    public Sprite FlawedPetaliteIcon;
    public Sprite FlawedRubyIcon;
    public Sprite FlawedAmberIcon;
    public Sprite FlawedAzuriteIcon;
    public Sprite FlawedAmethystIcon;
    public Sprite FinePetaliteIcon;
    public Sprite FineRubyIcon;
    public Sprite FineAmberIcon;
    public Sprite FineAzuriteIcon;
    public Sprite FineAmethystIcon;
    public Sprite LargePetaliteIcon;
    public Sprite LargeRubyIcon;
    public Sprite LargeAmberIcon;
    public Sprite LargeAzuriteIcon;
    public Sprite LargeAmethystIcon;
    public Sprite PerfectPetaliteIcon;
    public Sprite PerfectRubyIcon;
    public Sprite PerfectAmberIcon;
    public Sprite PerfectAzuriteIcon;
    public Sprite PerfectAmethystIcon;
    public Sprite GloriousPetaliteIcon;
    public Sprite GloriousRubyIcon;
    public Sprite GloriousAmberIcon;
    public Sprite GloriousAzuriteIcon;
    public Sprite GloriousAmethystIcon;
    public Sprite GreIcon;
    public Sprite BalIcon;
    public Sprite NemIcon;
    public Sprite TumIcon;
    public Sprite OuiIcon;
    public Sprite PemIcon;
    public Sprite RaIcon;
	
    // Use this for initialization
    void Awake() {
        MakeThisTheOnlyGameManager();
    }

    // this class is a singleton, means that only 1 class of this will exist in the game
    private void MakeThisTheOnlyGameManager(){
        
        // The first instance becomes MATDM and loads the catalogue. A later instance destroys
        // itself without reloading, so the catalogue and its subscribed handlers are built once
        // per run.
        if (MATDM == null) {
            //DontDestroyOnLoad will prevent the game data from being destroyed while changing scenes
            DontDestroyOnLoad(gameObject);
             // the MATDM is set to this class because the singleton is only used when it is first called
            MATDM = this;
            LoadMaterialData();
        } else if (MATDM != this) {
            // Then destroys this, because it's not the MATDM
            Destroy(gameObject);
        }
    }

    public void LoadMaterialData() {
        // StartCoroutine runs LoadMaterialDataCO up to its first yield immediately. That yield
        // comes after all the work, so the whole catalogue is parsed and wired before this call
        // returns.
        StartCoroutine(LoadMaterialDataCO());
    }

    public IEnumerator LoadMaterialDataCO () {
        var dataAsJson = Resources.Load("GameData/Material/MaterialData").ToString();
        // Runs only after MATDM is this instance, so MATDM.materialData here and materialData
        // below name the same field. A missing asset makes Resources.Load return null and this
        // line throw.
        MATDM.materialData = JsonUtility.FromJson<MaterialData>(dataAsJson);

        // Each listed key gets its icon and handlers. A key not listed is still added to the map,
        // but it gets no icon from here and no handlers, so its wrapper methods return 0 or an
        // empty list.
        foreach (var item in materialData.Materials)
        {
            if (item.Key == "T_CHARIOT"){
                item.Icon = ChariotIcon;
                // T_CHARIOT: using it grants 10 crystals through addCrystal, and its reported cost
                // is 5.
                item.OnArtifactUse += (StackableMaterial materialInput, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute) => {
                    OnUse_T_CHARIOT(materialInput, artifact, artifactSaveInfo, artifactAttribute, ref artifactSaveAttribute);
                };
                item.OnGetNumNeeded += (StackableMaterial materialInput, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute) =>{
                    return OnGetNumNeeded_T_CHARIOT(materialInput, artifact,artifactSaveInfo, artifactAttribute, artifactSaveAttribute);
                };
            }
            else if (item.Key == "T_DEATH"){
                // T_DEATH: using it grants 5 chaos crystals through addChaosCrystal, and its
                // reported cost is 5.
                item.Icon = DeathIcon;
                item.OnArtifactUse += (StackableMaterial materialInput, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute) => {
                    OnUse_T_DEATH(materialInput, artifact, artifactSaveInfo, artifactAttribute, ref artifactSaveAttribute);
                };
                item.OnGetNumNeeded += (StackableMaterial materialInput, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute) =>{
                    return OnGetNumNeeded_T_DEATH(materialInput, artifact, artifactSaveInfo, artifactAttribute, artifactSaveAttribute);
                };
            }
            else if (item.Key == "T_CUP"){
                // T_CUP: using it grants five single ores chosen at random among the three ore
                // keys, and its reported cost is 6.
                item.Icon = CupIcon;
                item.OnArtifactUse += (StackableMaterial materialInput, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute) => {
                    OnUse_T_CUP(materialInput, artifact, artifactSaveInfo, artifactAttribute, ref artifactSaveAttribute);
                };
                item.OnGetNumNeeded += (StackableMaterial materialInput, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute) =>{
                    return OnGetNumNeeded_T_CUP(materialInput, artifact, artifactSaveInfo, artifactAttribute, artifactSaveAttribute);
                };
            }
            else if (item.Key == "T_MOON"){
                // T_MOON: using it grants 3 FEATHER, and its reported cost is 3.
                item.Icon = MoonIcon;
                item.OnArtifactUse += (StackableMaterial materialInput, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute) => {
                    OnUse_T_MOON(materialInput, artifact, artifactSaveInfo, artifactAttribute, ref artifactSaveAttribute);
                };
                item.OnGetNumNeeded += (StackableMaterial materialInput, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute) =>{
                    return OnGetNumNeeded_T_MOON(materialInput, artifact, artifactSaveInfo, artifactAttribute, artifactSaveAttribute);
                };
            }
            else if (item.Key == "T_THE_WORLD"){
                // T_THE_WORLD: using it grants 5 THE_MAKER, and its reported cost is 4.
                item.Icon = TheWorldIcon;
                item.OnArtifactUse += (StackableMaterial materialInput, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute) => {
                    OnUse_T_THE_WORLD(materialInput, artifact, artifactSaveInfo, artifactAttribute, ref artifactSaveAttribute);
                };
                item.OnGetNumNeeded += (StackableMaterial materialInput, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute) =>{
                    return OnGetNumNeeded_T_THE_WORLD(materialInput, artifact,artifactSaveInfo,  artifactAttribute, artifactSaveAttribute);
                };
            }
            else if (item.Key == "T_PENTACLES"){
                // T_PENTACLES: using it grants gold scaled by the player's levels (see
                // getPentaclesGoldReward), and its reported cost is 10.
                item.Icon = PentaclesIcon;
                item.OnArtifactUse += (StackableMaterial materialInput, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute) => {
                    OnUse_T_PENTACLES(materialInput, artifact, artifactSaveInfo, artifactAttribute, ref artifactSaveAttribute);
                };
                item.OnGetNumNeeded += (StackableMaterial materialInput, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute) =>{
                    return OnGetNumNeeded_T_PENTACLES(materialInput, artifact,artifactSaveInfo,  artifactAttribute, artifactSaveAttribute);
                };
            }
            else if (item.Key == "T_DEVIL"){
                // T_DEVIL's use handler is an instance method, so this lambda captures the
                // controller. Its reported cost is 5; T_JUDGEMENT below follows the same pattern
                // with cost 5.
                item.Icon = DevilIcon;
                item.OnArtifactUse += (StackableMaterial materialInput, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute) => {
                    OnUse_T_DEVIL(materialInput, artifact, artifactSaveInfo, artifactAttribute, ref artifactSaveAttribute);
                };
                item.OnGetNumNeeded += (StackableMaterial materialInput, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute) =>{
                    return OnGetNumNeeded_T_DEVIL(materialInput, artifact, artifactSaveInfo, artifactAttribute, artifactSaveAttribute);
                };  
            }
            else if (item.Key == "T_JUDGEMENT"){
                item.Icon = JudgementIcon;
                item.OnArtifactUse += (StackableMaterial materialInput, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute) => {
                    OnUse_T_JUDGEMENT(materialInput, artifact, artifactSaveInfo, artifactAttribute, ref artifactSaveAttribute);
                };
                item.OnGetNumNeeded += (StackableMaterial materialInput, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute) =>{
                    return OnGetNumNeeded_T_JUDGEMENT(materialInput, artifact,artifactSaveInfo,  artifactAttribute, artifactSaveAttribute);
                };
            }
            else if (item.Key == "T_STRENGTH"){
                item.Icon = StrengthIcon;
                item.OnArtifactUse += (StackableMaterial materialInput, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute) => {
                    OnUse_T_STRENGTH(materialInput, artifact, artifactSaveInfo, artifactAttribute, ref artifactSaveAttribute);
                };
                item.OnGetNumNeeded += (StackableMaterial materialInput, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute) =>{
                    return OnGetNumNeeded_T_STRENGTH(materialInput, artifact, artifactSaveInfo, artifactAttribute, artifactSaveAttribute);
                };
            }
            else if (item.Key == "T_TOWER"){
                item.Icon = TowerIcon;
                item.OnArtifactUse += (StackableMaterial materialInput, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute) => {
                    OnUse_T_TOWER(materialInput, artifact, artifactSaveInfo, artifactAttribute, ref artifactSaveAttribute);
                };
                item.OnGetNumNeeded += (StackableMaterial materialInput, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute) =>{
                    return OnGetNumNeeded_T_TOWER(materialInput, artifact, artifactSaveInfo, artifactAttribute, artifactSaveAttribute);
                };  
            }
            else if (item.Key == "GOLD"){
                // GOLD and CHAOS_CRYSTAL only get icons. Ownership of GOLD is kept in the player's
                // gold field rather than in the material list.
                item.Icon = GoldIcon;               
            }
            else if (item.Key == "MUTATION_CRYSTAL"){
                item.Icon = MutationCrystalIcon;    
                // MUTATION_CRYSTAL: using it removes any current mutation and rolls a new one
                // through Mutate. Its cost comes from the artifact's save info.
                item.OnArtifactUse += (StackableMaterial materialInput, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute) => {
                    OnUse_O_MUTATIONCRYSTAL(materialInput, artifact, artifactSaveInfo, artifactAttribute, ref artifactSaveAttribute);
                }; 
                item.OnGetNumNeeded += (StackableMaterial materialInput, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute) =>{
                    return OnGetNumNeeded_O_MUTATIONCRYSTAL(materialInput, artifact, artifactSaveInfo, artifactAttribute, artifactSaveAttribute);
                };
            }
            else if (item.Key == "FEATHER"){
                item.Icon = FeatherofCleasingIcon;  
                // FEATHER: using it strips the current mutation and resets the mutation crystal
                // counter, and its cost is 1.
                item.OnArtifactUse += (StackableMaterial materialInput, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute) => {
                    OnUse_FEATHER(materialInput, artifact, artifactSaveInfo, artifactAttribute, ref artifactSaveAttribute);
                };   
                item.OnGetNumNeeded += (StackableMaterial materialInput, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute) =>{
                    return OnGetNumNeeded_O_FEATHER(materialInput, artifact, artifactSaveInfo, artifactAttribute, artifactSaveAttribute);
                };
            }
            else if (item.Key == "CHAOS_CRYSTAL"){
                item.Icon = ChaosCrystalIcon;   
            }
             else if (item.Key == "O_HOSTI"){
                item.Icon = OreOfHostilityIcon;   
                // The three ores share one use handler and one cost function. Use upgrades a
                // random base attribute of the artifact, and the cost scales with the artifact's
                // hidden item level.
                item.OnArtifactUse += (StackableMaterial materialInput, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute) => {
                    OnUse_O_HOSTI_TOUGH_SOURC(materialInput, artifact, artifactSaveInfo, artifactAttribute, ref artifactSaveAttribute);
                };  
                item.OnGetNumNeeded += (StackableMaterial materialInput, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute) =>{
                    return OnGetNumNeeded_O_HOSTI_TOUGH_SOURC(materialInput, artifact, artifactSaveInfo, artifactAttribute, artifactSaveAttribute);
                };
            }
             else if (item.Key == "O_TOUGH"){
                item.Icon = OreOfTouchnessIcon; 
                item.OnArtifactUse += (StackableMaterial materialInput, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute) => {
                    OnUse_O_HOSTI_TOUGH_SOURC(materialInput, artifact, artifactSaveInfo, artifactAttribute, ref artifactSaveAttribute);
                };  
                item.OnGetNumNeeded += (StackableMaterial materialInput, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute) =>{
                    return OnGetNumNeeded_O_HOSTI_TOUGH_SOURC(materialInput, artifact, artifactSaveInfo, artifactAttribute, artifactSaveAttribute);
                };
            }
             else if (item.Key == "O_SOURC"){
                item.Icon = OreOfSourceryIcon;   
                item.OnArtifactUse += (StackableMaterial materialInput, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute) => {
                    OnUse_O_HOSTI_TOUGH_SOURC(materialInput, artifact, artifactSaveInfo, artifactAttribute, ref artifactSaveAttribute);
                };  
                item.OnGetNumNeeded += (StackableMaterial materialInput, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute) =>{
                    return OnGetNumNeeded_O_HOSTI_TOUGH_SOURC(materialInput, artifact, artifactSaveInfo, artifactAttribute, artifactSaveAttribute);
                };
            }
             else if (item.Key == "THE_MAKER"){
                item.Icon = StoneoftheMakerIcon;   
                // THE_MAKER: using it raises one attribute's tier by one, and the cost follows
                // that tier.
                item.OnArtifactUse += (StackableMaterial materialInput, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute) => {
                    OnUse_THE_MAKER(materialInput, artifact, artifactSaveInfo, artifactAttribute, ref artifactSaveAttribute);
                };
                item.OnGetNumNeeded += (StackableMaterial materialInput, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute) =>{
                    return OnGetNumNeeded_THE_MAKER(materialInput, artifact, artifactSaveInfo, artifactAttribute, artifactSaveAttribute);
                };
            }
             else if (item.Key == "ANGELIC_CRYSTAL"){
                item.Icon = AngelicCrystalIcon;   
                // ANGELIC_CRYSTAL is the only material wired to the skill events rather than the
                // artifact ones.
                item.OnSkillUse += (StackableMaterial materialInput, Skill skill) => {
                    OnSkillUse_ANGELIC_CRYSTAL(materialInput, skill);
                };
                item.OnGetNumNeededSkill += (StackableMaterial materialInput, Skill skill) =>{
                    return OnGetNumNeededSkill_ANGELIC_CRYSTAL(materialInput, skill);
                };
            }
            else if (item.Key == "CURSED_SOUL"){
                // CURSED_SOUL gets only an icon here. acquireMaterial shows a one-time modal the
                // first time it is gained.
                item.Icon = CursedSoulIcon;
            }
             else if (item.Key == "FLAWED_PETALITE"){
                item.Icon = FlawedPetaliteIcon;
                // Every gem key, five kinds across the FLAWED to GLORIOUS tiers, subscribes the
                // same generic gem handlers. The gems differ only in icon and in the socket lists
                // defined in the JSON.
                item.OnEquip += (StackableMaterial materialInput, Artifact artifact) => {
                    OnEquip_GEM_GENERIC(materialInput, artifact);
                };
                item.OnGetDescription += (StackableMaterial materialInput) =>{
                   // The description handler returns the lines that
                   // StackableMaterial.GetDescriptionEventHandler hands back to its caller.
                   return OnGetDescription_GEM_GENERIC(materialInput);
                };
            }
             else if (item.Key == "FLAWED_RUBY"){
                item.Icon = FlawedRubyIcon;
                item.OnEquip += (StackableMaterial materialInput, Artifact artifact) => {
                    OnEquip_GEM_GENERIC(materialInput, artifact);
                };
                item.OnGetDescription += (StackableMaterial materialInput) =>{
                   return OnGetDescription_GEM_GENERIC(materialInput);
                };
            }
            else if (item.Key == "FLAWED_AMBER"){
                item.Icon = FlawedAmberIcon;
                item.OnEquip += (StackableMaterial materialInput, Artifact artifact) => {
                    OnEquip_GEM_GENERIC(materialInput, artifact);
                };
                item.OnGetDescription += (StackableMaterial materialInput) =>{
                   return OnGetDescription_GEM_GENERIC(materialInput);
                };
            }
             else if (item.Key == "FLAWED_AZURITE"){
                item.Icon = FlawedAzuriteIcon;
                item.OnEquip += (StackableMaterial materialInput, Artifact artifact) => {
                    OnEquip_GEM_GENERIC(materialInput, artifact);
                };
                item.OnGetDescription += (StackableMaterial materialInput) =>{
                   return OnGetDescription_GEM_GENERIC(materialInput);
                };
            }
             else if (item.Key == "FLAWED_AMETHYST"){
                item.Icon = FlawedAmethystIcon;
                item.OnEquip += (StackableMaterial materialInput, Artifact artifact) => {
                    OnEquip_GEM_GENERIC(materialInput, artifact);
                };
                item.OnGetDescription += (StackableMaterial materialInput) =>{
                   return OnGetDescription_GEM_GENERIC(materialInput);
                };
            }
             else if (item.Key == "FINE_PETALITE"){
                item.Icon = FinePetaliteIcon;
                item.OnEquip += (StackableMaterial materialInput, Artifact artifact) => {
                    OnEquip_GEM_GENERIC(materialInput, artifact);
                };
                item.OnGetDescription += (StackableMaterial materialInput) =>{
                   return OnGetDescription_GEM_GENERIC(materialInput);
                };
            }
             else if (item.Key == "FINE_RUBY"){
                item.Icon = FineRubyIcon;
                item.OnEquip += (StackableMaterial materialInput, Artifact artifact) => {
                    OnEquip_GEM_GENERIC(materialInput, artifact);
                };
                item.OnGetDescription += (StackableMaterial materialInput) =>{
                   return OnGetDescription_GEM_GENERIC(materialInput);
                };
            }
             else if (item.Key == "FINE_AMBER"){
                item.Icon = FineAmberIcon;
                item.OnEquip += (StackableMaterial materialInput, Artifact artifact) => {
                    OnEquip_GEM_GENERIC(materialInput, artifact);
                };
                item.OnGetDescription += (StackableMaterial materialInput) =>{
                   return OnGetDescription_GEM_GENERIC(materialInput);
                };
            }
             else if (item.Key == "FINE_AZURITE"){
                item.Icon = FineAzuriteIcon;
                item.OnEquip += (StackableMaterial materialInput, Artifact artifact) => {
                    OnEquip_GEM_GENERIC(materialInput, artifact);
                };
                item.OnGetDescription += (StackableMaterial materialInput) =>{
                   return OnGetDescription_GEM_GENERIC(materialInput);
                };
            }
             else if (item.Key == "FINE_AMETHYST"){
                item.Icon = FineAmethystIcon;
                item.OnEquip += (StackableMaterial materialInput, Artifact artifact) => {
                    OnEquip_GEM_GENERIC(materialInput, artifact);
                };
                item.OnGetDescription += (StackableMaterial materialInput) =>{
                   return OnGetDescription_GEM_GENERIC(materialInput);
                };
            }
             else if (item.Key == "LARGE_PETALITE"){
                item.Icon = LargePetaliteIcon;
                item.OnEquip += (StackableMaterial materialInput, Artifact artifact) => {
                    OnEquip_GEM_GENERIC(materialInput, artifact);
                };
                item.OnGetDescription += (StackableMaterial materialInput) =>{
                   return OnGetDescription_GEM_GENERIC(materialInput);
                };
            }
             else if (item.Key == "LARGE_RUBY"){
                item.Icon = LargeRubyIcon;
                item.OnEquip += (StackableMaterial materialInput, Artifact artifact) => {
                    OnEquip_GEM_GENERIC(materialInput, artifact);
                };
                item.OnGetDescription += (StackableMaterial materialInput) =>{
                   return OnGetDescription_GEM_GENERIC(materialInput);
                };
            }
             else if (item.Key == "LARGE_AMBER"){
                item.Icon = LargeAmberIcon;
                item.OnEquip += (StackableMaterial materialInput, Artifact artifact) => {
                    OnEquip_GEM_GENERIC(materialInput, artifact);
                };
                item.OnGetDescription += (StackableMaterial materialInput) =>{
                   return OnGetDescription_GEM_GENERIC(materialInput);
                };
            }
             else if (item.Key == "LARGE_AZURITE"){
                item.Icon = LargeAzuriteIcon;
                item.OnEquip += (StackableMaterial materialInput, Artifact artifact) => {
                    OnEquip_GEM_GENERIC(materialInput, artifact);
                };
                item.OnGetDescription += (StackableMaterial materialInput) =>{
                   return OnGetDescription_GEM_GENERIC(materialInput);
                };
            }
             else if (item.Key == "LARGE_AMETHYST"){
                item.Icon = LargeAmethystIcon;
                item.OnEquip += (StackableMaterial materialInput, Artifact artifact) => {
                    OnEquip_GEM_GENERIC(materialInput, artifact);
                };
                item.OnGetDescription += (StackableMaterial materialInput) =>{
                   return OnGetDescription_GEM_GENERIC(materialInput);
                };
            }
             else if (item.Key == "PERFECT_PETALITE"){
                item.Icon = PerfectPetaliteIcon;
                item.OnEquip += (StackableMaterial materialInput, Artifact artifact) => {
                    OnEquip_GEM_GENERIC(materialInput, artifact);
                };
                item.OnGetDescription += (StackableMaterial materialInput) =>{
                   return OnGetDescription_GEM_GENERIC(materialInput);
                };
            }
             else if (item.Key == "PERFECT_RUBY"){
                item.Icon = PerfectRubyIcon;
                item.OnEquip += (StackableMaterial materialInput, Artifact artifact) => {
                    OnEquip_GEM_GENERIC(materialInput, artifact);
                };
                item.OnGetDescription += (StackableMaterial materialInput) =>{
                   return OnGetDescription_GEM_GENERIC(materialInput);
                };
            }
             else if (item.Key == "PERFECT_AMBER"){
                item.Icon = PerfectAmberIcon;
                item.OnEquip += (StackableMaterial materialInput, Artifact artifact) => {
                    OnEquip_GEM_GENERIC(materialInput, artifact);
                };
                item.OnGetDescription += (StackableMaterial materialInput) =>{
                   return OnGetDescription_GEM_GENERIC(materialInput);
                };
            }
             else if (item.Key == "PERFECT_AZURITE"){
                item.Icon = PerfectAzuriteIcon;
                item.OnEquip += (StackableMaterial materialInput, Artifact artifact) => {
                    OnEquip_GEM_GENERIC(materialInput, artifact);
                };
                item.OnGetDescription += (StackableMaterial materialInput) =>{
                   return OnGetDescription_GEM_GENERIC(materialInput);
                };
            }
             else if (item.Key == "PERFECT_AMETHYST"){
                item.Icon = PerfectAmethystIcon;
                item.OnEquip += (StackableMaterial materialInput, Artifact artifact) => {
                    OnEquip_GEM_GENERIC(materialInput, artifact);
                };
                item.OnGetDescription += (StackableMaterial materialInput) =>{
                   return OnGetDescription_GEM_GENERIC(materialInput);
                };
            }
             else if (item.Key == "GLORIOUS_PETALITE"){
                item.Icon = GloriousPetaliteIcon;
                item.OnEquip += (StackableMaterial materialInput, Artifact artifact) => {
                    OnEquip_GEM_GENERIC(materialInput, artifact);
                };
                item.OnGetDescription += (StackableMaterial materialInput) =>{
                   return OnGetDescription_GEM_GENERIC(materialInput);
                };
            }
             else if (item.Key == "GLORIOUS_RUBY"){
                item.Icon = GloriousRubyIcon;
                item.OnEquip += (StackableMaterial materialInput, Artifact artifact) => {
                    OnEquip_GEM_GENERIC(materialInput, artifact);
                };
                item.OnGetDescription += (StackableMaterial materialInput) =>{
                   return OnGetDescription_GEM_GENERIC(materialInput);
                };
            }
             else if (item.Key == "GLORIOUS_AMBER"){
                item.Icon = GloriousAmberIcon;
                item.OnEquip += (StackableMaterial materialInput, Artifact artifact) => {
                    OnEquip_GEM_GENERIC(materialInput, artifact);
                };
                item.OnGetDescription += (StackableMaterial materialInput) =>{
                   return OnGetDescription_GEM_GENERIC(materialInput);
                };
            }
             else if (item.Key == "GLORIOUS_AZURITE"){
                item.Icon = GloriousAzuriteIcon;
                item.OnEquip += (StackableMaterial materialInput, Artifact artifact) => {
                    OnEquip_GEM_GENERIC(materialInput, artifact);
                };
                item.OnGetDescription += (StackableMaterial materialInput) =>{
                   return OnGetDescription_GEM_GENERIC(materialInput);
                };
            }
             else if (item.Key == "GLORIOUS_AMETHYST"){
                item.Icon = GloriousAmethystIcon;
                item.OnEquip += (StackableMaterial materialInput, Artifact artifact) => {
                    OnEquip_GEM_GENERIC(materialInput, artifact);
                };
                item.OnGetDescription += (StackableMaterial materialInput) =>{
                   return OnGetDescription_GEM_GENERIC(materialInput);
                };
            }
            else if (item.Key == "GREED_RUNE"){
                item.Icon = GreIcon;
                // The seven rune keys share the generic rune handlers, which apply
                // allSocketAttributes whatever the artifact's slot.
                item.OnEquip += (StackableMaterial materialInput, Artifact artifact) => {
                    OnEquip_RUNE_GENERIC(materialInput, artifact);
                };
                item.OnGetDescription += (StackableMaterial materialInput) =>{
                   return OnGetDescription_RUNE_GENERIC(materialInput);
                };
            }
            else if (item.Key == "BAL"){
                item.Icon = BalIcon;
                item.OnEquip += (StackableMaterial materialInput, Artifact artifact) => {
                    OnEquip_RUNE_GENERIC(materialInput, artifact);
                };
                item.OnGetDescription += (StackableMaterial materialInput) =>{
                   return OnGetDescription_RUNE_GENERIC(materialInput);
                };
            }
            else if (item.Key == "NEM"){
                item.Icon = NemIcon;
                item.OnEquip += (StackableMaterial materialInput, Artifact artifact) => {
                    OnEquip_RUNE_GENERIC(materialInput, artifact);
                };
                item.OnGetDescription += (StackableMaterial materialInput) =>{
                   return OnGetDescription_RUNE_GENERIC(materialInput);
                };
            }
            else if (item.Key == "TUM"){
                item.Icon = TumIcon;
                item.OnEquip += (StackableMaterial materialInput, Artifact artifact) => {
                    OnEquip_RUNE_GENERIC(materialInput, artifact);
                };
                item.OnGetDescription += (StackableMaterial materialInput) =>{
                   return OnGetDescription_RUNE_GENERIC(materialInput);
                };
            }
            else if (item.Key == "OUI"){
                item.Icon = OuiIcon;
                item.OnEquip += (StackableMaterial materialInput, Artifact artifact) => {
                    OnEquip_RUNE_GENERIC(materialInput, artifact);
                };
                item.OnGetDescription += (StackableMaterial materialInput) =>{
                   return OnGetDescription_RUNE_GENERIC(materialInput);
                };
            }
            else if (item.Key == "PEM"){
                item.Icon = PemIcon;
                item.OnEquip += (StackableMaterial materialInput, Artifact artifact) => {
                    OnEquip_RUNE_GENERIC(materialInput, artifact);
                };
                item.OnGetDescription += (StackableMaterial materialInput) =>{
                   return OnGetDescription_RUNE_GENERIC(materialInput);
                };
            }
            else if (item.Key == "RA"){
                item.Icon = RaIcon;
                item.OnEquip += (StackableMaterial materialInput, Artifact artifact) => {
                    OnEquip_RUNE_GENERIC(materialInput, artifact);
                };
                item.OnGetDescription += (StackableMaterial materialInput) =>{
                   return OnGetDescription_RUNE_GENERIC(materialInput);
                };
            }

            // Indexer assignment, so a key repeated in the JSON leaves the later entry in the map
            // while both stay in Materials.
            materialData.materialsMap[item.Key]= item; //Populate the Materials Map
        }  
        // The single yield comes after all work; see LoadMaterialData.
        yield return null;
    }

    /// <summary>
    /// Returns null for keys absent from the catalogue. The map is filled during loading, so before
    /// that every key returns null.
    /// </summary>
    public StackableMaterial getMaterialByKey(string Key){
        if (materialData.materialsMap.ContainsKey(Key)){
            return materialData.materialsMap[Key];
        }
        return null;
    }

    /// <summary>
    /// Filters the catalogue array in file order. With onlyDropable set, entries whose isDroppable
    /// is false are skipped.
    /// </summary>
    public List<StackableMaterial> getMaterialByType(StackableMaterial.MaterialType materialType, bool onlyDropable = false){
        List<StackableMaterial> list = new List<StackableMaterial>();
        foreach(var Material in materialData.Materials){
            if (Material.materialType == materialType){
                if (onlyDropable && !Material.isDroppable){
                    continue;
                }
                list.Add(Material);
            }
        }
        return list;
    }

    /// <summary>
    /// GOLD is read from the player's gold field. Any other key returns owned from the first
    /// matching save entry, or 0 if the player has never had one. currentPlayerData must be loaded.
    /// </summary>
    public long getMaterialOwnedByKey(string Key){
        if (Key == "GOLD"){
            return PlayerDataController.PDM.currentPlayerData.gold;
        }
        foreach(MaterialSaveInfo materialSaveInfo in PlayerDataController.PDM.currentPlayerData.stackableMaterials){
            if (materialSaveInfo.Key == Key){
                return materialSaveInfo.owned;
            }
        }
        return 0;
    }

    /// <summary>
    /// GOLD is added to the gold field and the method returns early, with no stack limit, no zero
    /// floor and no MaterialChange event.
    /// </summary>
    public void acquireMaterial(string key, int amount, bool save = false){
        if(key == "GOLD"){
            PlayerDataController.PDM.currentPlayerData.gold += amount;
            if (save){
                PlayerDataController.PDM.SavePlayerData(false);
            }
            return;
        }

         // The first CURSED_SOUL gain sets hasSeenCursedTut and shows the modal. The flag reaches
         // disk only if save is true here or a later save runs.
         if (key == "CURSED_SOUL"){
            if (!PlayerDataController.PDM.currentPlayerData.hasSeenCursedTut){
                PlayerDataController.PDM.currentPlayerData.hasSeenCursedTut = true;
                MessageModalUIManager.MMUIM.showModal("CURSED_SOUL_MODAL");
            }
            
        }
        foreach(MaterialSaveInfo materialSaveInfo in PlayerDataController.PDM.currentPlayerData.stackableMaterials){
            if (materialSaveInfo.Key == key){                
                StackableMaterial material = getMaterialByKey(key);
                if (material == null){
                    continue;                
                }
                // Order of steps: add the amount, cap at maximumStack unless it is -1, then floor
                // at 0. Example: cap 99, owned 95, amount 10 gives 99. Owned 3 with amount -5
                // gives 0 and adds 5 to amountUsed.
                materialSaveInfo.owned += amount;
                if (material.maximumStack != -1 && materialSaveInfo.owned > material.maximumStack){
                    materialSaveInfo.owned = material.maximumStack;
                }
                if (materialSaveInfo.owned < 0){
                    materialSaveInfo.owned = 0;
                }
                // Negative amounts count as spending. amountUsed grows by the full absolute value,
                // even when the floor at 0 kept owned from falling that far.
                if (amount < 0){
                    materialSaveInfo.amountUsed += Math.Abs(amount);
                }
                if (save){
                    PlayerDataController.PDM.SavePlayerData(false);
                }
                // The event fires after the save, so listeners read the updated amount.
                if(MaterialChange != null) MaterialChange();
                return;
            }
        }
        // With no matching entry, a new one is appended with owned set to amount as given. The
        // stack cap and the zero floor are not applied on this path.
        MaterialSaveInfo materialSaveInfo2 = new MaterialSaveInfo();
        materialSaveInfo2.Key = key;
        materialSaveInfo2.owned = amount;
        PlayerDataController.PDM.currentPlayerData.stackableMaterials.Add(materialSaveInfo2);
        if (save){
            PlayerDataController.PDM.SavePlayerData(false);
        }        
        // MaterialChange is raised on this new-entry path, as it is for updates to an existing
        // entry.
        if(MaterialChange != null) MaterialChange();
    }

    /// <summary>
    /// Records a use without touching owned. It adds numberUsed to amountUsed, increments timeUsed
    /// and returns the new amountUsed. A new entry starts with amountUsed equal to numberUsed and
    /// timeUsed 1, and on that path the method returns 1.
    /// </summary>
    public long globalLogUseMaterial(string materialKey, long numberUsed = 1){
        foreach(MaterialSaveInfo materialSaveInfo in PlayerDataController.PDM.currentPlayerData.stackableMaterials){
            if (materialSaveInfo.Key == materialKey){ 
                materialSaveInfo.amountUsed += numberUsed;
                materialSaveInfo.timeUsed++;                
                return materialSaveInfo.amountUsed;
            }
        }
        MaterialSaveInfo materialSaveInfo2 = new MaterialSaveInfo();
        materialSaveInfo2.Key = materialKey;
        materialSaveInfo2.amountUsed = numberUsed;
        materialSaveInfo2.timeUsed = 1;
        PlayerDataController.PDM.currentPlayerData.stackableMaterials.Add(materialSaveInfo2);
        return 1;
    }

    public void checkMaterialUsedAchievement(){
    }
    
    /// <summary>
    /// The tarot use handlers ignore their artifact arguments and grant something to the player
    /// instead. The cost functions return fixed numbers that GetNumNeeded passes back to the
    /// caller.
    /// </summary>
    public static void OnUse_T_CHARIOT(StackableMaterial material, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ref ArtifactSaveAttribute artifactSaveAttribute){
        PlayerDataController.PDM.addCrystal(10);
    }

    public static int OnGetNumNeeded_T_CHARIOT(StackableMaterial material, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute){
        return 5;
    }
        
     public static void OnUse_T_DEATH(StackableMaterial material, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ref ArtifactSaveAttribute artifactSaveAttribute){
        PlayerDataController.PDM.addChaosCrystal(5);
    }

    public static int OnGetNumNeeded_T_DEATH(StackableMaterial material, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute){
        return 5;
    }

     public static void OnUse_T_CUP(StackableMaterial material, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ref ArtifactSaveAttribute artifactSaveAttribute){
        // Five draws. Each draw reorders the three ore keys with Shuffle and grants one of the key
        // that ends up first, so the split varies from use to use, for example 2 O_HOSTI, 2
        // O_TOUGH and 1 O_SOURC. acquireMaterial is called without save.
        var tempList = new List<string>(){"O_HOSTI", "O_TOUGH", "O_SOURC"};
        for(int x=0; x<5; x++){
            tempList.Shuffle();
            MATDM.acquireMaterial(tempList[0],1);
        }
    }

    public static int OnGetNumNeeded_T_CUP(StackableMaterial material, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute){
        return 6;
    }

     public static void OnUse_T_MOON(StackableMaterial material, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ref ArtifactSaveAttribute artifactSaveAttribute){
        // Granted through acquireMaterial without saving, so the stack cap applies and
        // MaterialChange fires. Nothing is written to disk here.
        MATDM.acquireMaterial("FEATHER",3);
    }
    public static int OnGetNumNeeded_T_MOON(StackableMaterial material, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute){
        return 3;
    }

     public static void OnUse_T_THE_WORLD(StackableMaterial material, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ref ArtifactSaveAttribute artifactSaveAttribute){
        MATDM.acquireMaterial("THE_MAKER",5);
    }
    public static int OnGetNumNeeded_T_THE_WORLD(StackableMaterial material, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute){
        return 4;
    }

     public static void OnUse_T_PENTACLES(StackableMaterial material, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ref ArtifactSaveAttribute artifactSaveAttribute){
        PlayerDataController.PDM.addGold(getPentaclesGoldReward());
    }
    /// <summary>
    /// Gold = 1.8 * L^2.2 + L * 64.5, where L is currentLevel plus currentEssenseLevel, rounded by
    /// Convert.ToInt64. Example: L = 10 gives 1.8 * 158.49 + 645 = 930.3, so 930. L = 0 gives 0.
    /// </summary>
    public static long getPentaclesGoldReward(){
        float c = 1.8f;
        float a = 100;
        int tempLevel = PlayerDataController.PDM.currentPlayerData.currentLevel + PlayerDataController.PDM.currentPlayerData.currentEssenseLevel;           
        float tgold = (c * Mathf.Pow(tempLevel, 2.2f) + (tempLevel)* a * 0.645f);
        return Convert.ToInt64(tgold);
    }
    public static int OnGetNumNeeded_T_PENTACLES(StackableMaterial material, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute){
        return 10;
    }

    public void OnUse_T_DEVIL(StackableMaterial material, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ref ArtifactSaveAttribute artifactSaveAttribute){
    }
    
    public static int OnGetNumNeeded_T_DEVIL(StackableMaterial material, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute){
        return 5;
    }

    public void OnUse_T_JUDGEMENT(StackableMaterial material, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ref ArtifactSaveAttribute artifactSaveAttribute){
    }

    public static int OnGetNumNeeded_T_JUDGEMENT(StackableMaterial material, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute){
        return 5;
    }

     /// <summary>
     /// Shuffles the sixteen listed enum values and takes the first four as attribute types, so
     /// those four are distinct. Two fixed types follow: INCREASE_HEALPOWER_FLAT and
     /// INCREASE_ALL_HP_PERCENT. All six are marked BASE, and no other fields are set here.
     /// </summary>
     public List<ArtifactSaveAttribute> getInfinityAttributes(){
        var tempList = new List<int>(){99,100,101,102,114,115,116,117,129,130,131,132,144,145,146,147};
        tempList.Shuffle();
        var attribute1 = new ArtifactSaveAttribute();
        attribute1.attributeType = (ArtifactAttribute.AttriubteType)tempList[0];
        attribute1.addedType = ArtifactAttribute.AddedType.BASE;
        var attribute2 = new ArtifactSaveAttribute();
        attribute2.attributeType = (ArtifactAttribute.AttriubteType)tempList[1];
        attribute2.addedType = ArtifactAttribute.AddedType.BASE;
        var attribute3 = new ArtifactSaveAttribute();
        attribute3.attributeType =  (ArtifactAttribute.AttriubteType)tempList[2];
        attribute3.addedType = ArtifactAttribute.AddedType.BASE;
        var attribute4 = new ArtifactSaveAttribute();
        attribute4.attributeType = (ArtifactAttribute.AttriubteType)tempList[3];
        attribute4.addedType = ArtifactAttribute.AddedType.BASE;    
        var attribute5 = new ArtifactSaveAttribute();
        attribute5.attributeType = ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_FLAT;
        attribute5.addedType = ArtifactAttribute.AddedType.BASE;
        var attribute6 = new ArtifactSaveAttribute();
        attribute6.attributeType = ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_PERCENT;
        attribute6.addedType = ArtifactAttribute.AddedType.BASE;  
        List<ArtifactSaveAttribute> listAttri = new List<ArtifactSaveAttribute>(){attribute1, attribute2, attribute3, attribute4, attribute5, attribute6};
        return listAttri;
    }

    public static void OnUse_T_STRENGTH(StackableMaterial material, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ref ArtifactSaveAttribute artifactSaveAttribute){
    }

    public static int OnGetNumNeeded_T_STRENGTH(StackableMaterial material, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute){
        return 8;
    }

     public static void OnUse_T_TOWER(StackableMaterial material, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ref ArtifactSaveAttribute artifactSaveAttribute){
    }

    public static int OnGetNumNeeded_T_TOWER(StackableMaterial material, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute){
        return 2;
    }

     /// <summary>
     /// The existing mutation is removed through AttributesManager first. Mutate then also drops
     /// MUTATION entries from the save entry before adding its new pair.
     /// </summary>
     public static void OnUse_O_MUTATIONCRYSTAL(StackableMaterial material, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ref ArtifactSaveAttribute artifactSaveAttribute){
        // remove existing mutation
        if (AttributesManager.ATRM.getNumberofMutationBySaveInfo(artifactSaveInfo) > 0){
            AttributesManager.ATRM.removeMutationBySaveId(artifactSaveInfo.savedArtifactId);
        }
        MATDM.Mutate(artifact,artifactSaveInfo);
    }

    public static int OnGetNumNeeded_O_MUTATIONCRYSTAL(StackableMaterial material, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute){
        // The required count is converted with Convert.ToInt32, which throws OverflowException if
        // the value does not fit in an int.
        return Convert.ToInt32(artifactSaveInfo.getMutationCrystalRequried());
    }

    /// <summary>
    /// Unlike the crystal, the feather only removes the mutation and does not roll a new one. The
    /// counter reset goes to the entry fetched by savedArtifactId from player data; if that lookup
    /// returns null, the next line throws.
    /// </summary>
    public static void OnUse_FEATHER(StackableMaterial material, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ref ArtifactSaveAttribute artifactSaveAttribute){
        // remove existing mutation
       if (AttributesManager.ATRM.getNumberofMutationBySaveInfo(artifactSaveInfo) > 0){
            AttributesManager.ATRM.removeMutationBySaveId(artifactSaveInfo.savedArtifactId);
        }
        var artifactSaveInfo2 = PlayerDataController.PDM.getArtifactSaveInfoById(artifactSaveInfo.savedArtifactId);
        artifactSaveInfo2.resetMutationCrystalUsed();
    }

    public static int OnGetNumNeeded_O_FEATHER(StackableMaterial material, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute){
        return 1;
    }

    public static void OnUse_O_HOSTI_TOUGH_SOURC(StackableMaterial material, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ref ArtifactSaveAttribute artifactSaveAttribute){
        // The upgrade is applied to the save entry looked up by id in player data, not to the
        // argument directly.
        var artifactSaveInfo2 = PlayerDataController.PDM.getArtifactSaveInfoById(artifactSaveInfo.savedArtifactId);
        artifactSaveInfo2.upgradeRandomBaseAttribute(artifact);
    }

    public static int OnGetNumNeeded_O_HOSTI_TOUGH_SOURC(StackableMaterial material, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute){
        // Cost is the hidden item level divided by 10, rounded with Mathf.RoundToInt (halves go to
        // the even integer), and at least 1. Example: 47 gives 5, 25 gives 2, and 4 gives 0, which
        // is raised to 1.
        int hiddenItemLevel = Mathf.RoundToInt(artifact.getHiddenItemLevel(artifactSaveInfo) / 10.0f);
        if (hiddenItemLevel < 1){
            hiddenItemLevel = 1;
        }
        return hiddenItemLevel;
    }

    public static void OnUse_THE_MAKER(StackableMaterial material, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ref ArtifactSaveAttribute artifactSaveAttribute){ 
        // Changes the attribute object in place, which is why the value received through the event
        // is enough for the upgrade to stick.
        artifactSaveAttribute.tier++;
    }

    public static int OnGetNumNeeded_THE_MAKER(StackableMaterial material, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute){ 
        // Without an attribute the cost is 99. Otherwise it is the tier minus 1, with a minimum of
        // 1: tier 4 costs 3, and tier 1 or 2 costs 1.
        if (artifactAttribute == null){
            return 99;
        }
        long numberUsed = artifactSaveInfo.getMatAmountusedByKey("THE_MAKER");
        long tier = artifactSaveAttribute.tier - 1;
        if (tier <= 0) return Convert.ToInt32(1);
        return Convert.ToInt32(tier);
    }

    public static void OnSkillUse_ANGELIC_CRYSTAL(StackableMaterial material, Skill skill){ 
        // The cost is read before levelUpSkillLevel, so it reflects the level being upgraded from.
        // It is logged through globalLogUseMaterial, then removed from stock by acquireMaterial
        // with the negative amount.
        float tempVal = Convert.ToInt64(material.GetNumNeededSkillUpgrade(material, skill));
        MATDM.globalLogUseMaterial(material.Key,Convert.ToInt64(tempVal));
        MATDM.acquireMaterial(material.Key,Mathf.RoundToInt(-tempVal));
        PlayerDataController.PDM.levelUpSkillLevel(skill);
    }

    public static int OnGetNumNeededSkill_ANGELIC_CRYSTAL(StackableMaterial material, Skill skill){ 
        // Cost is half the current skill level, rounded up: level 5 costs 3, level 4 costs 2,
        // level 0 costs 0.
        var currentSkillLevel = PlayerDataController.PDM.getCurrentSkillLevel(skill.Key);
        return Mathf.CeilToInt(currentSkillLevel / 2.0f);
    }

    public static void OnEquip_GEM_GENERIC(StackableMaterial material, Artifact artifact){
        // The weapon list is the starting value, so a slot type other than the three checked also
        // uses weaponSocketAttributes.
        var list = material.weaponSocketAttributes;
        if(artifact.SlotType == Artifact.ArtifactSlotType.WEAPON){
            list = material.weaponSocketAttributes;
        }else if(artifact.SlotType == Artifact.ArtifactSlotType.ARMOR){
           list = material.armorSocketAttributes;
        }else if(artifact.SlotType == Artifact.ArtifactSlotType.ACCESSORY){
            list = material.accSocketAttributes;
        }
        // refId is copied first. Each attribute is then applied as STAND_ALONE, with 10 as the
        // second argument and attr.number as talentMasterMinMaxOverride.
        foreach(MaterialAttributes attr in list){
            var material1 = AttributesManager.ATRM.getBaseAttributByType(attr.attriubteType);
            material1.refId = attr.refId;
            AttributesManager.ATRM.applyAttributBonustoChar( material1, 10, artifact: artifact, addedType: ArtifactAttribute.AddedType.STAND_ALONE, talentMasterMinMaxOverride: attr.number);            
        }
    }

    /// <summary>
    /// Builds display lines: a header, then one text per attribute, for weapons, armors and
    /// accessories in that order. DeepClone lets the text fields be set on a copy rather than on
    /// the object getBaseAttributByType returned. The 10 and attr.number match the values
    /// OnEquip_GEM_GENERIC passes.
    /// </summary>
    public static List<string> OnGetDescription_GEM_GENERIC(StackableMaterial material){
        List<string> listStrings = new List<string>();
        listStrings.Add(string.Format("\nOn Weapons:"));
        foreach(MaterialAttributes attr in material.weaponSocketAttributes){
            var material1 = PlayerDataController.DeepClone(AttributesManager.ATRM.getBaseAttributByType(attr.attriubteType));            
            material1.preText = attr.preText;
            material1.postText = attr.postText;
            material1.refId = attr.refId;
            var number = AttributesManager.ATRM.getTextByAttribute( material1, 10, isWeaponEleDmg: AttributesManager.ATRM.isAttributeWeaponElemental(material1.attributeType), addedType: ArtifactAttribute.AddedType.STAND_ALONE, talentMasterMinMaxOverride: attr.number);            
            listStrings.Add(number);            
        }
        listStrings.Add(string.Format("\n"));         
        listStrings.Add(string.Format("On Armors: "));
        foreach(MaterialAttributes attr in material.armorSocketAttributes){
            var material1 = PlayerDataController.DeepClone(AttributesManager.ATRM.getBaseAttributByType(attr.attriubteType));
            material1.preText = attr.preText;
            material1.postText =attr.postText;
            material1.refId = attr.refId;
            var number = AttributesManager.ATRM.getTextByAttribute( material1, 10, isWeaponEleDmg: AttributesManager.ATRM.isAttributeWeaponElemental(material1.attributeType), addedType: ArtifactAttribute.AddedType.STAND_ALONE, talentMasterMinMaxOverride: attr.number);            
            listStrings.Add(number);            
        }
        listStrings.Add(string.Format("\n")); 
        listStrings.Add(string.Format("On Accessories:"));
        foreach(MaterialAttributes attr in material.accSocketAttributes){
            var material1 = PlayerDataController.DeepClone(AttributesManager.ATRM.getBaseAttributByType(attr.attriubteType));
            material1.preText = attr.preText;
            material1.postText = attr.postText;
              material1.refId = attr.refId;
            var number = AttributesManager.ATRM.getTextByAttribute( material1, 10, isWeaponEleDmg: AttributesManager.ATRM.isAttributeWeaponElemental(material1.attributeType), addedType: ArtifactAttribute.AddedType.STAND_ALONE, talentMasterMinMaxOverride: attr.number);            
            listStrings.Add(number);            
        }
        return listStrings;
    }

    /// <summary>
    /// Same as the gem path, but it reads allSocketAttributes for any slot and also passes
    /// isWeaponEleDmg from isAttributeWeaponElemental.
    /// </summary>
    public static void OnEquip_RUNE_GENERIC(StackableMaterial material, Artifact artifact){
        foreach(MaterialAttributes attr in material.allSocketAttributes){
            var material1 = AttributesManager.ATRM.getBaseAttributByType(attr.attriubteType);
            material1.refId = attr.refId;
            AttributesManager.ATRM.applyAttributBonustoChar( material1, 10, isWeaponEleDmg: AttributesManager.ATRM.isAttributeWeaponElemental(material1.attributeType), artifact: artifact, addedType: ArtifactAttribute.AddedType.STAND_ALONE, talentMasterMinMaxOverride: attr.number);            
        }
    }

    /// <summary>
    /// One header, then one line per allSocketAttributes entry, each built on a DeepClone copy as
    /// in the gem description.
    /// </summary>
    public static List<string> OnGetDescription_RUNE_GENERIC(StackableMaterial material){
        List<string> listStrings = new List<string>();
        listStrings.Add(string.Format("\nOn All Artifacts:\n"));
        foreach(MaterialAttributes attr in material.allSocketAttributes){
            var material1 = PlayerDataController.DeepClone(AttributesManager.ATRM.getBaseAttributByType(attr.attriubteType));      
            material1.preText = attr.preText;
            material1.postText = attr.postText;
              material1.refId = attr.refId;
            var number = AttributesManager.ATRM.getTextByAttribute( material1, 10, isWeaponEleDmg: AttributesManager.ATRM.isAttributeWeaponElemental(material1.attributeType), addedType: ArtifactAttribute.AddedType.STAND_ALONE, talentMasterMinMaxOverride: attr.number);            
            listStrings.Add(number);            
        }
        return listStrings;
    }

     /// <summary>
     /// Picks one attribute from the pool fetched with true and one from the pool fetched with
     /// false. Both are stored on the artifact's save entry as MUTATION attributes of quality 10,
     /// replacing any earlier MUTATION entries. Nothing changes if either pool is empty.
     /// </summary>
     public void Mutate(Artifact artifact, ArtifactSaveInfo saveInfo){
        List<ArtifactAttribute> listAttributes = AttributesManager.ATRM.getMutationPoolByArtifact(artifact, saveInfo, false);
        List<ArtifactAttribute> listMutationAttributes = AttributesManager.ATRM.getMutationPoolByArtifact(artifact,saveInfo, true );
        if (listAttributes.Count == 0 || listMutationAttributes.Count == 0){
            return;
        }
        // Random.Range with int bounds excludes the maximum, so the index runs from 0 to Count -
        // 1.
        ArtifactAttribute artifactMutationAttribute = listMutationAttributes[UnityEngine.Random.Range(0,listMutationAttributes.Count)];
        foreach(ArtifactAttribute attr in listAttributes){
            // The switch depends only on the chosen mutation type, so every pass of the loop
            // applies the same filter, which removes the ENHANCE type matching a picked WEAKEN
            // type. Example: WEAKEN_ATTR_FIRE removes ENHANCE_ATTR_FIRE from the candidates.
            // Reassigning listAttributes does not affect the enumeration already running.
            switch(artifactMutationAttribute.attributeType){
                case ArtifactAttribute.AttriubteType.WEAKEN_ATTR_PHYSICAL:
                    listAttributes = listAttributes.Where(negAttr => !(negAttr.attributeType == ArtifactAttribute.AttriubteType.ENHANCE_ATTR_PHYSICAL)).ToList<ArtifactAttribute>();
                break;
                case ArtifactAttribute.AttriubteType.WEAKEN_ATTR_ICE:
                    listAttributes = listAttributes.Where(negAttr => !(negAttr.attributeType == ArtifactAttribute.AttriubteType.ENHANCE_ATTR_ICE)).ToList<ArtifactAttribute>();
                break;                
                case ArtifactAttribute.AttriubteType.WEAKEN_ATTR_FIRE:
                    listAttributes = listAttributes.Where(negAttr => !(negAttr.attributeType == ArtifactAttribute.AttriubteType.ENHANCE_ATTR_FIRE)).ToList<ArtifactAttribute>();
                break;
                case ArtifactAttribute.AttriubteType.WEAKEN_ATTR_LIGHTNING:
                    listAttributes = listAttributes.Where(negAttr => !(negAttr.attributeType == ArtifactAttribute.AttriubteType.ENHANCE_ATTR_LIGHTNING)).ToList<ArtifactAttribute>();
                break;
                case ArtifactAttribute.AttriubteType.WEAKEN_ATTR_NEMESIS:
                    listAttributes = listAttributes.Where(negAttr => !(negAttr.attributeType == ArtifactAttribute.AttriubteType.ENHANCE_ATTR_NEMESIS)).ToList<ArtifactAttribute>();
                break;
                case ArtifactAttribute.AttriubteType.WEAKEN_ATTR_HEALPOWER:
                    listAttributes = listAttributes.Where(negAttr => !(negAttr.attributeType == ArtifactAttribute.AttriubteType.ENHANCE_ATTR_HEALPOWER)).ToList<ArtifactAttribute>();
                break;
                case ArtifactAttribute.AttriubteType.WEAKEN_ATTR_HEALTH:
                    listAttributes = listAttributes.Where(negAttr => !(negAttr.attributeType == ArtifactAttribute.AttriubteType.ENHANCE_ATTR_HEALTH)).ToList<ArtifactAttribute>();
                break;
                case ArtifactAttribute.AttriubteType.WEAKEN_ATTR_CRITIAL:
                    listAttributes = listAttributes.Where(negAttr => !(negAttr.attributeType == ArtifactAttribute.AttriubteType.ENHANCE_ATTR_CRITIAL)).ToList<ArtifactAttribute>();
                break;
                case ArtifactAttribute.AttriubteType.WEAKEN_ATTR_MANA:
                    listAttributes = listAttributes.Where(negAttr => !(negAttr.attributeType == ArtifactAttribute.AttriubteType.ENHANCE_ATTR_MANA)).ToList<ArtifactAttribute>();
                break;
                default: break;    
            }  
        }   
        ArtifactAttribute artifactAttribute1 = listAttributes[UnityEngine.Random.Range(0,listAttributes.Count)];
        ArtifactSaveAttribute artifactSaveAttribute = new ArtifactSaveAttribute();
        artifactSaveAttribute.attributeType = artifactAttribute1.attributeType;
        artifactSaveAttribute.addedType = ArtifactAttribute.AddedType.MUTATION;
        artifactSaveAttribute.quality = 10;
        ArtifactSaveAttribute artifactSaveAttribute1 = new ArtifactSaveAttribute();
        artifactSaveAttribute1.attributeType = artifactMutationAttribute.attributeType;
        artifactSaveAttribute1.addedType = ArtifactAttribute.AddedType.MUTATION;
        artifactSaveAttribute1.quality = 10; 
        // Every save entry with the same savedArtifactId is updated, not only the first.
        foreach(ArtifactSaveInfo artifactSaveInfo in PlayerDataController.PDM.currentPlayerData.ArtifactSaveData){
            if (artifactSaveInfo.savedArtifactId == saveInfo.savedArtifactId){
                artifactSaveInfo.enhancementAttr = artifactSaveInfo.enhancementAttr.Where(attr => !(attr.addedType == ArtifactAttribute.AddedType.MUTATION)).ToList<ArtifactSaveAttribute>();
                artifactSaveInfo.enhancementAttr.Add(artifactSaveAttribute);
                artifactSaveInfo.enhancementAttr.Add(artifactSaveAttribute1);
            }
        }
    }

    /// <summary>
    /// Replaces the player's material entries with 50 of every catalogue material, dropping all
    /// amountUsed and timeUsed history, then saves. The stack cap is not applied. An entry keyed
    /// GOLD, if the catalogue has one, is not read by getMaterialOwnedByKey, which uses the gold
    /// field.
    /// </summary>
    public void acquireAllMaterials(){
        PlayerDataController.PDM.currentPlayerData.stackableMaterials.Clear();
        foreach(var Material in materialData.Materials){
            MaterialSaveInfo materialSaveInfo2 = new MaterialSaveInfo();
            materialSaveInfo2.Key = Material.Key;
            materialSaveInfo2.owned = 50;
            PlayerDataController.PDM.currentPlayerData.stackableMaterials.Add(materialSaveInfo2);
        }
        PlayerDataController.PDM.SavePlayerData(false);
    }
}
