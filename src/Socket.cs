/*
 * A serializable socket records the material type it accepts and the key of what it holds, which
 * starts as an empty string.
 */
using UnityEngine;
using System;

[Serializable]
public class Socket
{
    public string gemKey = string.Empty;
    public StackableMaterial.MaterialType matType = StackableMaterial.MaterialType.RUNE;

    public Socket()
    {
    }
    public Socket(StackableMaterial.MaterialType _matType)
    {
        gemKey = string.Empty;
        matType = _matType;
    }

    public Socket(string _gemkey, StackableMaterial.MaterialType _matType)
    {
        gemKey = _gemkey;
        matType = _matType;
    }
}
