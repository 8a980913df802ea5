/*
 * Grows flora over time. After a first 5 seconds, and every 4 seconds after that, it places one
 * random plant inside the 100 by 100 square around the origin, as a child of this object.
 */
using UnityEngine;

public class MushroomSpawner : MonoBehaviour
{
    public GameObject mushPrefab;
    public GameObject gramaPrefab;
    public GameObject arvorePrefab;

    public float timer;
    // Start is called before the first frame update
    void Start()
    {
        timer = 5.0f;
    }

    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;
        if (timer <= 0.0f)
        {
            timer = 4.0f;
            createFlora();
        }
    }

    public void createFlora()
    {
        Vector3 pos;
        // One draw picks the kind: below 0.5 (50%) grama, up to 0.85 (35%) mush, otherwise (15%)
        // arvore. Each kind is placed at its own fixed height.
        float value = Random.Range(0.0f, 1.0f);
        if (value < 0.5f)
        {
            pos = new Vector3(Random.Range(-50.0f, 50.0f), 0.4f, Random.Range(-50.0f, 50.0f));
            Instantiate(gramaPrefab, pos, Quaternion.identity, transform); 

        }
        else if (value < 0.85f)
        {
            pos = new Vector3(Random.Range(-50.0f, 50.0f), 0.47f, Random.Range(-50.0f, 50.0f));
            Instantiate(mushPrefab, pos, Quaternion.identity, transform); 
        }
        else
        {
            pos = new Vector3(Random.Range(-50.0f, 50.0f), 2.43f, Random.Range(-50.0f, 50.0f));
            Instantiate(arvorePrefab, pos, Quaternion.identity, transform); 
        }
    }
}
