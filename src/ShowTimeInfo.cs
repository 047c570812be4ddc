/*
 * Rewrites the attached GUIText every frame with current play time, time scale and real time since
 * startup, for watching timing.
 */
using UnityEngine;
using System.Collections;

public class ShowTimeInfo : MonoBehaviour
{
	private void Start()
	{
		StartCoroutine("DoShowTimeScale");
	}
	
	private IEnumerator DoShowTimeScale()
	{
		while (true) {
			GetComponent<GUIText>().text =  "Current play time: " +	Game.Instance.PlaytimeTimer +
											"\nTime scale: " + Time.timeScale + 
											"\nrealtimeSinceStartup: " + Time.realtimeSinceStartup;
			yield return 0;
		}
	}
}
