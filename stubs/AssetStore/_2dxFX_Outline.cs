// Stand-in for _2dxFX_Outline (2DxFX, asset store): a sprite outline shader effect; keeps its colour and spread.
using UnityEngine;

public class _2dxFX_Outline : MonoBehaviour
{
    public Color _ColorX = Color.white;
    public float _OutLineSpread;
}
