/*
 * Turns a pointer click on this object into one of three UnityEvents, picked by the mouse button:
 * left, middle or right. The script keeps no state, and each click raises only the matching event.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class LeftAndRightClick : MonoBehaviour, IPointerClickHandler
{
    public UnityEvent leftClick;
    public UnityEvent middleClick;
    public UnityEvent rightClick;


    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            leftClick.Invoke();
        }
        else if (eventData.button == PointerEventData.InputButton.Middle)
        {
            middleClick.Invoke();
        }
        else if (eventData.button == PointerEventData.InputButton.Right)
        {
            rightClick.Invoke();
        }
    }

}
