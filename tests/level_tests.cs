/*
 * Plays levels from the menu through the example's typed commands and checks what the level's
 * scripts leave behind: panels shown or hidden, the files in the data folder, the sounds, ads and
 * reports in the log, and the maze's rotation. start begins at the menu with a fresh log, and play
 * goes on in the same scene with the log cleared, so each check on logged text sees only its own
 * commands. Times count in 0.02 s frames, so a wait of 60.1 on level 1 runs past its 60 s timer.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class level_tests : game_test
{
	static Vector3 rotation() => GameObject.Find("labirint").transform.rotation.eulerAngles;

	[Fact]
	public void l1_a_level_starts_with_its_panels_hidden_requests_an_ad_and_reports()
	{
		// The tap asks for level 1; wait 0.02 runs the frame that builds that level and starts its
		// scripts.
		string logged = start("tap b1click 1", "wait 0.02");
		foreach (string panel in new[] { "button_panel", "new_time", "game_over_panel", "game_over", "game_winner_panel" })
		{
			Assert.False(shown(panel));
		}
		Assert.Equal("1", read("last_level.ini"));
		Assert.Contains("ad: interstitial YOUR_AD_UNIT_ID loaded", logged);
		Assert.Contains("&level=1&id_store=1&state=1&", logged);
	}

	[Fact]
	public void l1_control_and_sound_come_from_their_files_and_missing_ones_are_written()
	{
		start();
		write("manual.ini", "1");
		write("sound.ini", "0");
		play("tap b1click 1", "wait 0.02");
		Assert.True(shown("button_panel"));
		Assert.Equal("manual_on", sprite("manual"));
		Assert.Equal("game_sound_off", sprite("sound"));
		File.Delete(path("manual.ini"));
		File.Delete(path("sound.ini"));
		// With both files gone, the restarted level writes manual 0 and sound 1 and hides the
		// buttons.
		play("tap game_repeat", "wait 0.02");
		Assert.Equal("0", read("manual.ini"));
		Assert.Equal("1", read("sound.ini"));
		Assert.False(shown("button_panel"));
	}

	[Fact]
	public void l2_the_countdown_ends_in_game_over()
	{
		start("tap b1click 1", "wait 15.3");
		// About 15.3 s gone from 60 leaves about 44.7, shown as 00:45.
		Assert.Equal("00:45", text("timer"));
		string logged = play("wait 45");
		Assert.Equal("00:00", text("timer"));
		Assert.True(shown("game_over_panel"));
		Assert.True(shown("game_over"));
		Assert.False(shown("game_panel"));
		Assert.Equal(1, animator("cube", "del"));
		Assert.Contains("&level=1&id_store=1&state=2&", logged);
	}

	[Fact]
	public void l2_the_timer_shows_minutes_and_seconds()
	{
		start("tap b1click 1", "wait 0.02");
		// Each time is set straight into the timer and one frame redraws it: 754.42 is 12 minutes
		// 34, 65.42 checks the padded 05, and 59.72 must read 01:00, not 00:59, so the seconds are
		// not cut down.
		foreach (var (left, shows) in new[] { (754.42f, "12:34"), (605.42f, "10:05"), (75.42f, "01:15"), (65.42f, "01:05"), (59.72f, "01:00") })
		{
			player.timer1 = left;
			play("wait 0.02");
			Assert.Equal(shows, text("timer"));
		}
	}

	[Fact]
	public void l3_a_win_tallies_the_time_saves_the_score_and_unlocks_the_next_level()
	{
		start("tap b1click 1", "wait 10");
		string logged = play("enter finish", "wait 0.02");
		Assert.Contains("&level=1&id_store=1&state=3&", logged);
		// The best scores are written at the finish, one line per level, before the tally runs;
		// about 50 s left gives 5000, 100 points a second.
		Assert.Equal("5000 0 0 0 0 0", levels());
		logged = play("wait 4");
		// The tally plays the coins sound 50 times within 4 s for those 5000 points.
		Assert.Equal(50, Regex.Matches(logged, "sound coins").Count);
		Assert.True(shown("game_winner_panel"));
		Assert.Equal("Score:   5000", text("game_winner_score"));
		Assert.Equal(1, animator("winner", "win"));
		play("tap menu_click", "wait 0.02");
		Assert.Equal("5000", text("first_score"));
		Assert.False(shown("easy_close"));
	}

	[Fact]
	public void l3_a_worse_score_keeps_the_best()
	{
		write("levels.ini", "9000\n0\n0\n0\n0\n0\n");
		// Finishing in the first frame leaves 60 s, so 6000 points, below the saved 9000, which
		// stays.
		start("tap b1click 1", "wait 0.02", "enter finish", "wait 4");
		Assert.Equal("Score:   6000", text("game_winner_score"));
		Assert.Equal("9000 0 0 0 0 0", levels());
	}

	[Fact]
	public void l3_a_short_levels_file_is_filled_up_to_the_level()
	{
		write("levels.ini", "100\n200\n");
		// Level 3 scores 12000 from its 120 s and is written as the third line; the file is not
		// padded to six lines.
		start("tap b1click 3", "wait 0.02", "enter finish", "wait 8");
		Assert.Equal("100 200 12000", levels());
	}

	[Fact]
	public void l3_the_finish_after_game_over_wins_nothing()
	{
		// 60.1 s passes the 60 s timer, so the game is already over when the ball reaches the
		// finish.
		start("tap b1click 1", "wait 60.1");
		string logged = play("enter finish", "wait 1");
		Assert.DoesNotContain("state=3", logged);
		Assert.False(shown("game_winner_panel"));
	}

	[Fact]
	public void l4_tilt_turns_the_maze_from_the_pose_it_started_in()
	{
		// The pose at level start reads as no rotation; from there an x tilt of 0.2 gives -18 on
		// z, and z going from -0.5 to -0.8 gives 35.1 on x.
		start("tilt 0 -0.6 -0.5", "tap b1click 1", "wait 0.02");
		Assert.Equal(0, rotation().x, 3);
		play("tilt 0.2 -0.6 -0.8", "wait 0.02");
		Assert.Equal(35.1, rotation().x, 3);
		Assert.Equal(-18, rotation().z, 3);
	}

	[Fact]
	public void l4_the_gain_stops_at_the_edge_and_past_vertical_the_tilt_grows()
	{
		// From an upright start, z at -0.8 brings x to 72; once y turns positive the tilt passes
		// vertical and x grows to 108.
		start("tilt 0 -0.6 0", "tap b1click 1", "wait 0.02", "tilt 0 -0.6 -0.8", "wait 0.02");
		Assert.Equal(72, rotation().x, 3);
		play("tilt 0 0.2 -0.1", "wait 0.02");
		Assert.Equal(108, rotation().x, 3);
	}

	[Fact]
	public void l5_the_buttons_tilt_the_maze_while_pressed()
	{
		// manual_click on the menu turns button control on, so button_panel is shown and find can
		// reach right and up; holding both gives 40.5 and -40.5 after one frame, and letting go
		// returns both to 0.
		start("tap manual_click", "tap b1click 1", "wait 0.02", "state right enter", "state up enter", "wait 0.02");
		Assert.Equal(40.5, rotation().x, 3);
		Assert.Equal(-40.5, rotation().z, 3);
		play("state right exit", "state up exit", "wait 0.02");
		Assert.Equal(0, rotation().x, 3);
		Assert.Equal(0, rotation().z, 3);
	}

	[Fact]
	public void l6_the_control_switch_shows_the_buttons_and_retakes_the_baseline()
	{
		start("tap b1click 1", "wait 0.02", "tap manual_click");
		Assert.True(shown("button_panel"));
		Assert.Equal("manual_on", sprite("manual"));
		Assert.Equal("1", read("manual.ini"));
		// Switching back with a new tilt set retakes the baseline, so the maze reads 0 on x.
		play("tilt 0 -0.6 -0.3", "tap manual_click", "wait 0.02");
		Assert.False(shown("button_panel"));
		Assert.Equal("0", read("manual.ini"));
		Assert.Equal(0, rotation().x, 3);
	}

	[Fact]
	public void l7_the_sound_switch_silences_the_game()
	{
		start("tap b1click 1", "wait 0.02", "tap game_sound_click", "wait 0.02");
		Assert.Equal("0", read("sound.ini"));
		Assert.Equal("game_sound_off", sprite("sound"));
		Assert.True(find<AudioSource>("ball").mute);
		play("tap game_sound_click", "wait 0.02");
		Assert.Equal("1", read("sound.ini"));
		Assert.Equal("game_sound_on", sprite("sound"));
		Assert.False(find<AudioSource>("ball").mute);
		// Sound is turned off again before the win, so the tally plays no coins sound.
		string logged = play("tap game_sound_click", "enter finish", "wait 4");
		Assert.DoesNotContain("sound coins", logged);
	}

	[Fact]
	public void l8_the_settings_panel_opens_closes_and_closes_by_itself()
	{
		start("tap b1click 1", "wait 0.02", "tap settings_click");
		Assert.Equal(1, animator("game_panel_settings", "click"));
		play("tap settings_click");
		Assert.Equal(2, animator("game_panel_settings", "click"));
		// Opened again, the panel is still open after 3.9 s and has closed itself by 4.1 s.
		play("tap settings_click", "wait 3.9");
		Assert.Equal(1, animator("game_panel_settings", "click"));
		play("wait 0.2");
		Assert.Equal(2, animator("game_panel_settings", "click"));
	}

	[Fact]
	public void l9_main_menu_loads_the_menu_and_shows_the_ad()
	{
		start("tap b1click 1", "wait 0.02");
		string logged = play("tap menu_click", "wait 0.02");
		Assert.Contains("ad: interstitial YOUR_AD_UNIT_ID shown", logged);
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		Assert.True(shown("menu"));
	}

	[Fact]
	public void l10_repeat_shows_and_reports_a_loaded_ad_only_and_restarts_the_level()
	{
		start("tap b1click 1", "wait 5");
		// The first repeat shows the loaded ad and reports; the second finds none loaded, as Show
		// clears it, so each appears once.
		string logged = play("tap game_repeat", "tap game_repeat", "wait 0.02");
		Assert.Single(Regex.Matches(logged, "interstitial YOUR_AD_UNIT_ID shown"));
		Assert.Single(Regex.Matches(logged, "&level=&id_store=1&state=4&"));
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
		Assert.Equal("01:00", text("timer"));
	}

	[Fact]
	public void l11_exit_and_escape_quit_the_game()
	{
		start("tap b1click 1", "wait 0.02", "tap game_exit");
		Assert.True(Application.has_quit);
		// start clears has_quit, so this second check tests Escape alone.
		start("tap b1click 1", "wait 0.02", "key escape");
		Assert.True(Application.has_quit);
	}

	[Fact]
	public void l12_the_time_bonus_plays_and_resets()
	{
		start("tap b1click 1", "wait 0.02", "tap new_time_go");
		Assert.True(shown("new_time"));
		Assert.Equal(1, animator("new_time", "delete"));
		play("state new_time enter");
		Assert.Equal(0, animator("new_time", "delete"));
	}

	[Fact]
	public void l13_the_ball_sound_follows_its_speed_bumps_on_a_stop_and_mutes_at_game_over()
	{
		start("tap b1click 1", "wait 0.02", "roll 10", "wait 0.02");
		Assert.Equal(1.8, find<AudioSource>("ball").volume, 3);
		// A stop from speed 10 plays ball_bump through labirint's source; slowing from 5 to 4.9
		// plays none.
		Assert.Contains("sound ball_bump from labirint", play("roll 0", "wait 0.02"));
		Assert.DoesNotContain("ball_bump", play("roll 5", "wait 0.02", "roll 4.9", "wait 0.02"));
		play("wait 60");
		Assert.True(find<AudioSource>("ball").mute);
		play("tap game_repeat", "wait 0.02", "roll 10", "wait 0.02", "roll 0", "wait 0.02", "enter finish");
		Assert.DoesNotContain("ball_bump", play("wait 0.1"));
	}

	[Fact]
	public void l14_entering_a_floor_ends_ghost_mode_and_lights_the_floor()
	{
		write("levels.ini", "100\n200\n0\n0\n0\n0\n");
		start("tap b1click 3", "wait 0.02");
		find<MeshRenderer>("ball").enabled = false;
		find<MeshRenderer>("ball_ghost").enabled = true;
		play("enter floor2_trigger");
		Assert.Equal("Floor (2/2)", text("floor_num"));
		Assert.True(find<MeshRenderer>("ball").enabled);
		Assert.False(find<MeshRenderer>("ball_ghost").enabled);
		Assert.False(shown("floor1"));
		Assert.Equal(0.3f, cam_garage.popravka);
		Assert.Equal("glass_dark", find<Renderer>("f2_down").material.name);
		Assert.Equal("glass_medium", find<Renderer>("f2_2").material.name);
		Assert.False(find<MeshCollider>("f2_up").enabled);
		play("leave floor2_trigger");
		Assert.True(find<MeshCollider>("f2_up").enabled);
	}

	[Fact]
	public void l14_a_floor_entered_after_game_over_changes_nothing()
	{
		write("levels.ini", "100\n200\n0\n0\n0\n0\n");
		start("tap b1click 3", "wait 120.1", "enter floor2_trigger", "leave floor2_trigger");
		// Game over comes before the trigger, so the floor text is never written.
		Assert.Null(text("floor_num"));
		Assert.True(shown("floor1"));
		Assert.False(find<MeshCollider>("f2_up").enabled);
	}

	[Fact]
	public void l15_resource_and_recycle_reports_are_sent()
	{
		// The reports need no scene: the count goes in the level field, and the recycle report has
		// an empty r_name.
		stats.stat_resurses("gold", 2);
		stats.stat_recicle(3);
		Assert.Contains("&level=2&id_store=1&state=5&r_name=gold", log.ToString());
		Assert.Contains("&level=3&id_store=1&state=6&r_name=", log.ToString());
	}
}
