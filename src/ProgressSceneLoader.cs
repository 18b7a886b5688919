/*
 * Shows the canvas and fire objects, loads a scene by name asynchronously in a coroutine, then
 * hides both once loading finishes. fadeAndChangeScene runs a fade before starting that load.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ProgressSceneLoader : MonoBehaviour {
	AsyncOperation operation;
	public GameObject canvas;
	public GameObject fire;
	void Awake () {
	}

	public void LoadScene (string sceneName) {

		canvas.gameObject.SetActive (true);
		fire.SetActive (true);
		StartCoroutine (BeginLoad (sceneName));
	}

	IEnumerator BeginLoad (string sceneName) {
		operation = SceneManager.LoadSceneAsync (sceneName);
		Application.backgroundLoadingPriority = ThreadPriority.Low;
		while (!operation.isDone) {
			yield return null;
		}

		operation = null;
		canvas.gameObject.SetActive (false);
		fire.SetActive (false);
	}
	public IEnumerator fadeAndChangeScene (string scene) {

		// Waits for the fade duration from BeginFade plus 0.05 seconds, then disables Fading
		// before loading.
		float fadeTime = GetComponent<Fading> ().BeginFade (1, false);
		yield return new WaitForSeconds (fadeTime + 0.05f);

		GetComponent<Fading> ().enabled = false;

		LoadScene (scene);
	}
}
