/*
 * Sets up a small socket icon when enabled. The container sprite follows socketType, and if
 * socketedMat names a known material a second icon shows it, tinted by gem name for jewels or dark
 * grey for other types.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniSocketUI : MonoBehaviour
{
    public StackableMaterial.MaterialType socketType = StackableMaterial.MaterialType.JEWEL;
    public Image socketContainerIcon;
    public Image socketedGemIcon;
    public Sprite jewelSocketIcon;
    public Sprite runeSocketIcon;

    /// <summary>
    /// Material key looked up through MaterialDataController; it is read only in OnEnable, so a
    /// change appears only after a re-enable.
    /// </summary>
    public string socketedMat = string.Empty;

    public Color32 PetaliteColor;
    public Color32 RubyColor;
    public Color32 AmberColor;
    public Color32 AzuriteColor;
    public Color32 AmethystColor;

    void OnEnable()
    {      
        // Any type other than JEWEL gets the rune sprite.
        socketContainerIcon.sprite = socketType == StackableMaterial.MaterialType.JEWEL ? jewelSocketIcon : runeSocketIcon;

        if(socketedMat != string.Empty && MaterialDataController.MATDM.getMaterialByKey(socketedMat) != null)
        {
            socketedGemIcon.gameObject.SetActive(true);
            StackableMaterial material = MaterialDataController.MATDM.getMaterialByKey(socketedMat);
            socketedGemIcon.sprite = material.materialType == StackableMaterial.MaterialType.JEWEL ? jewelSocketIcon : runeSocketIcon;
            if (material.materialType == StackableMaterial.MaterialType.JEWEL)
            {
                //check for color
                if (material.Name.ToLower().Contains("petalite"))
                {
                    socketedGemIcon.color = PetaliteColor;
                }
                else if (material.Name.ToLower().Contains("ruby"))
                {
                    socketedGemIcon.color = RubyColor;
                }
                else if (material.Name.ToLower().Contains("amber"))
                {
                    socketedGemIcon.color = AmberColor;
                }
                else if (material.Name.ToLower().Contains("azurite"))
                {
                    socketedGemIcon.color = AzuriteColor;
                }
                else if (material.Name.ToLower().Contains("amethyst"))
                {
                    socketedGemIcon.color = AmethystColor;
                }
            }
            else
            {
                socketedGemIcon.color = OtherGameDataController.DarkGreyColor;
            }
        }
        else
        {
            // Hidden when no material key is set or the key finds no material.
            socketedGemIcon.gameObject.SetActive(false);
        }
    }
}
