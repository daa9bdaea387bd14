/*
 * Reveals a string on a UI Text one character at a time, waiting delay seconds per step. ShowText
 * stops any running reveal and starts a new one. When a reveal ends, a DialogueHandling on the
 * same object gets its next button shown with the NextOn clip; in the MainMenu scene, an
 * AudioSource enabled by ShowText is played and then disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TypeWriterEffect : MonoBehaviour
{
    public string fullText;
    public Text Text;
        public float delay = 0.1f;
		IEnumerator coroutine;
    string currentText = "";
	public void ShowText (string text , Text TextObj) {
        Text = TextObj;
		coroutine = ShowTextFunc ();
		StopAllCoroutines ();
		fullText = "";
		currentText = "";
        fullText = text;
		if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "MainMenu"){
			if(GetComponent<AudioSource>()){
				GetComponent<AudioSource> ().playOnAwake = true; 
				GetComponent<AudioSource> ().enabled = true;

			}
		}
		StartCoroutine (coroutine);
		
	}
	IEnumerator ShowTextFunc() {
                int i;
                // The loop shows prefixes of length 0 up to Length-1, and the full string is set
                // after it, so "abc" at 0.1 seconds takes about 0.3 seconds to appear complete.
                for(i=0; i<fullText.Length;i++){
                        currentText = fullText.Substring(0,i);
                        Text.text = currentText;
                        yield return new WaitForSeconds(delay);

                }
                currentText = fullText;
                Text.text = currentText;

                if(i>=fullText.Length){
			if (GetComponent<DialogueHandling> ()) {
				GetComponent<DialogueHandling> ().NextButtonObj.gameObject.SetActive (true);
				GetComponent<DialogueHandling> ().NextButtonObj.GetComponent<Animation> ().Play ("NextOn");
			}
			if (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name == "MainMenu") {
				if (GetComponent<AudioSource> ()) {
					GetComponent<AudioSource> ().Play ();
					GetComponent<AudioSource> ().enabled = false;
				}
			}
                }

	}

}
