/*
 * A laser that tracks the healer and drains the healer's mana on each tick.
 */
using UnityEngine;

public class SiphonManaRay : Laser
{
    // Update is called once per frame
    public override void Update() 
    {
        this.rayEnd.position = this.battleManager.Healer.characterModel.transform.position;
        Vector3 diff = this.battleManager.Healer.characterModel.transform.position - this.rayStart.position;
        float rotZ = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
        this.rayStart.rotation = Quaternion.Euler(0f, 0f, rotZ);
        base.Update();
    }

    public override void OnTick()
    {
        // Drains a fraction of maximum mana, rounded to whole points: 200 max mana with
        // BaseEffectMulti 0.05 removes 10.
        this.battleManager.ManaManager.removeMana(Mathf.RoundToInt(this.battleManager.ManaManager.healerMaxMana * this.skill.BaseEffectMulti), true, true, this.skill.Key);
    }
}
