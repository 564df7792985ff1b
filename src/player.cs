/*
 * Runs one maze level. It tilts this object from the accelerometer or from x and z values set by
 * animator button states, counts the level timer down, and handles loss and win through the static
 * game_state, which the other scripts share. Preferences are stored as "0" or "1" text in
 * manual.ini and sound.ini under persistentDataPath, and best scores are kept in levels.ini, one
 * line per level. Start must run before the handlers and new_time_go, because it caches the panels
 * they toggle and loads the interstitial they show.
 */
using UnityEngine;
using System.IO;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using System;
using UnityEngine.Events;
using UnityEngine.Networking;

public class player : MonoBehaviour {
	
	/// <summary>
	/// Static and shared with the other scripts; Start resets it to 1 on every level load.
	/// </summary>
	public static int game_state; //game over = 2, winner = 3, game continue = 1


	public Sprite game_sound_on;
	public Sprite game_sound_off;

	public Sprite manual_on;
	public Sprite manual_off;
	/// <summary>
	/// 1 plays sounds and 0 silences them; kept in step with sound.ini and read by sound_collider.
	/// </summary>
	public static int setsound;
	GameObject ball;
	Quaternion v;
	float startz;
	/// <summary>
	/// Seconds left; starts at game_timer, and after a win is drained one second at a time into
	/// score.
	/// </summary>
	public static float timer1;
	GameObject li;
	GameObject gp;
	GameObject gb;
	GameObject go;
	GameObject go_text;
	GameObject gf;
	GameObject gw;
	GameObject sound;
	public static GameObject new_time;
	public static GameObject game_panel_settings;

	private InterstitialAd interstitial;

	public static AudioSource audio1;
	/// <summary>
	/// 1 when on-screen buttons set the tilt, 0 when the accelerometer does.
	/// </summary>
	int manual;
	/// <summary>
	/// 1 while the settings panel is open; endtimer_settings then counts 4 seconds down to close
	/// it.
	/// </summary>
	int settings;

	/// <summary>
	/// Tilt inputs; in manual mode the animator button states write x and z, e.g. 0.45, and Update
	/// turns them into rotation.
	/// </summary>
	public static float x;
	public static float y;
	public static float z;
	public AudioClip sound_coins;

	float endtimer;
	public static Animator new_time_play;
	public static Animator game_panel_settings_play;
	float endtimer_settings;
	int score;
	public GameObject coin_time;
	string[] open_levels;

	/// <summary>
	/// 1-based: selects line level-1 of levels.ini and the scene named "level" plus this number.
	/// </summary>
	public int level;
	public float game_timer;
	int new_record;


	/// <summary>
	/// One-shot guards: win_trigger goes to 1 after the first save and to 2 after the final save;
	/// lose_trigger and stat_trigger go from 0 to 1.
	/// </summary>
	int win_trigger;
	int lose_trigger;
	int stat_trigger;

