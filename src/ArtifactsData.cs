/*
 * Artifact definitions held as an array, a list and a string-keyed map.
 */
using System.Collections.Generic;

[System.Serializable]
public class ArtifactsData
{
    public Artifact[] Artifacts;

    public List<Artifact> ArtifactList;

    public Dictionary<string, Artifact> artifactsMap = new Dictionary<string, Artifact>();
}
