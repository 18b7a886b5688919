/*
 * A lightning field that stays harmless until detonate enables its hitbox, then damages every
 * character inside it about once per second.
 */
using UnityEngine;

public class StaticField : MonoBehaviour
{
    public LayerMask characterLayer;

    public BoxCollider2D hitbox;

    public GameObject particles;

    public WarningBox warningBox;

    public Character caster;
    public Skill parentSkill;

    /// <summary>
    /// Only the whole-number part of this countdown matters; starting at 100 lets each drop in its
    /// floor mark one second.
    /// </summary>
    private float currentDuration = 100f;

    // Update is called once per frame
    void Update()
    {
        if (!hitbox.enabled)
        {
            return;
        }

        int oldIntValue = Mathf.FloorToInt(this.currentDuration);
        this.currentDuration -= Time.deltaTime;

        // True once per whole second: the first frame after detonation moves 100.0 to about 99.98,
        // floor 99 is below 100, so the first hit lands at once.
        if(Mathf.FloorToInt(currentDuration) < oldIntValue)
        {
            // The box is sized by the hitbox scaled by the object's world scale and turned by its
            // local z rotation.
            Collider2D[] hitCharacters = Physics2D.OverlapBoxAll(transform.position, new Vector2(hitbox.size.x * transform.lossyScale.x, hitbox.size.y * transform.lossyScale.y), transform.localRotation.eulerAngles.z, characterLayer);
            foreach (Collider2D character in hitCharacters)
            {
                CharacterManager characterManager = character.GetComponent<CharacterManager>();
                if (characterManager != null)
                {
                    DamageData damageInfo = new DamageData();
                    damageInfo.element = DamageData.DamageElement.Lightning;
                    damageInfo.isBlockable = false;
                    damageInfo.isDodgeable = false;
                    // Lightning damage that ignores block and dodge: BaseEffectNumber plus spell
                    // power times BaseEffectMulti, for example 20 + round(150 × 0.4) = 80.
                    damageInfo.Amount = this.parentSkill.BaseEffectNumber + Mathf.RoundToInt(this.caster.getPlayerSpellPowerValue() * this.parentSkill.BaseEffectMulti);
                    characterManager.attachedCharacter.damage(damageInfo, true);
                }
            }
        }

        if(this.currentDuration <= 0)
        {
            currentDuration = 100f; // Reset tick
        }
    }

    public void detonate()
    {
        this.hitbox.enabled = true;
        this.particles.SetActive(true);
        this.warningBox.gameObject.SetActive(false);
        AudioManager.PlayOneShotAudio("ENEMY_LIGHTNING_LOOP", -1f, false);
    }

}
