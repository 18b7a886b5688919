/*
 * Keeps a single SkillDataController alive across scene loads and reloads skill data from a JSON
 * resource whenever any controller wakes.
 */
using UnityEngine;
using TMPro;

public partial class SkillDataController : MonoBehaviour {

    private void Awake() {
        MakeThisTheOnlyGameManager();
    }

    private void MakeThisTheOnlyGameManager()
    {
        if (SDM == null)
        {
            DontDestroyOnLoad(gameObject);
            SDM = this;
            SDM.RefreshSkillData(); 
        }
        else if (SDM != this)
        {
            // A duplicate asks the surviving instance to reload before destroying itself, so
            // entering a scene that holds another controller re-reads the data.
            SDM.RefreshSkillData(); 
            Destroy(gameObject);
        }
    }

    public void RefreshSkillData() {

        string aJsonData = Resources.Load("GameData/Skill/SkillData").ToString();
        
        // Writes through SDM rather than this, so the data always lands on the surviving instance.
        SDM.skillData = JsonUtility.FromJson<SkillData>(aJsonData);

        FillinSkillInfo();
        
    }


}
