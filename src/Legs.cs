/*
 * Holds one leg choice: prefab and a height value used for placement.
 */
using UnityEngine;

[System.Serializable]
public class Legs
{
    public GameObject LegPrefab;

    public float bodyHeigh;

}
