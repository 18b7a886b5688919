// Stand-in for _2dxFX_StoneFX (2DxFX, asset store): a stone shader effect on a sprite; nothing to keep.
using UnityEngine;

public class _2dxFX_StoneFX : MonoBehaviour
{
}
