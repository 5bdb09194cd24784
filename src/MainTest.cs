/*
 * Plays a timed title intro with DOTween: the background fades and scales in at start, two text
 * images appear between background shakes, the background spins, then everything fades and scales
 * out.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class MainTest : MonoBehaviour {

	public Image titleBG;
	public Image txt1,txt2;
	public float speed;
	bool isRotate;
	// Use this for initialization
	void Start () {
		
		ScaleIn (titleBG);
		StartCoroutine (Animation());
	}
	
	// Update is called once per frame
	void Update () {
		if (isRotate) {
			// Rotation is frame-rate independent, so a speed of 90 turns the background 90 degrees
			// per second about z while isRotate is true.
			titleBG.transform.Rotate (Vector3.forward * Time.deltaTime * speed);
		}
	}

	private void ScaleIn(Image pImage){
		pImage.DOFade (1, 1);
		pImage.transform.DOScale (1, 1);
	}
	private void ScaleOut(Image pImage){
		pImage.DOFade (0, 1);
		pImage.transform.DOScale (10, 1);
	}
	private void ShakePosition(Image pImage){
		pImage.transform.DOShakePosition (1, 10);
	}

	private void UIRotation(bool pIsRotate){
		isRotate = pIsRotate;
	}

	IEnumerator Animation(){

		yield return new WaitForSeconds (2);
		ScaleIn (txt1);
		yield return new WaitForSeconds (1);
		ShakePosition (titleBG);
		yield return new WaitForSeconds (1);
		ScaleIn (txt2);
		yield return new WaitForSeconds (1);
		ShakePosition (titleBG);

		yield return new WaitForSeconds (1);
		UIRotation (true);

		// Starts only after the forward sequence ends, so the texts fade out two seconds after
		// spinning begins.
		StartCoroutine (ReverseAnimation());
	}

	IEnumerator ReverseAnimation(){
		yield return new WaitForSeconds (2);
		ScaleOut (txt1);
		yield return new WaitForSeconds (1);
		ScaleOut (txt2);
		yield return new WaitForSeconds (1);
		UIRotation (false);
		ScaleOut (titleBG);
	}
}
