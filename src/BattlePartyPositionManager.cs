/*
 * Swaps the places of two party members and passes the "TANK" effect between them. tankSwap stores
 * each member's current UI and sprite local positions as the other's targets, and Update then
 * calls Move every frame while swappingEnabled is set. Move steps all four transforms toward their
 * targets, snaps each one when close and resets its target to Vector3.zero, which stands for "no
 * pending target". MoveCharacter separately feeds horizontal input and the walking animation to a
 * character's CharacterManager and Animator, and the area helpers return x bounds in a
 * RectTransform's local space.
 */
using UnityEngine;
using System.Linq;

public class BattlePartyPositionManager : MonoBehaviour
{
    //Scene Variable 
    public bool swappingEnabled;
    public BattleManager battleManager;
    public GameObject[] MovementSpots;
    public RectTransform PartyGroundSpawnArea;
    public RectTransform EnemyGroundSpawnArea;
    public RectTransform EnemySkyMiddleSpawnArea;
    public GameObject tankSwapBtn;
    public Character tankCharacterUI;
    public Character berzerkerCharacterUI;
    public GameObject tankCharacterSprite;
    public GameObject berzerkerCharacterSprite;

    //tank swap related
    public Vector3 targetTankUIPos = Vector3.zero;
    public Vector3 targetBerzerkerUIPos = Vector3.zero;
    public Vector3 targetTankCharacterPos = Vector3.zero;
    public Vector3 targetBerzerkerCharacterPos = Vector3.zero;
    /// <summary>
    /// Move sets this each frame, and Update reads it to hide the swap button until every transform
    /// has reached its target.
    /// </summary>
    public bool isSwapping;

    public bool allowJumping = true;

    private void Update()
    {
        if (swappingEnabled)
        {
            //swap is always enabled
            tankSwapBtn.SetActive(!isSwapping);
            Move();
        }
    }

    public void startTankSwap()
    {
        tankSwap();
    }

    public void Move()
    {
        bool currentIsSwapping = false;

        // The UI moves a fixed 10 units per frame, whatever the frame time. At 35 units away it
        // goes to 25, then 15, then 5, and on the fourth call MoveTowards lands on the target, so
        // it snaps and the target is cleared.
        if (targetTankUIPos != Vector3.zero && Vector3.Distance(tankCharacterUI.transform.localPosition, targetTankUIPos) >= 0.1f)
        {
            currentIsSwapping = true;
            tankCharacterUI.transform.localPosition = Vector3.MoveTowards(tankCharacterUI.transform.localPosition, targetTankUIPos, 10f);
            if (Vector3.Distance(tankCharacterUI.transform.localPosition, targetTankUIPos) < 0.1f)
            {
                tankCharacterUI.transform.localPosition = targetTankUIPos;
                targetTankUIPos = Vector3.zero;
            }
        }
        if (targetBerzerkerUIPos != Vector3.zero && Vector3.Distance(berzerkerCharacterUI.transform.localPosition, targetBerzerkerUIPos) >= 0.1f)
        {
            currentIsSwapping = true;
            berzerkerCharacterUI.transform.localPosition = Vector3.MoveTowards(berzerkerCharacterUI.transform.localPosition, targetBerzerkerUIPos, 10f);
            if (Vector3.Distance(berzerkerCharacterUI.transform.localPosition, targetBerzerkerUIPos) < 0.1f)
            {
                berzerkerCharacterUI.transform.localPosition = targetBerzerkerUIPos;
                targetBerzerkerUIPos = Vector3.zero;
            }
        }

        // The sprites use 8-unit steps and a looser 1-unit tolerance, so each one snaps once it is
        // within 1 unit of its target.
        if (targetTankCharacterPos != Vector3.zero && Vector3.Distance(tankCharacterSprite.transform.localPosition, targetTankCharacterPos) >= 1f)
        {
            currentIsSwapping = true;
            tankCharacterSprite.transform.localPosition = Vector3.MoveTowards(tankCharacterSprite.transform.localPosition, targetTankCharacterPos, 8f);
            if (Vector3.Distance(tankCharacterSprite.transform.localPosition, targetTankCharacterPos) < 1f)
            {
                tankCharacterSprite.transform.localPosition = targetTankCharacterPos;
                targetTankCharacterPos = Vector3.zero;
            }
        }
        if (targetBerzerkerCharacterPos != Vector3.zero && Vector3.Distance(berzerkerCharacterSprite.transform.localPosition, targetBerzerkerCharacterPos) >= 1f)
        {
            currentIsSwapping = true;
            berzerkerCharacterSprite.transform.localPosition = Vector3.MoveTowards(berzerkerCharacterSprite.transform.localPosition, targetBerzerkerCharacterPos, 8f);
            if (Vector3.Distance(berzerkerCharacterSprite.transform.localPosition, targetBerzerkerCharacterPos) < 1f)
            {
                berzerkerCharacterSprite.transform.localPosition = targetBerzerkerCharacterPos;
                targetBerzerkerCharacterPos = Vector3.zero;
            }
        }

        // On the frame of the last snap a branch still ran, so isSwapping turns false one frame
        // later, when no branch runs.
        if (!isSwapping && currentIsSwapping)
        {
            isSwapping = true;
        }
        else if (isSwapping && !currentIsSwapping)
        {
            isSwapping = false;
        }
    }

