/*
 * Provides one persistent component that starts EZCameraShake screen shakes, using a fixed preset,
 * caller-supplied parameters, or one of six horizontal or vertical size presets. The static
 * coroutines do the work, and the instance methods start them, because a coroutine needs a running
 * MonoBehaviour to host it. Every path first checks the player's disable-screenshake preference. A
 * shared static flag lets non-stacking shakes be skipped while another shake is still inside its
 * 0.66 second window.
 */
using System.Collections;
using System.Collections.Generic;
using EZCameraShake;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class CameraManager : MonoBehaviour
{
	public static CameraManager CamM = null;
	/// <summary>
	/// Set to true for 0.66 seconds after a shake starts; only calls with stacking false read it,
	/// and each shake clears it when its own window ends.
	/// </summary>
	private static bool isShaking = false;
	public enum CameraShakeType
	{
		HORIZONTAL_SMALL, HORIZONTAL_MEDIUM, HORIZONTAL_BIG, VERTICAL_SMALL, VERTICAL_MEDIUM, VERTICAL_BIG
	}

	void Awake()
	{
		MakeThisTheOnlyGameManager();
	}

	/// <summary>
	/// Keeps the first instance and carries it across scene loads; the GameObject of any later
	/// duplicate is destroyed, so CamM keeps pointing at the survivor.
	/// </summary>
	private void MakeThisTheOnlyGameManager()
	{
		if (CamM == null)
		{
			DontDestroyOnLoad(gameObject);
			CamM = this;
		}
		else
		if (CamM != this)
		{
			Destroy(gameObject);
		}
	}

	public void shakeCameraOnceInterface(bool stacking = false)
	{
		if (PlayerPrefs.GetInt(OtherGameDataController.DISABLE_SCREENSHAKE) == 1) {
			return;
		}
		StartCoroutine(shakeCameraOnce(stacking));
	}

	/// <summary>
	/// Static so any MonoBehaviour can host it; shakeCameraOnceInterface runs it on this instance.
	/// </summary>
	public static IEnumerator shakeCameraOnce(bool stacking = false)
	{
		if (isShaking && !stacking)
		{
			yield break;
		}
		// Checked again here because the coroutine can be started directly, without going through
		// the interface method.
		if (PlayerPrefs.GetInt(OtherGameDataController.DISABLE_SCREENSHAKE) == 1) {
			yield break;
		}
		// Canvases tagged ScalingCanvas are switched to world-space rendering before shaking and
		// are not switched back here.
		foreach (GameObject obj in GameObject.FindGameObjectsWithTag("ScalingCanvas"))
		{
			if (obj.GetComponent<Canvas>() != null)
			{
				obj.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			}
		}
		// Fixed preset: magnitude 0.8, roughness 1.3, 0.15 s fade in and out, movement weighted
		// mostly on the y axis, no rotation.
		CameraShaker.Instance.ShakeOnce(0.8f, 1.3f, .15f, .15f, new Vector3(0.2f, 1, 0), new Vector3(0, 0, 0));
		isShaking = true;
		yield return new WaitForSeconds(0.66f);
		isShaking = false;
		yield return null;
	}

	public static IEnumerator screenShakeWithParam(float magnitude, float roughness, float fadeintime, float fadeouttime, Vector3 posInfluence, Vector3 rotInfluence, bool stacking = false)
	{
		if (isShaking && !stacking)
		{
			yield break;
		}
		if (PlayerPrefs.GetInt(OtherGameDataController.DISABLE_SCREENSHAKE) == 1) {
			yield break;
		}
		foreach (GameObject obj in GameObject.FindGameObjectsWithTag("ScalingCanvas"))
		{
			if (obj.GetComponent<Canvas>() != null)
			{
				obj.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			}
		}
		CameraShaker.Instance.ShakeOnce(magnitude, roughness, fadeintime, fadeouttime, posInfluence, rotInfluence);
		isShaking = true;
		yield return new WaitForSeconds(0.66f);
		isShaking = false;
		yield return null;
	}

	/// <summary>
	/// SMALL, MEDIUM and BIG map to magnitudes 1, 2 and 3; HORIZONTAL moves along x and VERTICAL
	/// along y; all use roughness 2, a 0.1 s fade-out, no rotation and a fade-in of 0.
	/// </summary>
	public void screenShakeBasedOnType(CameraShakeType shakeType)
	{
		float fadeInTime = 0f;
		if (PlayerPrefs.GetInt(OtherGameDataController.DISABLE_SCREENSHAKE) == 1) {
			return;
		}
		if (shakeType == CameraShakeType.HORIZONTAL_SMALL)
		{
			screenShakeHoriSmall(fadeInTime);
		}
		else
		if (shakeType == CameraShakeType.HORIZONTAL_MEDIUM)
		{
			screenShakeHoriMedium(fadeInTime);
		}
		else
		if (shakeType == CameraShakeType.HORIZONTAL_BIG)
		{
			screenShakeHoriBig(fadeInTime);
		}
		else
		if (shakeType == CameraShakeType.VERTICAL_SMALL)
		{
			screenShakeVertiSmall(fadeInTime);
		}
		else
		if (shakeType == CameraShakeType.VERTICAL_MEDIUM)
		{
			screenShakeVertiMedium(fadeInTime);
		}
		else
		if (shakeType == CameraShakeType.VERTICAL_BIG)
		{
			screenShakeVertiBig(fadeInTime);
		}

	}

	/// <summary>
	/// All six presets pass stacking true, so they run even while isShaking is set.
	/// </summary>
	public void screenShakeHoriSmall(float fadeInTime)
	{
		StartCoroutine(screenShakeWithParam(1.0f, 2.0f, fadeInTime, 0.1f, new Vector3(0.5f, 0, 0), new Vector3(0, 0, 0), stacking: true));
	}

	public void screenShakeHoriMedium(float fadeInTime)
	{
		StartCoroutine(screenShakeWithParam(2.0f, 2.0f, fadeInTime, 0.1f, new Vector3(0.5f, 0, 0), new Vector3(0, 0, 0), stacking: true));
	}

	public void screenShakeHoriBig(float fadeInTime)
	{
		StartCoroutine(screenShakeWithParam(3.0f, 2.0f, fadeInTime, 0.1f, new Vector3(0.5f, 0, 0), new Vector3(0, 0, 0), stacking: true));
	}

	public void screenShakeVertiSmall(float fadeInTime)
	{
		StartCoroutine(screenShakeWithParam(1.0f, 2.0f, fadeInTime, 0.1f, new Vector3(0, 0.5f, 0), new Vector3(0, 0, 0), stacking: true));
	}

	public void screenShakeVertiMedium(float fadeInTime)
	{
		StartCoroutine(screenShakeWithParam(2.0f, 2.0f, fadeInTime, 0.1f, new Vector3(0, 0.5f, 0), new Vector3(0, 0, 0), stacking: true));
	}

	public void screenShakeVertiBig(float fadeInTime)
	{
		StartCoroutine(screenShakeWithParam(3.0f, 2.0f, fadeInTime, 0.1f, new Vector3(0, 0.5f, 0), new Vector3(0, 0, 0), stacking: true));
	}

}
