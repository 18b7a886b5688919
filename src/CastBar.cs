/*
 * Drives one character's cast bar: it runs timed casts, channels and auto-attacks as Unity
 * coroutines that advance a shared progress value each frame, while Update mirrors that value into
 * the fill image and time text. A cast counts progress up from 0 to 1, waiting while a conflicting
 * enemy cast is slightly ahead, then reports to BattleManager.skillCastFinished. A channel counts
 * down from 1 to 0, firing skill, talent and artifact handlers at start, on each tick and at the
 * end, and charging healer mana as it goes. Interrupting or cancelling stops whichever coroutine
 * is running through the stored coroutine handles, clears the skill's targets and VFX, and hides
 * the bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CastBar : MonoBehaviour
{
    /// <summary>
    /// Fraction of the current action that is done, 0 to 1; casts and attacks count it up, channels
    /// count it down from 1.
    /// </summary>
    public float progress;
    float timeElapsed;
    /// <summary>
    /// Seconds left, rounded to one decimal for display.
    /// </summary>
    float timeRemaining;

    public Text timeLeftText;
    public Text interruptText;
    public Text skillName;
    public Image SkillImage, SkillFillbar;
    public CanvasGroup CanvasGroup;
    public BattleManager BattleManager;

    public Character attachedCharacter;
    public Skill currentlyCastingSkill;

    public bool isVisible = true;

    /// <summary>
    /// Handles of the running coroutines; a non-null castSpellCoroutine marks a cast in progress
    /// and blocks castSpellInterface, and the interrupt routine uses these handles to stop the
    /// right coroutine.
    /// </summary>
    public IEnumerator attackCoroutine, castSpellCoroutine, channelSpellCoroutine, interruptSpellCoroutine;

    /// <summary>
    /// Runs once when a channel begins: the skill's own start handler, its cooldown, the first mana
    /// charge for a castable healer skill (refunded as a gain instead while MANA_SURPLUS is
    /// active), then every talent with a level above 0 and every equipped artifact.
    /// </summary>
    private void procChannelStartHandlers(Character caster, Skill skill, EnemyContainer bossContainer = null)
    {
        skill.ChannelStartHandler(caster, skill.targets, skill, BattleManager, bossContainer);
        BattleManager.SkillListUIManager.startCooldown(caster, skill);
        if (caster.characterType == OtherGameDataController.CharacterType.Healer && skill.isCastable)
        {
            if (!BattleManager.effectExist("MANA_SURPLUS"))
            {
                BattleManager.ManaManager.removeMana(skill.getTotalManaCost(true), false, true, skill.Key);
            }
            else
            {
                BattleManager.ManaManager.addMana(skill.getTotalManaCost(true), true);
            }
        }
        foreach (Talent talent in TalentDataController.TDM.talentData.Talents)
        {
            if (talent.currentLevel > 0) talent.ChannelStartHandler(BattleManager.currentCharacters, talent, caster, skill.targets, skill, BattleManager);
        }
        foreach (Artifact artifact in PlayerDataController.PDM.getEquippedArtifacts())
        {
            artifact.ChannelStartHandler(BattleManager.currentCharacters, artifact, caster, skill.targets, skill, BattleManager);
        }
    }
    /// <summary>
    /// Runs when a channel ends, both on normal completion and from interruptCurrentCast; unlike
    /// start and tick it charges no mana and starts no cooldown.
    /// </summary>
    private void procChannelEndHandlers(Character caster, Skill skill, EnemyContainer bossContainer = null)
    {
        skill.ChannelEndHandler(caster, skill.targets, skill, BattleManager, bossContainer);
        foreach (Talent talent in TalentDataController.TDM.talentData.Talents)
        {
            if (talent.currentLevel > 0) talent.ChannelEndHandler(BattleManager.currentCharacters, talent, caster, skill.targets, skill, BattleManager);
        }
        foreach (Artifact artifact in PlayerDataController.PDM.getEquippedArtifacts())
        {
            artifact.ChannelEndHandler(BattleManager.currentCharacters, artifact, caster, skill.targets, skill, BattleManager);
        }
    }
    /// <summary>
    /// Runs on each channel tick, charging the full mana cost again on every tick under the same
    /// MANA_SURPLUS rule as the start.
    /// </summary>
    private void procChannelTickHandlers(Character caster, Skill skill, EnemyContainer bossContainer = null)
    {
        skill.ChannelTickHandler(caster, skill.targets, skill, BattleManager, bossContainer);
        if (caster.characterType == OtherGameDataController.CharacterType.Healer && skill.isCastable)
        {
            if (!BattleManager.effectExist("MANA_SURPLUS"))
            {
                BattleManager.ManaManager.removeMana(skill.getTotalManaCost(true), false, true, skill.Key);
            }
            else
            {
                BattleManager.ManaManager.addMana(skill.getTotalManaCost(true), true);
            }
        }
        foreach (Talent talent in TalentDataController.TDM.talentData.Talents)
        {
            if (talent.currentLevel > 0) talent.ChannelTickHandler(BattleManager.currentCharacters, talent, caster, skill.targets, skill, BattleManager);
        }
        foreach (Artifact artifact in PlayerDataController.PDM.getEquippedArtifacts())
        {
            artifact.ChannelTickHandler(BattleManager.currentCharacters, artifact, caster, skill.targets, skill, BattleManager);
        }
    }

    /// <summary>
    /// Copies progress into the fill image every frame; infinite channels keep the bar full
    /// instead, since their progress is reset on ticks.
    /// </summary>
    private void Update()
    {
        if (currentlyCastingSkill != null && currentlyCastingSkill.isInfintieChannel)
        {
            timeLeftText.text = string.Format("", progress);
            SkillFillbar.fillAmount = 1;
        }
        else
        {
            SkillFillbar.fillAmount = progress;
            timeLeftText.text = string.Format("{0:F1}", timeRemaining);
        }
    }

    /// <summary>
    /// Ignores the request while a cast coroutine is already running, so a second cast is never
    /// queued or stacked.
    /// </summary>
    public void castSpellInterface(Skill skill, Character caster, bool isBoss = false, EnemyContainer bossContainer = null)
    {
        if (castSpellCoroutine != null)
        {
            return;
        }
        castSpellCoroutine = this.castSpell(skill, caster, isBoss, bossContainer);
        currentlyCastingSkill = skill;
        StartCoroutine(castSpellCoroutine);
    }
    /// <summary>
    /// Cast time comes from the skill, adjusted for boss or not; rate is progress per second, so a
    /// 2 s cast gives rate 0.5 and about 0.008 per frame at 60 fps. Global effects are walked from
    /// the end, which keeps the walk valid if a PreCastHandler removes its own entry.
    /// </summary>
    public IEnumerator castSpell(Skill skill, Character caster, bool isBoss = false, EnemyContainer bossContainer = null)
    {
        var castTime = skill.getTotalCastTime(isBoss);

        for (int i = BattleManager.getOngoingGlobalEffects().Count - 1; i >= 0; i--)
        {
            EffectData eachEffect = BattleManager.getOngoingGlobalEffects()[i];
            if (eachEffect != null) eachEffect.PreCastHandler(attachedCharacter, skill, eachEffect, BattleManager);
        }

        if (interruptText != null)
        {
            interruptText.gameObject.SetActive(false);
        }
        // A running interrupt routine is stopped so it cannot hide or clear the bar for this new
        // cast.
        if (interruptSpellCoroutine != null)
        {
            StopCoroutine(interruptSpellCoroutine);
        }
        skillName.gameObject.SetActive(true);

        skill.CastStartHandler(caster, skill.targets, skill, BattleManager, bossContainer, 0f);

        skillName.text = skill.SkillName;
        SkillImage.sprite = skill.Icon;

        // Starts one frame ahead, matching the first frame's deltaTime.
        timeElapsed = Time.deltaTime;
        timeRemaining = castTime;
        float rate = 1f / castTime;
        progress = 0;
        if (isVisible) CanvasGroup.alpha = 1;

        // Healer casters are moved to slot 0 of the party positions when a cast starts.
        if (attachedCharacter.characterType == OtherGameDataController.CharacterType.Healer)
        {
            BattleManager.BattlePartyPositionManager.MoveCharacter(attachedCharacter, 0, false);
        }

        // Each frame the cast pauses if any enemy bar running a skill listed in this skill's
        // conflictedSkillKey is ahead by more than 0 and less than 0.4; for example, ours at 0.3
        // and theirs at 0.5 waits, ours at 0.05 and theirs at 0.5 does not. Our own bar differs by
        // exactly 0, so it never blocks itself.
        while (progress <= 1 && timeRemaining >= 0)
        {
            // check if any other boss is casting conflicting skill
            bool shouldWait = false;
            foreach (EnemyContainer eachEnemyContainer in BattleManager.allEnemiesContainers)
            {
                if (eachEnemyContainer.castBar != null && eachEnemyContainer.castCoroutine != null && eachEnemyContainer.castBar.currentlyCastingSkill != null)
                {
                    if (
                        skill.conflictedSkillKey.Contains(eachEnemyContainer.castBar.currentlyCastingSkill.Key)
                        && (eachEnemyContainer.castBar.progress - progress > 0 && eachEnemyContainer.castBar.progress - progress < 0.4)
                    )
                    {
                        shouldWait = true;
                        break;
                    }
                }
            }
            if (!shouldWait)
            {
                progress += rate * Time.deltaTime;
                timeElapsed += Time.deltaTime;
                timeRemaining = castTime - timeElapsed;
                // Rounds to tenths for the label: 1.234 becomes 12.34, then 12, then 1.2.
                timeRemaining = Mathf.Round(timeRemaining * 10.0f) / 10.0f;
            }
            yield return null;
        }
        // Completion path: hide the bar, clear the casting flag and the handle so a new cast can
        // start, then report with the full cast time.
        CanvasGroup.alpha = 0;
        attachedCharacter.isCasting = false;
        castSpellCoroutine = null;
        progress = 0;
        BattleManager.skillCastFinished(skill, attachedCharacter, castTime, isBoss, bossContainer);
    }

    /// <summary>
    /// Cancel skips the immunity check and never shows the interrupt text; it is used when the
    /// caster is immune but must stop, such as running out of mana.
    /// </summary>
    public void cancelCurrentCastInerface()
    {
        interruptSpellCoroutine = interruptCurrentCast(true);
        StartCoroutine(interruptSpellCoroutine);
    }

    /// <summary>
    /// Characters immune to interrupt ignore this call entirely.
    /// </summary>
    public void interruptCurrentCastInerface()
    {
        if (attachedCharacter.immuneToInterrupt) return;
        interruptSpellCoroutine = interruptCurrentCast();
        StartCoroutine(interruptSpellCoroutine);
    }

    /// <summary>
    /// Runs synchronously up to its only yield at the end, so all teardown happens within the
    /// calling frame. A channel is stopped with its end handlers still fired and the animator's
    /// isChanneling bool cleared; a plain cast is stopped without calling skillCastFinished.
    /// </summary>
    public IEnumerator interruptCurrentCast(bool isCancel = false)
    {
        if (currentlyCastingSkill == null) yield break;
        if (!isCancel && interruptText != null)
        {
            interruptText.gameObject.SetActive(true);
        }

        skillName.gameObject.SetActive(false);
        progress = 0;

        if (currentlyCastingSkill != null && currentlyCastingSkill.targets != null)
        {
            currentlyCastingSkill.targets.Clear();
        }

        // Spawned effects belong to the skill, so they are destroyed here and the list emptied for
        // the next use.
        foreach (GameObject eachSpawnedVFX in currentlyCastingSkill.spawnedVFX)
        {
            GameObject.Destroy(eachSpawnedVFX);
        }
        currentlyCastingSkill.spawnedVFX.Clear();

        if (castSpellCoroutine != null)
        {
            StopCoroutine(castSpellCoroutine);
            castSpellCoroutine = null;
        }

        if (channelSpellCoroutine != null)
        {
            StopCoroutine(channelSpellCoroutine);
            if (attachedCharacter.characterModel != null && attachedCharacter.characterModel.GetComponent<Animator>() != null)
            {
                attachedCharacter.characterModel.GetComponent<Animator>().SetBool("isChanneling", false);
            }
            procChannelEndHandlers(attachedCharacter, currentlyCastingSkill);
            channelSpellCoroutine = null;
        }
        attachedCharacter.isCasting = false;
        attachedCharacter.isChanneling = false;

        currentlyCastingSkill = null;
        CanvasGroup.alpha = 0;
        if (!isCancel && interruptText != null)
        {
            interruptText.gameObject.SetActive(false);
        }
        skillName.gameObject.SetActive(true);
        yield return null;
    }

    /// <summary>
    /// No running-coroutine guard here, so a new call overwrites the stored channel handle.
    /// </summary>
    public void channelSpellInterface(Skill skill, Character caster, bool isBoss = false, EnemyContainer bossContainer = null)
    {
        channelSpellCoroutine = this.channelSpell(skill, caster, isBoss, bossContainer);
        StartCoroutine(channelSpellCoroutine);
    }
    /// <summary>
    /// Channel time uses the skill's base cast time, scaled by the healer cast speed multiplier for
    /// non-boss casters; progress starts at 1 and falls toward 0.
    /// </summary>
    public IEnumerator channelSpell(Skill skill, Character caster, bool isBoss = false, EnemyContainer bossContainer = null)
    {
        var castTime = skill.castTime;
        currentlyCastingSkill = skill;

        if (interruptText != null)
        {
            interruptText.gameObject.SetActive(false);
        }
        if (interruptSpellCoroutine != null)
        {
            StopCoroutine(interruptSpellCoroutine);
        }
        skillName.gameObject.SetActive(true);

        if (!isBoss)
        {
            castTime *= OtherGameDataController.healerCastSpeedMulti;
        }

        skillName.text = skill.SkillName;
        SkillImage.sprite = skill.Icon;

        timeElapsed = Time.deltaTime;
        timeRemaining = castTime;
        float rate = 1f / castTime;
        progress = 1;
        if (isVisible) CanvasGroup.alpha = 1;

        procChannelStartHandlers(caster, skill, bossContainer);
        attachedCharacter.isChanneling = true;

        // A tick fires whenever floor(progress × castTime) drops, so at most once per frame. For
        // castTime 3 the count goes from 3 to 2 on the first frame, then drops as progress passes
        // 2/3, 1/3 and finally below 0, giving four ticks.
        while (progress > 0)
        {
            int numTicksLeft = Mathf.FloorToInt(progress * castTime);
            progress -= rate * Time.deltaTime;
            timeElapsed += Time.deltaTime;
            timeRemaining = castTime - timeElapsed;
            timeRemaining = Mathf.Round(timeRemaining * 10.0f) / 10.0f;
            if (Mathf.FloorToInt(progress * castTime) < numTicksLeft)
            {
                // out of mana interrupt
                if (BattleManager.ManaManager.healerCurrentMana < skill.getTotalManaCost())
                {
                    if (attachedCharacter.immuneToInterrupt) cancelCurrentCastInerface();
                    else interruptCurrentCastInerface();
                    yield break;
                }

                procChannelTickHandlers(caster, skill, bossContainer);
                attachedCharacter.isCasting = true;
                // keep infinite channel skills from running out
                if (skill.isInfintieChannel && progress < 0.1) progress = 1;
            }
            yield return null;
        }

        // Normal end: end handlers, flags, handle, then skillCastFinished with a cast time of 0.
        procChannelEndHandlers(caster, skill, bossContainer);
        attachedCharacter.isChanneling = false;
        channelSpellCoroutine = null;
        BattleManager.skillCastFinished(skill, attachedCharacter, 0, isBoss, bossContainer);
        CanvasGroup.alpha = 0;
        attachedCharacter.isCasting = false;
    }

    /// <summary>
    /// Attack progress uses the character's total attack speed for its rate; for non-enemies
    /// attackSpeed is then replaced by the per-type value, which only affects the remaining-time
    /// label and the animation multiplier.
    /// </summary>
    public IEnumerator attack(Character character)
    {
        timeElapsed = Time.deltaTime;
        var attackSpeed = character.getTotalAttackSpeed();
        timeRemaining = attackSpeed;
        float rate = 1f / attackSpeed;
        progress = 0;

        if (!character.isEnemy)
        {
            attackSpeed = OtherGameDataController.getTotalCurrentAttackSpdByChar(character.characterType);
            float attackAnimLength = 1;
            if (character.characterModel != null)
            {
                // Looks for a clip named attack; without a model, or without that clip, the length
                // stays 1.
                foreach (AnimationClip eachClip in character.characterModel.GetComponent<Animator>().runtimeAnimatorController.animationClips)
                {
                    switch (eachClip.name)
                    {
                        case "attack":
                            attackAnimLength = eachClip.length;
                            break;
                        default:
                            continue;
                    }
                }
            }
            float attkSpdMulti = 1;
            // The attack animation is sped up only when attacks come faster than the clip: a 1.2 s
            // clip with 0.8 s attacks gives a multiplier of 1.5, while slower attacks keep 1.
            if (attackSpeed <= attackAnimLength)
            {
                attkSpdMulti = attackAnimLength / attackSpeed;
            }
            if (character.characterModel != null) character.characterModel.GetComponent<Animator>().SetFloat("attkSpdMulti", attkSpdMulti);
        }

        while (progress <= 1)
        {
            // Progress pauses while stunned, feared, unable to attack or casting, but the
            // remaining time is still recomputed each frame.
            if (!character.isStunned && !character.isFeared && character.canAttack && !character.isCasting)
            {
                progress += rate * Time.deltaTime;
                timeElapsed += Time.deltaTime;
            }
            timeRemaining = attackSpeed - timeElapsed;
            timeRemaining = Mathf.Round(timeRemaining * 10.0f) / 10.0f;
            yield return null;
        }
        // Reports one finished attack per attackTimes, flagging only the last; zero or fewer
        // reports nothing.
        for (int i = 1; i <= character.attackTimes; i++)
        {
            BattleManager.attackFinished(character, i == character.attackTimes);
        }
        if (character.characterModel != null) character.characterModel.GetComponent<Animator>().speed = 1;
    }

    /// <summary>
    /// Stops every coroutine on this component and clears all handles, so castSpellInterface will
    /// accept a new cast afterwards.
    /// </summary>
    public void stopAllActions()
    {
        StopAllCoroutines();
        progress = 0;
        attackCoroutine = null;
        castSpellCoroutine = null;
        channelSpellCoroutine = null;
        interruptSpellCoroutine = null;
    }
}
