/*
 * Requests a StartApp ad once when the component starts; Escape releases trigger nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using StartApp;

public class StartAppBackPlugin : MonoBehaviour
{
	void Start()
	{
     StartAppWrapper.loadAd();
	}


	void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
		}
	}

	void exit ()
	{
		Application.Quit ();
         
	}
}
