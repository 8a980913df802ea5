/*
 * Holds created animals until they are activated. AddInactiveAnimal queues a clone. Each Update
 * calls activate on the queued animals and moves those whose actv is set into activeAnimals.
 */
using System.Collections.Generic;
using UnityEngine;

public class FaunaController : MonoBehaviour
{
    public List<GameObject> inactiveAnimals;
    public List<GameObject> activeAnimals;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (inactiveAnimals.Count > 0)
        {
            for(int i=0; i<inactiveAnimals.Count; i++)
            {
                // Each queued object is expected to carry an AnimalController.
                AnimalController animal = inactiveAnimals[i].GetComponent<AnimalController>();
                animal.activate();
                if (animal.actv)
                {
                    activeAnimals.Add(inactiveAnimals[i]);
                    inactiveAnimals.Remove(inactiveAnimals[i]);

                }
            }
        }
    }

    public void AddInactiveAnimal(GameObject animal)
    {
        inactiveAnimals.Add(animal);
    }
}
