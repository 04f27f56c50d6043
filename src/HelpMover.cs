/*
 * Shows one slide at a time by swapping in slides[counter] as the only material; goLeft and
 * goRight wrap around, e.g. with 4 slides, going left from 0 gives 3.
 */
using UnityEngine;

[System.Serializable]
public class HelpMover : MonoBehaviour {
	public Material[] slides;
	
	int counter;
	
	public HelpMover() {
	}
	
	public virtual void goLeft() {
		if (0 > --counter) counter += slides.Length;
				
		changeSlide();
	}

	public virtual void goRight() {
		counter++;
		counter %= slides.Length;

		changeSlide();
	}

	private void changeSlide() {
		Material[] newMats = { slides[counter] };
		renderer.materials = newMats;
	}
}
