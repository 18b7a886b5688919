/*
 * Shows one skill tag as an icon with a hover tooltip. Refresh runs on each enable; it maps the
 * tag to a sprite, a title and a description through three parallel switches and builds the
 * tooltip from the title and description. Element tags take their sprites from the shared game
 * data controller, while the dispel, negate and passive sprites come from this component's own
 * fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillTagUI : MonoBehaviour
{
    /// <summary>
    /// Changing this while enabled has no visible effect until Refresh is called again.
    /// </summary>
    public Skill.Tag skillTag;

    public Image Icon;

    public HoverTooltip HoverTooltip;

    public Sprite NegatableIcon;
    public Sprite DispelableIcon;
    public Sprite NoneNegatableIcon;
    public Sprite NoneDispelableIcon;

    public Sprite PassiveIcon;

    // Use this for initialization
    void OnEnable ()
    {
        Refresh();
	}

    public void Refresh()
    {
        Icon.sprite = getIconBySkillTag(skillTag);

        // The tooltip is rich text: the title in orange, a dash, then the description; Fire gives
        // an orange Fire followed by - This skill deals Fire damage.
        HoverTooltip.tooltipText = string.Format("<color=#FF911F>{0}</color> - {1}", getTitleBySkillTag(skillTag), getDescBySkillTag(skillTag));
    }

    /// <summary>
    /// Any tag without a case falls back to the physical element sprite, while the title and
    /// description switches fall back to Unknown, so such a tag shows a physical icon with an
    /// Unknown tooltip.
    /// </summary>
    Sprite getIconBySkillTag(Skill.Tag skillTag)
    {
        switch (skillTag)
        {
            //Element
            case Skill.Tag.Physical:
                return OtherGameDataController.GDM.PhysicalElementTexture;
            case Skill.Tag.Fire:
                return OtherGameDataController.GDM.fireElementTexture;
            case Skill.Tag.Ice:
                return OtherGameDataController.GDM.iceElementTexture;
            case Skill.Tag.Lightning:
                return OtherGameDataController.GDM.lightningElementTexture;
            case Skill.Tag.Nemesis:
                return OtherGameDataController.GDM.NemesisElementTexture;
            //Negate/Dispel
            case Skill.Tag.Dispelable:
                return DispelableIcon;
            case Skill.Tag.Negatable:
                return NegatableIcon;
            case Skill.Tag.NonDispelable:
                return NoneDispelableIcon;
            case Skill.Tag.NonNegateable:
                return NoneNegatableIcon;
            case Skill.Tag.Passive:
                return PassiveIcon;
            default:
                return OtherGameDataController.GDM.PhysicalElementTexture;
        }
    }

    /// <summary>
    /// This lookup is public while the icon and description lookups are private; a new tag needs a
    /// case in all three switches to get a matching icon, title and description.
    /// </summary>
    public string getTitleBySkillTag(Skill.Tag skillTag)
    {
        switch (skillTag)
        {
            //Element
            case Skill.Tag.Physical:
                return "Physical";
            case Skill.Tag.Fire:
                return "Fire";
            case Skill.Tag.Ice:
                return "Ice";
            case Skill.Tag.Lightning:
                return "Lightning";
            case Skill.Tag.Nemesis:
                return "Nemesis";
            //Negate/Dispel
            case Skill.Tag.Dispelable:
                return "Can be dispeled";
            case Skill.Tag.Negatable:
                return "Can be negated";
            case Skill.Tag.NonDispelable:
                return "Can't be dispeled";
            case Skill.Tag.NonNegateable:
                return "Can't be negated";
            case Skill.Tag.Passive:
                return "Passive";
            default:
                return "Unknown";
        }
    }

    string getDescBySkillTag(Skill.Tag skillTag)
    {
        switch (skillTag)
        {
            //Element
            case Skill.Tag.Physical:
                return "This skill deals Physical damage";
            case Skill.Tag.Fire:
                return "This skill deals Fire damage";
            case Skill.Tag.Ice:
                return "This skill deals Ice damage";
            case Skill.Tag.Lightning:
                return "This skill deals Lightning damage";
            case Skill.Tag.Nemesis:
                return "This skill deals Nemesis damage";
            //Negate/Dispel
            case Skill.Tag.Dispelable:
                return "This skill's effect can be dispeled";
            case Skill.Tag.Negatable:
                return "This skill's effect can be negated";
            case Skill.Tag.NonDispelable:
                return "This skill's effect can not be dispeled";
            case Skill.Tag.NonNegateable:
                return "This skill's effect can not be negated";
            case Skill.Tag.Passive:
                return "This skill is a passive skill";
            default:
                return "Unknown";
        }
    }
}
