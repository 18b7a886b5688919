/*
 * Holds a single persistent MonoBehaviour that carries inspector-assigned sprites, element colour
 * strings and border colours, together with static helpers that turn raw game stats into values
 * for display. Awake registers the first instance in GDM and keeps it across scene loads, so
 * anything reading GDM gets that one object. Most static getters take fractional stats such as
 * baseBlockChanceTank or expMulti and round them to two decimals, often after scaling them to
 * percentages. The heal-crit helpers and expGrowth also read PlayerDataController.PDM and the
 * current scene's BattleManager, so those must already be set up when these helpers are called.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public partial class OtherGameDataController : MonoBehaviour
{

	/// <summary>
	/// Stays null until an instance runs Awake, and is only ever assigned in
	/// MakeThisTheOnlyGameManager.
	/// </summary>
	public static OtherGameDataController GDM;
	public int currentDarkAltarFloor = 1;

	public Sprite BtnSelectedBkg;
	public Sprite BtnUnSelectedBkg;
    public Sprite DruidClassIcon;
    public Sprite PriestClassIcon;
    public Sprite OccultistClassIcon;
    public Sprite LockIcon;
    public Sprite crystalTexture;
    public Sprite chaosCrystalTexture;
    public Sprite PhysicalElementTexture;
    public Sprite fireElementTexture;
    public Sprite iceElementTexture;
    public Sprite lightningElementTexture;
    public Sprite NemesisElementTexture;
    /// <summary>
    /// Element colour strings that getDamageTextColorByElementType hands back unchanged, one for
    /// each damage element.
    /// </summary>
    public string PhysicalElementColor;
    public string FireElementColor;
    public string IceElementColor;
    public string LightningElementColor;
    public string NemesisElementColor;
    public string HealpowerAttributeColor;
    public string TalentLevelColor;
    public GameObject PS_Player_Shielded;
    public Sprite skillBorder;
    public Sprite SpiritFormIcon;
    public Sprite TankIcon;
    public Sprite StunnedIcon;
    public Sprite DayEnvironmentIcon;
    public Sprite NightEnvironmentIcon;
    public Sprite ManaVoidIcon;
   public Sprite NullMagicIcon;
    public Sprite SoulRevengeIcon;
    public Sprite GumpEyeItemIcon;
    public Sprite ShockEffectIcon;
    public Sprite ElectrifyEffectIcon;
    public Sprite RampageEffectIcon;
    public Sprite EdgeOfEternityIcon;
    public Sprite SwapIcon;

    public Color buffBorderColor = new Color32(109, 255, 116, 255);
    public Color buffBorderColorUnNegatable = new Color32(255, 0, 222, 255);
   public Color debuffBorderColor = new Color32(245, 255, 13, 255);
   public Color debuffBorderColor_CANNOTDISPEL = new Color32(255, 51, 51, 255);
   public Color talentbkgNormalColor = new Color32(104, 94, 85, 100);
   public Color talentTextNormalColor = new Color32(9, 9, 9, 100);

    private float S_SP_Mulit_N=0.2f;
    private float S_SP_Mulit_B=0.4f;
    private float S_SP_Mulit_I=0.7f;

    private float L_SP_Mulit_N=0.3f;
    private float L_SP_Mulit_B=0.6f;
    private float L_SP_Mulit_I=1.5f;

    /// <summary>
    /// Reads and writes go straight to the operating system clipboard through
    /// GUIUtility.systemCopyBuffer.
    /// </summary>
    public static string Clipboard
    {
        get { return GUIUtility.systemCopyBuffer; }
        set { GUIUtility.systemCopyBuffer = value; }
    }
    /// <summary>
    /// Merges by key. If an entry with the same key exists, its num grows and the method returns;
    /// otherwise a new object copying key and num is appended, so the caller's instance is never
    /// stored. Example: an existing entry (X, 3) plus an incoming (X, 2) becomes (X, 5).
    /// </summary>
    public static void AddMatToMaterialAcquired(MaterialAcquiredData newMatAcquiredata)
    {
        foreach (MaterialAcquiredData item in materialAcquired)
        {
            if (newMatAcquiredata.key == item.key)
            {
                item.num = item.num + newMatAcquiredata.num;
                return;
            }
        }
        MaterialAcquiredData m_matData = new MaterialAcquiredData();
        m_matData.key = newMatAcquiredata.key;
        m_matData.num = newMatAcquiredata.num;

        materialAcquired.Add(m_matData);
    }

    
	/// <summary>
	/// Any element not matched below falls back to the physical colour.
	/// </summary>
	public string getDamageTextColorByElementType(DamageData.DamageElement element)
	{
        if (element == DamageData.DamageElement.Physical)
        {
            return PhysicalElementColor;
        }
        else if (element == DamageData.DamageElement.Fire)
		{
			return FireElementColor;
		}
		else if (element == DamageData.DamageElement.Ice)
		{
			return IceElementColor;
		}
		else if (element == DamageData.DamageElement.Lightning)
		{
			return LightningElementColor;
		}
		else if (element == DamageData.DamageElement.Nemesis)
		{
			return NemesisElementColor;
		}

        return PhysicalElementColor;
    }

	/// <summary>
	/// Elements that are not matched fall back to the label "Physical".
	/// </summary>
	public string getElementTextByElementType(DamageData.DamageElement element)
	{
        if (element == DamageData.DamageElement.Physical)
        {
            return "Physical";
        }
        else if (element == DamageData.DamageElement.Fire)
		{
			return "Fire";
		}
		else if (element == DamageData.DamageElement.Ice)
		{
			return "Ice";
		}
		else if (element == DamageData.DamageElement.Lightning)
		{
			return "Lightning";
		}
		else if (element == DamageData.DamageElement.Nemesis)
		{
			return "Nemesis";
		}

        return "Physical";
    }

    /// <summary>
    /// Turns a fraction into a percentage rounded to two decimals, and non-positive values give 0.
    /// Example: 0.25678 becomes 25.678, then 2567.8, which rounds to 2568 and ends as 25.68.
    /// </summary>
    public static float getTotalTankBlockChance()
    {
        if (baseBlockChanceTank <= 0)
        {
            return 0f;
        }
        float value = baseBlockChanceTank * 100;
        return (Mathf.Round((value * 100.0f)) / 100.0f);
    }

    /// <summary>
    /// Same fraction-to-percentage rounding as getTotalTankBlockChance, applied to the ranger dodge
    /// stat.
    /// </summary>
    public static float getTotalRangerDodgeChance()
    {
        if (baseDodgeChanceRanger <= 0)
        {
            return 0f;
        }
        float value = baseDodgeChanceRanger * 100;
        return (Mathf.Round((value * 100.0f)) / 100.0f);
    }

    /// <summary>
    /// Same rounding pattern, applied to the berzerker block stat.
    /// </summary>
    public static float getTotalBerzerkerBlockChance()
    {
        if (baseBlockChanceBerzerker <= 0)
        {
            return 0f;
        }
        float value = baseBlockChanceBerzerker * 100;
        return (Mathf.Round((value * 100.0f)) / 100.0f);
    }

    /// <summary>
    /// Same rounding pattern, applied to the ranger block stat.
    /// </summary>
    public static float getTotalRangerBlockChance()
    {
        if (baseBlockChanceRanger <= 0)
        {
            return 0f;
        }
        float value = baseBlockChanceRanger * 100;
        return (Mathf.Round((value * 100.0f)) / 100.0f);
    }

    /// <summary>
    /// Same rounding pattern, applied to the healer block stat.
    /// </summary>
    public static float getTotalHealerBlockChance()
    {
        if (baseBlockChanceHealer <= 0)
        {
            return 0f;
        }
        float value = baseBlockChanceHealer * 100;
        return (Mathf.Round((value * 100.0f)) / 100.0f);
    }

    /// <summary>
    /// During a battle with OMEN equipped, each point of average ice resist adds 0.002 to crit
    /// chance, and negative resist counts as zero. The total is capped at 1. Example: resist 50
    /// adds 0.1, so a base of 0.95 gives 1.05, which is capped to 1.
    /// </summary>
    public static float getHealSpellCritChance()
    {
        float extra = 0f;
        // Unity's bool conversion treats a missing BattleManager as false, so outside battle no
        // bonus applies.
        BattleManager currentBattle = UtilsManager.getCurrentSceneBattleManager();
        if (currentBattle && PlayerDataController.PDM.isArtifactEquipped("OMEN"))
        {
            float iceResist = currentBattle.getAverageResistByElement(DamageData.DamageElement.Ice);
            if (iceResist <= 0)
            {
                iceResist = 0f;
            }
            extra += (iceResist * 0.2f/100f);
        }
        
        float hsc = healSpellCritChance + extra;
        return hsc >= 1f ? 1f : hsc;
    }

    /// <summary>
    /// Works like getHealSpellCritChance, but uses lightning resist at 0.008 per point and applies
    /// no cap. Example: resist 25 adds 0.2 to the multiplier.
    /// </summary>
    public static float getHealSpellCritMulti()
    {
        float extra = 0f;
        BattleManager currentBattle = UtilsManager.getCurrentSceneBattleManager();
        if (currentBattle && PlayerDataController.PDM.isArtifactEquipped("OMEN"))
        {
            float lightningResist = currentBattle.getAverageResistByElement(DamageData.DamageElement.Lightning);
            if (lightningResist <= 0)
            {
                lightningResist = 0f;
            }
            extra += (lightningResist * 0.8f / 100f);
        }

        return healSpellCritMulti + extra;
    }

    /// <summary>
    /// Rounds to two decimals, for example 1.256 becomes 1.26.
    /// </summary>
    public static float getexpMulti()
    {
        return (Mathf.Round((expMulti * 100.0f)) / 100.0f);
    }

    /// <summary>
    /// Scales the rounded multiplier to a percentage, for example 1.26 becomes 126.
    /// </summary>
    public static float getexpMultiText()
    {
        float value = getexpMulti() * 100;
        return (Mathf.Round((value * 100.0f)) / 100.0f);
    }

    public static float getgoldMulti()
    {
        return (Mathf.Round((goldMulti * 100.0f)) / 100.0f);
    }

    public static float getgoldMultiText()
    {
        float value = getgoldMulti() * 100;
        return (Mathf.Round((value * 100.0f)) / 100.0f);
    }

    public static float getdropRateMulti()
    {
        return (Mathf.Round((dropRateMulti * 100.0f)) / 100.0f);
    }

    public static float getdropRateMultiText()
    {
        float value = getdropRateMulti() * 100;
        return (Mathf.Round((value * 100.0f)) / 100.0f);
    }

    /// <summary>
    /// The getter builds the factor from game mode: 1.169 by default, 1.157 for Hardcore and 1.14
    /// for Explorer. From level 85 on it adds (level - 84) * expGrowthAfter85, so level 85 adds one
    /// step and level 90 adds six.
    /// </summary>
    public static float expGrowth {

        get
        {
            float gFactor =1.169f;
            if (PlayerDataController.PDM.currentPlayerData.gameMode == PlayerData.GameMode.Hardcore)
            {
                gFactor = 1.157f;
            }
            else if (PlayerDataController.PDM.currentPlayerData.gameMode == PlayerData.GameMode.Explorer){
                gFactor = 1.14f;
            }

            if(PlayerDataController.PDM.currentPlayerData.currentLevel >= 85)
            {
                gFactor += (PlayerDataController.PDM.currentPlayerData.currentLevel - 84) * expGrowthAfter85;
            }

            return gFactor;
        } 
        // Writes only m_expGrowth and skips the write when the value is unchanged.
        set {
            if (m_expGrowth == value)
                return;
            m_expGrowth = value;
           
        }
    }

    /// <summary>
    /// Turns the aura effectiveness fraction into a percentage with two decimals.
    /// </summary>
    public static float getAuraEffectiveiText()
    {
        float value = AllAuraEffectiveness*100;
        return (Mathf.Round((value * 100.0f)) / 100.0f);
    }

    /// <summary>
    /// Returns the reciprocal of AuraManaReudctionPercent rounded to two decimals, for example 0.8
    /// gives 1.25. A value of zero gives float infinity rather than an exception.
    /// </summary>
    public static float getTotalAuraManaReudctionPercent()
    {
        float value = 1*(1/AuraManaReudctionPercent);
        return (Mathf.Round((value * 100.0f)) / 100.0f);
    }

    /// <summary>
    /// The result equals the current SACRIFICE talent level, because extra is always zero.
    /// </summary>
    public static int getTotalSacrificedTalents()
    {
        int extra = 0;
        int baseNumOfSacrificeTalents= PlayerDataController.PDM.getTalentCurrentLevel("SACRIFICE") + extra;
        
        return baseNumOfSacrificeTalents;
    }

    void Awake()
	{
	 MakeThisTheOnlyGameManager();
	}

	/// <summary>
	/// The first instance survives scene loads. Any later instance destroys its own GameObject, and
	/// a repeat call on the registered instance does nothing.
	/// </summary>
	void MakeThisTheOnlyGameManager()
	{
		
		if (GDM == null)
		{
			DontDestroyOnLoad(this.gameObject);
			GDM = this;
		}
		else if (GDM != this)
		{
			Destroy(this.gameObject);
		}
 	}

    /// <summary>
    /// Uncommon and any rarity not matched below share UncommonColor.
    /// </summary>
    public static Color32 getArtifactColorbyRarity(Artifact.RarityType rarity)
    {
        if(rarity == Artifact.RarityType.Uncommon)
        {
            return OtherGameDataController.UncommonColor;
        }else if (rarity == Artifact.RarityType.Rare)
        {
            return OtherGameDataController.RareColor;
        }
        else if (rarity == Artifact.RarityType.Epic)
        {
            return OtherGameDataController.EpicColor;
        }else if (rarity == Artifact.RarityType.Legendary)
        {
            return OtherGameDataController.LegendaryColor;
        }
        return OtherGameDataController.UncommonColor;
    }

    /// <summary>
    /// Each branch returns fixed colours with alpha 197. A rarity that is not matched gets a
    /// separate green that differs from the Uncommon shade.
    /// </summary>
    public static Color32 getArtifactShineColorbyRarity(Artifact.RarityType rarity)
    {
        if (rarity == Artifact.RarityType.Uncommon)
        {
            return new Color32(13,96,17,197);
        }
        else if (rarity == Artifact.RarityType.Rare)
        {
            return new Color32(35,65,124, 197);
        }
        else if (rarity == Artifact.RarityType.Epic)
        {
            return new Color32(98,22,114, 197);
        }
        else if (rarity == Artifact.RarityType.Legendary)
        {
            return new Color32(107, 69, 20, 197);
        }
        return new Color32(17, 144, 22, 197);
    }

    /// <summary>
    /// Rare and Epic reuse their frame colours, while Uncommon and Legendary have their own text
    /// colours. A rarity that is not matched falls back to UncommonColor, not UncommonTextColor.
    /// </summary>
    public static Color32 getArtifactTextColorbyRarity(Artifact.RarityType rarity)
    {
        if (rarity == Artifact.RarityType.Uncommon)
        {
            return OtherGameDataController.UncommonTextColor;
        }
        else if (rarity == Artifact.RarityType.Rare)
        {
            return OtherGameDataController.RareColor;
        }
        else if (rarity == Artifact.RarityType.Epic)
        {
            return OtherGameDataController.EpicColor;
        }
        else if (rarity == Artifact.RarityType.Legendary)
        {
            return OtherGameDataController.LegendaryTextColor;
        }
        return OtherGameDataController.UncommonColor;
    }
}
