/*
 * Describes one blessing loaded from JSON and exposes three events: pre-engage, post-engage and
 * equip. BlessingManager fills these events with behaviour chosen by Key, and the Handler methods
 * raise them.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Blessing
{

    public string Name;
    public string Descrption;
    public string Key;
    public BlessingManager.BlessingCategory Category;

    /// <summary>
    /// Each handler does nothing when no subscriber is attached, so a blessing whose key has no
    /// wiring has no effect.
    /// </summary>
    public void PreEngageHandler(Blessing blessing, BattleManager battlemanager)
    {
        if (this.OnPreEngage != null)
            this.OnPreEngage(blessing, battlemanager);
    }
    public void PostEngageHandler(Blessing blessing, BattleManager battlemanager)
    {
        if (this.OnPostEngage != null)
            this.OnPostEngage(blessing, battlemanager);
    }

    public void EquipHandler(Blessing blessing, BattleManager battlemanager)
    {
        if (this.OnEquip != null)
            this.OnEquip(blessing, battlemanager);
    }



    public event OnPreEngageEventHandler OnPreEngage;
    public event OnPostEngageEventHandler OnPostEngage;

    public event OnEquipEventHandler OnEquip;



    public delegate void OnPreEngageEventHandler(Blessing blessing, BattleManager battleManager);
    public delegate void OnPostEngageEventHandler(Blessing blessing, BattleManager battleManager);

    public delegate void OnEquipEventHandler(Blessing blessing, BattleManager battleManager);


}
