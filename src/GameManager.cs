/*
 * Drives a level's end screens and scene changes from button handlers. Start shows only navigation
 * and the health bar, while each init_ method shows one of three result panels and hides the
 * others, navigation and the health bar. next_fun advances the saved level and loads the level
 * list after an overlay pause and an ad request.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour {

public Save_score saves;
public GameObject game_comp, healthbar, level_comp, level_failed, loading, overlay, navigation;
/// <summary>
/// Set once and never reset here, so next_fun acts only on its first call.
/// </summary>
private bool isTriggered = false;
	// Use this for initialization
	void Start () {
		game_comp.SetActive (false);
		level_comp.SetActive (false);
		level_failed.SetActive (false);
		loading.SetActive (false);
		navigation.SetActive (true);
		healthbar.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void init_game_comp(){
		game_comp.SetActive (true);
		level_comp.SetActive (false);
		level_failed.SetActive (false);
		loading.SetActive (false);
		navigation.SetActive (false);
		healthbar.SetActive(false);
	}

		public void init_level_comp(){
		game_comp.SetActive (false);
		level_comp.SetActive (true);
		level_failed.SetActive (false);
		loading.SetActive (false);
		navigation.SetActive (false);
		healthbar.SetActive(false);
	}

		public void init_level_failed(){
		game_comp.SetActive (false);
		level_comp.SetActive (false);
		level_failed.SetActive (true);
		loading.SetActive (false);
		navigation.SetActive (false);
		healthbar.SetActive(false);
	}

		public void garage_fun(){
		loading.SetActive (true);
		Application.LoadLevel("car_selection");
	}

	public void menu_fun(){
		loading.SetActive (true);
		Application.LoadLevel("menu");
	}

	public void more_fun(){
		saves.more_games_fun();
	}

	public void next_fun(){
		if (!isTriggered){
			isTriggered = true;
			loading.SetActive (true);
			// Caps progress at 15: at 15 or above only the loading panel appears and no scene
			// loads.
			if (saves.current_lvl < 15) {
				// WaitForSeconds in showAds runs on scaled time, so with timeScale 0 it would
				// never finish.
				Time.timeScale = 1;
				saves.level_comp = false;
				saves.current_lvl++;
				StartCoroutine(showAds());
			}
		}
	}
	
	public void try_fun(){
		loading.SetActive (true);
		// Restarts the current scene by reloading it by name.
		Application.LoadLevelAsync(Application.loadedLevelName);
		
	}

	public void skip_fun(){
		loading.SetActive (true);
	}

	IEnumerator showAds(){
		overlay.SetActive(false);
		yield return new WaitForSeconds(2);
		overlay.SetActive(true);
		AdsHandler.Instance.LoadAd();
		yield return new WaitForSeconds(1);
			Application.LoadLevel ("levels");
	}
	
}
