using UnityEngine;

/// <summary>
/// Loads an advert at start so the back button can show one; the app quits only when none was
/// shown.
/// </summary>
public class StartAppBackPlugin : MonoBehaviour {

    void Start () 
	{
		StartApp.StartAppWrapper.loadAd();
	}

    void Update () 
	{
        if(Input.GetKeyUp(KeyCode.Escape)) 
		{
            // Listen for Backbutton-Presses
            if (!StartApp.StartAppWrapper.onBackPressed(gameObject.name)) 
			{
                // Return true if an advert was displayed - do not exit the application
                exit();
            }
        }
    }

    private void exit() 
	{
        // Exit Applikation
        Application.Quit();
    }
}
