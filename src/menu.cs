/*
 * Runs the level-select menu. Start reads small text files under Application.persistentDataPath
 * (last level, per-level scores, sound, manual and language flags), shows their state on UI
 * objects it finds by name, and creates defaults where a file is missing. The click handlers flip
 * the in-memory flags, rewrite the matching file and swap sprites. Update closes the help panel
 * after a timeout and handles Escape. translate fills the help labels from a language resource,
 * with English as the fallback.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.IO; 
using System;

public class menu : MonoBehaviour {
public Sprite eng_on;
public Sprite eng_off;
/// <summary>
/// 1 forces English labels in translate, and 0 lets the system language choose. It is mirrored in
/// eng.ini and stays 0 when that file is absent.
/// </summary>
private int eng;

public Sprite sound_on;
public Sprite sound_off;
public Sprite manual_on;
public Sprite manual_off;

public int level_count;
/// <summary>
/// Lines of levels.ini, where index k holds the score text of level k+1 and "0" means not yet
/// scored.
/// </summary>
string[] open_levels;
/// <summary>
/// 1 or 0, mirrored in manual.ini. manual_click toggles from this field, not from the file.
/// </summary>
int manual;
GameObject game_panel_help;
	Animator game_panel_help_play;
	/// <summary>
	/// 1 while the help panel is open, so Update counts endtimer_help down.
	/// </summary>
	private int help;
	/// <summary>
	/// Seconds left before Update closes the help panel. It starts at 30, and every reset sets it
	/// to 10.
	/// </summary>
	float endtimer_help;

	/// <summary>
	/// Resources name of the translation file. As a field it keeps its previous value when the
	/// system language matches no branch.
	/// </summary>
	private string lang;
	GameObject lo;
	/// <summary>
	/// 0 until the first Update has called stats.stat_run, so that call happens once per menu load.
	/// </summary>
	int stat_trig;
	GoogleMobileAds.Api.InterstitialAd interstitial;
	void Start () {


		eng = 0;
		manual = 0;
		help = 0;
		endtimer_help = 30f;
	stat_trig = 0;
		if (System.IO.File.Exists(Application.persistentDataPath +"/last_level.ini")) 
			
		{
			String content =(System.IO.File.ReadAllText(Application.persistentDataPath +"/last_level.ini"));
			try
			{
				int n_el = Convert.ToInt32(content, 10);

				// Scrolls the level list toward the last played level, three levels per row. For
				// example, level_count 18 gives a = 1/(6-1) = 0.2, and n_el 7 gives row Ceil(7/3)
				// = 3, so k = 1 - 2*0.2 = 0.6.
				float a = 1 / (Mathf.Round(level_count / 3f) - 1);
				float k = 1 - (Mathf.Ceil (n_el / 3f) - 1) * a;
				// A k outside 0..1 (including NaN) leaves the scrollbar where it is.
				if (k >= 0 && k <= 1) 
				{
					GameObject b = GameObject.Find ("Scrollbar Vertical");
					b.GetComponent<Scrollbar> ().value = k;
				}
			}
			catch{}

		}
		lo = GameObject.Find ("load_panel");
		// The loading panel is found while still active and then hidden. b1click shows it again
		// before a scene load.
		lo.SetActive (false);


		if (!File.Exists (Application.persistentDataPath +"/levels.ini")) 
			
		{
			// Six lines, one per level, all starting at "0" so only level 1 is playable.
			string[] line1 = {"0","0","0","0","0","0"};
			
			File.WriteAllLines(Application.persistentDataPath +"/levels.ini", line1);
			
		}	

		if (File.Exists (Application.persistentDataPath +"/levels.ini")) 
			
		{

			open_levels = File.ReadAllLines(Application.persistentDataPath +"/levels.ini");
			
		}

		// Each nonzero score shows that level's score, hides the next level's lock and shows the
		// next score. A short file throws IndexOutOfRange, which the empty catch absorbs, leaving
		// later levels locked.
		try
		{if (open_levels[0] != "0") 

			{
				GameObject open =  GameObject.Find("first_score");
				open.GetComponent<Text>().text = open_levels[0];

				GameObject close =  GameObject.Find("easy_close");
				close.SetActive(false);

				GameObject opene =  GameObject.Find("easy_score");
				opene.GetComponent<Text>().text = "" + open_levels[1];
			}
		

			if (open_levels[1] != "0") 
			
			{
				GameObject open =  GameObject.Find("easy_score");
				open.GetComponent<Text>().text = "" + open_levels[1];

				GameObject close =  GameObject.Find("tower_close");
				close.SetActive(false);

				GameObject opene =  GameObject.Find("tower_score");
				opene.GetComponent<Text>().text = "" + open_levels[2];
			
			}

			
			if (open_levels[2] != "0") 
			
			{
				GameObject open =  GameObject.Find("tower_score");
				open.GetComponent<Text>().text = "" + open_levels[2];
				
				GameObject close =  GameObject.Find("normal_close");
				close.SetActive(false);

				GameObject opene =  GameObject.Find("normal_score");
				opene.GetComponent<Text>().text = "" + open_levels[3];
			
			}

			if (open_levels[3] != "0") 
			
			{
				GameObject open =  GameObject.Find("normal_score");
				open.GetComponent<Text>().text = "" + open_levels[3];
				
				GameObject close =  GameObject.Find("hard_close");
				close.SetActive(false);

				GameObject opene =  GameObject.Find("hard_score");
				opene.GetComponent<Text>().text = "" + open_levels[4];
			
			}
			if (open_levels[4] != "0") 
			
			{
				GameObject open =  GameObject.Find("hard_score");
				open.GetComponent<Text>().text = "" + open_levels[4];
				
				GameObject close =  GameObject.Find("monster_close");
				close.SetActive(false);

				GameObject opene =  GameObject.Find("monster_score");
				opene.GetComponent<Text>().text = "" + open_levels[5];
			
			}
			if (open_levels[5] != "0") 
				
			{
				GameObject open =  GameObject.Find("monster_score");
				open.GetComponent<Text>().text = "" + open_levels[5];
			}

		}
		catch {	}

			if (File.Exists (Application.persistentDataPath +"/sound.ini")) 
			
			{
				string line = File.ReadAllText(Application.persistentDataPath +"/sound.ini");
				// Contents other than "0" or "1" leave the sprite unchanged.
				if (line == "0")
			{
				GameObject img =  GameObject.Find("sound");
				img.GetComponent<Image>().sprite = sound_off;
			}
			if (line == "1")
			{
				GameObject img =  GameObject.Find("sound");
				img.GetComponent<Image>().sprite = sound_on;
			}
			}
			// A missing sound.ini means sound on, and the file is created with "1".
			if (!File.Exists (Application.persistentDataPath +"/sound.ini")) 
			
			{
			GameObject img =  GameObject.Find("sound");
			img.GetComponent<Image>().sprite = sound_on;
			File.WriteAllText(Application.persistentDataPath +"/sound.ini", "1");

			}

		//manual
			if (File.Exists (Application.persistentDataPath +"/manual.ini")) 
			
		{
			string line = File.ReadAllText(Application.persistentDataPath +"/manual.ini");
			if (line == "1")
			{
				GameObject img =  GameObject.Find("manual");
				img.GetComponent<Image>().sprite = manual_on;
				manual = 1;
			}
			if (line == "0")
			{
				GameObject img =  GameObject.Find("manual");
				img.GetComponent<Image>().sprite = manual_off;
				manual = 0;
			}
		}
			// A missing manual.ini means 0 and is created as such.
			if (!File.Exists (Application.persistentDataPath +"/manual.ini")) 
			
			{
				GameObject img =  GameObject.Find("manual");
				img.GetComponent<Image>().sprite = manual_off;
				manual = 0;
				File.WriteAllText(Application.persistentDataPath +"/manual.ini", "0");
				
			}

		// Unlike sound and manual, a missing eng.ini is not created, so eng stays 0.
		if (File.Exists (Application.persistentDataPath +"/eng.ini")) 
		{
			string line = File.ReadAllText(Application.persistentDataPath +"/eng.ini");
			if (line == "1")
			{
				GameObject img =  GameObject.Find("eng");
				img.GetComponent<Image>().sprite = eng_on;
				eng = 1;
			}

			if (line == "0")
			{
				GameObject img =  GameObject.Find("eng");
				img.GetComponent<Image>().sprite = eng_off;
				eng =0;
			}
		}

		// Runs last so the eng value loaded above decides the language.
		translate ();

	


	}
	
	// Update is called once per frame
	void Update () 
	{


		// The state flips on the first frame, so stats.stat_run(0) runs exactly once per menu
		// load.
		if(stat_trig == 0)
	{
			stats.stat_run(0);
		stat_trig = 1;
	}
		if (help == 1 && endtimer_help > 0) {
			endtimer_help -= Time.deltaTime;
				}

		// Once time runs out, the panel is closed through the same Animator parameter help_click
		// uses. The timer is reset to 10 for the next opening.
		if (help == 1 && endtimer_help <= 0) {
			game_panel_help = GameObject.Find("help_panel");
			game_panel_help_play = game_panel_help.GetComponent<Animator>();
			game_panel_help_play.SetInteger("click", 0);
			help = 0;
			endtimer_help = 10;
		}
		// GetKey is true on every frame the key is held, and each frame clears the cache and
		// requests quit.
		if (Input.GetKey(KeyCode.Escape)) {
			Caching.CleanCache();
			Application.Quit();
		}
	}

	/// <summary>
	/// Level 1 always loads. Level i &gt; 1 loads only when level i-1 has a nonzero stored score,
	/// e.g. i = 3 checks open_levels[1]. An index past the array or a null array is swallowed, and
	/// i &lt;= 0 does nothing.
	/// </summary>
	public void b1click(int i)
	{
		
		if (i == 1) {
						SceneManager.LoadScene ("level1",LoadSceneMode.Single);
		}
		if (i > 1) {

			try
			{
				// Only this path shows the loading panel, because level 1 bypasses it.
				if(open_levels[i-2] != "0") 
				{
				lo.SetActive(true);
				 SceneManager.LoadScene("level"+i,LoadSceneMode.Single);
			}
		}
		catch{}
				
	}
		}
	public void help_click()
	{

		// Toggles the help panel through the Animator integer "click" (1 open, 0 closed). Closing
		// by hand also resets the auto-close timer to 10.
		switch (help) {
				case 0:
			game_panel_help = GameObject.Find("help_panel");
			game_panel_help_play = game_panel_help.GetComponent<Animator>();
			game_panel_help_play.SetInteger("click", 1);
				help = 1;
						break;
				
						case 1:
			game_panel_help = GameObject.Find("help_panel");
			game_panel_help_play = game_panel_help.GetComponent<Animator>();
			game_panel_help_play.SetInteger("click", 0);
				help = 0;
			endtimer_help = 10;
						break;
				}
	}

	public void new_level_click()
	{
		GameObject new_level_panel;
		Animator new_level_panel_play;
		new_level_panel = GameObject.Find("new_level_panel");
		new_level_panel_play = new_level_panel.GetComponent<Animator>();
		// Only ever sets the trigger to 1, and nothing in this class sets it back.
		new_level_panel_play.SetInteger("new_level", 1);
	}

	/// <summary>
	/// Same shutdown as the Escape key in Update.
	/// </summary>
	public void game_exit()
	{
		Caching.CleanCache();
		Application.Quit();
	}

	public void soundclick()
	{
		// A missing file is first created as "1" so the switch below always sees a value and turns
		// sound off. Contents other than "0" or "1" are left as they are.
		if(!File.Exists (Application.persistentDataPath +"/sound.ini"))
		{
			File.WriteAllText(Application.persistentDataPath +"/sound.ini", "1");
		}
		
		if(File.Exists (Application.persistentDataPath +"/sound.ini"))
		{
		string line = File.ReadAllText(Application.persistentDataPath +"/sound.ini");
						switch (line) {
								case "0":
			GameObject img1 =  GameObject.Find("sound");
			img1.GetComponent<Image>().sprite = sound_on;
			File.WriteAllText(Application.persistentDataPath +"/sound.ini", "1");
									break;
								case "1":
			GameObject img =  GameObject.Find("sound");
			img.GetComponent<Image>().sprite = sound_off;
			File.WriteAllText(Application.persistentDataPath +"/sound.ini", "0");
									break;
				}
		}

	}

	public void manual_click()
	{
		
			// State comes from the manual field set in Start, so the file is only written, never
			// reread, here.
			switch (manual) {
					case 0:
			GameObject img =  GameObject.Find("manual");
			img.GetComponent<Image>().sprite = manual_on;
			manual = 1;
			File.WriteAllText(Application.persistentDataPath +"/manual.ini", "1");
							break;
					case 1:
			GameObject img1 =  GameObject.Find("manual");
			img1.GetComponent<Image>().sprite = manual_off;
			manual = 0;
			File.WriteAllText(Application.persistentDataPath +"/manual.ini", "0");
							break;
					}
	}

	public void eng_click()
	{
		
		// Each toggle rewrites eng.ini and reruns translate so the labels switch at once.
		switch (eng) {
		case 0:
			GameObject img =  GameObject.Find("eng");
			img.GetComponent<Image>().sprite = eng_on;
			eng = 1;
			File.WriteAllText(Application.persistentDataPath +"/eng.ini", "1");
			translate();
			break;
		case 1:
			GameObject img1 =  GameObject.Find("eng");
			img1.GetComponent<Image>().sprite = eng_off;
			eng = 0;
			File.WriteAllText(Application.persistentDataPath +"/eng.ini", "0");
			translate();
			break;
		}
	}

	void translate()
	{
		// All ten label objects must exist in the scene, since a missing one throws before any
		// fallback.
		GameObject All_text1 = GameObject.Find ("image_settings_text");
		GameObject All_text2 = GameObject.Find ("image_sound_text");
		GameObject All_text3 = GameObject.Find ("image_manual_text");
		GameObject All_text4 = GameObject.Find ("image_control_text");
		GameObject All_text5 = GameObject.Find ("image_ghost_text");
		GameObject All_text6 = GameObject.Find ("image_main_text");
		GameObject All_text7 = GameObject.Find ("image_repeat_text");
		GameObject All_text8 = GameObject.Find ("image_exit_text");
		GameObject All_text9 = GameObject.Find ("new_level_panel_text");
		GameObject All_text10 = GameObject.Find ("select_level");
		// English is written first and stays whenever eng is 1 or the system language is English.
		All_text1.GetComponent<Text> ().text = "- Open settings panel";
		All_text2.GetComponent<Text> ().text = "- Sound ON/OFF";
		All_text3.GetComponent<Text> ().text = "- G-sensor/Button panel";
		All_text4.GetComponent<Text> ().text = "- Control buttons";
		All_text5.GetComponent<Text> ().text = "- Ghost mode. You can go through walls.";
		All_text6.GetComponent<Text> ().text = "- Main menu";
		All_text7.GetComponent<Text> ().text = "- Repeat";
		All_text8.GetComponent<Text> ().text = "- Exit";
		All_text9.GetComponent<Text> ().text = "Coming soon new level!";
		All_text10.GetComponent<Text> ().text = "Select level:";
		if (Application.systemLanguage != SystemLanguage.English && eng == 0) {


			if (Application.systemLanguage == SystemLanguage.Russian && eng == 0) {lang = "lang_ru";}
			if (Application.systemLanguage == SystemLanguage.Arabic && eng == 0) 
			{lang = "lang_arabic";}
			if (Application.systemLanguage == SystemLanguage.Afrikaans && eng == 0) 
			{lang = "lang_afrikaans";}
			if (Application.systemLanguage == SystemLanguage.Basque && eng == 0) 
			{lang = "lang_basque";}
			if (Application.systemLanguage == SystemLanguage.Belarusian && eng == 0) 
			{lang = "lang_belarusian";}
			if (Application.systemLanguage == SystemLanguage.Bulgarian && eng == 0) 
			{lang = "lang_bulgarian";}
			if (Application.systemLanguage == SystemLanguage.Catalan && eng == 0) 
			{lang = "lang_catalan";}
			if (Application.systemLanguage == SystemLanguage.Chinese && eng == 0) 
			{lang = "lang_chinese";}
			if (Application.systemLanguage == SystemLanguage.ChineseTraditional && eng == 0) 
			{lang = "lang_chinesetraditional";}
			if (Application.systemLanguage == SystemLanguage.ChineseSimplified && eng == 0) 
			{lang = "lang_chinesesimplified";}
			if (Application.systemLanguage == SystemLanguage.Czech && eng == 0) 
			{lang = "lang_czech";}
			if (Application.systemLanguage == SystemLanguage.Danish && eng == 0) 
			{lang = "lang_danish";}
			if (Application.systemLanguage == SystemLanguage.Dutch && eng == 0) 
			{lang = "lang_dutch";}
			if (Application.systemLanguage == SystemLanguage.Estonian && eng == 0) 
			{lang = "lang_estonian";}
			if (Application.systemLanguage == SystemLanguage.Finnish && eng == 0) 
			{lang = "lang_finnish";}
			if (Application.systemLanguage == SystemLanguage.French && eng == 0) 
			{lang = "lang_french";}
			if (Application.systemLanguage == SystemLanguage.German && eng == 0) 
			{lang = "lang_german";}
			if (Application.systemLanguage == SystemLanguage.Greek && eng == 0) 
			{lang = "lang_greek";}
			if (Application.systemLanguage == SystemLanguage.Hebrew && eng == 0) 
			{lang = "lang_hebrew";}
			if (Application.systemLanguage == SystemLanguage.Hungarian && eng == 0) 
			{lang = "lang_hungarian";}
			if (Application.systemLanguage == SystemLanguage.Icelandic && eng == 0) 
			{lang = "lang_icelandic";}
			if (Application.systemLanguage == SystemLanguage.Indonesian && eng == 0) 
			{lang = "lang_indonesian";}
			if (Application.systemLanguage == SystemLanguage.Italian && eng == 0) 
			{lang = "lang_italian";}
			if (Application.systemLanguage == SystemLanguage.Japanese && eng == 0) 
			{lang = "lang_japanese";}
			if (Application.systemLanguage == SystemLanguage.Korean && eng == 0) 
			{lang = "lang_korean";}
			if (Application.systemLanguage == SystemLanguage.Latvian && eng == 0) 
			{lang = "lang_latvian";}
			if (Application.systemLanguage == SystemLanguage.Lithuanian && eng == 0) 
			{lang = "lang_lithuanian";}
			if (Application.systemLanguage == SystemLanguage.Norwegian && eng == 0) 
			{lang = "lang_norwegian";}
			if (Application.systemLanguage == SystemLanguage.Polish && eng == 0) 
			{lang = "lang_polish";}
			if (Application.systemLanguage == SystemLanguage.Portuguese && eng == 0) 
			{lang = "lang_portuguese";}
			if (Application.systemLanguage == SystemLanguage.Romanian && eng == 0) 
			{lang = "lang_romanian";}
			if (Application.systemLanguage == SystemLanguage.SerboCroatian && eng == 0) 
			{lang = "lang_serbocroatian";}
			if (Application.systemLanguage == SystemLanguage.Slovak && eng == 0) 
			{lang = "lang_slovak";}
			if (Application.systemLanguage == SystemLanguage.Slovenian && eng == 0) 
			{lang = "lang_slovenian";}
			if (Application.systemLanguage == SystemLanguage.Spanish && eng == 0) 
			{lang = "lang_spanish";}
			if (Application.systemLanguage == SystemLanguage.Swedish && eng == 0) 
			{lang = "lang_swedish";}
			if (Application.systemLanguage == SystemLanguage.Thai && eng == 0) 
			{lang = "lang_thai";}
			if (Application.systemLanguage == SystemLanguage.Turkish && eng == 0) 
			{lang = "lang_turkish";}
			if (Application.systemLanguage == SystemLanguage.Ukrainian && eng == 0) 
			{lang = "lang_ukrainian";}
			if (Application.systemLanguage == SystemLanguage.Vietnamese && eng == 0) 
			{lang = "lang_vietnamese";}

				try
				{
						TextAsset file_str = Resources.Load (lang, typeof(TextAsset)) as TextAsset;
						string[] split_str = file_str.text.Split ('\n');

						All_text1.GetComponent<Text> ().text = split_str [0];
						All_text2.GetComponent<Text> ().text = split_str [1];
						All_text3.GetComponent<Text> ().text = split_str [2];
						All_text4.GetComponent<Text> ().text = split_str [3];
						All_text5.GetComponent<Text> ().text = split_str [4];
						All_text6.GetComponent<Text> ().text = split_str [6];
						All_text7.GetComponent<Text> ().text = split_str [7];
						All_text8.GetComponent<Text> ().text = split_str [8];
						All_text9.GetComponent<Text> ().text = split_str [9];
						All_text10.GetComponent<Text> ().text = split_str [10];

				}
				catch {
						All_text1.GetComponent<Text> ().text = "- Open settings panel";
						All_text2.GetComponent<Text> ().text = "- Sound ON/OFF";
						All_text3.GetComponent<Text> ().text = "- G-sensor/Button panel";
						All_text4.GetComponent<Text> ().text = "- Control buttons";
						All_text5.GetComponent<Text> ().text = "- Ghost mode. You can go through walls.";
						All_text6.GetComponent<Text> ().text = "- Main menu";
						All_text7.GetComponent<Text> ().text = "- Repeat";
						All_text8.GetComponent<Text> ().text = "- Exit";
						All_text9.GetComponent<Text> ().text = "Coming soon new level!";
						All_text10.GetComponent<Text> ().text = "Select level:";
				}
				}
	}
}
