/*
 * Serializable record of where to spawn something: a depth room, a parent transform name, an x
 * position and a width.
 */
using UnityEngine;

[System.Serializable]
public class SpawnInfo
{
    public DepthRoom depthRoom;
    public string parentTransformName;
    public float x;
    public float width;

    /// <summary>
    /// Leaves every field at its default value.
    /// </summary>
    public SpawnInfo(){

    }

    public SpawnInfo(DepthRoom _depthRoom, string _parentTransformName, float _x, float _width){
        this.depthRoom = _depthRoom;
        this.parentTransformName = _parentTransformName;
        this.x = _x;
        this.width = _width;
    }
    
}
