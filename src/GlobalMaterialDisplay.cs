/*
 * Keeps a currency counter in sync with the data: the owned amount for key is read again and
 * formatted every frame, while both icons are set once on enable from the material record.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GlobalMaterialDisplay : MonoBehaviour
{
    [SerializeField]
    public Text materialAmountText;
    public Image materialIcon;

    public Image materialFlashIcon;

    public string key;

    public Animator animator;

    public void OnEnable()
    {
        refresh();
    }

    void Update()
    {
        materialAmountText.text = MaterialDataController.MATDM.getMaterialOwnedByKey(key).ToString("n0");
    }

    public void triggerFlashAnimation()
    {
        animator.SetTrigger("Flash");
    }

    public void refresh()
    {
        var materialObj = MaterialDataController.MATDM.getMaterialByKey(key);
        
        // An unknown key leaves both icons as they were.
        if (materialObj != null)
        {
            materialIcon.sprite = materialObj.Icon;
            materialFlashIcon.sprite = materialObj.Icon;
        }
    }




}
