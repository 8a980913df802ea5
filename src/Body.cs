/*
 * Holds one body choice: its prefab, rotation and the offsets where the leg, head and tail pivots
 * go.
 */
using UnityEngine;


[System.Serializable]
public class Body
{
    public GameObject BodyPrefab;
    public float patasSPx;
    public float patasSPy;
    public float patasSPz;
    public float cabecaSPx;
    public float cabecaSPy;
    public float raboSPx;
    public float raboSPy;
    public float rX;
    public float rY;
    public float rZ;
    

}
