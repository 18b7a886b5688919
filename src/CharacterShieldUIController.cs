/*
 * Fills the shield bar with the character's total shield as a fraction of max health, e.g. 50 of
 * 200 gives 0.25.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterShieldUIController : MonoBehaviour
{
    public Character attachedCharacter;
    public Image shieldBar;

    private void Update() {
        float totalShield = attachedCharacter.getTotalShieldNumber();
        float shieldBarPercent = totalShield / attachedCharacter.maxHealth;
        shieldBar.fillAmount = shieldBarPercent;
    }

}
