/*
 * Keeps one menu open at a time: Start opens the menu set in the inspector, and ShowMenu closes
 * the current menu before opening another.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Displays the menus
/// </summary>
public class AnimationScript : MonoBehaviour
{
    public Menu currentMenu;


    public void Start()
    {
        ShowMenu(currentMenu);
    }

    public void ShowMenu(Menu menu)
    {
        if (currentMenu != null)
        {
            currentMenu.IsOpen = false;
        }

        currentMenu = menu;
        currentMenu.IsOpen = true;
    }


   

}
