/*
 * Wrapper that lets JsonUtility read the blessing list, since it cannot take a bare array at the
 * root.
 */
using UnityEngine;

[System.Serializable]
public class BlessingData
{
    public Blessing[] Blessings;
}
