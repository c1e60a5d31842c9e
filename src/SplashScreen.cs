/*
 * Fades the Img_FlappyPig image in over 1.5 seconds, waits for that, then fades it out over 2
 * seconds and loads scene index 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class SplashScreen : MonoBehaviour {

	Image mark;

	void Start () {
		StartCoroutine (ShowSplashScreen ());
	}

	public IEnumerator ShowSplashScreen ()
	{
		mark = transform.Find ("Img_FlappyPig").GetComponent<Image> ();
		mark.DOFade (1, 1.5f);
		yield return new WaitForSeconds (1.5f);
		mark.DOFade (0, 2).OnComplete (() => {
			Application.LoadLevel (1);
		});
	}

}
