/*
 * Serializable achievement definitions, loaded as an AchievementData array, each carrying display
 * text, unlock and color-shift settings and a list of stat bonuses. An Achievement exposes three
 * events. Equip raises OnEquip and then applies each stat bonus through AttributesManager.ATRM.
 * Redeem only raises OnRedeem. GetProgress asks the OnGetProgress subscriber for a value.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

[System.Serializable]
public class AchievementData
{
    public Achievement[] Achievements;
}

[System.Serializable]
public class AchievementAttribute
{
    public ArtifactAttribute.AttriubteType attriubteType;
    public float number;
    public bool isNegative;
    public string refId = string.Empty;
    public string preText = string.Empty;
    public string postText = string.Empty;
}

[System.Serializable]
public class Achievement
{
    /// <summary>
    /// Progress handlers return a float, so a subscriber computes the value that GetProgress passes
    /// back.
    /// </summary>
    public delegate float OnGetProgressEventHandler(Achievement achievement);
    public delegate void OnEquipEventHandler(Achievement achievement);
    public delegate void OnRedeemEventHandler(Achievement achievement);

    public event OnEquipEventHandler OnEquip;
    public event OnRedeemEventHandler OnRedeem;
    public event OnGetProgressEventHandler OnGetProgress;

    public Achievement.AchievementIconType iconType;
    public AchievementType type;
    public string Key = string.Empty;
    public AchievementMicroCopy[] microCopy = new AchievementMicroCopy[0];
    public int sortOrder = 1;
    public string AchievementName = string.Empty;
    public string AchievementDescription = string.Empty;
    public string AchievementRewardDescOverride = string.Empty;
    public string AchievementBonusDescription = string.Empty;
    public Sprite icon;
    public GameObject gameObject;
    public bool deleted;
    public bool isDungeon;
    public int levelId = -99;
    public float timeReq = 60f;
    public bool redemable;
    public bool hasBackFillCheck;
    public bool unlockFlag;

    public bool hasColorShift;
    public float _Alpha = 1f;
    public float _Tolerance = 1f;
    public float _HueShift = 180f;
    public float _Saturation = 1f;
    public float _ValueBrightness = 1f;
    public Color _Color = new Color(0f, 1f, 1f, 1f);

    public AchievementAttribute[] AchievementAttributes = new AchievementAttribute[0];

    public enum AchievementIconType 
    { 
        General,
        Growth,
        Combat,
        Time,
        Special,
        Survival,
        Crafting,
        Mastery
    }

    public enum AchievementMicroCopy
    {
        Perfect,
        Chaos,
        Special
    }

    public enum AchievementType
    {
        Level,
        Mastery,
        Bone_Knight,
        Gump,
        Iqsior,
        Solaria_Lunaria,
        Septius,
        Despair,
        Cassandra,
        Norrix,
        Tolmon,
        Mirror,
        Grunzar,
        Izki,
        Sargaris,
        Droto,
        Atiel,
        Arney_Brney,
        Mump,
        Zix,
        Gorl,
        Clara,
        Beezt,
        Retsu,
        Volkan,
        Raldon,
        Sid,
        Thogg_Mhogg,
        Lom,
        Rusherrox,
        Aurdon,
        Sedok,
        Ignatius,
        The_Trio,
        Midnight_Zone,
        Hardcore,
        Keto,
        Other
    }

    /// <summary>
    /// Events fire on this instance, but the bonuses come from the achievement argument.
    /// </summary>
    public void Equip(Achievement achievement)
    {
        if (OnEquip != null)
            OnEquip(achievement);
        // The argument's attribute array is copied to a list; an empty array applies nothing after
        // OnEquip has run.
        List<AchievementAttribute> AchievementAttributes = achievement.AchievementAttributes.ToList();
        if (AchievementAttributes.Count > 0)
        {
            foreach (AchievementAttribute achAtt in AchievementAttributes)
            {
                // Each bonus starts from the base attribute of its type, is tagged with the
                // entry's refId, and is applied as STAND_ALONE with the entry's number as its
                // amount.
                ArtifactAttribute aa = AttributesManager.ATRM.getBaseAttributByType(achAtt.attriubteType);

                aa.refId = achAtt.refId;
                AttributesManager.ATRM.applyAttributBonustoChar(aa, 10, 1, true, false, null, null, null, ArtifactAttribute.AddedType.STAND_ALONE, achAtt.number);
            }
        }

    }

    public void Redeem(Achievement achievement)
    {
        if (OnRedeem != null)
            OnRedeem(achievement);
    }

    /// <summary>
    /// With several subscribers, a multicast delegate returns only the last handler's value. With
    /// none, progress is 0.
    /// </summary>
    public float GetProgress(Achievement achievement)
    {
        if (OnGetProgress != null)
            return OnGetProgress(achievement);
        else
            return 0;
    }
}
