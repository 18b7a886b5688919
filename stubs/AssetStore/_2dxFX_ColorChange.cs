// Stand-in for _2dxFX_ColorChange (2DxFX, asset store): a sprite recolouring shader effect; keeps its settings.
using UnityEngine;

public class _2dxFX_ColorChange : MonoBehaviour
{
    public float _Alpha = 1f;
    public float _Tolerance;
    public float _HueShift;
    public float _Saturation = 1f;
    public float _ValueBrightness = 1f;
    public Color _Color = Color.white;
}
