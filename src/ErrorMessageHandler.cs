/*
 * Shows an error message in a text element, then hides it after four seconds; each new message
 * restarts that timer.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ErrorMessageHandler : MonoBehaviour {

	public Text m_ErrorText;

	// Use this for initialization
	void Start () {
		this.gameObject.SetActive(false);
	}

	public void SetErrorMessage(string ierrorMsg) {
		m_ErrorText.text = ierrorMsg;
		// Stopping earlier timers keeps an older one from hiding a newer message early.
		StopAllCoroutines();
		this.gameObject.SetActive(true);
		StartCoroutine(ShowErrorMessage());
	}

	IEnumerator ShowErrorMessage() {
		//Display it for 4 seconds
		yield return new WaitForSeconds(4f);
		this.gameObject.SetActive(false);
	}

	
}
