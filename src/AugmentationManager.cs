using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static OtherGameDataController;
using static TalentDataController;
using static ArtifactAttribute;
using DG.Tweening;



public class AugmentationManager : MonoBehaviour
{
	/// <summary>
	/// Unity creates components itself, so this constructor may run during serialization. Keep it
	/// empty of game logic.
	/// </summary>
	public AugmentationManager()
    {

	}
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
