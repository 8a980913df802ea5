using UnityEngine;

/// <summary>
/// Switches between the standard and creation menus; exactly one is shown at a time.
/// </summary>
public class MenusController : MonoBehaviour
{
    public GameObject STDmenu;
    public GameObject creationMenu;

    bool STDactive;
    // Start is called before the first frame update
    void Start()
    {
        // Assumes the scene starts with the standard menu visible.
        STDactive = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ToggleMenus()
    {
        if (STDactive)
        {
            STDmenu.SetActive(false);
            creationMenu.SetActive(true);
            STDactive = false;
        }
        else
        {
            STDmenu.SetActive(true);
            creationMenu.SetActive(false);
            STDactive = true;
        }
    }
}
