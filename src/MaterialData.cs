/*
 * Data types for the material catalogue parsed from JSON. MaterialData carries the array of
 * StackableMaterial entries and a runtime key map, MaterialAttributes describes one attribute that
 * a socketed material grants, and StackableMaterial holds a material's settings together with
 * events. The events stay empty until MaterialDataController subscribes handlers by key. The
 * public wrapper methods raise them and fall back to an empty list or 0 when nothing is
 * subscribed, so callers need no null checks.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.UI;


// GameObject materialData

// Game Launch, setup the materialData
// Script to stick on empty object
// Manager scripts that stores the materialData


[Serializable]
public class MaterialData
{
    /// <summary>
    /// Filled by JsonUtility from the catalogue file.
    /// </summary>
    public StackableMaterial[] Materials;

    /// <summary>
    /// JsonUtility does not serialize Dictionary fields, so this map is filled in code after
    /// parsing. The initializer gives the loader an empty map to add to.
    /// </summary>
    public Dictionary<string, StackableMaterial> materialsMap = new Dictionary<string, StackableMaterial>();
}

[Serializable]
public class MaterialAttributes
{ 
    /// <summary>
    /// One entry in a socket list. When the gem or rune is applied or described, number is passed
    /// as the value override, and refId, preText and postText are copied onto the base attribute.
    /// </summary>
    public ArtifactAttribute.AttriubteType attriubteType;
    public float number;
    public bool isNegative;
    public string refId = string.Empty;
    public string preText = string.Empty;
    public string postText = string.Empty;
}

[Serializable]
public class StackableMaterial
{
    /// <summary>
    /// Each event below has a matching wrapper method that raises it only when a handler is
    /// attached.
    /// </summary>
    public delegate void OnEquipEventHandler(StackableMaterial material, Artifact artifact);
    public event OnEquipEventHandler OnEquip;


    public delegate List<string> OnGetDescriptionEventHandler(StackableMaterial material);
    public event OnGetDescriptionEventHandler OnGetDescription;



    public delegate void OnSkillUseEventHandler(StackableMaterial material, Skill skill);
    public event OnSkillUseEventHandler OnSkillUse;

    public delegate int OnGetNumNeededForSkillEventHandler(StackableMaterial material, Skill skill);
    public event OnGetNumNeededForSkillEventHandler OnGetNumNeededSkill;



    public delegate void OnArtifactUseEventHandler(StackableMaterial material, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute);
    public event OnArtifactUseEventHandler OnArtifactUse;

    public delegate int OnGetNumNeededEventHandler(StackableMaterial material, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute);
    public event OnGetNumNeededEventHandler OnGetNumNeeded;


    public enum MaterialType
    {
        CURRENCY,
        TAROTCARD,
        JEWEL,
        RUNE,
        OTHER,
        KEY
    }


    public string Name;

    public string Key;

    public string Description = string.Empty;

    public string ImgResourcePath = "Image/Materials/";


    //For serialization of sprite loading
    private Sprite m_Icon;
    /// <summary>
    /// With useImgResourcePath set, the getter loads a sprite from ImgResourcePath followed by Key
    /// on every read and ignores whatever the setter stored. Otherwise it returns the stored
    /// sprite. Example: the default path with Key GOLD loads "Image/Materials/GOLD".
    /// </summary>
    public Sprite Icon
    {
        set
        {
            if (m_Icon == value)
                return;

            m_Icon = value;
        }
        get
        {
            if (useImgResourcePath)
            {
                return SpriteManager.loadSpriteFromResource(string.Format("{0}{1}", ImgResourcePath, Key));
            }


            return m_Icon;
        }
    }

    // For drop rate
    public bool useImgResourcePath;
    public MaterialType materialType;
    public float monsterLevelMIN;
    public float monsterLevelMAX = 999999f;
    /// <summary>
    /// -1 means no cap. MaterialDataController.acquireMaterial clamps owned amounts to this value
    /// only when it is not -1.
    /// </summary>
    public int maximumStack = -1;
    public float dropWeight;
    public float scale = 4f;
    public float rigidBodyX = 0.2f;
    public float rigidBodyY = 0.2f;

    public bool onlyDropsInHoK = false;
    public bool isDroppable = true;
    public bool isSellable = true;
    public bool isUpgradeable = false;
    public int upgradeCount = 5;
    public string upgradedMatKey = string.Empty;
    public string TarotCardAcquireDescription = string.Empty;
    public int sellGold = 100;

    /// <summary>
    /// Socket attribute lists. Gem handlers pick the weapon, armor or accessory list by the
    /// artifact's slot type; rune handlers use allSocketAttributes. The lists default to empty
    /// arrays, so loops over them do nothing.
    /// </summary>
    public MaterialAttributes[] weaponSocketAttributes = new MaterialAttributes[] { };
    public MaterialAttributes[] armorSocketAttributes = new MaterialAttributes[] { };
    public MaterialAttributes[] accSocketAttributes = new MaterialAttributes[] { };
    public MaterialAttributes[] allSocketAttributes = new MaterialAttributes[] { };

    public void Equip(StackableMaterial material, Artifact artifact)
    {
        if (OnEquip != null)
        {
            OnEquip(material, artifact);
        }
    }

    /// <summary>
    /// Returns an empty list when no handler is attached. If several are attached, C# returns the
    /// result of the last one invoked.
    /// </summary>
    public List<string> GetDescriptionEventHandler(StackableMaterial material)
    {
        if (OnGetDescription != null)
        {
            return OnGetDescription(material);
        }

        return new List<string>();
    }

    public void SkillUse(StackableMaterial material, Skill skill)
    {
        if (OnSkillUse != null)
        {
            OnSkillUse(material, skill);
        }
    }

    public int GetNumNeededSkillUpgrade(StackableMaterial material, Skill skill)
    {
        if (OnGetNumNeededSkill != null)
        {
            return OnGetNumNeededSkill(material, skill);
        }

        return 0;
    }



    /// <summary>
    /// artifactSaveAttribute is taken by ref, but the event receives its current value. A handler
    /// can therefore change fields of that object, but cannot replace the caller's variable.
    /// </summary>
    public void ArtifactUse(StackableMaterial material, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ref ArtifactSaveAttribute artifactSaveAttribute)
    {
        if (OnArtifactUse != null)
        {
            OnArtifactUse(material, artifact, artifactSaveInfo, artifactAttribute, artifactSaveAttribute);
        }
    }

    /// <summary>
    /// Returns 0 when nothing is subscribed. artifactSaveAttribute defaults to null for callers
    /// that have none.
    /// </summary>
    public int GetNumNeeded(StackableMaterial material, Artifact artifact, ArtifactSaveInfo artifactSaveInfo, ArtifactAttribute artifactAttribute, ArtifactSaveAttribute artifactSaveAttribute = null)
    {
        if (OnGetNumNeeded != null)
        {
            return OnGetNumNeeded(material, artifact, artifactSaveInfo, artifactAttribute, artifactSaveAttribute);
        }

        return 0;
    }

}
