/*
 * Handles the splash screen's input. The first key press plays a button sound once and loads the
 * Shop scene half a second later, and Escape quits the app. The ad and interstitial event handlers
 * only write to the log, except the empty interstitialReceivedAdEvent.
 */
using UnityEngine;

public class ControlScene : MonoBehaviour {

public AudioClip sfxButton;
/// <summary>
/// This is set on the first key press and never cleared, so the sound and the scene load fire only
/// once for each instance of this scene.
/// </summary>
private bool oneshotSfx;

    // Use this for initialization
    void Start () {
	
	}
	
	void dismissingScreenEvent()
	{
		Debug.Log("dismissingScreenEvent");
	}

	void failedToReceiveAdEvent(string error)
	{
		Debug.Log("failedToReceiveAdEvent: " + error);
	}

	void leavingApplicationEvent()
	{
		Debug.Log("leavingApplicationEvent");
	}

	void presentingScreenEvent()
	{
		Debug.Log("presentingScreenEvent");
	}

	void receivedAdEvent()
	{
		Debug.Log("receivedAdEvent");
	}

	///////////////////////////////////////////////////////////////////
	// Interstitial Events
	///////////////////////////////////////////////////////////////////

	void interstitialDismissingScreenEvent()
	{
		Debug.Log("interstitialDismissingScreenEvent");
	}

	void interstitialFailedToReceiveAdEvent(string error)
	{
		Debug.Log("interstitialFailedToReceiveAdEvent: " + error);
	}

	void interstitialLeavingApplicationEvent()
	{
		Debug.Log("interstitialLeavingApplicationEvent");
	}

	void interstitialPresentingScreenEvent()
	{
		Debug.Log("interstitialPresentingScreenEvent");
	}

	void interstitialReceivedAdEvent()
	{

	}
    // Update is called once per frame
    void Update () {
        if (Input.anyKeyDown && !oneshotSfx) {
            AudioSource.PlayClipAtPoint(sfxButton, Vector3.zero);
            // Invoke finds the method by name, so renaming LoadScene breaks this without a compile
            // error. The 0.5 s delay lets the clip start playing before the scene changes.
            Invoke("LoadScene", 0.5f);
            oneshotSfx = true;
        }

        // Escape also counts as anyKeyDown, so on its first press both blocks run in the same
        // frame.
        if(Input.GetKeyDown(KeyCode.Escape)){
            Application.Quit();
        }
	}

    void LoadScene(){
        Application.LoadLevel ("Shop");
    }
}
