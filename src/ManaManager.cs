/*
 * Tracks the healer's mana pool, refills it one point at a time on a repeating timer, and mirrors
 * the value onto a fill image and two labels every frame. Refresh, also run from Start, sets the
 * maximum from OtherGameDataController, fills the pool and restarts regeneration. addMana and
 * removeMana clamp the value and then notify every equipped artifact; spending is reported
 * separately when it comes from a skill.
 */
using UnityEngine;
using UnityEngine.UI;
using Guirao.UltimateTextDamage;

public class ManaManager : MonoBehaviour
{
    public int healerMaxMana = 1000;
    public int healerCurrentMana;
    public Text healerMaxManaText;
    public Text healerCurrentManaText;

    public GameObject currentMPSlider;
    /// <summary>
    /// Fill range the mana fraction is mapped onto; with these defaults the image fill equals
    /// current/max.
    /// </summary>
    private float maxFill = 1f;
    private float minFill = 0f;
    public bool disabledManaRegen;

    public UltimateTextDamageManager TextManagerInstance;
    public GameObject ManaTextConainer;
    public BattleManager battleManager;




    public void ProcManaChangeHandlers()
    {
        foreach (Artifact artifactItem in PlayerDataController.PDM.getEquippedArtifacts())
        {
            artifactItem.ManaChangeHandler(this.healerCurrentMana, this.healerMaxMana, artifactItem, this.battleManager);
        }
    }

    public void ProcManaSpentHandlers(int manaSpent, string associatedSkillKey)
    {
        foreach (Artifact artifactItem in PlayerDataController.PDM.getEquippedArtifacts())
        {

            artifactItem.ManaSpentHandler(manaSpent, associatedSkillKey, artifactItem, this.battleManager);
        }
    }
    void Start()
    {
        this.healerMaxMana = OtherGameDataController.getCurrentHealerMaxMana(battleManager.effectExist("MANAVOID"));

        this.Refresh();
    }

    public void Refresh()
    {
        this.healerMaxMana = OtherGameDataController.getCurrentHealerMaxMana(battleManager.effectExist("MANAVOID"));
        this.healerCurrentMana = this.healerMaxMana;
        this.setRegenMP();
    }

    public void setRegenMP()
    {
        CancelInvoke("replenishMana");
        // CancelInvoke first keeps repeats from piling up when this is called again. The period is
        // 1/(rate*multiplier): 2 mana per second times 1.5 gives a call every third of a second,
        // each adding 1 mana.
        InvokeRepeating("replenishMana", 0, 1f / (OtherGameDataController.healerManaRegenPS * OtherGameDataController.getCurrenthealerManaRegenPSMulti()));
    }

    public void cancelManaRegen()
    {
        CancelInvoke("replenishMana");
    }

    // Update is called once per frame
    void Update()
    {
        float currentMana = this.healerCurrentMana;
        float maxMana = this.healerMaxMana;
        // Float division, so 250 of 1000 gives 0.25 rather than the integer 0.
        float manaPercent = currentMana / maxMana;

        float fillAmount = this.minFill + (this.maxFill - this.minFill) * manaPercent;

        
        this.currentMPSlider.GetComponent<Image>().fillAmount = fillAmount;

        this.healerMaxManaText.text = healerMaxMana.ToString();
        this.healerCurrentManaText.text = healerCurrentMana.ToString();

    }

    public void removeMana(int mana, bool showPopUp = false, bool isFromSkill = false, string associatedSkillKey = "")
    {
        this.healerCurrentMana = this.healerCurrentMana - mana;
        if (this.healerCurrentMana < 0)
        {
            this.healerCurrentMana = 0;
        }
        // Artifacts are notified after clamping, so they see the clamped current mana.
        this.ProcManaChangeHandlers();

        if(isFromSkill && associatedSkillKey != string.Empty){
            // The spent handlers and the popup get the requested amount even when clamping removed
            // less: removing 50 from 30 leaves 0 but reports 50.
            this.ProcManaSpentHandlers(mana, associatedSkillKey);
        }


        if (mana != 0 && showPopUp)
        {
            TextManagerInstance.Add("-" + mana.ToString(), this.ManaTextConainer.transform, "mana");
        }
    }

    public void addMana(int mana, bool showPopUp = true)
    {
        this.healerCurrentMana = this.healerCurrentMana + mana;
        if (this.healerCurrentMana > this.healerMaxMana)
        {
            this.healerCurrentMana = this.healerMaxMana;
        }
        this.ProcManaChangeHandlers();

        if (mana != 0 && showPopUp)
        {
            TextManagerInstance.Add("+" + mana.ToString(), this.ManaTextConainer.transform, "mana");
        }

    }

    public void replenishMana()
    {
        // The repeating invoke keeps firing while regen is disabled; each call just returns, so
        // clearing the flag resumes regen without calling setRegenMP.
        if (this.disabledManaRegen)
        {
            return;
        }
        addMana(1, false);

    }


}
