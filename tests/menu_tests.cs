/*
 * Tests of the main menu. Each case writes save files, starts the menu with optional scripted
 * steps (taps, waits, key presses), then checks the saved files, icon sprites, label texts, panel
 * visibility, animator values and the active scene. Steps passed to start run at launch, and play
 * feeds more steps afterwards, so later assertions depend on what earlier steps left behind.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class menu_tests : game_test
{
	[Fact]
	public void m1_first_start_writes_the_files_hides_the_load_panel_and_reports()
	{
		// With no save files, the menu should create six zero scores and the defaults sound 1 and
		// manual 0. The logged report should carry level 0, store id 1 and state 1.
		string logged = start();
		Assert.Equal("0 0 0 0 0 0", levels());
		Assert.Equal("1", read("sound.ini"));
		Assert.Equal("0", read("manual.ini"));
		Assert.Equal("sound_on", sprite("sound"));
		Assert.Equal("manual_off", sprite("manual"));
		Assert.False(shown("load_panel"));
		Assert.Contains("&level=0&id_store=1&state=1&", logged);
	}

	[Fact]
	public void m1_icons_follow_the_saved_files()
	{
		write("sound.ini", "0");
		write("manual.ini", "1");
		write("eng.ini", "1");
		start();
		Assert.Equal("sound_off", sprite("sound"));
		Assert.Equal("manual_on", sprite("manual"));
		Assert.Equal("eng_on", sprite("eng"));
	}

	[Fact]
	public void m2_a_score_shows_and_unlocks_the_next_level()
	{
		// Only the first level has a score, so the easy level opens with a score of 0, while the
		// tower stays closed because easy has none.
		write("levels.ini", "1200\n0\n0\n0\n0\n0\n");
		start();
		Assert.Equal("1200", text("first_score"));
		Assert.False(shown("easy_close"));
		Assert.Equal("0", text("easy_score"));
		Assert.True(shown("tower_close"));
	}

	[Fact]
	public void m2_a_short_levels_file_unlocks_what_it_can()
	{
		// Missing lines count as zero. Easy's 200 opens the tower, but normal stays closed. The
		// sound file still gets its default.
		write("levels.ini", "100\n200\n");
		start();
		Assert.Equal("200", text("easy_score"));
		Assert.False(shown("tower_close"));
		Assert.True(shown("normal_close"));
		Assert.Equal("1", read("sound.ini"));
	}

	[Fact]
	public void m3_the_list_scrolls_to_the_row_of_the_last_level()
	{
		// A readable last level moves the scrollbar to 0. A value that cannot be read leaves it at
		// 1.
		write("last_level.ini", "5");
		start();
		Assert.Equal(0, find<Scrollbar>("Scrollbar Vertical").value);
		write("last_level.ini", "five");
		start();
		Assert.Equal(1, find<Scrollbar>("Scrollbar Vertical").value);
	}

	[Fact]
	public void m4_level_one_always_loads_and_a_level_past_the_list_never()
	{
		// Level 9 is past the list, so scene 0 stays active; level 1 needs no earlier score and
		// loads scene 1 after a short wait.
		start("tap b1click 9", "wait 0.02");
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		play("tap b1click 1", "wait 0.02");
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void m4_a_level_loads_only_when_the_one_before_has_a_score()
	{
		write("levels.ini", "500\n0\n0\n0\n0\n0\n");
		// Level 3 stays locked because level 2 has no score. Level 2 shows the load panel at once,
		// but the scene changes only after the wait.
		start("tap b1click 3", "wait 0.02");
		Assert.False(shown("load_panel"));
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		play("tap b1click 2");
		Assert.True(shown("load_panel"));
		play("wait 0.02");
		Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void m5_help_opens_and_closes_and_closes_by_itself_after_10_s()
	{
		start("tap help_click");
		Assert.Equal(1, animator("help_panel", "click"));
		play("tap help_click");
		Assert.Equal(0, animator("help_panel", "click"));
		// The third tap reopens help. The 10 s limit is checked on both sides: still open at 9.9
		// s, closed by 10.1 s.
		play("tap help_click", "wait 9.9");
		Assert.Equal(1, animator("help_panel", "click"));
		play("wait 0.2");
		Assert.Equal(0, animator("help_panel", "click"));
	}

	[Fact]
	public void m5_help_first_opened_closes_after_30_s()
	{
		// The first opening uses a longer 30 s limit, again checked just before and just after.
		start("tap help_click", "wait 29.9");
		Assert.Equal(1, animator("help_panel", "click"));
		play("wait 0.2");
		Assert.Equal(0, animator("help_panel", "click"));
	}

	[Fact]
	public void m6_new_level_plays_the_coming_soon_panel()
	{
		start("tap new_level_click");
		Assert.Equal(1, animator("new_level_panel", "new_level"));
	}

	[Fact]
	public void m7_sound_switch_flips_the_file_and_icon()
	{
		start("tap soundclick");
		Assert.Equal("0", read("sound.ini"));
		Assert.Equal("sound_off", sprite("sound"));
		play("tap soundclick");
		Assert.Equal("1", read("sound.ini"));
		Assert.Equal("sound_on", sprite("sound"));
	}

	[Fact]
	public void m8_control_switch_flips_the_file_and_icon()
	{
		start("tap manual_click");
		Assert.Equal("1", read("manual.ini"));
		Assert.Equal("manual_on", sprite("manual"));
		play("tap manual_click");
		Assert.Equal("0", read("manual.ini"));
		Assert.Equal("manual_off", sprite("manual"));
	}

	[Fact]
	public void m9_labels_follow_the_device_language_until_english_is_switched_on()
	{
		// The culture is set before start, so the Russian labels come from the device language.
		// Switching on English overrides them and stores 1 in eng.ini.
		CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
		start();
		Assert.Equal("Выберите уровень:", text("select_level"));
		Assert.Equal("- Главное меню", text("image_main_text"));
		play("tap eng_click");
		Assert.Equal("Select level:", text("select_level"));
		Assert.Equal("- Main menu", text("image_main_text"));
		Assert.Equal("1", read("eng.ini"));
	}

	[Fact]
	public void m9_a_language_without_a_file_stays_english()
	{
		// Swahili has no language file, so every label falls back to English.
		CultureInfo.CurrentUICulture = new CultureInfo("sw-KE");
		start();
		Assert.Equal("Select level:", text("select_level"));
		Assert.Equal("- Ghost mode. You can go through walls.", text("image_ghost_text"));
	}

	[Fact]
	public void m9_every_language_file_holds_its_eleven_lines()
	{
		// Reads the Resources folder next to the test binaries. Blank lines are ignored when
		// counting each file's lines.
		var files = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), "lang_*.txt");
		Assert.Equal(40, files.Length);
		Assert.All(files, f => Assert.Equal(11, File.ReadAllLines(f).Count(l => l != "")));
	}

	[Fact]
	public void m10_exit_and_escape_quit_the_game()
	{
		// Both the exit button and the Escape key must end the game.
		start("tap game_exit");
		Assert.True(Application.has_quit);
		start("key escape");
		Assert.True(Application.has_quit);
	}
}
