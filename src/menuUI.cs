/*
 * Sets up the main menu. It initializes the shared GameManager, which creates an ad, and shows the
 * persisted kill count. The start button swaps to the loading panel and loads the Game scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class menuUI : MonoBehaviour {

	private Text killed;
	private Text overall;
	private Transform loadingUI;
	private Transform menuUi;
	private Button startButton;

	public Transform zombieCont;

	void Start () 
	{
		GameManager.instance.Init ();
		loadingUI = transform.Find ("Loading");
		menuUi	  = transform.Find ("menu");
		startButton = menuUi.Find ("start").GetComponent<Button> ();

		startButton.onClick.AddListener (() => 
		                          { 
			showLoading();
			Application.LoadLevel("Game");
		});

		killed = menuUi.Find ("killed").GetComponent<Text> ();

		showMenu ();

		for (int i = 0; i < zombieCont.childCount; i++) 
		{
			// Turns off each menu zombie's Animation so they stay still.
			zombieCont.GetChild(i).GetComponent<Animation>().enabled = false;		
		}

	}

	public void showMenu()
	{
		loadingUI.gameObject.SetActive (false);
		menuUi.gameObject.SetActive (true);
		killed.text = "Killed " + PlayerPrefs.GetInt ("Zombies").ToString ();
	}

	public void showLoading()
	{
		loadingUI.gameObject.SetActive (true);
		menuUi.gameObject.SetActive (false);
	}
}
