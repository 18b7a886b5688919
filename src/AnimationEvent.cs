/*
 * Handlers meant to be called by name from animation events: camera shakes, staff and attack
 * effects, audio, and boss status icon refreshes. When the component is enabled it looks up the
 * battle manager among the scene's root objects. The healer, ranger and status-icon handlers reach
 * character models and enemy containers through that manager. Camera shakes go through
 * CameraManager, either as coroutines run on this component or through its CamM instance. Effects
 * are spawned through SpriteManager.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class AnimationEvent : MonoBehaviour
{

    public float magnitude;
    public float roughness;
    public float fadeintime;
    public float fadeouttime;
    public Vector3 posInfluence;
    public Vector3 rotInfluence;
    public GameObject enemy;
    public GameObject puffPrefabLeft;
    public GameObject puffPrefabRight;
    public GameObject puffSpawnPointLeft;
    public GameObject puffSpawnPointRight;
    private int atkTimes;
    public BattleManager battleManager;

    //play audio events bound to animation
    public CharacterAudioController characterAudioController;


    /// <summary>
    /// Only root objects of the active scene are searched, for the exact name "BattleManager", and
    /// the first match wins. If there is no match, battleManager keeps any value set in the
    /// inspector.
    /// </summary>
    private void OnEnable()
    {
        Scene s = SceneManager.GetActiveScene();
        GameObject[] gs = s.GetRootGameObjects();
        foreach (GameObject g in gs)
        {
            if (g.name == "BattleManager")
            {
                battleManager = g.GetComponent<BattleManager>();
                break;
            }
        }
    }

    public void AttackStart()
    {

    }

    public void AttackFinished()
    {

    }

    public void PuffStart()
    {
    }

    public void screenShakeSmall()
    {
        StartCoroutine(CameraManager.shakeCameraOnce());
    }

    public void screenShakeWithParams()
    {
        // Uses this component's inspector fields, so each animated object can have its own shake
        // shape.
        StartCoroutine(CameraManager.screenShakeWithParam(this.magnitude, this.roughness, this.fadeintime, this.fadeouttime, this.posInfluence, this.rotInfluence));
    }

    public void screenShakeAllDirLong(float fadeInTime)
    {
        // Only the fade-in comes from the event. The shake has magnitude 0.5, roughness 4 and a 1
        // second fade-out, moves only along x and y, and does not rotate.
        StartCoroutine(CameraManager.screenShakeWithParam(0.5f, 4.0f, fadeInTime, 1.0f, new Vector3(0.5f, 0.5f, 0), new Vector3(0.0f, 0.0f, 0.0f)));
    }

    public void screenShakeHoriSmall(float fadeInTime)
    {
        // Unlike the coroutine-based shakes above, these presets are handled by the CamM instance
        // rather than started on this component.
        CameraManager.CamM.screenShakeHoriSmall(fadeInTime);
    }

    public void screenShakeHoriMedium(float fadeInTime)
    {
        CameraManager.CamM.screenShakeHoriMedium(fadeInTime);
    }

    public void screenShakeHoriBig(float fadeInTime)
    {
        CameraManager.CamM.screenShakeHoriBig(fadeInTime);
    }

    public void screenShakeVertiSmall(float fadeInTime)
    {
        CameraManager.CamM.screenShakeVertiSmall(fadeInTime);
    }

    public void screenShakeVertiMedium(float fadeInTime)
    {
        CameraManager.CamM.screenShakeVertiMedium(fadeInTime);
    }

    public void screenShakeVertiBig(float fadeInTime)
    {
        CameraManager.CamM.screenShakeVertiBig(fadeInTime);
    }

    public void AttackStartEffectObject()
    {

    }

    public void HealerCastFinish()
    {
        // Stops here if no BattleManager was found, so no effect is spawned.
        if (battleManager == null)
        {
            return;
        }

        // The healer model must have a "SpriteContainer" child that holds a "TipOfStaff" child,
        // because the second Find is called on the first one's result.
        Transform parentTransform = battleManager.Healer.characterModel.transform.Find("SpriteContainer").Find("TipOfStaff");
        // Parented to the model's parent rather than to the model, then moved to the staff tip's
        // world position.
        GameObject go = Instantiate(SpriteManager.SPM.VFX_HEALER_CAST_FINISH, battleManager.Healer.characterModel.transform.parent);
        go.transform.position = parentTransform.position;
    }
    public void CharacterAttackMidAnimation(int charType)
    {
        // 3 selects the healer and 2 the ranger (the DPS2 model). Any other value spawns nothing.
        if (charType == 3)
        {
            //Healer
            StartCoroutine(SpriteManager.SpawnVFX(battleManager.Healer.characterModel.transform.Find("SpriteContainer"), SpriteManager.SPM.V3_HEALER_ATTACK_VFX_PREFAB));
        }

        else if (charType == 2)
        {
            //Ranger
            StartCoroutine(SpriteManager.SpawnVFX(battleManager.DPS2.characterModel.transform.Find("SpriteContainer"), SpriteManager.SPM.V3_RANGER_ATTACK_VFX_PREFAB));
        }

    }
    public void CharacterAttackFinished(int charType)
    {

    }

    public void RapidShotStart()
    {
        // The effect is spawned relative to the transform of this animated object.
        SpriteManager.SPM.SpawnVFXInterface(gameObject.transform, SkillDataController.SDM.RapidShotPrefab);
    }

    public void RapidShotFire()
    {

    }

    public void PlayAudio(string key)
    {
        // Animations without a character audio controller fall back to a one-shot sound for the
        // same key.
        if (characterAudioController != null)
        {
            characterAudioController.PlayAudio(key);
        }
        //for animations that are not associated with a 'character'
        else
        {
            AudioManager.PlayOneShotAudio(key);
        }
    }

    //Effects that changes the total result of a unit's status
    public void RefreshAllStatusIcon()
    {
        // Unity's bool conversion also treats a destroyed manager as missing.
        if (!battleManager)
        {
            return;
        }

        foreach (EnemyContainer e in battleManager.allEnemiesContainers)
        {
            // Only containers with both a boss object and a boss character get their icons
            // rebuilt.
            if (e.BossObj != null && e.BossCharacterObj != null)
            {
                e.BossCharacterObj.setUpTotalStatusIcon();
            }
        }
    }

    public void SpawnPuff(float left)
    {

    }
}
