/*
 * Button handlers for the about menu: each plays the shared click sound, and FollowLink also opens
 * an external web page.
 */
using UnityEngine;

public class AboutScript : MonoBehaviour {

    public void ShowAboutDialog()
    {
        MusicManager.instance.Click();
    }

    public void FollowLink()
    {

        MusicManager.instance.Click();
        Application.OpenURL("https://www.facebook.com/ExampleGamePage");
    }

}
