/*
 * Holds one head choice: prefab, rotation and a height offset.
 */
using UnityEngine;

[System.Serializable]
public class Head
{
    public GameObject HeadPrefab;
    public float rX;
    public float rY;
    public float rZ;
    public float Yoffset;
    
}
