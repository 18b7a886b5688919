using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Has no runtime behaviour, since Start is empty.
/// </summary>
public class PlayFabDataManager : MonoBehaviour
{
    string MiniHealerTestId = "12A2";

    // Start is called before the first frame update
    void Start()
    {

    }
}
