/*
 * Acts as the title screen's start button. Its collider stays off until the controller calls
 * EnableCollider; the first click then unsubscribes, plays the attached sound and tells the
 * controller to fade out.
 */
using UnityEngine;

public class TitleScreenStartButton : MonoBehaviour {
	private tk2dUIItem uiItem;
    private TitleScreenSceneController sceneController;

    void Start () {
        sceneController = FindObjectOfType(typeof(TitleScreenSceneController)) as TitleScreenSceneController;

        uiItem = GetComponent<tk2dUIItem>();
		uiItem.OnClick += OnClick;
        collider.enabled = false;
	}

    public void EnableCollider() {
        collider.enabled = true;
    }
	
	private void OnClick() {
		uiItem.OnClick -= OnClick;
        audio.Play();
        sceneController.OnStartButtonClicked();
	}
}
