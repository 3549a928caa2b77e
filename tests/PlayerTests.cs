/*
 * Checks running, jumping, touch controls and wall slides on small maps, reading the player's
 * body, animator, flags and particle counts while keys are held.
 */
using UnityEngine;
using Xunit;
using static Game;

public class PlayerTests {
	[Fact]
	public void Run_speeds_up_to_maxVelX_faces_its_way_and_leaves_dust(){
		Alive(Flat);
		Hold(30, KeyCode.D);
		Assert.True(At.x > 3);
		Assert.Equal(Player.maxVelX, Player.GetComponent<Animator>().GetFloat("vel_x"));
		Assert.True(Player.right);
		Assert.Equal(2, Count("RunParticle(Clone)"));
		Hold(15, KeyCode.A);
		Assert.False(Player.right);
		// Facing left is shown by a negative x scale.
		Assert.True(Player.transform.localScale.x < 0);
	}

	/// <summary>
	/// Each call restarts the game through Alive, then records the highest point reached in the 60
	/// frames after the hold.
	/// </summary>
	static float JumpHeight(int frames){
		Alive(Flat);
		float ground = At.y, top = ground;
		Hold(frames, KeyCode.W);
		for(int i = 0; i < 60; i++){
			Hold(1);
			top = System.Math.Max(top, At.y);
		}
		return top - ground;
	}

	[Fact]
	public void Jump_rises_higher_for_a_longer_hold_with_dust_and_land_dust_from_the_second_landing(){
		float tap = JumpHeight(1);
		Assert.True(tap > 0.5f);
		Assert.Equal(1, Count("JumpParticle(Clone)"));
		// The counts cover only the tap jump, which gives one jump dust and one landing dust.
		Assert.Equal(1, Count("LandParticle(Clone)"));
		Assert.True(JumpHeight(10) > tap + 0.5f);
	}

	[Fact]
	public void Touch_controls_move_and_stop_and_are_ignored_in_the_first_second(){
		// Start is used instead of Alive, so the first second, when input is ignored, is still
		// running.
		Start("Level_1_1", Flat);
		Player.useKeyboard = false;
		Send("Player", "GoRight");
		// A touch that comes this early leaves the direction at 0.
		Assert.Equal(0, Player.hor);
		Host.Frames(50);
		Send("Player", "GoRight");
		Host.Frames(20);
		Assert.True(Body.velocity.x > 0);
		Send("Player", "GoStay");
		Assert.Equal(0, Player.hor);
		float start = At.y;
		Send("Player", "GoJump");
		Send("Player", "GoJumping");
		Host.Frames(10);
		Assert.True(At.y > start + 0.5f);
		// The jump thrust has ended by the tenth frame.
		Assert.False(Player.jumpingTrust);
		Send("Player", "ResetJump");
		Assert.Equal(0, Player.jumpTime);
	}

	[Theory]
	[InlineData("#P #", KeyCode.A, -1)]
	[InlineData("# P#", KeyCode.D, 1)]
	public void Wall_slide_caps_the_fall_ignores_input_into_the_wall_and_the_wall_jump_pushes_away(string row, KeyCode into, int wall){
		// The player stands one tile from a wall, which is on the left when wall is -1 and on the
		// right when it is 1.
		Alive("#  #", "#  #", "#  #", "#  #", row, "####");
		Hold(1, KeyCode.W);
		Hold(25);
		Assert.True(Body.velocity.y < 0);
		Assert.True(Player.GetComponent<Animator>().GetBool("climb"));
		Assert.True(Body.velocity.y >= -2.5f);
		// While sliding, the player faces away from the wall.
		Assert.Equal(wall < 0, Player.right);
		Hold(1, into);
		Assert.Equal(0, Player.hor);
		Hold(1, KeyCode.W);
		Hold(1);
		// The wall jump's sideways speed points away from the wall, because its sign is opposite
		// to wall.
		Assert.True(Body.velocity.x * wall < 0);
		Assert.True(Body.velocity.y > 0);
	}
}
