/*
 * Keeps one TalentDataController alive across scene loads: the first to wake stores itself in TDM
 * and loads talent data, while later copies destroy themselves.
 */
using UnityEngine;

public partial class TalentDataController : MonoBehaviour
{
    private void Awake()
    {
        MakeThisTheOnlyGameManager();
    }

    void MakeThisTheOnlyGameManager()
    {
        if (TDM == null)
        {
            DontDestroyOnLoad(gameObject);
            TDM = this;

            LoadTalentData();
        }
        else if (TDM != this)
        {
            // Destroys the whole duplicate GameObject, not only this component.
            Destroy(gameObject);
        }
    }
}
