/*
 * One level tile: SetLock sets whether it can be pressed, Update hides its image far from view,
 * and Select saves the tile's index and loads the Game scene, where NextQuestion reads it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectLevel : MonoBehaviour {



	public Image image;
	public Image locked;
	public bool isLock;
	public Button button;
	public int index;
	public Animator animator;
	public void SetLock(bool isLock){
		// Tile 0 and the tile at maxIndex, the next unsolved puzzle, are unlocked whatever is
		// passed; the latter also plays its Play animation.
		if (index == 0) {
			isLock = false;
		}
		if (index == PlayerPrefs.GetInt ("maxIndex",0)) {
			isLock = false;
			animator.Play ("Play");
		}
		this.isLock = isLock;
		if (isLock) {
			locked.gameObject.SetActive (true);
			button.interactable = false;

		} else {
			locked.gameObject.SetActive (false);
			button.interactable = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (this.gameObject.transform.position.y > 2500 || this.gameObject.transform.position.y < -2500) {
			image.gameObject.SetActive (false);
		} else {
			image.gameObject.SetActive (true);
		}
	}

	public void Select(){
		PlayerPrefs.SetInt ("currentQuestionIndex", index);
        Application.LoadLevel ("Game");
	}
}
