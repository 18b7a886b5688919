/*
 * A falling sword that marks its landing spot, then strikes every character under it once. Awake
 * finds the scene's BattleManager and Start launches the drop coroutine. The coroutine shows a
 * warning for warningTime seconds, then reveals the sword, shakes the camera and deals skill
 * damage from caster to each character in the hitbox.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SwordDrop : MonoBehaviour
{
    public WarningBox WarningBox;
    public Animator animator;
    public SpriteRenderer spriteRenderer;
    public BoxCollider2D hitbox;
    private BattleManager battleManager;
    /// <summary>
    /// Holds the running drop coroutine and is set back to null when it ends, so null means the
    /// drop has finished or never started.
    /// </summary>
    public IEnumerator dropCO;

    public float warningTime = 3f;
    public LayerMask characterLayer;

    public Character caster;
    public Skill skill;
    public EnemyContainer bossContainer;

    void Awake()
    {
        Scene activeScene = SceneManager.GetActiveScene();
        GameObject[] sceneObjects = activeScene.GetRootGameObjects();
        foreach (GameObject sceneObject in sceneObjects)
        {
            if (sceneObject.name == nameof(BattleManager) && sceneObject.GetComponent<BattleManager>() != null)
            {
                this.battleManager = sceneObject.GetComponent<BattleManager>();
            }
        }
    }

    void Start()
    {
        this.dropCO = startDropCO();
        StartCoroutine(this.dropCO);
    }

    private void OnTriggerEnter2D(Collider2D hitItem)
    {

    }

    private IEnumerator startDropCO()
    {
        // The sword and its hitbox stay hidden during the warning, so nothing can be hit before
        // the drop.
        this.spriteRenderer.gameObject.SetActive(false);
        this.hitbox.enabled = false;
        this.WarningBox.gameObject.SetActive(true);
        yield return new WaitForSeconds(warningTime);
        this.animator.SetTrigger("start");
        this.spriteRenderer.gameObject.SetActive(true);
        this.hitbox.enabled = true;
        this.WarningBox.gameObject.SetActive(false);
        CameraManager.CamM.screenShakeVertiSmall(0.2f);
        // A single overlap check at the moment of impact, so characters who arrive later are not
        // hit; the box uses the hitbox size without world scale.
        Collider2D[] hitCharacters = Physics2D.OverlapBoxAll(transform.position, new Vector2(this.hitbox.size.x, this.hitbox.size.y), transform.localRotation.eulerAngles.z, characterLayer);
        foreach (Collider2D character in hitCharacters)
        {
            CharacterManager characterManager = character.GetComponent<CharacterManager>();
            if (characterManager != null)
            {
                SkillDataController.BEHAVIOUR_damageTargetBasedOnDamage(this.caster, new List<Character> { characterManager.attachedCharacter }, this.skill, this.battleManager, new Dictionary<string, System.Object>());
            }
        }
        this.dropCO = null;
        yield break;
    }
}
