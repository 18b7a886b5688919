// Stand-in for UIButtonClick (asset-store UI script): the click feedback on a button; only switched on and off here.
using UnityEngine;

public class UIButtonClick : MonoBehaviour
{
}
