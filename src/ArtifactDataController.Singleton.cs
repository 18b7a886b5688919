/*
 * Keeps one persistent ArtifactDataController across scene loads: the first instance becomes ADM
 * and loads artifact data, while any later duplicate makes ADM reload and then destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class ArtifactDataController : MonoBehaviour
{
    public Dictionary<string, string> baseArtifactSearchStringMap = new Dictionary<string, string>();


    private void Awake()
    {
        MakeThisTheOnlyGameManager();
    }

    private void MakeThisTheOnlyGameManager()
    {
        if (ADM == null)
        {
            DontDestroyOnLoad(gameObject);
            ADM = this;
            LoadArtifactData();
        }
        else if (ADM != this)
        {
            ADM.LoadArtifactData();
            Destroy(gameObject);
        }
    }

    public void LoadArtifactData()
    {
        // Loading runs as a coroutine, so the data may not be finished when this method returns.
        StartCoroutine(LoadArtifactDataCO());
    }
}
