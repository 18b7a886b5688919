using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;
using UnityEngine.UI;

public class SkillListUIManager : MonoBehaviour {

    public BattleManager BattleManager;
    public ManaManager ManaManager;

    public GameObject SkillBtnPrefab;
    private GameObject SkillBtn;

    public List<GameObject> SkillBtns;
    public List<Skill> currentSkills;
    public GUIController ToolTipController;
    public Camera cam;

    public bool isHealingSkilDisabled = false;
    public List<string> disabledSkills = new List<string>();

    void Awake()
    {
        SkillDataController.SDM.validateCurrentSkillSetup();

        setUpSkills();
    }

    /// <summary>
    /// Builds the Skill UI 
    /// </summary>
    void setUpSkills()
    {
        // j tracks the slot index, so empty bindings still take a position and leave a gap on the
        // bar.
        int j = 0;
        foreach (string s in PlayerDataController.PDM.currentPlayerData.skillBindingInfo)
        {
            Skill skill = SkillDataController.SDM.getSkillByKey(s); // Get Skills 
          
            if ( skill != null )
            {
                // Each skill starts a battle with every charge available.
                skill.currentCharge = skill.maximumCharge;
            }

            addSkillstoUI( skill,  j, false ); // Initally add the skill as required 
            j++;
        }        
    }

    /// <summary>
    /// Adds a skill button to the player UI, or updates an already rendered one
    /// </summary>
    /// <param name="skill">Skill.</param>
    /// <param name="index">Index.</param>
    /// <param name="alreadyRendered">If set to <c>true</c> already rendered.</param>
    public void addSkillstoUI(Skill skill, int index, bool alreadyRendered  = false)
    {
        Vector3 position = Vector3.zero; 
        // Buttons sit 42 units apart starting at 15, e.g. index 2 lands at x = 99.
        position.x += 42 * index + 15; 
        position.y -= 8;  
        if (!alreadyRendered)
        {
            SkillBtn = Instantiate(SkillBtnPrefab, position, Quaternion.identity); 
            SkillBtn.transform.position = position;
            SkillBtn.transform.SetParent(this.transform, false);
        }
        else
        {
            SkillBtn = SkillBtns[index];
        }

        // Cooldown Overlay
        Image CooldownOverlay = SkillBtn.transform.Find("Container").transform.Find("CooldownOverlay").gameObject.GetComponent<Image>();
        CooldownOverlay.fillAmount = 0;

        if (!alreadyRendered)
        {
            // For a fresh button the list grows in call order, so setUpSkills must add slots in
            // index order for currentSkills[index] to match.
            currentSkills.Add(skill);
            SkillBtns.Add(SkillBtn);
        }
        else
        {
            // When re-rendering, the slot is replaced in place so index positions stay aligned
            // with SkillBtns and hotkey numbers.
            currentSkills[index] = skill;
        }

        if (skill != null )
        {
            SkillBtn.name = skill.Key; 
            SkillBtn.transform.Find("Container").GetComponent<Image>().sprite = skill.Icon; 
            SkillBtn.transform.Find("Container").GetComponent<Image>().color = OtherGameDataController.WhiteColor; 

            // Earlier cast handlers are removed first, so calling this again with alreadyRendered
            // true leaves only the handler for the current skill on the button.
            SkillBtn.GetComponent<Button>().onClick.RemoveAllListeners();
            SkillBtn.GetComponent<Button>().onClick.AddListener(() => { BattleManager.skillCast(skill.Key, BattleManager.Healer); });

            setUpToolTip(skill, SkillBtn, position);

            // Resetting here clears any running cooldown when a slot is rebound.
            skill.cooldownRemaining = 0;
        }
        else
        {
            SkillBtn.transform.Find("Container").GetComponent<Image>().sprite = null;
            SkillBtn.transform.Find("Container").GetComponent<Image>().color = OtherGameDataController.BlackColor;
            SkillBtn.transform.Find("Container").transform.Find("ManaOverlay").gameObject.SetActive(false);
        }

        // Hotkeys
        string bindingKey = string.Format( "SELECTKEYS{0}", (index + 1 ).ToString() );
        KeyCode key = PlayerPrefs.HasKey(bindingKey) ? (KeyCode)PlayerPrefs.GetInt(bindingKey) : UtilsManager.getDefaultKeyCodeBindings(index);

        SkillBtn.transform.Find("Container").Find("Hotkey").GetComponent<Text>().text = UtilsManager.formatKeyCodeTxt(key);
    }

