using UnityEngine;

/// <summary>
/// No behaviour; the Unity callbacks here are empty.
/// </summary>
public class MCSpawnManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
