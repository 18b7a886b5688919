using UnityEngine;

/// <summary>
/// Data of an item placed on the battlefield (a soul, an eye bat ...). Clicking the item destroys
/// it: OnDestroyItem runs first, with this item and the managers that spawned it, then its object
/// is removed.
/// </summary>
public class EnvItemData : MonoBehaviour
{
    public string Key;
    public GameObject currentObject;
    public BattleManager Battlemanager;
    public BattleFieldItemManager BattleFieldItemmanager;

    public delegate void OnDestroyItemHandler(EnvItemData envObject, BattleManager battleManager, BattleFieldItemManager battleFieldItemmanager);
    public event OnDestroyItemHandler OnDestroyItem;

    void OnMouseDown()
    {
        if (OnDestroyItem != null)
        {
            OnDestroyItem(this, Battlemanager, BattleFieldItemmanager);
        }
        Destroy(currentObject != null ? currentObject : gameObject);
    }
}
