/*
 * Each SetActive call toggles window's visibility. isActive tracks whether the window is currently
 * shown.
 */
using UnityEngine;

public class windowButton : MonoBehaviour
{
    public GameObject window;
    public bool isActive = true;

    public void SetActive()
    {        
        if (isActive)
        {
            window.SetActive(false);
            isActive = false;
        }
        else
        {
            window.SetActive(true);
            isActive = true;
        }
    }
}
