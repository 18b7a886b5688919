/*
 * On each enable, rebuilds the artifact search-text map, storing under every artifact's key one
 * string made of its name, its joined description lines and its type description.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class DataManager : MonoBehaviour { 
    private void OnEnable() {
        foreach (Artifact artifact in ArtifactDataController.ADM.artifactData.Artifacts) {
            string firstDesc = ArtifactDataController.ADM.getArtifactTypeDescByArtifact(artifact); 
            string descStr = string.Join(" ", OtherGameDataController.getDescriptionByArtifact(artifact, 10).ToArray());
            // Assigning by key overwrites earlier entries, so repeated enables don't duplicate
            // text.
            string searchStr = artifact.ArtifactName + " " + descStr + " " + firstDesc;
            ArtifactDataController.ADM.baseArtifactSearchStringMap[artifact.Key] = searchStr;
        }
    }

}