    /// <summary>
    /// Update this instance
    /// </summary>
    void Update()
    {       
        foreach (GameObject skill in SkillBtns )
        {
            // The button name is the skill key, so empty slots (never renamed) resolve to null and
            // are skipped here.
            Skill updateSkill = SkillDataController.SDM.getSkillByKey( skill.name );

            if ( updateSkill != null )
            {
                // Load Skill Cooldowns 
                if (updateSkill.cooldownRemaining > 0)
                {
                    updateSkill.cooldownRemaining -= Time.deltaTime;

                    // Recharge finishes one charge per expiry; the leftover negative time is
                    // dropped rather than carried into the next charge's timer.
                    if (updateSkill.cooldownRemaining <= 0)
                    {
                        updateSkill.currentCharge = Mathf.Min(updateSkill.currentCharge + 1, updateSkill.maximumCharge);
                        skill.GetComponent<Animator>().SetTrigger("offCooldown");

                        updateSkill.cooldownRemaining = 0;

                        // More Charges
                        if ( updateSkill.currentCharge < updateSkill.maximumCharge)
                        {
                            updateSkill.cooldownRemaining = updateSkill.getTotalCooldownWhenUsed();
                        }
                    }
                }

                // Fill ratio uses the base cooldown plus the global cooldown as the full span, so
                // a skill whose total cooldown is longer can exceed 1 (clamped by the Image fill)
                // until it drops below that span.
                float newRatio = updateSkill.cooldownRemaining / (updateSkill.baseCooldownWhenUsed + InitalStatsDataController.ISM.GLOBAL_COOLDOWN);
                // Unless the player pref is exactly 1, any skill with a charge left hides its
                // overlay even while a further charge is still recharging.
                if (PlayerPrefs.GetInt(OtherGameDataController.ALWAYS_SHOW_SKILL_CD) != 1 && updateSkill.currentCharge > 0)
                {
                    newRatio = 0;
                }

                // Cooldown overlay
                Image CooldownOverlay = skill.transform.Find("Container").transform.Find("CooldownOverlay").gameObject.GetComponent<Image>();
                CooldownOverlay.fillAmount = newRatio;

                // Mana Missing
                skill.transform.Find("Container").transform.Find("ManaOverlay").gameObject.SetActive( this.ManaManager.healerCurrentMana < updateSkill.getTotalManaCost() && !this.BattleManager.effectExist("MANA_SURPLUS") );

                // Enable ability to disable Healing Spells
                if ( (isHealingSkilDisabled && updateSkill.isHealingspell) || disabledSkills.Contains(updateSkill.Key) )
                {
                    updateSkill.isDisabledByGame = true; 
                    skill.transform.Find("Container").transform.Find("DisabledOverlay").gameObject.SetActive(true);
                }
                else
                {
                    updateSkill.isDisabledByGame = false; 
                    skill.transform.Find("Container").transform.Find("DisabledOverlay").gameObject.SetActive(false);
                }

                if (updateSkill.maximumCharge > 1)
                {
                    skill.transform.Find("Container").transform.Find("Charges").gameObject.SetActive(true); 

                    skill.transform.Find("Container").transform.Find("Charges").Find("ChargesText").GetComponent<TextMeshProUGUI>().text = updateSkill.currentCharge.ToString(); 
                }
                else
                {
                    skill.transform.Find("Container").transform.Find("Charges").gameObject.SetActive(false); 
                }

            }
        }
    }

    /// <summary>
    /// Gets the skill key by position.
    /// </summary>
    /// <returns>The skill key by position.</returns>
    /// <param name="posInput">Position input.</param>
    public string getSkillKeyByPos( int posInput)
    {
        // Out-of-range positions and empty slots both give an empty key so callers can treat them
        // alike; negative positions are not checked.
        if( ( posInput + 1 ) > currentSkills.Count )
        {
            return string.Empty;
        }

        if ( currentSkills[posInput] == null )
        {
            return string.Empty;
        }

        return currentSkills[posInput].Key;
    }

