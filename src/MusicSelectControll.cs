/*
 * Runs the music-source picker. It finds three source buttons and their pressed twins under the
 * sibling canvas, sends each button's click to its own selection method, and restores the saved
 * choice from the "Select music" preference on start. Each selection method stores its code and
 * swaps which twin is visible. Escape or back() returns to the home scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System.Collections.Generic;


public class MusicSelectControll : MonoBehaviour {

	private Button localMusic;
	private Button radio;
	private Button favorite;

	private Button localMusicPressed;
	private Button radioPressed;
	private Button favoritePressed;

	void Start () {

		//----------------Init-----------------
		Transform componentMusic = transform.parent.Find ("CanvasSelectMusic").Find ("Component").Find ("MusicComponent");
		localMusic = componentMusic.Find("LocalMusic").GetComponent<Button>();
		radio = componentMusic.Find("Radio").GetComponent<Button>();
		favorite = componentMusic.Find("JalneraFavorites").GetComponent<Button>();
		
		localMusicPressed = componentMusic.Find("LocalMusicPressed").GetComponent<Button>();
		radioPressed = componentMusic.Find("RadioPressed").GetComponent<Button>();
		favoritePressed = componentMusic.Find("JalneraFavoritesPressed").GetComponent<Button>();
		
		// Only the normal buttons get listeners here, so a pressed twin has nothing attached to it
		// when it is shown.
		localMusic.onClick.AddListener(() => {
			clickLocalMusic();
		});
		radio.onClick.AddListener(() => {
			clickRadio();
		});
		favorite.onClick.AddListener(() => {
			clickFavorites();
		});

		// Unset (0) and 1 both select local music, and clickLocalMusic then stores 1. Any value
		// outside 0–3 leaves the buttons as the scene laid them out.
		switch(PPC.GetInt ("Select music")){
			case 0:
				clickLocalMusic();          
				break;
			case 1:
				clickLocalMusic();
				
				break;
			case 2:
				clickRadio();
				break;
			case 3:
				clickFavorites();
				break;
		}
		// Logs a "Screens" analytics event on each Start, marking that the music screen was
		// opened.
		Analytics.CustomEvent("Screens",   new Dictionary<string, object>
		                      { { "SceneMusic", true}
		                      });
		
	}
	

	void Update () {
		
		// Esc
		if(Input.GetKeyDown(KeyCode.Escape)){
			SceneManager.LoadScene("SceneHomeNew");
		}
	}

	public void back(){

		SceneManager.LoadScene("SceneHomeNew");
	}

	/// <summary>
	/// Each click method writes its code (1, 2 or 3) and shows the pressed twin only for its own
	/// source, so exactly one pressed button is visible afterward.
	/// </summary>
	public void clickLocalMusic(){
		PPC.SetInt("Select music", 1);
		
		
		localMusicPressed.gameObject.SetActive(true);
		localMusic.gameObject.SetActive(false);
		
		radioPressed.gameObject.SetActive(false);
		radio.gameObject.SetActive(true);
		
		favoritePressed.gameObject.SetActive(false);
		favorite.gameObject.SetActive(true);
	}
	
	public void clickRadio(){
		PPC.SetInt ("Select music", 2);
		
		
		localMusicPressed.gameObject.SetActive(false);
		localMusic.gameObject.SetActive(true);
		
		radioPressed.gameObject.SetActive(true);
		radio.gameObject.SetActive(false);
		
		favoritePressed.gameObject.SetActive(false);
		favorite.gameObject.SetActive(true);
	}
	
	public void clickFavorites(){
		
		PPC.SetInt("Select music", 3);
		
		
		localMusicPressed.gameObject.SetActive(false);
		localMusic.gameObject.SetActive(true);
		
		radioPressed.gameObject.SetActive(false);
		radio.gameObject.SetActive(true);
		
		favoritePressed.gameObject.SetActive(true);
		favorite.gameObject.SetActive(false);
	}
}
