/*
 * Starts the animal build once. The flag makes later calls do nothing, so the parts are not
 * created twice.
 */
using UnityEngine;

public class creationContoller : MonoBehaviour
{
    bool createStarted;

    public GameObject AnimalFabric;
    // Start is called before the first frame update
    void Start()
    {
        createStarted = false;
    }

    public void StartFabric()
    {
        if (!createStarted)
        {
            createStarted = true;
            AnimalFabric.GetComponent<AnimalController>().startFabric();
        }
    }
    
}