    /// <summary>
    /// Starts the cool down, remove charges, increase cooldown if necceary
    /// </summary>
    /// <param name="caster">Caster.</param>
    /// <param name="skill">Skill.</param>
    public void startCooldown( Character caster, Skill skill)
    {
        float newCooldown = skill.getTotalCooldownWhenUsed();

        // Only add cooldown if none is running
        if (skill.cooldownRemaining <= 0)
        {
            skill.cooldownRemaining = newCooldown;
        }

        skill.currentCharge--; 

        // Clamped so a cast with no charges left never leaves a negative count that the recharge
        // increment would have to climb out of.
        if ( skill.currentCharge < 0 )
        {
            skill.currentCharge = 0;
        }

        if ( caster.characterType == OtherGameDataController.CharacterType.Healer )
        {
            foreach (Skill s in currentSkills)
            {
                if ( s != null )
                {
                    if (s.Key != skill.Key)
                    {
                        // Every other bound skill gets the global cooldown added on top of
                        // whatever it already has, including skills at zero, which then count down
                        // and grant a charge when they reach zero only if below the maximum.
                        s.cooldownRemaining += InitalStatsDataController.ISM.GLOBAL_COOLDOWN;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reduces the skill cooldown after a usage; used when player skill requirs two targets and only one is avaliable
    /// </summary>
    /// <param name="skill">Skill.</param>
    /// <param name="seconds">Seconds.</param>
    public void reduceSkillCooldown(Skill skill, float seconds)
    {
        // Floors at zero so a large reduction never leaves a negative timer.
        skill.cooldownRemaining -= seconds;
        if (skill.cooldownRemaining <= 0)
        {
            skill.cooldownRemaining = 0;
        }
    }

    /// <summary>
    /// Increases the skill cooldown by seconds of Merlin Laugh
    /// </summary>
    /// <param name="skill">Skill.</param>
    /// <param name="seconds">Seconds.</param>
    public void increaseSkillCooldown(Skill skill, float seconds)
    {
        skill.cooldownRemaining += seconds;
    }

    /// <summary>
    /// Forces random healer spells to increase their cooldowns by two seconds
    /// </summary>
    /// <param name="numOfSpells">Number of spells.</param>
    public void forceSpellincreaseCooldown(int numOfSpells)
    {
        List<string> castedSpells = new List<string>();

        //Gets all spells whose cooldown differs from a fresh cast
        List<Skill> allSpells = SkillDataController.SDM.getAllPLayerSkills();
        
        foreach (Skill sp in allSpells)
        {
            // A skill counts as "casted" when its remaining time differs from a fresh full
            // cooldown; a skill at zero is idle and is not chosen.
            if (sp.cooldownRemaining > 0 && sp.cooldownRemaining != sp.getTotalCooldownWhenUsed())
            {
                castedSpells.Add(sp.Key);
            }
        }
        
        //Chooses from available spells
        castedSpells.Shuffle();
        
        //Changes the spell cooldown times
        for(int counter = 0; counter < numOfSpells && counter < castedSpells.Count; counter++)
        {
            foreach(Skill s in SkillDataController.SDM.getAllPLayerSkills())
            {
                if (s.Key == castedSpells[counter])
                {
                    increaseSkillCooldown(s, 2);
                }
            }
        }
    }

    /// <summary>
    /// Sets up tool tip textx in game
    /// </summary>
    /// <param name="skill">Skill.</param>
    /// <param name="SkillBtn">Skill button.</param>
    /// <param name="pos">Position.</param>
    public void setUpToolTip(Skill skill, GameObject SkillBtn, Vector3 pos)
    {
        RectTransform SkillBtnRect = SkillBtn.GetComponent<RectTransform>();

        // The world position goes through screen space and is then flipped vertically, because GUI
        // coordinates grow downward from the top.
        Vector3 toolTipPosition = (Vector3)ScreenToGUIPoint(cam.WorldToScreenPoint(SkillBtn.transform.position));

        Icon skillIcon = new Icon(
                    IconType.Item,               // We can pick between Item, Ability
                    null,                    // Icon to display
                    null,                // Frame (optional)
                    new Rect(
                        toolTipPosition.x,
                        toolTipPosition.y,                        
                        SkillBtnRect.rect.width * 0.9f,
                        SkillBtnRect.rect.height * 0.9f
                    ), skill.SkillName, null, 0f);

        ToolTipController.icons.Add(skillIcon);
    }

    /// <summary>
    /// Screens to GUI position.
    /// </summary>
    /// <returns>The to GUI point.</returns>
    /// <param name="input">Input.</param>
    public Vector2 ScreenToGUIPoint(Vector2 input)
    {
        return new Vector2(
            input.x,
            Interpolate(input.y, Screen.height, 0, 0, Screen.height)
            );
    }

    /// <summary>
    /// Interpolate the specified ammount
    /// </summary>
    /// <param name="xVar">Vector Param.</param>
    /// <param name="xMin">x Minimum.</param>
    /// <param name="xMax">x max.</param>
    /// <param name="yMin">y Minimum.</param>
    /// <param name="yMax">y max.</param>
    public float Interpolate(float xVar, float xMin, float xMax, float yMin, float yMax)
    {
        // Linear remap; xMin equal to xMax divides by zero.
        return ((xVar - xMin) / (xMax - xMin)) * (yMax - yMin) + yMin;
    }

    /// <summary>
    /// Converts a Sprite to a Texutre2D; NOTE: This is not a Cast Method
    /// </summary>
    /// <returns>The from sprite.</returns>
    /// <param name="sprite">Sprite.</param>
    public static Texture2D textureFromSprite(Sprite sprite)
    {
        // Only atlas or cropped sprites need copying; a sprite using the whole texture width
        // returns the shared texture itself, so changes to it affect the source.
        if (sprite.rect.width != sprite.texture.width)
        {
            // Create a new blank texture at the sprite dimensions      
            Texture2D newText = new Texture2D((int)sprite.rect.width, (int)sprite.rect.height);
            // Get the pixels you want from the original texture     
            Color[] newColors = sprite.texture.GetPixels((int)sprite.textureRect.x, (int)sprite.textureRect.y, (int)sprite.textureRect.width, (int)sprite.textureRect.height);
            // Apply the pixels to the new texture     
            newText.SetPixels(newColors);
            // Apply uploads the pixels to the GPU; without it the new texture renders blank.
            newText.Apply();    
            return newText;  
        }
        else    
        {      
            return sprite.texture;   
        }
    }
}
