/*
 * Holds one tail choice: prefab, rotation and hanging length.
 */
using UnityEngine;

[System.Serializable]
public class Tail
{
    public GameObject TailPrefab;
    public float rX;
    public float rY;
    public float rZ;

    public float tailSize;
}
