/*
 * Drives timed procs for talents, equipped artifacts and socketed runewords during a battle from
 * one coroutine. ProcTalentAndArtifacts first sets starting cooldowns and collects runewords. It
 * then lowers each cooldown by 0.5 every half second and calls the proc handler of anything at or
 * below zero. reduceTalentCooldown lets other code shorten a talent's remaining time between
 * ticks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BattleTimeProcManager : MonoBehaviour
{
    public BattleManager BattleManager;

    /// <summary>
    /// Rebuilt at the start of each ProcTalentAndArtifacts run from the equipped artifacts' save
    /// info.
    /// </summary>
    private List<Runeword> runewords = new List<Runeword>();


    /// <summary>
    /// The loop has no exit, so this runs until StopCoroutine is called or this object is
    /// destroyed.
    /// </summary>
    public IEnumerator ProcTalentAndArtifacts()
    {
        foreach (Talent talentItem in TalentDataController.TDM.talentData.Talents)
        {
            if (talentItem.isBattleProc)
                talentItem.procCooldownRemaining = talentItem.getProcCooldown();
        }

        foreach (Artifact artifactItem in PlayerDataController.PDM.getEquippedArtifacts())
        {
            // Artifacts flagged with hasInitialProcCooldown keep the remaining time they already
            // hold; the others start a full procCooldown away.
            if (!artifactItem.hasInitialProcCooldown)
                artifactItem.procCooldownRemaining = artifactItem.procCooldown;
        }


        // Extract runeword
        runewords.Clear();
        List<ArtifactSaveInfo> artifactsInfo = PlayerDataController.PDM.getEquippedArtifactSaveInfo();
        foreach (ArtifactSaveInfo artifactInfo in artifactsInfo)
        {
            Runeword runeword = SocketDataController.getRunewordByArtifactSaveInfo(artifactInfo);
            if (runeword != null)
            {
                runewords.Add(runeword);
            }
        }

        while (true)
        {
            // WaitForSeconds follows scaled time, so while Time.timeScale is 0 no tick happens and
            // no cooldown moves.
            yield return new WaitForSeconds(0.5f);

            foreach (Talent talentItem in TalentDataController.TDM.talentData.Talents)
            {

                bool canSelfCast = canTalentSelfCast(talentItem);


                // Unlevelled talents, and self-cast talents blocked by canTalentSelfCast, do not
                // count down at all.
                if (talentItem.currentLevel > 0 && canSelfCast)
                {
                    talentItem.procCooldownRemaining -= 0.5f;
                    // Unlike the runeword loop below, nothing here resets procCooldownRemaining
                    // for talents or artifacts, so the handler runs on each tick while the value
                    // stays at or below zero.
                    if (talentItem.procCooldownRemaining <= 0 && talentItem.isBattleProc)
                    {
                        talentItem.BattleTimeProcHandler(this.BattleManager.currentCharacters, talentItem, null, battleManager: this.BattleManager);
                    }
                }

            }

            foreach (Artifact artifactItem in PlayerDataController.PDM.getEquippedArtifacts())
            {
                artifactItem.procCooldownRemaining -= 0.5f;
                if (artifactItem.procCooldownRemaining <= 0)
                {
                    artifactItem.BattleTimeProcHandler(this.BattleManager.currentCharacters, null, null, artifact: artifactItem, battleManager: this.BattleManager);
                }
            }

            foreach (Runeword runewods in runewords)
            {
                runewods.procCooldownRemaining -= 0.5f;
                if (runewods.procCooldownRemaining <= 0)
                {
                    runewods.BattleTimeProcHandler(this.BattleManager);
                    // Reset after the proc, so with procCooldown 3 the runeword fires on every
                    // sixth half-second tick.
                    runewods.procCooldownRemaining = runewods.procCooldown;
                }
            }



        }

    }

    private bool canTalentSelfCast(Talent talent)
    {
        if (talent.isSelfCast)
        {
            return OtherGameDataController.CHARACTERS_CAN_SELF_CAST;
        }
        return true;
    }

    /// <summary>
    /// An unknown key is ignored. The value may go below zero: from 1 with second 2 it becomes -1,
    /// and a levelled battle-proc talent procs on the next tick.
    /// </summary>
    public void reduceTalentCooldown(string talentKey, float second)
    {
        Talent procTalent = TalentDataController.TDM.FindTalentByKey(talentKey);
        if (procTalent == null) return;
        procTalent.procCooldownRemaining -= second;
    }
}
