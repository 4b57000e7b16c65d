/*
 * Makes an Image pulse by moving its alpha between 0 and 1 at 0.7 per second, fading out and then
 * back in. isFadingIn picks the direction.
 */
using UnityEngine;
using UnityEngine.UI;

public class arrowController : MonoBehaviour {

	// Use this for initialization
	private float fadingalpha;
	private bool isFadingIn;
	private Image fadingImage;
	void Start () {
		fadingalpha = 1.0f;
		isFadingIn = false;
		fadingImage = GetComponent<Image> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (fadingalpha > 0 && isFadingIn == false) 
		{
			// A full fade takes about 1/0.7 ≈ 1.43 seconds. On its last frame, alpha can pass
			// slightly below 0 or above 1.
			fadingalpha = fadingalpha - Time.deltaTime * 0.7f;
			if (fadingalpha <= 0) 
			{
				isFadingIn = true;
			}

			fadingImage.color = new Vector4(fadingImage.color.r, fadingImage.color.g, fadingImage.color.b, fadingalpha);
		}
		// This check comes after the first one, so the frame that flips isFadingIn also begins the
		// opposite fade.
		if (fadingalpha < 1.0f && isFadingIn) 
		{
			fadingalpha = fadingalpha + Time.deltaTime * 0.7f;
			if (fadingalpha >= 1) 
			{
				isFadingIn = false;
			}

			fadingImage.color = new Vector4(fadingImage.color.r, fadingImage.color.g, fadingImage.color.b, fadingalpha);
		}
	}
}