	/// <summary>
	/// Resets per-level state, requests the interstitial, caches and hides panels, then restores
	/// manual and sound settings, writing default files when they are absent.
	/// </summary>
	void Start () {
		
		
		stat_trigger = 0;
		win_trigger = 0;
		lose_trigger = 0;
		new_record = 0;
		score = 0;
		endtimer = 0.05f;
		endtimer_settings = 4;
		setsound = 1;
		manual = 0;
		settings = 0;
		game_state = 1;
		timer1 = game_timer;
		// Baseline tilt at load, subtracted later so the way the device is held counts as level.
		startz = Input.acceleration.z;
		x = 0;
		y = 0;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		string ad_unit_id = "YOUR_AD_UNIT_ID";

		       
		interstitial = new InterstitialAd(ad_unit_id);
		AdRequest request = new AdRequest.Builder().TagForChildDirectedTreatment(true).Build();

		interstitial.LoadAd(request);
		// GameObject.Find only finds active objects, so these panels must start active; each is
		// kept in a field before it is hidden.
		gb = GameObject.Find ("button_panel");
		gb.SetActive(false);
		new_time = GameObject.Find ("new_time");
		new_time.SetActive(false);
		go = GameObject.Find ("game_over_panel");
		go.SetActive(false);
		go_text = GameObject.Find ("game_over");
		go_text.SetActive(false);
		gp = GameObject.Find ("game_panel");
		gw = GameObject.Find ("game_winner_panel");
		gw.SetActive(false);
		sound = GameObject.Find ("sound");

		// Content other than "1" or "0" changes nothing, leaving accelerometer mode and hidden
		// buttons.
		if (File.Exists(Application.persistentDataPath + "/manual.ini") )
		{
			string gstate= File.ReadAllText(Application.persistentDataPath + "/manual.ini");
				

				if (gstate == "1")
				{
					GameObject manual = GameObject.Find ("manual");
					manual.GetComponent<Image> ().sprite = manual_on;
					this.manual = 1;
					x = 0;
					y = 0;
					z = 0;
					startz = 0;
					Quaternion rotation =  Quaternion.Euler(0, 0, 0);
					transform.rotation = rotation;
					gb.SetActive(true);
				}

				if (gstate == "0")
				{
					GameObject manual = GameObject.Find ("manual");
					manual.GetComponent<Image> ().sprite = manual_off;
					this.manual = 0;
					Quaternion rotation =  Quaternion.Euler(0, 0, 0);
					transform.rotation = rotation;
					startz = Input.acceleration.z;
					gb.SetActive(false);
			
				}
			


		}

		// With no file, sets accelerometer mode and writes "0" so later reads find it.
		if (!File.Exists(Application.persistentDataPath + "/manual.ini") )
		{
				GameObject manual = GameObject.Find ("manual");
			manual.GetComponent<Image> ().sprite = manual_off;
				this.manual = 0;
				Quaternion rotation =  Quaternion.Euler(0, 0, 0);
				transform.rotation = rotation;
				startz = Input.acceleration.z;
				gb.SetActive(false);
				File.WriteAllText(Application.persistentDataPath + "/manual.ini", "0");


		}


		if (File.Exists(Application.persistentDataPath + "/sound.ini") )
		{
			string gstate= File.ReadAllText(Application.persistentDataPath + "/sound.ini");

			if (gstate == "0") {
				sound.GetComponent<Image> ().sprite = game_sound_off;
				setsound = 0;
			} 

			if (gstate == "1") {
				sound.GetComponent<Image> ().sprite = game_sound_on;
				setsound = 1;
			}
		
		}

		if (!File.Exists(Application.persistentDataPath + "/sound.ini") )
		{
			sound.GetComponent<Image> ().sprite = game_sound_on;
			File.WriteAllText(Application.persistentDataPath + "/sound.ini", "1");
			setsound = 1;

		}

		System.IO.File.WriteAllText(Application.persistentDataPath + "/last_level.ini", string.Empty + level);



	}




	

	
	/// <summary>
	/// Per frame, in this order: report, quit key, settings auto-close, countdown, loss, win save,
	/// win drain, final save, then tilt.
	/// </summary>
	void Update () {

		if (stat_trigger == 0) {

		stats.stat_run (SceneManager.GetActiveScene ().buildIndex);
			stat_trigger = 1;

		}
	


		if (Input.GetKey(KeyCode.Escape))
		{
			Caching.CleanCache();
			Application.Quit();
		}

		// The auto-close delay counts only while playing, so it pauses after a loss or win.
		if (settings == 1 && endtimer_settings > 0 && game_state == 1) {

			endtimer_settings -= Time.deltaTime;

		}


		if (settings == 1 && endtimer_settings <= 0 && game_state == 1) {

			game_panel_settings = GameObject.Find ("game_panel_settings");
			game_panel_settings_play = game_panel_settings.GetComponent<Animator> ();
			game_panel_settings_play.SetInteger ("click", 2);
			settings = 0;
			endtimer_settings = 4;

		}



		if (game_state == 1) {

			timer1 -= Time.deltaTime;

			// Example: timer1 = 125.4 rounds to 125, giving minutes 2 and seconds 5, shown as
			// "02:05".
			float minutes = Mathf.Floor (Mathf.Round (timer1) / 60);
			float seconds = Mathf.Round (timer1) - minutes * 60;

			GameObject timer2 = GameObject.Find ("timer");


		
				if (minutes < 10 && seconds < 10) {

					timer2.GetComponent<Text> ().text = "0" + minutes + ":0" + seconds;

				}

				if (minutes < 10 && seconds >= 10) {

					timer2.GetComponent<Text> ().text = "0" + minutes + ":" + seconds;

				}

				if (minutes >= 10 && seconds >= 10) {

					timer2.GetComponent<Text> ().text = minutes + ":" + seconds;

				}

				if (minutes >= 10 && seconds < 10) {

					timer2.GetComponent<Text> ().text = minutes + ":0" + seconds;

				}

				// Checked last, so it overrides the branches above once the time reaches zero or
				// goes negative.
				if (minutes == 0 && seconds == 0 || minutes < 0) {

					timer2.GetComponent<Text> ().text = "00:00";

				}					

				if ( timer1 == 0 || timer1 < 0) {
				
					
					// The loss block below picks this up in the same frame.
					game_state = 2;
				}
		
		}


		// Runs once: reports the loss, shows the game-over panel and text, hides the buttons and
		// game panel, and sets "del" on the cube animator.
		if (game_state == 2 && lose_trigger == 0) {

			stats.stat_game_over (SceneManager.GetActiveScene ().buildIndex);

			go.SetActive(true);
			go_text.SetActive(true);
			gb.SetActive(false);

			gp.SetActive(false);
			GameObject go1 = GameObject.Find ("cube");
			Animator door = go1.GetComponent<Animator>();
			door.SetInteger("del", 1);

			lose_trigger = 1;

		}





		if (game_state == 3 && timer1 > 0 && win_trigger == 0) {

			stats.stat_winner (SceneManager.GetActiveScene ().buildIndex);

			// Rounded seconds left times 100, e.g. 37.6 gives 3800.
			float score1 = Mathf.Round (timer1) * 100;



			// A new file has six "0" lines, so level must be 1 to 6 for this index.
			if (!File.Exists(Application.persistentDataPath + "/levels.ini") ) {
				
				string[] loadArray = new string[6] {"0", "0", "0", "0", "0", "0"};
				loadArray [level - 1] = string.Empty + score1;
				System.IO.File.WriteAllLines (Application.persistentDataPath + "/levels.ini", loadArray);

			}



			if (File.Exists(Application.persistentDataPath + "/levels.ini") ) {

				// Right after the write above, the stored line equals score1, so the strict
				// comparison leaves the file and new_record unchanged.
				open_levels = System.IO.File.ReadAllLines (Application.persistentDataPath + "/levels.ini");




				// int.Parse throws when the line is missing or not a number. The catch then writes
				// a file of at least `level` lines, keeping existing lines and filling gaps with
				// empty ones.
				try {


					if (int.Parse (open_levels [level - 1]) < score1) {
						open_levels [level - 1] = string.Empty + score1;
						System.IO.File.WriteAllLines (Application.persistentDataPath + "/levels.ini", open_levels);
						new_record = 1;

					}



				} catch {


					// Example: two lines and level 4 give four lines, the first two copied, the
					// third empty and the fourth the score; a line that is not a number is
					// overwritten without any comparison.
					string[] loadArray = new string[Mathf.Max (level, open_levels.Length)];


					for (int i = 0; i < loadArray.Length; i++) {

						try {

							loadArray [i] = open_levels [i];
						} catch {

							loadArray [i] = string.Empty;

						}



					}
					loadArray [level - 1] = string.Empty + score1;

		
					System.IO.File.WriteAllLines (Application.persistentDataPath + "/levels.ini", loadArray);									
											

				}
			


			}



			win_trigger = 1;

		}
		// Each tick, at most one per frame and at least 0.05 s apart, takes a second off timer1
		// and adds 100 to score, so 37.6 s left gives 38 ticks and 3800.
		if (game_state == 3 && timer1 > 0) {

			gw.SetActive (true);
			gb.SetActive(false);

			endtimer -= Time.deltaTime;
			if (endtimer <= 0) {
				timer1--;
				float minutes = Mathf.Floor (Mathf.Round (timer1) / 60);
				float seconds = Mathf.Round (timer1) - minutes * 60;

				GameObject timer2 = GameObject.Find ("timer");

				if (minutes < 10 && seconds < 10) {

					timer2.GetComponent<Text> ().text = "0" + minutes + ":0" + seconds;

				}

				if (minutes < 10 && seconds >= 10) {

					timer2.GetComponent<Text> ().text = "0" + minutes + ":" + seconds;

				}

				if (minutes >= 10 && seconds >= 10) {

					timer2.GetComponent<Text> ().text = minutes + ":" + seconds;

				}

				if (minutes >= 10 && seconds < 10) {

					timer2.GetComponent<Text> ().text = minutes + ":0" + seconds;

				}

				if (minutes == 0 && seconds == 0 || minutes < 0) {

					timer2.GetComponent<Text> ().text = "00:00";

				}



				GameObject cam = GameObject.Find ("Main Camera");
				// The coin is named with Time.time so Find returns this instance; it is parented
				// to the camera, plays only when setsound is 1, and is destroyed after 0.2 s.
				UnityEngine.Object go1 = Instantiate (coin_time, new Vector3 (0f, 1f, 2f), Quaternion.identity);
				go1.name = "Coin"+Time.time;
				GameObject uniq_aud = GameObject.Find (go1.name);
				uniq_aud.transform.SetParent (cam.transform);
				AudioSource uniq_aud1 = uniq_aud.GetComponent<AudioSource>();


				if (setsound == 1) {
					uniq_aud1.Play ();
				}
				Destroy (go1, 0.2f);
				score = score + 100;

				GameObject winer_score = GameObject.Find ("game_winner_score");
				winer_score.GetComponent<Text> ().text = "Score:   " + score;

				endtimer = 0.05f;

			}
		}

	








		// Runs once after the drain: hides the game panel, saves the drained score as above, and
		// sets "win" on the winner animator.
		if (game_state == 3 && timer1 <= 0 && win_trigger != 2) {


			win_trigger = 2;
			gp.SetActive(false);


			if (!File.Exists(Application.persistentDataPath + "/levels.ini") ) {

			string[] loadArray = new string[6] {"0", "0", "0", "0", "0", "0"};
			loadArray [level - 1] = string.Empty + score;
			System.IO.File.WriteAllLines (Application.persistentDataPath + "/levels.ini", loadArray);
				Debug.Log ("Заходили в запись нового файла");
		
			}



				if (File.Exists(Application.persistentDataPath + "/levels.ini") ) {

				open_levels = System.IO.File.ReadAllLines (Application.persistentDataPath + "/levels.ini");


				try {


					if (int.Parse (open_levels [level - 1]) < score) {
		
						open_levels [level - 1] = string.Empty + score;
						System.IO.File.WriteAllLines (Application.persistentDataPath + "/levels.ini", open_levels);
						new_record = 1;

					}



				} catch {


					string[] loadArray = new string[Mathf.Max (level, open_levels.Length)];


					for (int i = 0; i < loadArray.Length; i++) {

						try {

							loadArray [i] = open_levels [i];
						} catch {

							loadArray [i] = string.Empty;

						}


				
					}
					loadArray [level - 1] = string.Empty + score;
				
					System.IO.File.WriteAllLines (Application.persistentDataPath + "/levels.ini", loadArray);

				}



			}



			if (new_record == 1) {

			}


			GameObject win1 = GameObject.Find ("winner");
			Animator win = win1.GetComponent<Animator>();
			win.SetInteger("win", 1);



		}



		if (game_state ==1) {
			if (this.manual == 0) {
				x = Input.acceleration.x;
				y = Input.acceleration.y;
				z = Input.acceleration.z;

				// When y is positive, z becomes 1 + y carrying the sign of z, e.g. z = -0.5 and y
				// = 0.3 give -1.3.
				if (z < 0 && y > 0) {
					z = (-1) - y;

				} else {
					if (z > 0 && y > 0) {

						z = 1 + y;

					} 

				}
	
				z -= startz;

				// Small tilts are boosted by 1.3, e.g. 0.5 becomes 0.65; a value whose boost would
				// pass 1, such as 0.8, stays as it is.
				if (Mathf.Abs (z) * 1.3f <= 1) {


					z *= 1.3f;
				}
	

			}

			// Each input maps to -90 times its value in degrees, e.g. x = 0.45 rotates -40.5
			// degrees about Z.
			Quaternion rotation = Quaternion.Euler (z * 90 * (-1), 0, x * 90 * (-1));
			transform.rotation = rotation;
		}


	}

