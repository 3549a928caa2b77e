/*
 * Checks level play through the Game helpers: each test builds a level from a text map, steps the
 * host frame by frame, drives the player with held keys or SendMessage calls, and then asserts on
 * Global, PlayerPrefs, found objects and the player's body. The tests share static state (Global,
 * PlayerPrefs, Time.timeScale and Host), which Game.Start resets, and the assembly turns off
 * parallel test runs so that they never interleave.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Game;

public class LevelTests {
	[Fact]
	public void Shield_stops_a_spike_but_not_a_fall(){
		// The spike is beside the player on the left, and the map opens to the right. The first
		// walk tests the shield and the second tests a fall.
		Alive("#^P   #", "###   #", "  #___#");
		Send("Player", "UseShield");
		Hold(20, KeyCode.A);
		// With the shield on, touching the spike costs no life.
		Assert.Equal(3, Global.currentLife);
		Assert.NotNull(GameObject.Find("Player"));
		Hold(40, KeyCode.D);
		Assert.Null(GameObject.Find("Player"));
		Assert.Equal(2, Global.currentLife);
	}

	[Fact]
	public void Slow_motion_halves_time_until_the_menu_resets_it(){
		Alive(Flat);
		Send("Player", "UseSlowMo");
		// The 1 that Game.Start set is halved by the slow-motion item.
		Assert.Equal(0.5f, Time.timeScale);
		// Only loading the Menu scene brings the scale back to 1.
		Host.Load("Menu");
		Host.Frames(1);
		Assert.Equal(1f, Time.timeScale);
	}

	// The gain in upward speed from pressing jump in the air; an air jump gives jumpForce x 0.02.
	static float AirJump(){
		float before = Body.velocity.y;
		Hold(1, KeyCode.W);
		Hold(1);
		return Body.velocity.y - before;
	}

	[Fact]
	public void Wing_gives_one_air_jump_until_landing(){
		Alive(Flat);
		Send("Player", "UseWing");
		// The ground jump comes first, so the air jumps after 20 frames happen in midair.
		Hold(1, KeyCode.W);
		Hold(20);
		Assert.True(AirJump() > 3);
		// A second air jump adds almost nothing, because the wing's one jump is used up.
		Assert.True(AirJump() < 1);
		// Sixty frames are enough to land, and landing makes the air jump available again.
		Hold(60);
		Hold(1, KeyCode.W);
		Hold(20);
		Assert.True(AirJump() > 3);
	}

	[Fact]
	public void Death_loses_and_saves_a_life_removes_the_player_and_restarts_the_level(){
		Alive("#P^#", "####");
		Hold(20, KeyCode.D);
		Assert.Null(GameObject.Find("Player"));
		// Exactly one death effect is spawned.
		Assert.Equal(1, Count("DieParticle(Clone)"));
		Assert.Equal(2, PlayerPrefs.GetInt("Life"));
		// The recovery countdown restarts at the full period, compared to 0 decimal places.
		Assert.Equal(Global.timeToRecoverLife, Global.currentLifeTimer, 0);
		// After another 50 frames the same level has reloaded with a new player.
		Host.Frames(50);
		Assert.NotNull(GameObject.Find("Player"));
		Assert.Equal("Level_1_1", Application.loadedLevelName);
	}

	[Theory]
	[InlineData("1_1", "Level_1_2")]
	[InlineData("4_5", "Level_4_5")]
	public void Win_freezes_the_player_and_unlocks_and_loads_the_next_level_but_the_last(string level, string next){
		// Starting at the Menu before loading the level matches the way a level is entered in
		// play. The 51 frames match the 1 + 50 frames of Alive.
		Start("Menu", "#P*#", "####");
		Host.Load("Level_" + level);
		Host.Frames(51);
		Hold(10, KeyCode.D);
		Assert.True(Player.dead);
		Assert.Equal(0, Body.velocity.x);
		Host.Frames(50);
		Assert.Equal(next, Application.loadedLevelName);
		// Only the 1_1 win writes 0 to the key for the next level. After winning the last level,
		// 4_5, the level reloads and the key keeps the default of 1.
		Assert.Equal(level == "1_1" ? 0 : 1, PlayerPrefs.GetInt("Level_1_2_locked", 1));
	}

	[Fact]
	public void Coins_are_counted_shown_and_stored_and_the_resetter_clears_them(){
		// No rows are passed, so the default Scenes.map is used, with its own coins.
		Start("Menu");
		PlayerPrefs.SetInt("Coins", 5);
		Host.Load("Level_1_1");
		Host.Frames(51);
		// The stored 5 is not shown, because the count starts at 0 in each level.
		Assert.Equal("0", GameObject.Find("Coins").GetComponent<TextMesh>().text);
		int coins = Count("Coin");
		Hold(14, KeyCode.D);
		Assert.Equal("1", GameObject.Find("Coins").GetComponent<TextMesh>().text);
		Assert.Equal(1, PlayerPrefs.GetInt("Coins"));
		// The collected coin object is removed from the scene.
		Assert.Equal(coins - 1, Count("Coin"));
	}

	[Fact]
	public void Trampolines_and_sliding_platforms_push_while_inside(){
		// The player walks over the sliding platform '>' first and reaches the trampoline 't'
		// later.
		Alive("#     #", "#     #", "#P> t #", "#######");
		float ground = At.y;
		Hold(2, KeyCode.D);
		Hold(5);
		float speed = Body.velocity.x;
		Hold(3);
		// While the player is on the slide its speed keeps rising without any key held.
		Assert.True(Body.velocity.x > speed);
		Hold(15);
		Assert.True(Body.velocity.y > 0);
		Assert.True(At.y > ground);
	}

	[Fact]
	public void A_moving_platform_goes_back_and_forth_and_carries_the_player(){
		Alive("#  P    #", "#  =    #", "#       #", "#########");
		Transform platform = GameObject.Find("MovingPlatform").transform;
		// The player spawns on the platform and is parented to it, which is how it gets carried.
		Assert.Equal(platform, Player.transform.parent);
		Host.Frames(49);
		// Both the platform and the player are near x = 6, to one decimal place.
		Assert.Equal(6, platform.position.x, 1);
		Assert.Equal(6, At.x, 1);
		Host.Frames(100);
		Assert.Equal(3, platform.position.x, 1);
	}

	[Fact]
	public void A_homing_missile_turns_to_the_player_and_is_removed_after_a_hit(){
		// Start is used instead of Alive, so the missile flies during the player's first second
		// too.
		Start("Level_1_1", "#    m   #", "#        #", "#        #", "#P       #", "##########");
		Host.Frames(40);
		Vector2 heading = GameObject.Find("Rocket").GetComponent<Rigidbody2D>().velocity;
		// The missile sits up and to the right of the player, so a heading toward the player
		// points down and to the left.
		Assert.True(heading.x < 0 && heading.y < 0);
		Host.Frames(60);
		Assert.Null(GameObject.Find("Missile"));
		// The hit costs one of the three lives.
		Assert.Equal(2, Global.currentLife);
	}

	[Fact]
	public void Paused_stops_the_players_physics_step(){
		Alive(Flat);
		GameManager.instance.Pause();
		Hold(20, KeyCode.D);
		// A held key has no effect on the body while the game is paused.
		Assert.Equal(0, Body.velocity.x);
	}

	[Fact]
	public void Helper_adds_a_line_each_call(){
		Start("Level_1_1");
		Send("Helper", "UpdateText", "a");
		Send("Helper", "UpdateText", "b");
		// Each call adds a newline and then its text.
		Assert.Equal("\na\nb", GameObject.Find("Helper").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void A_sound_plays_the_clip_of_its_name_at_its_volume(){
		Start("Level_1_1");
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		// The sound is checked through the line written to the console. The console is restored
		// before the assertion runs.
		Console.SetOut(output);
		SoundManager.instance.PlayingSound("koin", 0.6f);
		Console.SetOut(console);
		Assert.Equal("sound koin 0.6", output.ToString().Trim());
	}
}
