/*
 * Marks a skill pool or slot as a drop target during drags. Entering it while a drag is active
 * tints its images and registers it as the manager's DragSlot. It also sets the static DropReady
 * flag, which all receivers share. Leaving clears both.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class SkillSetupReceiver : MonoBehaviour, UnityEngine.EventSystems.IPointerEnterHandler, UnityEngine.EventSystems.IPointerExitHandler
{
      public enum Type
      {
            POOL,
            SLOT
      }
      public SkillSetupUIMananger SkillSetupUIMananger;
      public SkillSetupReceiver.Type type = SkillSetupReceiver.Type.SLOT;
      public int index;
      public List<Image> TweenTargets;
      public string Group;
      public Color ColorDropAllowed = new Color(0.5f, 1, 0.5f);
      public Color ColorDropDenied = new Color(1, 0.5f, 0.5f);
      public static bool DropReady;

      public void OnPointerEnter(UnityEngine.EventSystems.PointerEventData eventData){
            if(SkillSetupUIMananger.DragTarget != null) {
                  this.Fade(this.ColorDropAllowed);
                  SkillSetupUIMananger.DragSlot = this;
                  DropReady = true;
            }
      }
      public void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData){
            DropReady = false;
            SkillSetupUIMananger.DragSlot = null;
            this.Fade(Color.white);
      }

      void Fade(Color color){
            // Cross-fades over 0.25 seconds, ignoring time scale and leaving alpha unchanged.
            this.TweenTargets.ForEach(i => i.CrossFadeColor(color, 0.25f, true, false));
      }

      private void Update() {
        if (GetComponent<CanvasGroup>() != null){
            // Raycasts are blocked only while Container/SkillItem has no children, so an occupied
            // receiver lets pointer events pass through.
            GetComponent<CanvasGroup>().blocksRaycasts = transform.Find("Container").transform.Find("SkillItem").childCount == 0;
        }
      }
}
