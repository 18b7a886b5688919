/*
 * On enable, shows one class's mastery level, experience and fill fraction. It hides the child
 * named ExpBar instead when isMastery is off or mastery is still locked.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class EXPBarManager : MonoBehaviour
{
   /// <summary>
   /// Per-class gauge colors that replace GageColor when isMastery is set; any other class keeps
   /// GageColor.
   /// </summary>
   public static Color32 DruidEXPBarColor = new Color32(49, 92, 69, 255);
   public static Color32 PriestEXPBarColor = new Color32(111, 115, 116, 255);
   public static Color32 OccultistEXPBarColor = new Color32(88, 48, 140, 255);

   [SerializeField]
   public Text currentLvlText;
   public Text currentExpText;
   public Image barGage;
   public Slider expSlider;
   public Talent.ClassType classType;
   public bool isMastery = true;

   public Color32 GageColor = new Color32(49, 92, 69, 255);
   
   void OnEnable() {
      if (isMastery && PlayerDataController.PDM.isMasteryUnlocked()){
         DisplayExpUI();
      }else{
         HideExpBar();
      }
   }

   void HideExpBar(){
      transform.Find("ExpBar").gameObject.SetActive(false);
   }

   public void DisplayExpUI(){
      transform.Find("ExpBar").gameObject.SetActive(true);
      int currentLvl = PlayerDataController.PDM.getCurrentMasteryLevelByClassType(classType);
      long currentExp = PlayerDataController.PDM.getCurrentMasteryExpByClassType(classType);
      long maxExp = PlayerDataController.PDM.getCurrentMasteryExpNeededByLevel(currentLvl);
      barGage.color = GageColor;
      if (isMastery){
         if (classType == Talent.ClassType.Druid){
            barGage.color = DruidEXPBarColor;
         }else if (classType == Talent.ClassType.Priest){
            barGage.color = PriestEXPBarColor;
         }else if (classType == Talent.ClassType.Occultist){
            barGage.color = OccultistEXPBarColor;
         }
      }
      // Rounds the fill to a whole percent. For example, 1,234 of 5,000 gives 24.68, which rounds
      // to 25, so the slider gets 0.25 and the text reads 1,234/5,000 25%.
      float percentage = (Mathf.Round((float)currentExp/(float)maxExp * 100))/100;
      currentLvlText.text = currentLvl.ToString();
      currentExpText.text = String.Format("{0:n0}", currentExp)+"/"+String.Format("{0:n0}", maxExp)+"  "+(percentage*100).ToString()+"%";
      expSlider.GetComponent<Slider>().value = percentage;
   }

   
}