	public void menu_click()
	{
		// LoadScene completes on the next frame, so the ad check below still runs.
		SceneManager.LoadScene("level0", LoadSceneMode.Single);

		if (interstitial.IsLoaded())
		{
			interstitial.Show();
		}

	}

	/// <summary>
	/// Creates sound.ini with "1" if missing, then flips it between "0" and "1", updating the icon
	/// and setsound; other content is left alone.
	/// </summary>
	public void game_sound_click()
	{

		if (!File.Exists(Application.persistentDataPath + "/sound.ini") )
		{
			File.WriteAllText(Application.persistentDataPath + "/sound.ini", "1");

		}

		if (File.Exists(Application.persistentDataPath + "/sound.ini") )
		{
			string gstate= File.ReadAllText(Application.persistentDataPath + "/sound.ini");


			switch (gstate)
			{
			case "0":
				GameObject sound2 = GameObject.Find ("sound");
				sound2.GetComponent<Image> ().sprite = game_sound_on;
				File.WriteAllText(Application.persistentDataPath + "/sound.ini", "1");
				setsound = 1;
				break;

			case "1":
				GameObject sound1 = GameObject.Find ("sound");
				sound1.GetComponent<Image> ().sprite = game_sound_off;
				File.WriteAllText(Application.persistentDataPath + "/sound.ini", "0");
				setsound = 0;
				break;


			}

		}


	}

