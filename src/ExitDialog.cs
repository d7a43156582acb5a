/*
 * Opens the quit prompt while Escape is held and handles its buttons: yes quits the application,
 * no hides the prompt again.
 */
using UnityEngine;

public class ExitDialog : MonoBehaviour {

    [SerializeField] GameObject ExitDialogObj;

	// Update is called once per frame
	void Update ()
    {
	    // GetKey is true on every frame the key is held, so the prompt is activated again each
	    // frame until the key is released.
	    if (Input.GetKey(KeyCode.Escape))
        {
            ShowExitDialog();
        }
	}

    public void YesQuitGame()
    {
        Application.Quit();
    }

    public void DontQuitGame()
    {
        HideExitDialog();
    }

    public void ShowExitDialog()
    {
        this.ExitDialogObj.SetActive( true );
    }

    public void HideExitDialog()
    {
        this.ExitDialogObj.SetActive( false );
    }
}