    private void tankSwap()
    {
        // All four targets are read before anything moves, so each pair trades places. Calling
        // this again during a swap uses the in-between positions as the new targets.
        targetBerzerkerUIPos = this.tankCharacterUI.transform.localPosition;
        targetTankUIPos = this.berzerkerCharacterUI.transform.localPosition;
        targetBerzerkerCharacterPos = this.tankCharacterSprite.transform.localPosition;
        targetTankCharacterPos = this.berzerkerCharacterSprite.transform.localPosition;

        // The effect goes to whichever member lacks it. If neither member has "TANK", the
        // positions still swap but no effect is added.
        if (tankCharacterUI.effectExist("TANK"))
        {
            tankCharacterUI.removeAllEffectByKey("TANK");
            berzerkerCharacterUI.AddOngoingEffect(OtherGameDataController.GDM.getTankEffect());
        }
        else if (berzerkerCharacterUI.effectExist("TANK"))
        {
            berzerkerCharacterUI.removeAllEffectByKey("TANK");
            tankCharacterUI.AddOngoingEffect(OtherGameDataController.GDM.getTankEffect());
        }
        AudioManager.PlayOneShotAudio("UI_TANK_SWAP_WHOOSH");

    }

    public void MoveCharacter(Character movedCharacter, float direction, bool bypassChecks = false)
    {
        if (battleManager.effectExist("STONE_FEET"))
        {
            return;
        }

        CharacterManager cManager = movedCharacter.characterModel.GetComponent<CharacterManager>();
        if (cManager == null)
        {
            return;
        }

        /* Changed to support bypassing isDead isStunned and isFeared
         */
        if (!bypassChecks)
        {
            // bypassChecks skips only these state checks. STONE_FEET and a missing
            // CharacterManager still stop the move.
            if (movedCharacter.isDead || movedCharacter.isStunned || movedCharacter.isFeared || cManager.m_Grounded == false)
            {
                //cancel if dead / stunned / feared / still in air
                return;
            }
        }

        cManager.horizontalMove = direction;
        // Any nonzero direction cancels the Healer's current cast, unless a Channel-tagged skill
        // is casting and FEATHERED_FOOTWORK is above level 0.
        if (direction != 0)
        {
            // Feathered Footwork Guard
            var is_usable_feathered_footwork = battleManager.Healer.CastBar.currentlyCastingSkill != null
                && battleManager.Healer.CastBar.currentlyCastingSkill.tags.Contains(Skill.Tag.Channel)
                && PlayerDataController.PDM.getTalentCurrentLevel("FEATHERED_FOOTWORK") > 0;
            if (!is_usable_feathered_footwork)
            {
                battleManager.Healer.CastBar.cancelCurrentCastInerface(); //stop attack animation if player decides to move
            }
        }

        // This also runs for direction 0, which turns the walking animation off.
        movedCharacter.characterModel.GetComponent<Animator>().SetBool("isWalking", (direction == 0 ? false : true));

    }

    public float getRandomLocalXfromArea(RectTransform area, bool onlyBack = false)
    {
        // For a width of 200 this gives -100 to 100, and onlyBack narrows it to -100 to 0.
        float leftMostX = -area.rect.width / 2; //local pivot assumed 0.5
        float rightMostX = area.rect.width / 2;

        if (onlyBack)
        {
            rightMostX = 0;
        }
        return Random.Range(leftMostX, rightMostX);
    }

    public float getRightMostXfromArea(RectTransform area)
    {
        float rightMostX = area.rect.width / 2;
        return rightMostX;
    }

    public float getLeftMostXfromArea(RectTransform area)
    {
        float leftMostX = -area.rect.width / 2; //local pivot assumed 0.5
        return leftMostX;
    }

}
