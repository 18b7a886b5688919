/*
 * Static helpers that turn a dungeon floor number into loot-roll figures (tier chances and
 * attribute counts), split one hit into per-element hits and apply them to a character, and cut a
 * sprite's pixels into their own texture. The floor methods stand alone and none of the methods
 * keep state. The damage pair goes together: splitDamageDatabyElements builds the list that
 * damageCharacterByListOfDamageData then applies.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class OtherGameDataController : MonoBehaviour {

    /// <summary>
    /// Percent chance by floor band: 100 up to floor 5, 50 for floors 6–10, 0 above that, with
    /// floors 21–25 reaching the final return.
    /// </summary>
    public static int getT1AttributesChanceByFloor(int floor) {
        if (floor <= 5) {
            return 100;
        } else if (floor > 5 && floor <= 10) {
            return 50;
        } else if (floor > 10 && floor <= 15) {
            return 0;
        } else if (floor > 15 && floor <= 20) {
            return 0;
        } else if (floor > 25) {
            return 0;
        }
        return 0;
    }

    /// <summary>
    /// Peaks at 100 for floors 11–15, with 50 on the bands either side; floors 21–25 reach the
    /// final return of 0.
    /// </summary>
    public static int getT2AttributesChanceByFloor(int floor) {
        if (floor <= 5) {
            return 0;
        } else if (floor > 5 && floor <= 10) {
            return 50;
        } else if (floor > 10 && floor <= 15) {
            return 100;
        } else if (floor > 15 && floor <= 20) {
            return 50;
        } else if (floor > 25) {
            return 0;
        }
        return 0;
    }

    /// <summary>
    /// Zero through floor 15, then 50 for floors 16–20 and 100 for every floor above 20.
    /// </summary>
    public static int getT3AttributesChanceByFloor(int floor) {
        if (floor <= 5) {
            return 0;
        } else if (floor > 5 && floor <= 10) {
            return 0;
        } else if (floor > 10 && floor <= 15) {
            return 0;
        } else if (floor > 15 && floor <= 20) {
            return 50;
        } else if (floor > 20) {
            return 100;
        }
        return 0;
    }

    /// <summary>
    /// Bands are checked from the highest floor down, so floor 40 returns 8 at the first test.
    /// Random.value lies in 0 to 1, so each coin-flip band picks its lower count about half the
    /// time. Floors below 1 match no band and get 3.
    /// </summary>
    public static int getNumofAttributesByFloor(int floor) {
        if (floor >= 35) {
            return 8;
        } else if (floor >= 25) {
            return 7;
        } else if (floor >= 19) {
            if (UnityEngine.Random.value < 0.5f) {
                return 6;
            } else {
                return 7;
            }
        } else if (floor == 15 || floor == 16 || floor == 17 || floor == 18) {
            return 6;
        } else if (floor == 11 || floor == 12 || floor == 13 || floor == 14) {
            if (UnityEngine.Random.value < 0.5f) {
                return 5;
            } else {
                return 6;
            }
        } else if (floor == 7 || floor == 8 || floor == 9 || floor == 10) {
            if (UnityEngine.Random.value < 0.5f) {
                return 4;
            } else {
                return 5;
            }
        } else if (floor == 4 || floor == 5 || floor == 6) {
            return 4;
        } else if (floor == 1 || floor == 2 || floor == 3) {
            if (UnityEngine.Random.value < 0.5f) {
                return 3;
            } else {
                return 4;
            }
        }
        return 3;
    }

    /// <summary>
    /// Makes one copy of the input per element with a positive share, scaled by that share and
    /// rounded. RoundToInt rounds halves to even: Amount 10 with shares 0.25 and 0.75 gives 2 and
    /// 8. Rounded parts need not add up to the input, since three shares of 1/3 on 10 give 3 each,
    /// 9 in total. If no share is positive the list is empty.
    /// </summary>
    public static List<DamageData> splitDamageDatabyElements(DamageData damageDataInput, DamageCompo damageCompo) {
        List<DamageData> damageDatas = new List<DamageData>();
        if (damageCompo.PhysicalDmgCompo > 0) {
            DamageData damageData = new DamageData(damageDataInput);
            damageData.Amount = Mathf.RoundToInt(damageDataInput.Amount * damageCompo.PhysicalDmgCompo);
            damageData.element = DamageData.DamageElement.Physical;
            damageDatas.Add(damageData);
        }
        if (damageCompo.FireDmgCompo > 0) {
            DamageData damageData = new DamageData(damageDataInput);
            damageData.Amount = Mathf.RoundToInt(damageDataInput.Amount * damageCompo.FireDmgCompo);
            damageData.element = DamageData.DamageElement.Fire;
            damageDatas.Add(damageData);
        }
        if (damageCompo.IceDmgCompo > 0) {
            DamageData damageData = new DamageData(damageDataInput);
            damageData.Amount = Mathf.RoundToInt(damageDataInput.Amount * damageCompo.IceDmgCompo);
            damageData.element = DamageData.DamageElement.Ice;
            damageDatas.Add(damageData);
        }
        if (damageCompo.LightningDmgCompo > 0) {
            DamageData damageData = new DamageData(damageDataInput);
            damageData.Amount = Mathf.RoundToInt(damageDataInput.Amount * damageCompo.LightningDmgCompo);
            damageData.element = DamageData.DamageElement.Lightning;
            damageDatas.Add(damageData);
        }
        if (damageCompo.NemesisDmgCompo > 0) {
            DamageData damageData = new DamageData(damageDataInput);
            damageData.Amount = Mathf.RoundToInt(damageDataInput.Amount * damageCompo.NemesisDmgCompo);
            damageData.element = DamageData.DamageElement.Nemesis;
            damageDatas.Add(damageData);
        }
        return damageDatas;
    }

    /// <summary>
    /// Hits land one at a time in list order, each with the same popup flag; an empty list deals
    /// nothing.
    /// </summary>
    public static void damageCharacterByListOfDamageData(Character character, List<DamageData> damageDatas, bool showPopUP = true) {
        foreach (DamageData damageData in damageDatas) {
            character.damage(damageData, showPopUP);
        }
    }

    /// <summary>
    /// A sprite narrower than its texture, such as one cut from an atlas, gets its region copied
    /// into a new texture. Otherwise the sprite's own texture object is returned, so changing the
    /// result also changes the sprite. Only widths are compared.
    /// </summary>
    public static Texture2D convertSpriteToTexture(Sprite sprite) {
        if (sprite.rect.width != sprite.texture.width) {
            Texture2D newTexture = new Texture2D((int)sprite.rect.width, (int)sprite.rect.height);
            Color[] newColors = sprite.texture.GetPixels((int)sprite.textureRect.x,
                                                         (int)sprite.textureRect.y,
                                                         (int)sprite.textureRect.width,
                                                         (int)sprite.textureRect.height);
            newTexture.SetPixels(newColors);
            // Apply uploads the SetPixels changes so the new texture shows them.
            newTexture.Apply();
            return newTexture;
        } else
            return sprite.texture;
    }



}
