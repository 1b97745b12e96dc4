/*
 * Sets this object's UISprite to the help image matching the device language when the scene
 * starts.
 */
using UnityEngine;

public class LocalizeHelp : MonoBehaviour {
    void Start()
    {
        localizeHelpMenu();
    }
    private void localizeHelpMenu()
    {
        UISprite uiSprite = this.GetComponent<UISprite>();
        // Any language other than Japanese falls back to help_help_USA.
        if (Application.systemLanguage.ToString() == "Japanese")
        {
            uiSprite.spriteName = "help_help";
        }
        else
        {
            uiSprite.spriteName = "help_help_USA";

        }
    }

    void Update()
    {

    }
}
