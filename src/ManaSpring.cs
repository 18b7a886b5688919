using UnityEngine;

/// <summary>
/// The spring that comes with SIPHON_MANA: it stays until the boss dies, and while the healer
/// stands in it the party regains manaPerSecond mana every second.
/// </summary>
public class ManaSpring : TriggerZone
{
    public int manaPerSecond = 50;

    private float tickTimer;

    public override void Awake()
    {
        base.Awake();
        isPernament = true;
    }

    public override void Update()
    {
        base.Update();

        if (!charactersInside.Exists(character => character != null && character.characterType == OtherGameDataController.CharacterType.Healer))
        {
            tickTimer = 0f;
            return;
        }

        tickTimer += Time.deltaTime;
        if (tickTimer >= 1f)
        {
            tickTimer -= 1f;
            battleManager.ManaManager.addMana(manaPerSecond, true);
        }
    }
}
