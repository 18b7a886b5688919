// Stand-in for _2dxFX_GoldFX (2DxFX, asset store): a gold shader effect on a sprite; nothing to keep.
using UnityEngine;

public class _2dxFX_GoldFX : MonoBehaviour
{
}
