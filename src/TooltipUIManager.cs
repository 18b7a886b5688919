using Assets.FantasyInventory.Scripts.Data;
using Assets.FantasyInventory.Scripts.Interface.Elements;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The hover tooltips of a scene: a text tooltip and an item tooltip (an ItemInfo panel), each
/// placed at the hovered element. Only one shows at a time. Scenes without one ignore the calls.
/// </summary>
public class TooltipUIManager : MonoBehaviour
{
    private static TooltipUIManager TTUIM;

    public GameObject TextTooltip;
    public Text TextTooltipText;
    public ItemInfo ItemTooltip;

    void Awake()
    {
        TTUIM = this;
        TextTooltip.SetActive(false);
        ItemTooltip.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (TTUIM == this)
        {
            TTUIM = null;
        }
    }

    public static void displayTextTooltip(RectTransform target, string text)
    {
        if (TTUIM == null)
        {
            return;
        }
        clearAllTooltip();
        TTUIM.TextTooltipText.text = text;
        placeAt(TTUIM.TextTooltip.transform, target);
        TTUIM.TextTooltip.SetActive(true);
    }

    public static void displayItemTooltip(RectTransform target, Item item)
    {
        if (TTUIM == null)
        {
            return;
        }
        clearAllTooltip();
        placeAt(TTUIM.ItemTooltip.transform, target);
        TTUIM.ItemTooltip.gameObject.SetActive(true);
        TTUIM.ItemTooltip.Initialize(item, item.Params);
    }

    private static void placeAt(Transform tooltip, RectTransform target)
    {
        if (target != null)
        {
            tooltip.position = target.position;
        }
    }

    public static void clearAllTooltip()
    {
        if (TTUIM == null)
        {
            return;
        }
        TTUIM.TextTooltip.SetActive(false);
        TTUIM.ItemTooltip.gameObject.SetActive(false);
    }
}
