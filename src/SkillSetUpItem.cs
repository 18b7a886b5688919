using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A skill in the skill setup screen that can be dragged onto a skill slot or back to the pool.
/// While dragged it follows the pointer and is the manager's DragTarget; when let go it goes back
/// to its place, and a drop over a receiver that is ready (SkillSetupReceiver.DropReady, with the
/// manager's DragSlot set) hands the item to OnDragCompleted, which the screen assigns.
/// </summary>
public class SkillSetUpItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public static Action<SkillSetUpItem> OnDragCompleted;

    public SkillSetupUIMananger SkillSetupUIMananger;
    public Skill skill;
    public bool isDisabled;

    private bool isDragging;
    private Vector3 dragOriginPosition;

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (isDisabled)
        {
            return;
        }
        isDragging = true;
        dragOriginPosition = transform.localPosition;
        SkillSetupUIMananger.DragTarget = this;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!isDragging)
        {
            return;
        }
        transform.position = eventData.position;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!isDragging)
        {
            return;
        }
        isDragging = false;
        transform.localPosition = dragOriginPosition;
        SkillSetupUIMananger.DragTarget = null;

        if (SkillSetupReceiver.DropReady && SkillSetupUIMananger.DragSlot != null && OnDragCompleted != null)
        {
            OnDragCompleted(this);
        }
    }
}
