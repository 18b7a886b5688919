/*
 * Rolls random attributes for artifacts, maps element and character pairs to attribute types, and
 * edits the attribute lists kept in the player's artifact save data. The roll methods draw an
 * element from a weighted loot table, a count and quality from UnityEngine.Random, and then ask
 * the mapping methods below for the matching attribute type. The save-editing methods look up an
 * artifact's save entry through PlayerDataController.PDM by its saved id and add, merge or filter
 * its attribute lists. They change that shared player data in place, so the changes show to every
 * holder of the same save object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class AttributesManager : MonoBehaviour {

    /// <summary>
    /// Builds weapon elemental damage attributes, all aimed at one character type. That type is
    /// taken from the character-specific physical flat damage attributes among the artifact's base
    /// attributes. It returns null when the base attributes contain none of those four types, and
    /// callers must handle that null. The artifact's own elemental loot table is rebuilt here, so
    /// this call changes the artifact object passed in.
    /// </summary>
    public List<ArtifactSaveAttribute> rollAndGetElementalDamageByArtifact(Artifact artifact) {
      List<OtherGameDataController.CharacterType> characterTypes = new List<OtherGameDataController.CharacterType>();
      
      // A base attribute list holding the same physical type twice adds that character twice,
      // which gives it two chances to come first after the shuffle.
      foreach (ArtifactAttribute extraAttribute in ATRM.getArtifactBaseAttributes(artifact, null, false, true)) {
          if (extraAttribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_PHYSICAL_DAMAGE_FLAT) {
            characterTypes.Add(OtherGameDataController.CharacterType.Tank);
          }
          if (extraAttribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_PHYSICAL_DAMAGE_FLAT) {
            characterTypes.Add(OtherGameDataController.CharacterType.Berzerker);
          }
          if (extraAttribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_PHYSICAL_DAMAGE_FLAT) {
            characterTypes.Add(OtherGameDataController.CharacterType.Ranger);
          }
          if (extraAttribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_PHYSICAL_DAMAGE_FLAT) {
            characterTypes.Add(OtherGameDataController.CharacterType.Healer);
          }
      }
      
      if (characterTypes.Count == 0) {
        return null;
      }

      // Shuffling and then taking the first entry picks one character, and every rolled attribute
      // in the result uses it.
      characterTypes.Shuffle();
      OtherGameDataController.CharacterType randomCharacter = characterTypes.First();
      
      // Unity's integer Random.Range excludes its upper bound, so the +1 makes maxEleDmgMod
      // reachable. For example, min 1 and max 3 gives 1, 2 or 3 attributes, and min 0 gives a
      // chance of an empty list rather than null.
      int randEleDmgAmt = UnityEngine.Random.Range(artifact.minEleDmgMod, artifact.maxEleDmgMod + 1);
      
      List<ArtifactSaveAttribute> savedAtrributes = new List<ArtifactSaveAttribute>();
      // Clearing first keeps drops from piling up when the same artifact is rolled more than once.
      // Only Fire, Ice and Lightning are added, weighted by the artifact's eleModChance, so the
      // Nemesis branch of the weapon mapping is never reached from here.
      artifact.eleDamageLootTable.lootDrops.Clear();
      artifact.eleDamageLootTable.lootDrops.Add(new ArtifactEleDamageLootDrop(DamageData.DamageElement.Fire, artifact.eleModChance.FireChance));
      artifact.eleDamageLootTable.lootDrops.Add(new ArtifactEleDamageLootDrop(DamageData.DamageElement.Ice, artifact.eleModChance.IceChance));
      artifact.eleDamageLootTable.lootDrops.Add(new ArtifactEleDamageLootDrop(DamageData.DamageElement.Lightning, artifact.eleModChance.LightningChance));
      
      for (int i = 0; i < randEleDmgAmt; i++) {
          DamageData.DamageElement rolledElement = artifact.eleDamageLootTable.getDrop();
          // Quality is 1 to 10 inclusive, because the upper bound 11 is excluded. Unlike the
          // resist rolls, no tier is set on these attributes.
          int randQuality = UnityEngine.Random.Range(1, 11);        
          ArtifactSaveAttribute attribute = new ArtifactSaveAttribute();
          attribute.attributeType = getWeapElementalAttributeTypeByElementTypeAndCharacter(rolledElement, randomCharacter);
          attribute.addedType = ArtifactAttribute.AddedType.ROLL;
          attribute.quality = randQuality;
          savedAtrributes.Add(attribute);
      }
      
      return savedAtrributes;
    }

    /// <summary>
    /// Rolls resist attributes tied to one randomly chosen character type, using the per-character
    /// resist types. The element weights come from a freshly built ArtifactEleResistModChance and
    /// not from the artifact. Only the count range and the tier are read from the artifact.
    /// </summary>
    public List<ArtifactSaveAttribute> DEPRECIATED_rollAndGetElementalResistByArtifact(Artifact artifact) {
      List<OtherGameDataController.CharacterType> characterTypes = new List<OtherGameDataController.CharacterType>();
      characterTypes.Add(OtherGameDataController.CharacterType.Tank);
      characterTypes.Add(OtherGameDataController.CharacterType.Berzerker);
      characterTypes.Add(OtherGameDataController.CharacterType.Ranger);
      characterTypes.Add(OtherGameDataController.CharacterType.Healer);

      // This local table holds five elements, Physical through Nemesis, so every branch of
      // getResistAttributeTypeByElementTypeAndCharacter except the fallback can be hit.
      ArtifactEleDamageLootTable eleResistLootTable = new ArtifactEleDamageLootTable();
      ArtifactEleResistModChance artifactEleResistModChance = new ArtifactEleResistModChance();
      eleResistLootTable.lootDrops.Add(new ArtifactEleDamageLootDrop(DamageData.DamageElement.Physical, artifactEleResistModChance.PhysicalChance));
      eleResistLootTable.lootDrops.Add(new ArtifactEleDamageLootDrop(DamageData.DamageElement.Fire, artifactEleResistModChance.FireChance));
      eleResistLootTable.lootDrops.Add(new ArtifactEleDamageLootDrop(DamageData.DamageElement.Ice, artifactEleResistModChance.IceChance));
      eleResistLootTable.lootDrops.Add(new ArtifactEleDamageLootDrop(DamageData.DamageElement.Lightning, artifactEleResistModChance.LightningChance));
      eleResistLootTable.lootDrops.Add(new ArtifactEleDamageLootDrop(DamageData.DamageElement.Nemesis, artifactEleResistModChance.NemesisChance));

      // Each of the four characters appears once, so one shuffle followed by First picks a single
      // character for the whole batch.
      characterTypes.Shuffle();
      
      OtherGameDataController.CharacterType randomCharacter = characterTypes.First();
      
      int randAmt = UnityEngine.Random.Range(artifact.minEleResistMod, artifact.maxEleResistMod + 1);
      
      List<ArtifactSaveAttribute> savedAtrributes = new List<ArtifactSaveAttribute>();
      
      for (int i = 0; i < randAmt; i++) {
          DamageData.DamageElement rolledElement = eleResistLootTable.getDrop();
          int randQuality = UnityEngine.Random.Range(1, 11);        
          ArtifactSaveAttribute attribute = new ArtifactSaveAttribute();
          attribute.attributeType = getResistAttributeTypeByElementTypeAndCharacter(rolledElement, randomCharacter);
          attribute.addedType = ArtifactAttribute.AddedType.ROLL;
          attribute.tier = artifact.eleResistTier;
          attribute.quality = randQuality;
          savedAtrributes.Add(attribute);
      }

      return savedAtrributes;
    }
    
    /// <summary>
    /// Same roll as the method above, except that every result is an all-characters resist type and
    /// no character is chosen. The count is minEleResistMod to maxEleResistMod inclusive, and each
    /// attribute takes the artifact's eleResistTier and a quality of 1 to 10.
    /// </summary>
    public List<ArtifactSaveAttribute> rollAndGetElementalResistByArtifact(Artifact artifact) {
      ArtifactEleDamageLootTable eleResistLootTable = new ArtifactEleDamageLootTable();
      ArtifactEleResistModChance artifactEleResistModChance = new ArtifactEleResistModChance();
      eleResistLootTable.lootDrops.Add(new ArtifactEleDamageLootDrop(DamageData.DamageElement.Physical, artifactEleResistModChance.PhysicalChance));
      eleResistLootTable.lootDrops.Add(new ArtifactEleDamageLootDrop(DamageData.DamageElement.Fire, artifactEleResistModChance.FireChance));
      eleResistLootTable.lootDrops.Add(new ArtifactEleDamageLootDrop(DamageData.DamageElement.Ice, artifactEleResistModChance.IceChance));
      eleResistLootTable.lootDrops.Add(new ArtifactEleDamageLootDrop(DamageData.DamageElement.Lightning, artifactEleResistModChance.LightningChance));
      eleResistLootTable.lootDrops.Add(new ArtifactEleDamageLootDrop(DamageData.DamageElement.Nemesis, artifactEleResistModChance.NemesisChance));
      
      int randAmt = UnityEngine.Random.Range(artifact.minEleResistMod, artifact.maxEleResistMod + 1);
      
      List<ArtifactSaveAttribute> savedAtrributes = new List<ArtifactSaveAttribute>();
      
      for (int i = 0; i < randAmt; i++) {
          DamageData.DamageElement rolledElement = eleResistLootTable.getDrop();
          int randQuality = UnityEngine.Random.Range(1, 11);        
          ArtifactSaveAttribute attribute = new ArtifactSaveAttribute();
          // Passing isAll as true makes the mapping return INCREASE_ALL_* before it reads the
          // character, so Tank here has no effect on the result.
          attribute.attributeType = getResistAttributeTypeByElementTypeAndCharacter(rolledElement, OtherGameDataController.CharacterType.Tank, true);
          attribute.addedType = ArtifactAttribute.AddedType.ROLL;
          attribute.tier = artifact.eleResistTier;
          attribute.quality = randQuality;
          savedAtrributes.Add(attribute);
      }

      return savedAtrributes;
    }
    
    /// <summary>
    /// The result is derived from totalQuality alone, with the fixed bounds 1 and 2 passed to
    /// ArtifactDataController.getQualityDelta. The tier argument plays no part in the value.
    /// </summary>
    public int getElementResistByTierAndQuality(int tier, int totalQuality) {
        int T1_MIN_RESIST_AMT = 1;
        int T1_MAX_RESIST_AMT = 2;
        return ArtifactDataController.getQualityDelta(T1_MIN_RESIST_AMT, T1_MAX_RESIST_AMT, totalQuality);
    }

    /// <summary>
    /// True only for the sixteen weapon elemental types, which are four characters times Fire, Ice,
    /// Lightning and Nemesis. That is the set
    /// getWeapElementalAttributeTypeByElementTypeAndCharacter can return.
    /// </summary>
    public bool isAttributeWeaponElemental(ArtifactAttribute.AttriubteType attributeType) {
        return attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_FIRE_DAMAGE_WEAPONELE 
               || attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_ICE_DAMAGE_WEAPONELE
               || attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_LIGHTNING_DAMAGE_WEAPONELE
               || attributeType == ArtifactAttribute.AttriubteType.INCREASE_TANK_NEMESIS_DAMAGE_WEAPONELE
               || attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_FIRE_DAMAGE_WEAPONELE
               || attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_ICE_DAMAGE_WEAPONELE
               || attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_LIGHTNING_DAMAGE_WEAPONELE
               || attributeType == ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_NEMESIS_DAMAGE_WEAPONELE
               || attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_FIRE_DAMAGE_WEAPONELE
               || attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_ICE_DAMAGE_WEAPONELE
               || attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_LIGHTNING_DAMAGE_WEAPONELE
               || attributeType == ArtifactAttribute.AttriubteType.INCREASE_RANGER_NEMESIS_DAMAGE_WEAPONELE
               || attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_FIRE_DAMAGE_WEAPONELE
               || attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_ICE_DAMAGE_WEAPONELE
               || attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_LIGHTNING_DAMAGE_WEAPONELE
               || attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALER_NEMESIS_DAMAGE_WEAPONELE;
    }

    /// <summary>
    /// Maps an element and character to the matching weapon elemental damage type, for example Ice
    /// with Ranger gives INCREASE_RANGER_ICE_DAMAGE_WEAPONELE.
    /// </summary>
    public ArtifactAttribute.AttriubteType getWeapElementalAttributeTypeByElementTypeAndCharacter(DamageData.DamageElement element, OtherGameDataController.CharacterType characterType) {
      if (element == DamageData.DamageElement.Fire) {
        switch (characterType) {
          case OtherGameDataController.CharacterType.Tank:
            return ArtifactAttribute.AttriubteType.INCREASE_TANK_FIRE_DAMAGE_WEAPONELE;
          case OtherGameDataController.CharacterType.Berzerker:
            return ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_FIRE_DAMAGE_WEAPONELE;
          case OtherGameDataController.CharacterType.Ranger:
            return ArtifactAttribute.AttriubteType.INCREASE_RANGER_FIRE_DAMAGE_WEAPONELE;
          case OtherGameDataController.CharacterType.Healer:
            return ArtifactAttribute.AttriubteType.INCREASE_HEALER_FIRE_DAMAGE_WEAPONELE;
        }
      }
      
      if (element == DamageData.DamageElement.Ice) {
        switch (characterType) {
          case OtherGameDataController.CharacterType.Tank:
            return ArtifactAttribute.AttriubteType.INCREASE_TANK_ICE_DAMAGE_WEAPONELE;
          case OtherGameDataController.CharacterType.Berzerker:
            return ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_ICE_DAMAGE_WEAPONELE;
          case OtherGameDataController.CharacterType.Ranger:
            return ArtifactAttribute.AttriubteType.INCREASE_RANGER_ICE_DAMAGE_WEAPONELE;
          case OtherGameDataController.CharacterType.Healer:
            return ArtifactAttribute.AttriubteType.INCREASE_HEALER_ICE_DAMAGE_WEAPONELE;
        }
      }
      
      if (element == DamageData.DamageElement.Lightning) {
        switch (characterType) {
          case OtherGameDataController.CharacterType.Tank:
            return ArtifactAttribute.AttriubteType.INCREASE_TANK_LIGHTNING_DAMAGE_WEAPONELE;
          case OtherGameDataController.CharacterType.Berzerker:
            return ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_LIGHTNING_DAMAGE_WEAPONELE;
          case OtherGameDataController.CharacterType.Ranger:
            return ArtifactAttribute.AttriubteType.INCREASE_RANGER_LIGHTNING_DAMAGE_WEAPONELE;
          case OtherGameDataController.CharacterType.Healer:
            return ArtifactAttribute.AttriubteType.INCREASE_HEALER_LIGHTNING_DAMAGE_WEAPONELE;
        }
      }
      
      if (element == DamageData.DamageElement.Nemesis) {
        switch (characterType) {
          case OtherGameDataController.CharacterType.Tank:
            return ArtifactAttribute.AttriubteType.INCREASE_TANK_NEMESIS_DAMAGE_WEAPONELE;
          case OtherGameDataController.CharacterType.Berzerker:
            return ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_NEMESIS_DAMAGE_WEAPONELE;
          case OtherGameDataController.CharacterType.Ranger:
            return ArtifactAttribute.AttriubteType.INCREASE_RANGER_NEMESIS_DAMAGE_WEAPONELE;
          case OtherGameDataController.CharacterType.Healer:
            return ArtifactAttribute.AttriubteType.INCREASE_HEALER_NEMESIS_DAMAGE_WEAPONELE;
        }
      }
      // Physical, any other element, or a character outside the four cases falls through to the
      // Tank fire type. A caller therefore cannot tell a real Tank and Fire pair from an unmapped
      // input.
      return ArtifactAttribute.AttriubteType.INCREASE_TANK_FIRE_DAMAGE_WEAPONELE;
    }
    
    /// <summary>
    /// Flat-damage counterpart of the weapon elemental mapping, which also covers Physical. Its
    /// four physical outputs are the types rollAndGetElementalDamageByArtifact scans for when it
    /// picks a character.
    /// </summary>
    public ArtifactAttribute.AttriubteType getAttributeTypeByElementTypeAndCharacter(DamageData.DamageElement element, OtherGameDataController.CharacterType characterType) {
      if (element == DamageData.DamageElement.Physical) {
        switch (characterType) {
          case OtherGameDataController.CharacterType.Tank:
            return ArtifactAttribute.AttriubteType.INCREASE_TANK_PHYSICAL_DAMAGE_FLAT;
          case OtherGameDataController.CharacterType.Berzerker:
            return ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_PHYSICAL_DAMAGE_FLAT;
          case OtherGameDataController.CharacterType.Ranger:
            return ArtifactAttribute.AttriubteType.INCREASE_RANGER_PHYSICAL_DAMAGE_FLAT;
          case OtherGameDataController.CharacterType.Healer:
            return ArtifactAttribute.AttriubteType.INCREASE_HEALER_PHYSICAL_DAMAGE_FLAT;
        }
      }
      
      if (element == DamageData.DamageElement.Fire) {
        switch (characterType) {
          case OtherGameDataController.CharacterType.Tank:
            return ArtifactAttribute.AttriubteType.INCREASE_TANK_FIRE_DAMAGE_FLAT;
          case OtherGameDataController.CharacterType.Berzerker:
            return ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_FIRE_DAMAGE_FLAT;
          case OtherGameDataController.CharacterType.Ranger:
            return ArtifactAttribute.AttriubteType.INCREASE_RANGER_FIRE_DAMAGE_FLAT;
          case OtherGameDataController.CharacterType.Healer:
            return ArtifactAttribute.AttriubteType.INCREASE_HEALER_FIRE_DAMAGE_FLAT;
        }
      }
      
      if (element == DamageData.DamageElement.Ice) {
        switch (characterType) {
          case OtherGameDataController.CharacterType.Tank:
            return ArtifactAttribute.AttriubteType.INCREASE_TANK_ICE_DAMAGE_FLAT;
          case OtherGameDataController.CharacterType.Berzerker:
            return ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_ICE_DAMAGE_FLAT;
          case OtherGameDataController.CharacterType.Ranger:
            return ArtifactAttribute.AttriubteType.INCREASE_RANGER_ICE_DAMAGE_FLAT;
          case OtherGameDataController.CharacterType.Healer:
            return ArtifactAttribute.AttriubteType.INCREASE_HEALER_ICE_DAMAGE_FLAT;
        }
      }
      
      if (element == DamageData.DamageElement.Lightning) {
        switch (characterType) {
          case OtherGameDataController.CharacterType.Tank:
            return ArtifactAttribute.AttriubteType.INCREASE_TANK_LIGHTNING_DAMAGE_FLAT;
          case OtherGameDataController.CharacterType.Berzerker:
            return ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_LIGHTNING_DAMAGE_FLAT;
          case OtherGameDataController.CharacterType.Ranger:
            return ArtifactAttribute.AttriubteType.INCREASE_RANGER_LIGHTNING_DAMAGE_FLAT;
          case OtherGameDataController.CharacterType.Healer:
            return ArtifactAttribute.AttriubteType.INCREASE_HEALER_LIGHTNING_DAMAGE_FLAT;
        }
      }
      
      if (element == DamageData.DamageElement.Nemesis) {
        switch (characterType) {
          case OtherGameDataController.CharacterType.Tank:
            return ArtifactAttribute.AttriubteType.INCREASE_TANK_NEMESIS_DAMAGE_FLAT;
          case OtherGameDataController.CharacterType.Berzerker:
            return ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_NEMESIS_DAMAGE_FLAT;
          case OtherGameDataController.CharacterType.Ranger:
            return ArtifactAttribute.AttriubteType.INCREASE_RANGER_NEMESIS_DAMAGE_FLAT;
          case OtherGameDataController.CharacterType.Healer:
            return ArtifactAttribute.AttriubteType.INCREASE_HEALER_NEMESIS_DAMAGE_FLAT;
        }
      }
      // Unmapped elements or characters fall back to the Tank flat fire type.
      return ArtifactAttribute.AttriubteType.INCREASE_TANK_FIRE_DAMAGE_FLAT;
    }
    
    /// <summary>
    /// Maps an element and character to a resist attribute type. When isAll is true, the
    /// all-characters type for that element wins and the character is ignored.
    /// </summary>
    public ArtifactAttribute.AttriubteType getResistAttributeTypeByElementTypeAndCharacter(DamageData.DamageElement element, OtherGameDataController.CharacterType characterType, bool isAll = false) {
      if (element == DamageData.DamageElement.Physical) {
        
        // The isAll check sits before the switch so that the character value cannot override it.
        if (isAll) { return ArtifactAttribute.AttriubteType.INCREASE_ALL_PHYSICAL_RESIST; }
        
        switch (characterType) {
          case OtherGameDataController.CharacterType.Tank:
            return ArtifactAttribute.AttriubteType.INCREASE_TANK_PHYSICAL_RESIST;
          case OtherGameDataController.CharacterType.Berzerker:
            return ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_PHYSICAL_RESIST;
          case OtherGameDataController.CharacterType.Ranger:
            return ArtifactAttribute.AttriubteType.INCREASE_RANGER_PHYSICAL_RESIST;
          case OtherGameDataController.CharacterType.Healer:
            return ArtifactAttribute.AttriubteType.INCREASE_HEALER_PHYSICAL_RESIST;
        }
      }
      
      if (element == DamageData.DamageElement.Fire) {
        
        if (isAll) { return ArtifactAttribute.AttriubteType.INCREASE_ALL_FIRE_RESIST; }
        
        switch (characterType) {
          case OtherGameDataController.CharacterType.Tank:
            return ArtifactAttribute.AttriubteType.INCREASE_TANK_FIRE_RESIST;
          case OtherGameDataController.CharacterType.Berzerker:
            return ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_FIRE_RESIST;
          case OtherGameDataController.CharacterType.Ranger:
            return ArtifactAttribute.AttriubteType.INCREASE_RANGER_FIRE_RESIST;
          case OtherGameDataController.CharacterType.Healer:
            return ArtifactAttribute.AttriubteType.INCREASE_HEALER_FIRE_RESIST;
        }
      }
      
      if (element == DamageData.DamageElement.Ice) {
        
        if (isAll) { return ArtifactAttribute.AttriubteType.INCREASE_ALL_ICE_RESIST; }
        
        switch (characterType) {
          case OtherGameDataController.CharacterType.Tank:
            return ArtifactAttribute.AttriubteType.INCREASE_TANK_ICE_RESIST;
          case OtherGameDataController.CharacterType.Berzerker:
            return ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_ICE_RESIST;
          case OtherGameDataController.CharacterType.Ranger:
            return ArtifactAttribute.AttriubteType.INCREASE_RANGER_ICE_RESIST;
          case OtherGameDataController.CharacterType.Healer:
            return ArtifactAttribute.AttriubteType.INCREASE_HEALER_ICE_RESIST;
        }
      }
      
      if (element == DamageData.DamageElement.Lightning) {
        
        if (isAll) { return ArtifactAttribute.AttriubteType.INCREASE_ALL_LIGHTNING_RESIST; }
        
        switch (characterType) {
          case OtherGameDataController.CharacterType.Tank:
            return ArtifactAttribute.AttriubteType.INCREASE_TANK_LIGHTNING_RESIST;
          case OtherGameDataController.CharacterType.Berzerker:
            return ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_LIGHTNING_RESIST;
          case OtherGameDataController.CharacterType.Ranger:
            return ArtifactAttribute.AttriubteType.INCREASE_RANGER_LIGHTNING_RESIST;
          case OtherGameDataController.CharacterType.Healer:
            return ArtifactAttribute.AttriubteType.INCREASE_HEALER_LIGHTNING_RESIST;
        }
      }
      
      if (element == DamageData.DamageElement.Nemesis) {
        
        if (isAll) { return ArtifactAttribute.AttriubteType.INCREASE_ALL_NEMESIS_RESIST; }
        
        switch (characterType) {
          case OtherGameDataController.CharacterType.Tank:
            return ArtifactAttribute.AttriubteType.INCREASE_TANK_NEMESIS_RESIST;
          case OtherGameDataController.CharacterType.Berzerker:
            return ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_NEMESIS_RESIST;
          case OtherGameDataController.CharacterType.Ranger:
            return ArtifactAttribute.AttriubteType.INCREASE_RANGER_NEMESIS_RESIST;
          case OtherGameDataController.CharacterType.Healer:
            return ArtifactAttribute.AttriubteType.INCREASE_HEALER_NEMESIS_RESIST;
        }
      }
      // Reached for an unmapped element or character, including when isAll is true. The fallback
      // is per-character and not an ALL type.
      return ArtifactAttribute.AttriubteType.INCREASE_TANK_FIRE_RESIST;
    }
    
    /// <summary>
    /// Rolls num attributes from the artifact's possible rolled attributes, each with quality 1 to
    /// 10 and a tier drawn by percentile. num must not be larger than possibleRolledAttributes,
    /// since types[i] indexes that shuffled copy and would throw past its end.
    /// </summary>
    public List<ArtifactSaveAttribute> getRolledAttributes(Artifact artifact, int num, int T1_ROLL, int T2_ROLL, int T3_ROLL) {
      List<ArtifactSaveAttribute> rolledAttributes = new List<ArtifactSaveAttribute>();
      List<int> types = new List<int>();
      
      // Copying the types as ints into a local list lets the shuffle reorder them without touching
      // the artifact's own list.
      foreach (ArtifactAttribute.AttriubteType possibleAttribute in artifact.possibleRolledAttributes) {
        types.Add((int)possibleAttribute);
      }
      
      // Taking entries 0 to num-1 of the shuffled list gives num different positions. The types
      // come out distinct unless possibleRolledAttributes itself has repeats.
      types.Shuffle();
      
      for (int i = 0; i < num; i++) {
        // This gives a roll from 1 to 100 inclusive.
        int rollRandom = UnityEngine.Random.Range(1, 101);
        ArtifactSaveAttribute randomAttribute = PlayerDataController.DeepClone(new ArtifactSaveAttribute());
        randomAttribute.attributeType = (ArtifactAttribute.AttriubteType)types[i];
        randomAttribute.addedType = ArtifactAttribute.AddedType.ROLL;
        randomAttribute.quality = UnityEngine.Random.Range(1, 10 + 1);
        int tier = 1;

        // The thresholds are cumulative, with T3 checked first. For example, with T3_ROLL 5 and
        // T2_ROLL 25, a roll of 3 gives tier 3, 20 gives tier 2 and 60 stays tier 1, so tier 2 has
        // a 20 percent chance. T2_ROLL at or below T3_ROLL removes tier 2.
        if (rollRandom <= T3_ROLL) {
          tier = 3;
        } else if (rollRandom <= T2_ROLL) {
          tier = 2;
        }
        
        randomAttribute.tier = tier;

        rolledAttributes.Add(randomAttribute);
      }
      return rolledAttributes;
    }
    
    /// <summary>
    /// Picks the attribute definitions flagged for one altar type's crafting, sorted by
    /// SortAttributesByTrioUnlockOrder. Orra reads OrraCrafting, Mevor reads MevorCrafting and any
    /// other value reads EdwinCrafting. The returned list is new, so sorting it leaves
    /// ATRM.AttributeData untouched.
    /// </summary>
    public List<ArtifactAttribute> getRelatedTrioCraftingAttributeByType(OtherGameDataController.DarkAltarType trioType, int highestFloor) {
        List<ArtifactAttribute> relatedAugmentationAttributes = new List<ArtifactAttribute>(ATRM.AttributeData.ArtifactAttributes).Where(x =>  trioType == OtherGameDataController.DarkAltarType.Orra ? x.OrraCrafting : (trioType == OtherGameDataController.DarkAltarType.Mevor ? x.MevorCrafting : x.EdwinCrafting)).ToList();
        relatedAugmentationAttributes.Sort(new Comparison<ArtifactAttribute>(SortAttributesByTrioUnlockOrder));
        return relatedAugmentationAttributes;
    }
    
    /// <summary>
    /// Item level starts at 1 and grows by LootTableManager's level value for the tier of each
    /// ROLL_BASE attribute. Other added types do not count, so a null list, an empty list or a list
    /// of only ROLL attributes gives 1.
    /// </summary>
    public int getREArtifactItemLevelByAttributes(List<ArtifactSaveAttribute> savedAttributes) {
        int itemLevel = 1;
        if (savedAttributes != null) {
            
            foreach (ArtifactSaveAttribute savedAttribute in savedAttributes) {
                    if (savedAttribute.addedType == ArtifactAttribute.AddedType.ROLL_BASE) {
                        itemLevel += LootTableManager.LTM.getItemLevelByAttribteTier(savedAttribute.tier);
                    }
            }
        }

        return itemLevel;
    }
    
    /// <summary>
    /// Copies type, added type, tier and quality into a new save attribute and appends it to the
    /// first save entry with a matching id. If no entry matches, nothing changes.
    /// </summary>
    public void addAttributes(int saveInfoId, ArtifactAttribute attribute) {
        foreach (var SaveData in PlayerDataController.PDM.currentPlayerData.ArtifactSaveData) {
            if (SaveData.savedArtifactId == saveInfoId) {
                
                ArtifactSaveAttribute a = new ArtifactSaveAttribute();
                a.attributeType = attribute.attributeType;
                a.addedType = attribute.addedType;
                a.tier = attribute.tier;
                a.quality = attribute.quality;
                
                SaveData.SaveAttributes.Add(a);
                // Returning right away makes sure that only one save entry receives the attribute,
                // even if ids repeat.
                return;
            }
        }
    }
    
    /// <summary>
    /// Replaces the matching entry's list with a new list, existing attributes first and then the
    /// new ones. Union drops entries equal under ArtifactSaveAttribute's default equality, and that
    /// includes duplicates already in the existing list.
    /// </summary>
    public void addAllAugAttributes(int saveInfoId, List<ArtifactSaveAttribute> attributes) {
        foreach (var SaveData in PlayerDataController.PDM.currentPlayerData.ArtifactSaveData) {
            if (SaveData.savedArtifactId == saveInfoId) {
                SaveData.SaveAttributes = SaveData.SaveAttributes.Union(attributes).ToList();
                return;
            }
        }
    }
    
    /// <summary>
    /// Removes up to three unlocked augmentation attributes from the save entry. Locked
    /// augmentations and all other added types stay.
    /// </summary>
    public void removeAllUnlockedAugmentationAttributes(int saveInfoId) {
        int maxTrio = 3;
        // Each pass removes at most one item and breaks at once, because going on with a foreach
        // over a List after Remove throws. The outer loop of three is what allows up to three
        // removals.
        for (int i = 0; i < maxTrio; i++) {
            foreach (ArtifactSaveAttribute savedAttribute in PlayerDataController.PDM.getArtifactSaveInfoById(saveInfoId).SaveAttributes) {
                if (savedAttribute.addedType == ArtifactAttribute.AddedType.AUGMENTATION && !savedAttribute.isLocked) {
                    PlayerDataController.PDM.getArtifactSaveInfoById(saveInfoId).SaveAttributes.Remove(savedAttribute);
                    break;
                }
            }
        }
    }
    
    /// <summary>
    /// Rebuilds the save entry's attribute list and keeps every non-augmentation attribute. With
    /// removeAll false, only augmentations of the given type are dropped. With removeAll true,
    /// every augmentation is dropped whatever its type or isLocked flag.
    /// </summary>
    public void removeAugmentationAttribute(int saveInfoId, ArtifactAttribute.AttriubteType attributeType, bool removeAll = false) {
        List<ArtifactSaveAttribute> NewList = new List<ArtifactSaveAttribute>();
        
        foreach (ArtifactSaveAttribute savedAttribute in PlayerDataController.PDM.getArtifactSaveInfoById(saveInfoId).SaveAttributes) {
            if (savedAttribute.addedType != ArtifactAttribute.AddedType.AUGMENTATION) {
                NewList.Add(savedAttribute);
            } else if(!removeAll && savedAttribute.attributeType != attributeType) {
                NewList.Add(savedAttribute);
            }
        }
        
        // Assigning a new list, rather than removing during the loop, avoids changing the
        // collection while it is being enumerated.
        PlayerDataController.PDM.getArtifactSaveInfoById(saveInfoId).SaveAttributes = NewList;
    }
    
    /// <summary>
    /// Returns a random augmentable attribute whose type is not excluded, as an AUGMENTATION with
    /// the given tier and a quality of 1 to 10. It returns null when no attribute is augmentable or
    /// every candidate is excluded.
    /// </summary>
    public ArtifactAttribute getRandomAugmentationAttribute(int tier, List<Enum> excludedAttributes) {
        List<ArtifactAttribute> augmentations = getPossibleAugmentation();
        
        augmentations.Shuffle();
        foreach (var attribute in augmentations) {
            // excludedAttributes holds boxed enums, and Contains matches a candidate only when
            // both its enum type and its value are equal.
            if (!excludedAttributes.Contains(attribute.attributeType)) {
                // The deep clone lets tier, quality and addedType be set without changing the
                // shared definition in ATRM.AttributeData.
                ArtifactAttribute attributeClone = PlayerDataController.DeepClone(attribute);
                attributeClone.tier = tier;
                attributeClone.quality = UnityEngine.Random.Range(1, 11);
                attributeClone.addedType = ArtifactAttribute.AddedType.AUGMENTATION;
                return attributeClone;
            }
        }
        
        return null;
    }
    
    /// <summary>
    /// Each call builds a fresh filtered list, so a caller that shuffles it leaves the attribute
    /// data's own order unchanged.
    /// </summary>
    public List<ArtifactAttribute> getPossibleAugmentation() {
        var augmentationArtifactAttributes = new List<ArtifactAttribute>(ATRM.AttributeData.ArtifactAttributes).Where(x => x.isAugmentable).ToList();
        return augmentationArtifactAttributes;
    }
    
    /// <summary>
    /// Strips MUTATION entries from enhancementAttr, not from SaveAttributes. Unlike addAttributes,
    /// it does not stop at the first match, so every save entry with this id is filtered.
    /// </summary>
    public void removeMutationBySaveId(int artifactSaveId) {
        foreach (var SaveData in PlayerDataController.PDM.currentPlayerData.ArtifactSaveData) {
            if (SaveData.savedArtifactId == artifactSaveId) {
                SaveData.enhancementAttr = SaveData.enhancementAttr.Where(attr => attr.addedType != ArtifactAttribute.AddedType.MUTATION).ToList();
            }
        }
    }
}