	public void game_exit()
	{
		Caching.CleanCache();
		Application.Quit();
	}


	/// <summary>
	/// Toggles the control mode the same way Start's branches do and saves it; returning to the
	/// accelerometer takes the current z as the new baseline.
	/// </summary>
	public void manual_click()
	{
		switch (manual) {
		case 0: 
			GameObject manual = GameObject.Find ("manual");
			manual.GetComponent<Image> ().sprite = manual_on;
			this.manual = 1;
			x = 0;
			y = 0;
			z = 0;
			startz = 0;
			Quaternion rotation =  Quaternion.Euler(0, 0, 0);
			transform.rotation = rotation;
			gb.SetActive(true);
			File.WriteAllText(Application.persistentDataPath + "/manual.ini", "1");


			break;

		case 1: 
			GameObject manual1 = GameObject.Find ("manual");
			manual1.GetComponent<Image> ().sprite = manual_off;
			this.manual = 0;
			Quaternion rotation1 =  Quaternion.Euler(0, 0, 0);
			transform.rotation = rotation1;
			startz = Input.acceleration.z;
			gb.SetActive(false);
			File.WriteAllText(Application.persistentDataPath + "/manual.ini", "0");

			break;



		}


	}



	/// <summary>
	/// Shows and reports the interstitial only if it has loaded, then reloads this level;
	/// exceptions from LoadScene are swallowed.
	/// </summary>
	public void game_repeat()
	{


		if (interstitial.IsLoaded())
		{
			interstitial.Show();

			stats.stat_adv();

		}
		

		try {
		SceneManager.LoadScene("level" + level);
		
		} catch {



		}

	}



	/// <summary>
	/// Needs new_time cached by Start in the current scene; shows it and sets the "delete" float on
	/// its animator.
	/// </summary>
	public static void new_time_go()
	{

		new_time.SetActive(true);
		new_time_play = new_time.GetComponent<Animator> ();
		new_time_play.SetFloat ("delete", 1); 

	}

	/// <summary>
	/// Sets "click" to 1 to open the panel and 2 to close it; closing also restarts the 4-second
	/// auto-close delay.
	/// </summary>
	public void settings_click()
	{
		switch (settings) {

		case 0:

			game_panel_settings = GameObject.Find ("game_panel_settings");
			game_panel_settings_play = game_panel_settings.GetComponent<Animator> ();
			game_panel_settings_play.SetInteger ("click", 1);
			settings = 1;
			break;

		case 1:
			game_panel_settings = GameObject.Find ("game_panel_settings");
			game_panel_settings_play = game_panel_settings.GetComponent<Animator> ();
			game_panel_settings_play.SetInteger ("click", 2);
			settings = 0;
			endtimer_settings = 4;

			break;



		}

		
	}


}
