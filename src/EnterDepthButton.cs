using UnityEngine;

/// <summary>
/// Holds no behaviour, as both of its methods are empty.
/// </summary>
public class EnterDepthButton : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
