/*
 * Drives a UI cursor object from the mouse and turns its trigger contacts and left clicks into
 * VRInputModule enter, exit and submit calls.
 */
using UnityEngine;

namespace UnityEngine.UI.Extensions
{
    [AddComponentMenu("UI/Extensions/VR Cursor")]
    public class VRCursor : MonoBehaviour
    {

        public float xSens;
        public float ySens;
        Collider currentCollider;

        void Update()
        {
            // The mouse pixels are scaled per axis, and y is shifted down by 1. For example, (800,
            // 600) at sensitivity 0.01 gives (8, 5), and the cursor keeps its z.
            Vector3 pos = new Vector3(Input.mousePosition.x * xSens, Input.mousePosition.y * ySens - 1, transform.position.z);

            transform.position = pos;
            VRInputModule.cursorPosition = transform.position;

            if (Input.GetMouseButtonDown(0) && currentCollider)
            { // Left Mouse Click 
                VRInputModule.PointerSubmit(currentCollider.gameObject);
            }
        }

        void OnTriggerEnter(Collider other)
        {
            VRInputModule.PointerEnter(other.gameObject);
            currentCollider = other;
        }

        /// <summary>
        /// Only the last entered collider is tracked, so leaving any collider clears it.
        /// </summary>
        void OnTriggerExit(Collider other)
        {
            VRInputModule.PointerExit(other.gameObject);
            currentCollider = null;
        }
    }
}
