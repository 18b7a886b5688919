/*
 * Holds the game's shared tuning values and session state as public static fields on a partial
 * MonoBehaviour, so any code can read or write them without an instance and one copy exists for
 * the whole process. A static formatter turns a number of seconds into display text for a fixed
 * set of layout strings. The fields cover run results, per-class base stats and multipliers in
 * four nearly identical blocks for Tank, Berzerker, Ranger and Healer, skill and boss modifiers,
 * display colours, and string keys. After the class come a list shuffle extension, an enum value
 * helper and three serializable save records.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class OtherGameDataController : MonoBehaviour
{


    /// <summary>
    /// Picks a layout by exact, case-sensitive match of format against the case labels, then splits
    /// the seconds into minutes, seconds and a fraction. Each part is floored before formatting, so
    /// nothing rounds up: 59.999 under "00.00" gives floor 59 and floor(5999.9 % 100) = 99, printed
    /// "59:99" rather than "60:00".
    /// </summary>
    public static string convertFloatToTime(float toConvert, string format)
    {
        // Zero and negative inputs stop here with the literal "none", so the modulo arithmetic
        // below only sees positive values, where % returns a non-negative remainder.
        if (toConvert <= 0)
        {
            return "none";
        }
        switch (format)
        {
            // In the seconds-only layouts, % 60 discards whole minutes and a colon separates
            // seconds from the fraction. The tenths digit is floor((t * 10) % 10). For 75.25 that
            // gives 15 and floor(752.5 % 10) = 2, printed "15:2".
            case "00.0":
                return String.Format("{0:00}:{1:0}",
      (Mathf.Floor(toConvert) % 60),
      (Mathf.Floor((toConvert * 10) % 10)));
            // Same arithmetic as "00.0", but "#0" does not pad. 5.5 prints "5:5" here, while
            // "00.0" prints "05:5".
            case "#0.0":
                return String.Format("{0:#0}:{1:0}",
       (Mathf.Floor(toConvert) % 60),
       (Mathf.Floor((toConvert * 10) % 10)));
            // Hundredths come from (t * 100) % 100. For 3.125 that is 312.5 % 100 = 12.5, floored
            // to 12, printed "03:12".
            case "00.00":
                return String.Format("{0:00}:{1:00}",
              (Mathf.Floor(toConvert) % 60),
              (Mathf.Floor((toConvert * 100) % 100)));
            // Milliseconds are shown as three padded digits. For 3.125 that is 3125 % 1000 = 125,
            // printed "03:125".
            case "00.000":
                return String.Format("{0:00}:{1:000}",
  (Mathf.Floor(toConvert) % 60),
  (Mathf.Floor((toConvert * 1000) % 1000)));
            // Seconds are already below 60 after % 60, so "#00" and "00" always print two digits
            // and this matches "00.000": 3.125 gives "03:125".
            case "#00.000":
                return String.Format("{0:#00}:{1:000}",
              (Mathf.Floor(toConvert) % 60),
              (Mathf.Floor((toConvert * 1000) % 1000)));
            // In the minute layouts, minutes are floor(t / 60) with no upper cap and seconds are
            // floor(t) % 60. 125 gives 2 and 5, printed "2:05". 3725 gives "62:05", because hours
            // are never split out.
            case "#0:00":
                return String.Format("{0:#0}:{1:00}",
  (Mathf.Floor(toConvert / 60)),
  (Mathf.Floor(toConvert) % 60));
            // Pads minutes to at least two digits. 125 prints "02:05", while 6000 prints "100:00"
            // because padding never truncates.
            case "#00:00":
                return String.Format("{0:#00}:{1:00}",
  (Mathf.Floor(toConvert / 60)),
  (Mathf.Floor(toConvert) % 60));
            // Adds a tenths digit after a dot. 75.25 gives minutes 1, seconds 15 and floor(752.5 %
            // 10) = 2, printed "1:15.2".
            case "0:00.0":
                return String.Format("{0:0}:{1:00}.{2:0}",
              (Mathf.Floor(toConvert / 60)),
              (Mathf.Floor(toConvert) % 60),
              (Mathf.Floor((toConvert * 10) % 10)));
            // "#0" still prints a single 0 when there are no whole minutes, so for every positive
            // input this matches "0:00.0": 30.5 gives "0:30.5".
            case "#0:00.0":
                return String.Format("{0:#0}:{1:00}.{2:0}",
              (Mathf.Floor(toConvert / 60)),
              (Mathf.Floor(toConvert) % 60),
              (Mathf.Floor((toConvert * 10) % 10)));
  
            // Hundredths variant. 75.25 gives 1, 15 and 7525 % 100 = 25, printed "1:15.25".
            case "0:00.00":
                return String.Format("{0:0}:{1:00}.{2:00}",
              (Mathf.Floor(toConvert / 60)),
              (Mathf.Floor(toConvert) % 60),
              (Mathf.Floor((toConvert * 100) % 100)));
            case "#0:00.00":
                return String.Format("{0:#0}:{1:00}.{2:00}",
       (Mathf.Floor(toConvert / 60)),
       (Mathf.Floor(toConvert) % 60),
       (Mathf.Floor((toConvert * 100) % 100)));
            // Millisecond variant. 61.5 gives 1, 1 and 61500 % 1000 = 500, printed "1:01.500".
            case "0:00.000":
              return String.Format("{0:0}:{1:00}.{2:000}",
            (Mathf.Floor(toConvert / 60)),
            (Mathf.Floor(toConvert) % 60),
            (Mathf.Floor((toConvert * 1000) % 1000)));
            case "#0:00.000":
                return String.Format("{0:#0}:{1:00}.{2:000}",
              (Mathf.Floor(toConvert / 60)),
              (Mathf.Floor(toConvert) % 60),
              (Mathf.Floor((toConvert * 1000) % 1000)));
        }
        // Reached when format matches no case label, including a null format. A switch on a null
        // string falls through without throwing, so the caller gets the text "error" instead of an
        // exception.
        return "error";
    }

    public static float SAVE_COUNT = 0;
    public static float SIGNIFICANT_NUM_THRESHOLD = 0.0005f;
    
    public static bool shouldShowChaosTUT = false;
    public static bool shouldShowMidNightTUT = false;

    /// <summary>
    /// Static fields are not reset by loading a scene, so this zone and the other state below keep
    /// their values until code assigns them again.
    /// </summary>
    public static Zone.ZoneType currentZone = Zone.ZoneType.HOME;



    public static Color32 BtnSelectedColor = new Color32(255, 51, 51, 100);
    public static Color32 BtnUnSelectedColor = new Color32(255, 51, 51, 100);


    /// <summary>
    /// Main buttons use an opaque orange when selected and opaque white when not. Color32 channels
    /// are bytes from 0 to 255, and the last one is alpha.
    /// </summary>
    public static Color32 mainBtnSelectedColor = new Color32(255, 162, 71, 255);
    public static Color32 mainBtnUnSelectedColor = new Color32(255, 255, 255, 255);


    public static float dropRatePity = 1f;
    public static int maxInventorySpace = 400;
  


    public static int MAX_CHAOS_TIER = 5;

    /// <summary>
    /// Each acquisition list is a single shared static instance. Clearing it in place is seen by
    /// every holder of the reference. Assigning a new list leaves earlier holders pointing at the
    /// old contents.
    /// </summary>
    public static List<CorruptedItemStats> corruptedItemAcquired = new List<CorruptedItemStats>();


    /// <summary>
    /// Run results. Experience, essence experience and gold use long, so their totals can pass
    /// int's 2,147,483,647 limit. Crystal counts stay int.
    /// </summary>
    public static bool didFinishLevel = false;
    public static long expAcquired = 0;
    public static long esscenceExpAcquired = 0;
    public static long goldAcquired = 0;
    public static int crystalAcquired = 0;
    public static int chaosCrystalAcquired = 0;
    public static List<String> itemsAcquired = new List<string>();
    public static float timeTook = 0;


    /// <summary>
    /// Pairs a material key with a count, used as the element type of materialAcquired below.
    /// </summary>
    public class MaterialAcquiredData
    {
        public String key;
        public int num;

        /// <summary>
        /// Declaring the two-argument constructor removes C#'s implicit parameterless one. This
        /// empty constructor is what keeps new MaterialAcquiredData() and object-initializer syntax
        /// compiling, leaving key null and num 0.
        /// </summary>
        public MaterialAcquiredData()
        {

        }

        public MaterialAcquiredData(String _key, int _num) {
            key = _key;
            num = _num;
        }

       

    }
    
    public static List<MaterialAcquiredData> materialAcquired = new List<MaterialAcquiredData>();

    /// <summary>
    /// Members take implicit values 0 to 8 in declaration order, with Tank as 0 and ROGUE_HEALER as
    /// 8. Inserting or reordering members changes which member any stored or cast number maps to.
    /// </summary>
    public enum CharacterType
    {
        Tank,
        Berzerker,
        Ranger,
        Healer,
        GENERIC_ENEMY,
        ROGUE_TANK,
        ROGUE_BERZERKER,
        ROGUE_RANGER,
        ROGUE_HEALER
    }

  



    


    public static Color32 UncommonColor = new Color32(118,255,125,255);
    /// <summary>
    /// Spells the same RGB bytes as UncommonColor with no leading # and no alpha: 76, ff and 7d are
    /// 118, 255 and 125.
    /// </summary>
    public static string UncommonColorHex = "76ff7d";
    public static Color32 UncommonTextColor = new Color32(68,156,66, 255);

    public static Color32 RareColor = new Color32(100, 134,201, 255);
   
    public static Color32 EpicColor = new Color32(201, 98, 223, 255);
    
    
    
    public static Color32 LegendaryColor = new Color32(223, 153, 93, 255);
    public static Color32 LegendaryTextColor = new Color32(158, 105, 38, 255);





    public static Color32 NormalColor = new Color32(130, 139, 104, 255);

    public static Color32 ErrorColor = new Color32(212, 37, 44, 255);
    public static string ErrorColorHex = "d4252b";
    public static Color32 WhiteColor = new Color32(255, 255, 255, 255);
    public static Color32 DarkGreyColor = new Color32(30, 30, 30, 255);
    public static Color32 GreyColor = new Color32(126, 119, 119, 255);
    public static Color32 LightGreyColor = new Color32(85, 85, 85, 255);
    /// <summary>
    /// Hex form of LightGreyColor: 0x55 is 85 on each channel.
    /// </summary>
    public static string LightGreyColorHex = "555555";
    /// <summary>
    /// BlackColor is a warm near-black of 25, 22, 19, while FullBlackColor below is exactly 0, 0,
    /// 0.
    /// </summary>
    public static Color32 BlackColor = new Color32(25, 22, 19, 255);
    public static Color32 FullBlackColor = new Color32(0, 0, 0, 255);
    public static Color32 LightPurpleColor = new Color32(218, 137, 230, 255);






    public static Color32 CorruptedColor = new Color32(130, 139, 104, 255);
    public static Color32 CorruptedTextColor = new Color32(130, 139, 104, 255);

    public static Color32 HealpowerTextColor = new Color32(214,96,175,255);


    public static  List<Artifact> artifactsAcquired = new List<Artifact>();

    /// <summary>
    /// These quality values are separate fields from the drop roll bounds further down, which also
    /// stop at 10. Changing one does not change the other.
    /// </summary>
    public static int MaxQuality = 10;
    public static int mythicalQuality = 20;

    /// <summary>
    /// Tank stat block. Starting HP per class is Tank 550, Berzerker 320, Ranger 210 and Healer
    /// 240. The other three classes repeat this field pattern with different starting numbers and a
    /// few class-only extras.
    /// </summary>
    public static float baseMaxHPTank = 550;
    public static float baseCritChanceTank = 0.01f;
    public static float baseCritDamangeMultiTank = 1.5f;
    public static float baseAttackSpdTank = 1.2f;
    public static float baseRegenTank = 0f ;
    /// <summary>
    /// Tank is the only class whose base block chance starts above zero. Berzerker, Ranger and
    /// Healer all start at 0.
    /// </summary>
    public static float baseBlockChanceTank = 0.01f;
    public static float baseDodgeChanceTank = 0.0f;

    /// <summary>
    /// Starts at 1, the neutral value for a multiplier, like the other multiplier fields in each
    /// block.
    /// </summary>
    public static float currentTankRegenMulit = 1;

    public static float currentTankHPMulti = 1.0f;
    public static float currentTankDamageMulti = 1.0f;
    public static float currentTankAttackSpdMulti = 1.0f;
    
    public static float TankDamageTakenPercent = 1f;
    public static float TankHealReceivePercent = 1f;
    public static float TankFlatLifeOnAttack = 0f;


    /// <summary>
    /// Starting base damage by class is Tank 15 physical, Berzerker 38, Ranger 12 and Healer 10.
    /// Every elemental base starts at 0 for all four classes.
    /// </summary>
    public static  float basePhysicalDamageTank = 15;
    public static  float baseFireDamageTank = 0;
    public static float baseIceDamageTank = 0;
    public static float baseLightningDamageTank = 0;
    public static float baseNemesisDamageTank = 0;
    
    

    public static float TankBasePhysicalDmgMulti = 1;
    public static float TankBaseFireDmgMulti = 1;
    public static float TankBaseIceDmgMulti = 1;
    public static float TankBaseLightningDmgMulti = 1;
    public static float TankBaseNemesisDmgMulti = 1;
    
    public static float TankPhysicalDmgMulti = 1;
    public static float TankFireDmgMulti = 1;
    public static float TankIceDmgMulti = 1;
    public static float TankLightningDmgMulti = 1;
    public static float TankNemesisDmgMulti = 1;
    
    public static float TankPhysicalPen = 0;
    public static float TankFirePen = 0;
    public static float TankIcePen = 0;
    public static float TankLightningPen = 0;
    public static float TankNemesisPen = 0;
    
    /// <summary>
    /// Tank's physical entry starts at 0.7. Every other entry in this row, and the physical entry
    /// of the other three classes, starts at 1.
    /// </summary>
    public static float TankPhysicalDmgTaken = 0.7f;
    public static float TankFireDmgTaken =  1;
    public static float TankIceDmgTaken =  1;
    public static float TankLightningDmgTaken =  1;
    public static float TankNemesisDmgTaken = 1;

    /// <summary>
    /// These two flags appear only in the Tank block. The other class blocks have no matching
    /// fields.
    /// </summary>
    public static bool TankCastsChaosStrike = false;
    public static bool StoneGolemAttack = false;

    //berzerker base stat

    public static float baseMaxHPBerzerker = 320;
    public static float baseCritChanceBerzerker = 0.01f;
    public static float baseCritDamangeMultiBerzerker = 1.5f;
    /// <summary>
    /// Base attack speed varies most across classes: Berzerker 2.7, Tank 1.2, Healer 1.0 and Ranger
    /// 0.75.
    /// </summary>
    public static float baseAttackSpdBerzerker = 2.7f;
    public static float baseRegenBerzerker = 0f;
    public static float baseBlockChanceBerzerker = 0.0f;
    public static float baseDodgeChanceBerzerker = 0.0f;

    public static float currentBerzerkerRegenMulit = 1;

    public static float currentBerzerkerHPMulti = 1.0f;
    public static float currentBerzerkerDamageMulti = 1.0f;
    public static float currentBerzerkerAttackSpdMulti = 1.0f;


    public static float BerzerkerDamageTakenPercent = 1f;
    public static float BerzerkerHealReceivePercent = 1f;
    public static float BerzerkerFlatLifeOnAttack = 0f;


    public static float basePhysicalDamageBerzerker = 38;
    public static float baseFireDamageBerzerker = 0;
    public static float baseIceDamageBerzerker = 0;
    public static float baseLightningDamageBerzerker = 0;
    public static float baseNemesisDamageBerzerker = 0;
    
    

    public static float BerzerkerBasePhysicalDmgMulti = 1;
    public static float BerzerkerBaseFireDmgMulti = 1;
    public static float BerzerkerBaseIceDmgMulti = 1;
    public static float BerzerkerBaseLightningDmgMulti = 1;
    public static float BerzerkerBaseNemesisDmgMulti = 1;
    
    public static float BerzerkerPhysicalDmgMulti = 1;
    public static float BerzerkerFireDmgMulti = 1;
    public static float BerzerkerIceDmgMulti = 1;
    public static float BerzerkerLightningDmgMulti = 1;
    public static float BerzerkerNemesisDmgMulti = 1;
    
    public static float BerzerkerPhysicalPen = 0;
    public static float BerzerkerFirePen = 0;
    public static float BerzerkerIcePen = 0;
    public static float BerzerkerLightningPen = 0;
    public static float BerzerkerNemesisPen = 0;
    /// <summary>
    /// BerzerkerNemesisDmg appears only in this class block. Tank, Ranger and Healer have no field
    /// of this name.
    /// </summary>
    public static float BerzerkerNemesisDmg = 1;
    
    public static float BerzerkerPhysicalDmgTaken = 1;
    public static float BerzerkerFireDmgTaken =  1;
    public static float BerzerkerIceDmgTaken =  1;
    public static float BerzerkerLightningDmgTaken =  1;
    public static float BerzerkerNemesisDmgTaken =  1;


    //ranger base stat

    public static float baseMaxHPRanger = 210;
    public static float baseCritChanceRanger = 0.01f;
    public static float baseCritDamangeMultiRanger = 1.5f;
    public static float baseAttackSpdRanger = 0.75f;
    public static float baseRegenRanger = 0f;
    public static float baseBlockChanceRanger = 0.0f;
    /// <summary>
    /// Ranger is the only class whose base dodge chance starts above zero, at 0.01.
    /// </summary>
    public static float baseDodgeChanceRanger = 0.01f;

    public static float currentRangerRegenMulit = 1;

    public static float currentRangerHPMulti = 1.0f;
    public static float currentRangerDamageMulti = 1.0f;
    public static float currentRangerAttackSpdMulti = 1.0f;


    public static float RangerDamageTakenPercent = 1f;
    public static float RangerHealReceivePercent = 1f;
    public static float RangerFlatLifeOnAttack = 0f;


    public static float basePhysicalDamageRanger = 12;
    public static float baseFireDamageRanger = 0;
    public static float baseIceDamageRanger = 0;
    public static float baseLightningDamageRanger = 0;
    public static float baseNemesisDamageRanger = 0;
    
    

    public static float RangerBasePhysicalDmgMulti = 1;
    public static float RangerBaseFireDmgMulti = 1;
    public static float RangerBaseIceDmgMulti = 1;
    public static float RangerBaseLightningDmgMulti = 1;
    public static float RangerBaseNemesisDmgMulti = 1;
    
    public static float RangerPhysicalDmgMulti = 1;
    public static float RangerFireDmgMulti = 1;
    public static float RangerIceDmgMulti = 1;
    public static float RangerLightningDmgMulti = 1;
    public static float RangerNemesisDmgMulti = 1;
    
    public static float RangerPhysicalPen = 0;
    public static float RangerFirePen = 0;
    public static float RangerIcePen = 0;
    public static float RangerLightningPen = 0;
    public static float RangerNemesisPen = 0;
    
    public static float RangerPhysicalDmgTaken = 1;
    public static float RangerFireDmgTaken =  1;
    public static float RangerIceDmgTaken =  1;
    public static float RangerLightningDmgTaken =  1;
    public static float RangerNemesisDmgTaken =  1;


    public static float baseMaxHPHealer = 240;
    public static float baseCritChanceHealer = 0.01f;
    public static float baseCritDamangeMultiHealer = 1.5f;
    public static float baseAttackSpdHealer = 1.0f;
    public static float baseRegenHealer = 0f;
    public static float baseBlockChanceHealer = 0.0f;
    public static float baseDodgeChanceHealer = 0.0f;

    public static float currentHealerRegenMulit = 1;


    public static float currentHealerHPMulti = 1.0f;
    public static float currentHealerDamageMulti = 1.0f;
    public static float currentHealerAttackSpdMulti = 1.0f;


    public static float HealerDamageTakenPercent = 1f;
    public static float HealerHealReceivePercent = 1f;
    public static float HealerFlatLifeOnAttack = 0f;


    public static float basePhysicalDamageHealer = 10;
    public static float baseFireDamageHealer = 0;
    public static float baseIceDamageHealer = 0;
    public static float baseLightningDamageHealer = 0;
    public static float baseNemesisDamageHealer = 0;
    
    

    public static float HealerBasePhysicalDmgMulti = 1;
    public static float HealerBaseFireDmgMulti = 1;
    public static float HealerBaseIceDmgMulti = 1;
    public static float HealerBaseLightningDmgMulti = 1;
    public static float HealerBaseNemesisDmgMulti = 1;
    
    public static float HealerPhysicalDmgMulti = 1;
    public static float HealerFireDmgMulti = 1;
    public static float HealerIceDmgMulti = 1;
    public static float HealerLightningDmgMulti = 1;
    public static float HealerNemesisDmgMulti = 1;
    
    public static float HealerPhysicalPen = 0;
    public static float HealerFirePen = 0;
    public static float HealerIcePen = 0;
    public static float HealerLightningPen = 0;
    public static float HealerNemesisPen = 0;
    
    public static float HealerPhysicalDmgTaken = 1;
    public static float HealerFireDmgTaken = 1;
    public static float HealerIceDmgTaken = 1;
    public static float HealerLightningDmgTaken = 1;
    public static float HealerNemesisDmgTaken = 1;





    /// <summary>
    /// Healer mana starts with a regen value of 7.5 and a maximum of 1000, each paired with its own
    /// multiplier. The flat mana cost modifier below is an int, while the cost multiplier beside it
    /// is a float.
    /// </summary>
    public static float healerManaRegenPS = 7.5f;
    public static float healerManaRegenPSMulti = 1;
    public static float healerMaxMana = 1000;
    public static float healerMaxManaMulti = 1;
    public static float globalManaCostMulti = 1;
    public static int globalFlatManaCostModi = 0;
    


    /// <summary>
    /// Spell crits share the 0.01 chance of the class bases. Healing spell crits use a 1.3
    /// multiplier, against 1.5 for damage spells.
    /// </summary>
    public static float spellCritChance = 0.01f;
    public static float spellCritMulti = 1.5f;
    public static float healSpellCritChance = 0.01f;
    public static float healSpellCritMulti = 1.3f;


    public static float healerCastSpeedMulti = 1.0f;

    public static float matDropQuantityMulti = 1;

    public static float expMulti = 1;
    public static float goldMulti = 1;
    public static float globalCooldownMulti = 1;
    public static float dropRateMulti = 1;

    public static float currentFlatHealPower = 0;
    public static float currentHealPowerMulti = 1;
    public static float currentHealingDoneMulti = 1;


    public static float currentFlatShieldPower = 0;
    public static float currentShieldPowerMulti = 1;
    public static float currentShieldDoneMulti = 1;
    public static  float bonusShieldDruation = 0;






    public static float dmgGrowthTank = 13f;
    public static float dmgGrowthBezerker = 30f;
    public static float dmgGrowthRanger = 10f;
    public static float dmgGrowthHealer = 12f;
    /// <summary>
    /// HPgrowthMod and HealPowergrowthMod must stay above the fields that read them. C# runs static
    /// initializers in textual order within a file, and a field read before its own initializer has
    /// run still holds 0.
    /// </summary>
    private static float HPgrowthMod = 1.7f; //1.7
    private static float HealPowergrowthMod = 1.04f;
    /// <summary>
    /// Per-level HP growth is each class number times 1.7: Tank 127.5, Berzerker 110.5, Ranger 85,
    /// and Healer about 90.1 after float rounding.
    /// </summary>
    public static float hpGrowthTank = 75 * HPgrowthMod;
    public static float hpGrowthBezerker = 65 * HPgrowthMod;
    public static float hpGrowthRanger = 50 * HPgrowthMod;
    public static float hpGrowthHealer = 53 * HPgrowthMod;

    public static float essenseLevelGrowthMod = 10.512f;

    /// <summary>
    /// Rounded before storage: 11 * 1.04 = 11.44, which Mathf.RoundToInt makes 11, then kept in a
    /// float field.
    /// </summary>
    public static float healPowerGrowth = Mathf.RoundToInt(11 * HealPowergrowthMod);

    private static float m_expGrowth = 1.169f;
    public static float expGrowthAfter85 = 0.003f;

    public static float MAX_LEVEL = 100;



    public static float FLAWLESS_VICTORY_MULTI = 1.3f;

    public static float AllAuraEffectiveness = 1;
    public static float AuraManaReudctionPercent = 1;
    public static int RapidShotArrow = 6;

    public static float AnguishProcChance = 0f;

    public static float MotivationCritChance = 0f;

    /// <summary>
    /// Chaos Strike and Rapid Shot cooldown bounds are floats, while Inspire's are ints. The pairs
    /// are 7 to 10, 6 to 9 and 10 to 11.
    /// </summary>
    public static float ChaosStrikeMinCooldown = 7;
    public static float ChaosStrikeMaxCooldown = 10;
    public static bool CanCastChaosStrike = true;
    public static float ChaosStrikeBonusDamage = 1f;

    public static float LeadershipEffect = 1;

    public static float InfectedArmorDamage = 1;
    public static float PoisonBonusDamage = 1;

    public static float RapidShotMinCooldown = 6;
    public static float RapidShotMaxCooldown = 9;
    public static float RapidShotBonusDamage = 1f;
    public static bool CanCastRapidShot = true;

    public static float ShiledBashBonusDamamge = 1f;

    public static float InspireDamageBuffBonus = 0;
    public static int InspireMinCooldown = 10;
    public static int InspireMaxCooldown = 11;
    public static bool CanCastInspire = true;

    public static float SiphonLifeBonusDamage = 1;
    public static float SiphonLifeBonusHealing = 1;

    public static float EnemyHealReceiveMulti = 1;
    public static float EnemyRegenMulti = 1;

    public static float RaptureBonusDamage = 1;

    public static float DecayAuraBonusDamage = 1;

    public static bool sacrificeApplied = false;

    public static bool DivinePurposeHealPowerActive = false;

    public static int ThunderAssultCounter = 0;


    public static float ElementalToPhysicalConversion = 0;
    public static float FireConversion = 0;
    public static float LightningConversion = 0;
    public static float IceConversion = 0;

    public static bool onlyFire = false;
    public static bool onlyIce = false;
    public static bool onlyLightning = false;

    public static float holyShieldMulti = 1;

    public static float prevSerpantBloodHealpowerBonus = 0;

    public static float SmiteDamageAmpBonusMulti = 0;

    public static bool TelFordSecondPhase = false;
    public static bool TelFordThirdPhase = false;

    public static int MIN_DROP_QUALITY_ROLL = 1;
    public static int MAX_DROP_QUALITY_ROLL = 10;


    /// <summary>
    /// Boss modifiers start at two defaults. HP and cast time start at 1, and damage, every
    /// resistance, block and dodge start at 0.
    /// </summary>
    public static float EXTRA_MOD_BOSS_HP = 1;
    public static float EXTRA_MOD_BOSS_DMG = 0;
    public static float EXTRA_MOD_BOSS_PHYS_RES = 0;
    public static float EXTRA_MOD_BOSS_FIRE_RES = 0;
    public static float EXTRA_MOD_BOSS_ICE_RES = 0;
    public static float EXTRA_MOD_BOSS_LIGHTNING_RES = 0;
    public static float EXTRA_MOD_BOSS_NEMESIS_RES = 0;
    public static float EXTRA_MOD_BOSS_BLOCK = 0;
    public static float EXTRA_MOD_BOSS_DODGE = 0;
    public static float EXTRA_MOD_BOSS_CAST_TIME = 1;

    
    public static bool CHARACTERS_CAN_SELF_CAST = true;
    public static  bool CHARACTERS_CAN_ATTACK = true;
    
    public static bool ABLE_TO_CAST_CATA = true;
    public static float CATA_BONUS_DMG_MULTI = 1;
    public static bool ALREADY_HAS_CATA = false;
    public static DamageData.DamageElement CATA_ELEMENT = DamageData.DamageElement.Fire;
    
    public static bool OVERRIDE_DEAL_NO_PHYS = false;
    public static bool OVERRIDE_DEAL_NO_FIRE = false;
    public static bool OVERRIDE_DEAL_NO_ICE = false;
    public static bool OVERRIDE_DEAL_NO_LIGHTNING = false;
    public static bool OVERRIDE_DEAL_NO_NEMESIS = false;

    public static float DAMAGE_PERCENT_FROM_TALENT_MULTI = 1;
    public static float HEALTH_PERCENT_FROM_TALENT_MULTI = 1;

    
    public static float VAMPIRISM_MULTI = 1;
    public static float STAR_CALL_DMG_MULTI = 1;
    public static float SMITE_DMG_MULTI = 1;
    public static float REGEN_ARUA_EFFECT = 1;

    public static float BLOSSOM_HEALMULTI = 1;

    public static int SPIRIT_RITUAL_MAX_STACK = 3;

    public static float SHADE_ACTIVATION_CD = 5;

    public static float SHADE_REGEN_AMOUNT_MULTI = 1;

    public static DamageData.DamageElement SMITE_ELEMENT = DamageData.DamageElement.Lightning;

    public static bool STAR_LIGHT_CAN_CRIT = false;

    /// <summary>
    /// Stack limits are ints: poison 2, spirit orbs 2 and spirit ritual 3.
    /// </summary>
    public static int MAX_POISON_STACK = 2;

    public static float POISON_DURATION = 7;
    public static float POISON_CHANCE = 0.15f;

    public static int manaEaterManaCounter = 0;


    public static int TWISTED_BARGAIN_MANA_COUNTER = 0;

    public static int SERPANT_CLAW_COUNTER = 0;
    
    
    /// <summary>
    /// Block and dodge caps both sit at 0.75, well above every class's starting chance of at most
    /// 0.01.
    /// </summary>
    public static float MAX_BLOCK_CHANCE = 0.75f;
    public static float BLOCK_DAMAGE_MULTI = 0;
    public static  float MAX_DODGE_CHANCE = 0.75f;

    public static int MAX_SPIRIT_ORB_STACK = 2;
    public static float SPIRIT_ORB_DURATION = 12;
    public static  float SPIRIT_ORB_EFFECT_BONUS = 1;

    
    
    /// <summary>
    /// Each disabled list pairs with a string exception list. All four start empty and are shared
    /// static instances.
    /// </summary>
    public static List<Artifact.ArtifactType> disabledArtifactType = new List<Artifact.ArtifactType>();
    public static List< string> disabledArtifactTypeException = new List<string>();
    public static List<Artifact.ArtifactSlotType> disabledArtifactSlot = new List<Artifact.ArtifactSlotType>();
    public static List< string> disabledArtifactSlotException = new List<string>();

    
    /// <summary>
    /// Key strings are static fields rather than const, so they can be reassigned at run time and
    /// cannot serve as switch case labels. Most values repeat the field name. AUTO_ENEGAGE_KEY
    /// holds "AUTO_ENGAGE", MILISECOND_KEY holds "MILI_SECOND", and the chaos restart value keeps
    /// its _KEY suffix, so search by value rather than by field name.
    /// </summary>
    public static string AUTO_RESTART_KEY = "AUTO_RESTART";
    
    public static string AUTO_RESTART_WITH_CHAOS_KEY = "AUTO_RESTART_WITH_CHAOS_KEY";
    
    public static string AUTO_ENEGAGE_KEY = "AUTO_ENGAGE";
    
    public static string TALENT_SKILL_HOVER_SELECT = "TALENT_SKILL_HOVER_SELECT";
    
    public static string DISABLE_ARTIFACT_HOVER_TOOLTIP = "DISABLE_ARTIFACT_HOVER_TOOLTIP";
    
    public static string SHOW_MORE_INFO_KEY = "SHOW_MORE_INFO";
    public static string MILISECOND_KEY = "MILI_SECOND";
    public static string ONLY_SIG_NUMBER_KEY = "ONLY_SIG_NUMBER";
    public static string TOTAL_QUALITY_KEY = "TOTAL_QUALITY";
    
    
    public static  string SFX_LEVEL = "SFX_LEVEL";
    public static string BGM_LEVEL = "BGM_LEVEL";
    
    
    
    public static string RESOLUTION_INDEX_KEY  = "RESOLUTION_INDEX_KEY" ;

    public static string WINDOWED_KEY = "WINDOWED_KEY";
    
    public  static string QUICK_CAST_KEY = "QUICK_CAST";
    
    
    
    /// <summary>
    /// Four lettered and eight numbered selection keys. Each value equals its field name without
    /// the trailing _KEY.
    /// </summary>
    public static string SELECTKEYT_KEY = "SELECTKEYT";
    public static string SELECTKEYB_KEY = "SELECTKEYB";
    public static string SELECTKEYR_KEY = "SELECTKEYR";
    public static string SELECTKEYH_KEY = "SELECTKEYH";
    public static string SELECTKEYS1_KEY = "SELECTKEYS1";
    public static string SELECTKEYS2_KEY = "SELECTKEYS2";
    public static string SELECTKEYS3_KEY = "SELECTKEYS3";
    public static string SELECTKEYS4_KEY = "SELECTKEYS4";
    public static string SELECTKEYS5_KEY = "SELECTKEYS5";
    public static string SELECTKEYS6_KEY = "SELECTKEYS6";
    public static string SELECTKEYS7_KEY = "SELECTKEYS7";
    public static string SELECTKEYS8_KEY = "SELECTKEYS8";


    /// <summary>
    /// Hotkey fields have no _KEY suffix, and each value equals its field name exactly.
    /// </summary>
    public static string HOTKEY_ENGAGE = "HOTKEY_ENGAGE";
    public static string HOTKEY_SWITCH_TARGET = "HOTKEY_SWITCH_TARGET";
    public static string HOTKEY_CANCEL_CAST = "HOTKEY_CANCEL_CAST";
    public static string HOTKEY_MOVE_RIGHT = "HOTKEY_MOVE_RIGHT";
    public static string HOTKEY_MOVE_LEFT = "HOTKEY_MOVE_LEFT";
    
    public static string DISABLE_SCREENSHAKE = "DISABLE_SCREENSHAKE";
    public static string DISPLAY_MAX_HEALTH = "DISPLAY_MAX_HEALTH";
    public static string DETAILED_RESTART = "DETAILED_RESTART";
    
    public static string FASTER_ANIMATION = "FASTER_ANIMATION";
    public static string MINIMAL_PARTICLES = "MINIMAL_PARTICLES";
    
    public static string VERTICLE_DAMAGE_TEXT = "VERTICLE_DAMAGE_TEXT";
    
    public static string ALWAYS_SHOW_SKILL_CD = "ALWAYS_SHOW_SKILL_CD";
    
    public static string CLOUD_DATA = "CLOUD_DATA";


    public static bool isInMidnight = false;

    public static bool isInGate = false;
   






    /// <summary>
    /// One time multi list
    /// </summary>

    public static MultiList OneTimeMultiList = new MultiList();


    public static int CRAFTING_MAX_AUG_TIER = 5;
    public static int CRAFTING_MAX_BASE_ATTR_UPGRADE = 5;


    

    public static bool allPartyMemberAlive = true;
    public static bool isDungeonCleared = false;



    /// <summary>
    /// These fields are typed Color but assigned Color32 through Unity's implicit conversion, which
    /// divides each byte by 255. So 133 becomes about 0.52 and 255 becomes 1.
    /// </summary>
    public static Color talentbkgFullColor = new Color32(49,133,60,255);
    public static Color talentTextFullColor = new Color32(255,255,255,255);
    public static Color talentBorderFullColor = new Color32(0,255,139,255);

    public static Color talentbkgFullWithbonusColor = new Color32(0,160,180,255);
    public static Color talentTextFullWithBonusColor = new Color32(255,255,255,255);
    public static Color talentBorderFullWithBonusColor = new Color32(0,209,255,255);

    /// <summary>
    /// Level thresholds are 35, 45 and 99. Bonus fields exist only for tiers one and two, with
    /// nothing for tier three.
    /// </summary>
    public static int tierOneLevel = 35;
    public static int tierTwoLevel = 45;
    public static int tierThreeLevel = 99;

    public static float tierOneHPBonus = 0.8f;
    public static float tierTwoHPBonus = 1.7f;
    public static float tierOneDmgBonus = 0.35f;
    public static  float tierTwoDmgBonus = 1.1f;
    public static float tierOneEXPBonus = 0.05f;
    public static float tierTwoEXPBonus = 0.15f;
    public static float tierOneGoldBonus = 0.03f;
    public static float tierTwoGoldBonus = 0.09f;

    public static float tierOneHealpowerBonus = 0.9f;
    public static float tierTwoHealpowerBonus = 2.2f;


    public enum DarkAltarType
    {
        Orra,
        Mevor,
        Edwin
    }

    /// <summary>
    /// Who a stand-alone attribute bonus goes to.
    /// </summary>
    public enum ApplyToType
    {
        /// <summary>
        /// ALLY is the only member, so its value is 0 and default(ApplyToType) equals it.
        /// </summary>
        ALLY
    }
    
    /// <summary>
    /// baseGold is fractional while the upgrade and sell bases are ints, so any expression mixing
    /// them is computed in float.
    /// </summary>
    public static float baseGold = 53.1548f;
    public static int baseUpgradeGold = 70;
    public static int baseSellGold = 25;
}


public static class IListExtensions {
    /// <summary>
    /// Shuffles the element order of the specified list.
    /// </summary>
    public static void Shuffle<T>(this IList<T> ts) {
        // Empty and one-element lists exit at once, because last is -1 or 0 and the loop condition
        // fails immediately.
        var count = ts.Count;
        var last = count - 1;
        // Fisher-Yates in place. Each pass swaps slot i with a random slot from i to the end and
        // never touches slot i again. The final slot is skipped because only itself would remain
        // to pick.
        for (var i = 0; i < last; ++i) {
            // The int overload of Random.Range excludes its maximum, so r runs from i to count - 1
            // and may equal i, leaving that element where it is. For 3 items, i = 0 picks from
            // 0..2 and i = 1 from 1..2, giving 3 × 2 = 6 equally likely orders. Unity's global
            // random state drives this, so Random.InitState with the same seed repeats the order.
            var r = UnityEngine.Random.Range(i, count);
            var tmp = ts[i];
            // Writing through the indexer throws NotSupportedException on read-only lists such as
            // ReadOnlyCollection. Arrays work, since their length is fixed but their elements can
            // be written.
            ts[i] = ts[r];
            ts[r] = tmp;
        }
    }
}

public static class EnumUtil
{
    /// <summary>
    /// Enum.GetValues runs as soon as this method is called and returns values ordered by
    /// underlying value. Cast&lt;T&gt; only converts each item as the result is enumerated.
    /// GetValues&lt;DarkAltarType&gt;() yields Orra, Mevor, Edwin. A non-enum T makes
    /// Enum.GetValues throw ArgumentException at the call, not later.
    /// </summary>
    public static IEnumerable<T> GetValues<T>()
    {
        return Enum.GetValues(typeof(T)).Cast<T>();
    }
}

/// <summary>
/// [Serializable] lets Unity's serializer and JsonUtility handle the public fields. The = 0
/// initializer matches what C# would assign anyway.
/// </summary>
[Serializable]
public class RunewordHintSaveInfo
{
    public String runeWordName;
    public int numOfHints = 0;
}


/// <summary>
/// owned is an int, but amountUsed and timeUsed are long, so usage totals can grow past int range
/// while the owned count cannot.
/// </summary>
[Serializable]
public class MaterialSaveInfo
{
    public string Key;
    public int owned = 0;
    public long amountUsed = 0;
    public long timeUsed = 0;
}

/// <summary>
/// Both lists start non-null, so a loadout made with new can be added to without null checks.
/// Nothing in this type keeps saveIds and saveInfos the same length.
/// </summary>
[Serializable]
public class ArtifactEquippedSaveIds
{
    
    /// <summary>
    /// Name every loadout gets when constructed with new, until code assigns another.
    /// </summary>
    public string name = "Default Loadout Name";
    public List<int> saveIds = new List<int>();
    public List<ArtifactEquippedSaveInfo> saveInfos = new List<ArtifactEquippedSaveInfo>();
}
