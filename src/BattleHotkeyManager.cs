/*
 * Polls the keyboard every frame during battle and turns key presses into BattleManager and
 * BattlePartyPositionManager calls: moving the healer (and DPS2 while an effect exists), casting
 * and releasing skill slots, selecting party members, cycling enemy targets, cancelling casts or
 * pausing, and engaging. Each binding is read again from PlayerPrefs on every frame, with a fixed
 * default, so a binding saved elsewhere takes effect on the next frame. The checks are
 * independent, so several can fire in the same frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleHotkeyManager : MonoBehaviour
{

    /// <summary>
    /// Every check dereferences this, so it must be assigned before the first Update; movement also
    /// needs battlePartyPositionManager.
    /// </summary>
    public BattleManager battleManager;
    public BattlePartyPositionManager battlePartyPositionManager;

    void Update()
    {
        hotKeyPressed();
    }


    /// <summary>
    /// Runs the six checks once per frame in a fixed order, movement first; none of them stops the
    /// others, so one frame can both move and cast.
    /// </summary>
    public void hotKeyPressed()
    {
        checkMovementHotkeys();
        checkSpellHotkeys();
        checkSelectHotkeys();
        checkTabHotkeys();
        checkEscapeHotkeys();
        checkEngageHotkeys();

    }

    private void checkSpellHotkeys()
    {

        // Stored bindings are ints cast to KeyCode; a missing entry falls back to Alpha1 through
        // Alpha8, which map to skill slots 0 through 7.
        KeyCode Select1Key = PlayerPrefs.HasKey(OtherGameDataController.SELECTKEYS1_KEY) ? (KeyCode)PlayerPrefs.GetInt(OtherGameDataController.SELECTKEYS1_KEY) : KeyCode.Alpha1;
        KeyCode Select2Key = PlayerPrefs.HasKey(OtherGameDataController.SELECTKEYS2_KEY) ? (KeyCode)PlayerPrefs.GetInt(OtherGameDataController.SELECTKEYS2_KEY) : KeyCode.Alpha2;
        KeyCode Select3Key = PlayerPrefs.HasKey(OtherGameDataController.SELECTKEYS3_KEY) ? (KeyCode)PlayerPrefs.GetInt(OtherGameDataController.SELECTKEYS3_KEY) : KeyCode.Alpha3;
        KeyCode Select4Key = PlayerPrefs.HasKey(OtherGameDataController.SELECTKEYS4_KEY) ? (KeyCode)PlayerPrefs.GetInt(OtherGameDataController.SELECTKEYS4_KEY) : KeyCode.Alpha4;
        KeyCode Select5Key = PlayerPrefs.HasKey(OtherGameDataController.SELECTKEYS5_KEY) ? (KeyCode)PlayerPrefs.GetInt(OtherGameDataController.SELECTKEYS5_KEY) : KeyCode.Alpha5;
        KeyCode Select6Key = PlayerPrefs.HasKey(OtherGameDataController.SELECTKEYS6_KEY) ? (KeyCode)PlayerPrefs.GetInt(OtherGameDataController.SELECTKEYS6_KEY) : KeyCode.Alpha6;
        KeyCode Select7Key = PlayerPrefs.HasKey(OtherGameDataController.SELECTKEYS7_KEY) ? (KeyCode)PlayerPrefs.GetInt(OtherGameDataController.SELECTKEYS7_KEY) : KeyCode.Alpha7;
        KeyCode Select8Key = PlayerPrefs.HasKey(OtherGameDataController.SELECTKEYS8_KEY) ? (KeyCode)PlayerPrefs.GetInt(OtherGameDataController.SELECTKEYS8_KEY) : KeyCode.Alpha8;


        // The else-if chain casts at most one slot per frame: if 2 and 5 go down together, only
        // slot 1 (key 2) is cast.
        if (Input.GetKeyDown(Select1Key))
        {
            hotkeyCastSpell(0);
        }
        else if (Input.GetKeyDown(Select2Key))
        {
            hotkeyCastSpell(1);
        }
        else if (Input.GetKeyDown(Select3Key))
        {
            hotkeyCastSpell(2);
        }
        else if (Input.GetKeyDown(Select4Key))
        {
            hotkeyCastSpell(3);
        }
        else if (Input.GetKeyDown(Select5Key))
        {
            hotkeyCastSpell(4);
        }
        else if (Input.GetKeyDown(Select6Key))
        {
            hotkeyCastSpell(5);
        }
        else if (Input.GetKeyDown(Select7Key))
        {
            hotkeyCastSpell(6);
        }
        else if (Input.GetKeyDown(Select8Key))
        {
            hotkeyCastSpell(7);
        }

        // Releases are checked apart from presses, so a release and a new press in the same frame
        // both take effect.
        if (Input.GetKeyUp(Select1Key) || Input.GetKeyUp(Select2Key) || Input.GetKeyUp(Select3Key) || Input.GetKeyUp(Select4Key) || Input.GetKeyUp(Select5Key) || Input.GetKeyUp(Select6Key) || Input.GetKeyUp(Select7Key) || Input.GetKeyUp(Select8Key))
        {
            int index = 0;
            if (Input.GetKeyUp(Select1Key))
            {
                index = 0;
            }
            else if (Input.GetKeyUp(Select2Key))
            {
                index = 1;
            }
            else if (Input.GetKeyUp(Select3Key))
            {
                index = 2;
            }
            else if (Input.GetKeyUp(Select4Key))
            {
                index = 3;
            }
            else if (Input.GetKeyUp(Select5Key))
            {
                index = 4;
            }
            else if (Input.GetKeyUp(Select6Key))
            {
                index = 5;
            }
            else if (Input.GetKeyUp(Select7Key))
            {
                index = 6;
            }
            else if (Input.GetKeyUp(Select8Key))
            {
                index = 7;
            }

            // A release cancels only when a channel coroutine is running and the skill being cast
            // has that slot's key. For example, a channel started from key 3 (slot 2) goes on
            // until 3 is released, and releasing another slot's key does nothing. If two keys are
            // released together, only the first in order is checked.
            string skillKey = battleManager.SkillListUIManager.getSkillKeyByPos(index);
            if (battleManager.Healer.CastBar.channelSpellCoroutine != null && battleManager.Healer.CastBar.currentlyCastingSkill.Key == skillKey)
            {
                battleManager.Healer.CastBar.cancelCurrentCastInerface();
            }
        }
    }

    private void hotkeyCastSpell(int index)
    {
        // The slot is resolved to a skill key through the skill list UI, so the cast follows
        // whatever skill sits in that position now; the healer is always the caster.
        battleManager.skillCast(battleManager.SkillListUIManager.getSkillKeyByPos(index), battleManager.Healer);
    }

    private void checkSelectHotkeys()
    {

        // The defaults are Q, W, R and E for party slots 0 to 3; if several go down at once, only
        // the first in that order selects.
        KeyCode SelectTKey = PlayerPrefs.HasKey(OtherGameDataController.SELECTKEYT_KEY) ? (KeyCode)PlayerPrefs.GetInt(OtherGameDataController.SELECTKEYT_KEY) : KeyCode.Q;
        KeyCode SelectBKey = PlayerPrefs.HasKey(OtherGameDataController.SELECTKEYB_KEY) ? (KeyCode)PlayerPrefs.GetInt(OtherGameDataController.SELECTKEYB_KEY) : KeyCode.W;
        KeyCode SelectRKey = PlayerPrefs.HasKey(OtherGameDataController.SELECTKEYR_KEY) ? (KeyCode)PlayerPrefs.GetInt(OtherGameDataController.SELECTKEYR_KEY) : KeyCode.R;
        KeyCode SelectHKey = PlayerPrefs.HasKey(OtherGameDataController.SELECTKEYH_KEY) ? (KeyCode)PlayerPrefs.GetInt(OtherGameDataController.SELECTKEYH_KEY) : KeyCode.E;

        if (Input.GetKeyDown(SelectTKey))
        {
            battleManager.selectPlayer(0);
        }
        else if (Input.GetKeyDown(SelectBKey))
        {
            battleManager.selectPlayer(1);
        }
        else if (Input.GetKeyDown(SelectRKey))
        {
            battleManager.selectPlayer(2);
        }
        else if (Input.GetKeyDown(SelectHKey))
        {
            battleManager.selectPlayer(3);
        }
    }
    private void checkTabHotkeys()
    {

        KeyCode switchTargetKey = PlayerPrefs.HasKey(OtherGameDataController.HOTKEY_SWITCH_TARGET) ? (KeyCode)PlayerPrefs.GetInt(OtherGameDataController.HOTKEY_SWITCH_TARGET) : KeyCode.Tab;

        // Tab by default; the press is ignored unless battleManager.engaged is true.
        if (Input.GetKeyDown(switchTargetKey) && battleManager.engaged)
        {
            // Finds the first selected enemy whose boss and character objects both exist; if none
            // qualifies, the target does not change.
            for (int i = 0; i < battleManager.allEnemiesContainers.Count; i++)
            {
                if (battleManager.allEnemiesContainers[i].BossObj != null && battleManager.allEnemiesContainers[i].BossCharacterObj != null && battleManager.allEnemiesContainers[i].selected)
                {

                    // Walks forward from the next index, wrapping to 0, for at most Count steps,
                    // and selects the first existing, unselected enemy by its position. With three
                    // containers and index 2 selected, it checks 0 and then 1. The last index the
                    // walk reaches is the selected one, which is skipped because it is selected.
                    int newTarget = i + 1;
                    for (int x = 0; x < battleManager.allEnemiesContainers.Count; x++)
                    {
                        if (newTarget == battleManager.allEnemiesContainers.Count)
                        {
                            newTarget = 0;

                        }
                        if (battleManager.allEnemiesContainers[newTarget] != null && battleManager.allEnemiesContainers[newTarget].BossObj != null && battleManager.allEnemiesContainers[newTarget].BossCharacterObj != null && !battleManager.allEnemiesContainers[newTarget].selected)
                        {
                            battleManager.selectBoss(battleManager.allEnemiesContainers[newTarget].position);
                            break;

                        }
                        newTarget++;
                    }

                    // Stops after the first selected enemy, so one press switches the target at
                    // most once.
                    break;


                }
            }

        }
    }

    private void checkEscapeHotkeys()
    {
        // A stored cancel key other than Escape cancels an active cast on its own; Escape itself
        // is handled in the block below.
        if (PlayerPrefs.HasKey(OtherGameDataController.HOTKEY_CANCEL_CAST) &&
            PlayerPrefs.GetInt(OtherGameDataController.HOTKEY_CANCEL_CAST) != (int)KeyCode.Escape &&
            Input.GetKeyDown((KeyCode)PlayerPrefs.GetInt(OtherGameDataController.HOTKEY_CANCEL_CAST)) &&
            battleManager.Healer.CastBar.castSpellCoroutine != null)
        {
            battleManager.Healer.CastBar.cancelCurrentCastInerface();
        }

     
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // An open dialog takes priority: Escape only ends it and does nothing else that frame.
            if (DialogManager.DDM.isInDialog)
            {
                DialogManager.DDM.endDialog();
            }
            else if (!PlayerPrefs.HasKey(OtherGameDataController.HOTKEY_CANCEL_CAST) || (PlayerPrefs.HasKey(OtherGameDataController.HOTKEY_CANCEL_CAST) &&
                      PlayerPrefs.GetInt(OtherGameDataController.HOTKEY_CANCEL_CAST) == (int)KeyCode.Escape))
            {

                // When no cancel key is stored, or it is Escape, Escape cancels an active cast
                // before it is used to pause.
                if (battleManager.Healer.CastBar.castSpellCoroutine != null)
                {
                    battleManager.Healer.CastBar.cancelCurrentCastInerface();
                }
                else if (!battleManager.BattleTimeManager.pausePanel.activeSelf && !battleManager.isInAnimation && !battleManager.playerDefeated)
                {

                    battleManager.BattleTimeManager.PauseGame();
                }
                else
                {
                    battleManager.BattleTimeManager.ContinueGame();
                }
            } else if (!battleManager.BattleTimeManager.pausePanel.activeSelf && !battleManager.isInAnimation && !battleManager.playerDefeated)
            {

                battleManager.BattleTimeManager.PauseGame();
            }
            else
            {
                battleManager.BattleTimeManager.ContinueGame();
            }

        }
      }

    private void checkEngageHotkeys()
    {
        // Space by default; each press calls startEngageAnimation, with no state check in this
        // method.
        KeyCode engageKey = PlayerPrefs.HasKey(OtherGameDataController.HOTKEY_ENGAGE) ? (KeyCode)PlayerPrefs.GetInt(OtherGameDataController.HOTKEY_ENGAGE) : KeyCode.Space;

        if (Input.GetKeyDown(engageKey))
        {
            battleManager.startEngageAnimation();
        }


    }


    private void checkMovementHotkeys()
    {


        // The stored bindings default to D and A; the arrow keys always work as fixed second
        // bindings.
        KeyCode RightKey = PlayerPrefs.HasKey(OtherGameDataController.HOTKEY_MOVE_RIGHT) ? (KeyCode)PlayerPrefs.GetInt(OtherGameDataController.HOTKEY_MOVE_RIGHT) : KeyCode.D;
        KeyCode LeftKey = PlayerPrefs.HasKey(OtherGameDataController.HOTKEY_MOVE_LEFT) ? (KeyCode)PlayerPrefs.GetInt(OtherGameDataController.HOTKEY_MOVE_LEFT) : KeyCode.A;


        KeyCode RightKeyAlt = KeyCode.RightArrow;
        KeyCode LeftKeyAlt = KeyCode.LeftArrow;

        //We list all players that should be able to move

        List<Character> movableCharacters = new List<Character>();
        // The healer always moves; DPS2 is added only while the TOGETHER_WE_STAND effect exists,
        // and then gets the same input.
        movableCharacters.Add(battleManager.Healer);

        if (battleManager.effectExist("TOGETHER_WE_STAND"))
        {

            movableCharacters.Add(battleManager.DPS2);

        }



        foreach (Character playerCharacter in movableCharacters)
        {
            //We get the CharacterManager
            CharacterManager cm = playerCharacter.characterModel.GetComponent<CharacterManager>();

            // Characters whose model has no CharacterManager are skipped, because the release
            // check reads its horizontalMove.
            if (cm == null)
            {
                continue;
            }

            // On release, 0 is sent as the direction only if the character is still moving the
            // released way, so letting go of D while moving left leaves the left move alone.
            if ((Input.GetKeyUp(RightKey) || Input.GetKeyUp(RightKeyAlt)) && cm.horizontalMove == InitalStatsDataController.ISM.MOVE_RIGHT)
            {
                battlePartyPositionManager.MoveCharacter(playerCharacter, 0, false);
            }
            else if ((Input.GetKeyUp(LeftKey) || Input.GetKeyUp(LeftKeyAlt)) && cm.horizontalMove == InitalStatsDataController.ISM.MOVE_LEFT)
            {
                battlePartyPositionManager.MoveCharacter(playerCharacter, 0, false);
            }



            // Held keys send the direction again every frame. This runs after the release check,
            // so releasing one key while holding the other ends with the held direction; if both
            // are held, left is sent last.
            if (Input.GetKey(RightKey) || Input.GetKey(RightKeyAlt))
            {


                battlePartyPositionManager.MoveCharacter(playerCharacter, InitalStatsDataController.ISM.MOVE_RIGHT, false);

            }

            if (Input.GetKey(LeftKey) || Input.GetKey(LeftKeyAlt))
            {
                battlePartyPositionManager.MoveCharacter(playerCharacter, InitalStatsDataController.ISM.MOVE_LEFT, false);
            }




        }




    }
}
