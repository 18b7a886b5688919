/*
 * Clickable battlefield totem tied to one damage element. Awake greys it out and wires its button
 * to activateTotem. Activation lights the totem up, adds that element's global effect from
 * BossDataController and removes the "ACTIVATE_TOTEM" global effect. It then strips the "BARRIER"
 * effect from every boss. Finally it locks the buttons and the canActive animation of every other
 * totem that has not been activated, so only one totem is chosen per activation round.
 */
using UnityEngine;

public class ElementalTotem : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    public GameObject particle;
    public BattleManager battleManager;
    public Character caster;
    public Animator animator;
    /// <summary>
    /// Set to true only by activateTotem. Other totems read it to decide whether to lock
    /// themselves.
    /// </summary>
    public bool isActivated;
    public UnityEngine.UI.Button button;

    /// <summary>
    /// Chooses both the impact VFX and the global effect applied when the totem is activated.
    /// </summary>
    public DamageData.DamageElement element = DamageData.DamageElement.Fire;

    private void Awake()
    {
        this.deActivateTotem();
        // Removing listeners first keeps a second Awake on the same button from stacking duplicate
        // activation calls.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() => {
            this.activateTotem();
        });
    }

    public void deActivateTotem()
    {
        particle.SetActive(false);
        isActivated = false;
        button.interactable = false;
        // A mid-grey tint marks the inactive state; activateTotem restores full white.
        spriteRenderer.color = new Color32(130, 130, 130, 255);
        animator.SetBool("canActive", false);
    }

    public void activateTotem()
    {
        particle.SetActive(true);
        animator.SetTrigger("tick");
        animator.SetBool("canActive", false);
        isActivated = true;
        spriteRenderer.color = new Color32(255, 255, 255, 255);
        AudioManager.PlayOneShotAudio("ENEMY_CAST_SHORT_THREE");

        // Fire picks the fire circle and Ice picks the ice circle. Any other element falls back to
        // the lightning circle.
        GameObject fireVFX = Object.Instantiate(this.element == DamageData.DamageElement.Fire ? SpriteManager.SPM.VFX_COMMON_IMPACT_FIRE_CIRCLE : (
            this.element == DamageData.DamageElement.Ice ? SpriteManager.SPM.VFX_COMMON_IMPACT_ICE_CIRCLE : SpriteManager.SPM.VFX_COMMON_IMPACT_LIGHTNING_CIRCLE), this.transform);
        fireVFX.transform.position = this.transform.position;

        // enforce effect on enemies
        this.battleManager.addOngoingGlobalEffect(BossDataController.getElementalTotemEffect(this.element, this, caster));

        // clear the prev
        this.battleManager.RemoveGlobalOngoingEffectByKey("ACTIVATE_TOTEM");

        // disable interaction once
        button.interactable = false;
        // Every enemy container that holds a boss loses all effects keyed "BARRIER".
        foreach (EnemyContainer ec in this.battleManager.allEnemiesContainers)
        {
            if (ec.BossCharacterObj != null)
            {
                ec.BossCharacterObj.removeAllEffectByKey("BARRIER");

            }
        }

        // so we need to update everything
        foreach (GameObject o in this.battleManager.BattleFieldItemManager.CurrentEnvItems)
        {
            // Activated totems, including this one, are left as they are. Only totems not yet used
            // are locked.
            if (o.GetComponent<ElementalTotem>() != null)
            {
                if (o.GetComponent<ElementalTotem>().isActivated == false)
                {
                    o.GetComponent<ElementalTotem>().button.interactable = false;
                    o.GetComponent<ElementalTotem>().animator.SetBool("canActive", false);
                }
            }
        }

    }
}
