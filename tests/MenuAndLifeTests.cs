/*
 * Checks the menu and the life system: tests start at the Menu scene, set Global values or
 * PlayerPrefs directly, step frames or send Unity messages, and then read Global, PlayerPrefs and
 * TextMesh texts.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class MenuAndLifeTests {
	/// <summary>
	/// The LevelManager is looked up on every use, because loading a scene replaces it.
	/// </summary>
	static LevelManager Menu => GameObject.Find("LevelManager").GetComponent<LevelManager>();

	[Fact]
	public void The_menu_names_levels_chapter_index_locks_those_with_no_stored_value_and_loads_unlocked_ones(){
		Start("Menu");
		PlayerPrefs.SetInt("Level_1_3_locked", 0);
		Host.Load("Menu");
		Host.Frames(1);
		// Levels are listed chapter by chapter with five levels each, so index 7 is 2_3 (1_1 to
		// 1_5 take indices 0 to 4).
		Assert.Equal("2_3", Global.gAllLevels[7].level);
		// With only the 1_3 key stored as 0, the unlocked levels are 1_1, 1_3 and the first level
		// of chapters 2 to 4.
		Assert.Equal("1_1 1_3 2_1 3_1 4_1", string.Join(" ", Global.gAllLevels.Where(b => !b.locked).Select(b => b.level)));
		// Passing true also searches inactive children, so every locked button must carry a lock
		// marker.
		Assert.All(Global.gAllLevels, b => Assert.Equal(b.locked, b.GetComponentsInChildren<Transform>(true).Any(t => t.gameObject.name == "Locker(Clone)")));
		Send("LevelManager", "ShowButtons");
		Send("LevelManager", "HideButtons");
		Assert.Null(GameObject.Find("1_1"));
		Send("LevelManager", "ShowButtons");
		Assert.Null(GameObject.Find("TapToPlay"));
		// Clicking the locked button 1_2 keeps the Menu scene, and clicking the unlocked 1_3 loads
		// its level.
		Send("1_2", "OnMouseDown");
		Assert.Equal("Menu", Application.loadedLevelName);
		Send("1_3", "OnMouseDown");
		Assert.Equal("Level_1_3", Application.loadedLevelName);
	}

	[Fact]
	public void Chapters_slide_up_and_down_and_stop_at_the_first_and_last(){
		Start("Menu");
		Send("LevelManager", "Down");
		Assert.Equal(0, Menu.currentID);
		Send("LevelManager", "Up");
		Host.Frames(30);
		// After the slide, the old chapter sits 7.62 below and the new chapter is at 0.
		Assert.Equal(-7.62f, Menu.chapters[0].transform.position.y, 2);
		Assert.Equal(0, Menu.chapters[1].transform.position.y, 2);
		for(int i = 0; i < 3; i++) Send("LevelManager", "Up");
		// From index 1, three Ups would reach 4, but the index stops at 3, the last chapter.
		Assert.Equal(3, Menu.currentID);
		Send("LevelManager", "Down");
		Host.Frames(30);
		Assert.Equal(7.62f, Menu.chapters[3].transform.position.y, 2);
		Assert.Equal(0, Menu.chapters[2].transform.position.y, 2);
	}

	[Fact]
	public void Escape_quits_and_the_clock_is_saved(){
		Start("Menu");
		Hold(1, KeyCode.Escape);
		Assert.True(Host.quit);
		// Quitting also stores the time, so that time away can be credited later.
		Assert.NotEqual("", PlayerPrefs.GetString("LastTime"));
		Assert.False(Global.initialized);
	}

	[Fact]
	public void A_life_comes_back_each_period_of_real_time_and_the_timer_holds_at_zero_when_full(){
		Start("Menu");
		// Halving the time scale must not slow the countdown: the one-second timer runs out
		// between frames 45 and 55.
		Time.timeScale = 0.5f;
		Global.currentLife = 2;
		Global.currentLifeTimer = 1;
		Host.Frames(45);
		Assert.Equal(2, Global.currentLife);
		Host.Frames(10);
		Assert.Equal(3, Global.currentLife);
		Assert.Equal(3, PlayerPrefs.GetInt("Life"));
		// With full lives the timer stays at 0 instead of counting down.
		Assert.Equal(0, Global.currentLifeTimer);
	}

	// 650 s away; a saved remainder of 100 s means 200 s of the period were already counted down.
	[Theory]
	[InlineData(100.5f, 0, 2, 50)]
	[InlineData(0f, 0, 2, 250)]
	[InlineData(100.5f, 2, 3, 50)]
	public void Pausing_saves_the_clock_and_resuming_credits_the_time_away(float timer, int life, int lives, float left){
		Start("Menu");
		Global.currentLife = life;
		PlayerPrefs.SetInt("Life", life);
		Global.currentLifeTimer = timer;
		GameObject manager = GameObject.Find("LifeManager");
		manager.SendMessage("OnApplicationPause", true);
		// The remainder is saved as a whole number of seconds, so 100.5 becomes 100.
		Assert.Equal((int)timer, PlayerPrefs.GetInt("LastSeconds"));
		DateTime saved = DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("LastTime")));
		// Moving the saved time back by 650 s stands for 650 s spent away. In the first case, 100
		// s gives one life and 300 s more gives a second, which leaves 50 s of the next period. In
		// the third case the third life fills the lives at 3.
		PlayerPrefs.SetString("LastTime", saved.AddSeconds(-650).ToBinary().ToString());
		manager.SendMessage("OnApplicationPause", false);
		Assert.Equal(lives, Global.currentLife);
		Assert.Equal(left, Global.currentLifeTimer, 0);
	}

	[Fact]
	public void The_display_shows_the_lives_and_the_countdown_as_mm_ss(){
		Start("Menu");
		Global.currentLife = 2;
		Global.currentLifeTimer = 125.5f;
		Host.Frames(1);
		Assert.Equal("2", GameObject.Find("Life").GetComponent<TextMesh>().text);
		// 125.5 s is 2 min 5 s.
		Assert.Equal("02:05", GameObject.Find("Timer").GetComponent<TextMesh>().text);
		Global.currentLifeTimer = 119.62f;
		Host.Frames(1);
		// 119.62 shows as 01:59 rather than 02:00, so seconds are cut off, not rounded.
		Assert.Equal("01:59", GameObject.Find("Timer").GetComponent<TextMesh>().text);
	}
}
