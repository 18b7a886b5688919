/*
 * Flying pickup that drifts toward its caster at a fixed speed each frame. It turns its button
 * sprite to face the caster when it is to the caster's right. On reaching the caster's exact
 * position, it heals the caster, removes itself from the battlefield item list and destroys
 * itself.
 */
using UnityEngine;

public class EyeBat : MonoBehaviour
{
    public UnityEngine.UI.Button button;
    public Character caster;
    public Skill skill;
    public BattleFieldItemManager battleFieldItemmanager;

    void Update()
    {
        // At 0.5 units per second, a bat 2 units away reaches the caster after 4 seconds.
        float step = 0.5f * Time.deltaTime; // calculate distance to move

        if (caster != null)
        {
            transform.position = Vector3.MoveTowards(transform.position, caster.gameObject.transform.position, step);

            if (transform.position.x > caster.gameObject.transform.position.x)
            {
                // The X scale is negated only while it is positive, so the sprite flips once and
                // is not toggled back every frame.
                if (button.gameObject.transform.localScale.x > 0)
                {
                    button.gameObject.transform.localScale = new Vector3(-1 * button.gameObject.transform.localScale.x, button.gameObject.transform.localScale.y, button.gameObject.transform.localScale.z);
                }

            }

            // MoveTowards lands exactly on the target once the remaining distance is within one
            // step, so this equality check eventually succeeds while the caster stays reachable.
            if (transform.position == caster.gameObject.transform.position)
            {
                // do some calcs
                float healAmount = skill.BaseEffectNumber + (caster.getPlayerSpellPowerValue() * skill.BaseEffectMulti);
                caster.heal(Mathf.RoundToInt(healAmount), false);
                AudioManager.PlayOneShotAudio("ENEMY_HEAL_SHORT", 1f);
                // Removing the bat from CurrentEnvItems before destroying it keeps the item list
                // free of destroyed objects.
                battleFieldItemmanager.CurrentEnvItems.Remove(this.gameObject);
                Destroy(this.gameObject);
            }
        }
    }
}
