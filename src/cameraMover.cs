using UnityEngine;

public class cameraMover : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Only logs; fires when the pointer enters this object's collider.
    /// </summary>
    private void OnMouseEnter()
    {
        Debug.Log("Mouse Entered");
    }
}
