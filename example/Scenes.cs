// The host's part: builds the menu and the levels in code, from a text map for the levels.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Program.cs sets Build as Host.build, so every Host.Load, a level reload included, rebuilds the
/// whole scene from here.
/// </summary>
public static class Scenes {
	// Every level uses this map, a 1x1 cell a character: # ground, P player, c coin, ^ spike,
	// * crystal, t trampoline, > and < sliding platforms, = moving platform, m homing missile, _ fall zone.
	public static string[] map = {
		"##########################",
		"#                        #",
		"#                        #",
		"#                        #",
		"#                    *   #",
		"#        =        ###### #",
		"#                 #   m  #",
		"# P cc  ^  >     t#  c < #",
		"#############   ##########",
		"            #___#",
	};

	/// <summary>
	/// The host calls this one-argument form, so every level name builds the same map.
	/// </summary>
	public static void Build(string scene) => Build(scene, map);

	/// <summary>
	/// Every scene first gets the sound, life and timer objects. Any name other than "Menu" becomes
	/// a level built from rows, and the menu ignores rows.
	/// </summary>
	public static void Build(string scene, string[] rows){
		GameObject sound = new GameObject("SoundManager");
		sound.AddComponent<AudioSource>();
		// PlayingSound matches these names exactly, so a sound asked for by any other name plays
		// nothing. Each clip carries only a name.
		sound.AddComponent<SoundManager>().clips = new[]{ "roket", "klik", "jump", "die", "splash", "koin" }.Select(n => new AudioClip{ name = n }).ToArray();
		new GameObject("LifeManager").AddComponent<LifeManager>();
		LifeDisplay display = new GameObject("LifeDisplay").AddComponent<LifeDisplay>();
		// Status finds these two by the names "Life" and "Timer", so renaming them breaks the
		// status line.
		display.life = new GameObject("Life").AddComponent<TextMesh>();
		display.currentTime = new GameObject("Timer").AddComponent<TextMesh>();
		if(scene == "Menu") Menu();
		else Level(rows);
	}

	// The LevelManager above four chapters, each holding its level buttons in a group hidden until shown.
	static void Menu(){
		LevelManager manager = new GameObject("LevelManager").AddComponent<LevelManager>();
		manager.locker = new GameObject("Locker");
		manager.controller = new GameObject("Controller");
		manager.tapToPlay = new GameObject("TapToPlay");
		manager.allLevels = new List<ButtonLevel>();
		manager.chapters = new GameObject[4];
		manager.chapterButtons = new GameObject[4];
		for(int i = 0; i < 4; i++){
			// Chapter 1 sits at the manager's origin and the other three sit 7.62 above it, each
			// with its Buttons group at the chapter's own origin.
			manager.chapters[i] = Child("Chapter_" + (i + 1), manager.transform, new Vector3(0, i == 0 ? 0 : 7.62f, 0));
			manager.chapterButtons[i] = Child("Buttons_" + (i + 1), manager.chapters[i].transform, Vector3.zero);
			manager.chapterButtons[i].SetActive(false);
			// Each chapter has five buttons, named like 2_3 for chapter 2, button 3. They sit at x
			// = j*1.5 - 3, which gives -3, -1.5, 0, 1.5 and 3.
			for(int j = 0; j < 5; j++) Child((i + 1) + "_" + (j + 1), manager.chapterButtons[i].transform, new Vector3(j * 1.5f - 3, 0, 0)).AddComponent<ButtonLevel>();
		}
	}

	static void Level(string[] rows){
		new GameObject("GameManager").AddComponent<GameManager>();
		// Status reads the coin count from the object named "Coins", and CoinText shows the count
		// on the TextMesh added with it.
		new GameObject("Coins").AddComponent<TextMesh>().gameObject.AddComponent<CoinText>();
		new GameObject("Helper").AddComponent<TextMesh>().gameObject.AddComponent<Helper>();
		new GameObject("Resetter").AddComponent<Resetter>();
		// If these are the first names asked of NameToLayer, Ground is 8 and Moving is 9, and the
		// player's mask below is 256 | 512 = 768.
		int ground = LayerMask.NameToLayer("Ground"), moving = LayerMask.NameToLayer("Moving");
		for(int r = 0; r < rows.Length; r++){
			for(int x = 0; x < rows[r].Length; x++){
				// Row r sits at y = -r, so the map reads from the top down. Each box is the
				// default 1x1 collider, centred on its cell.
				Vector3 at = new Vector3(x, -r, 0);
				switch(rows[r][x]){
				// Only ground and moving platforms leave the Default layer, so the player's ground
				// mask does not see spikes, crystals or coins.
				case '#': Box("Ground", at, false).layer = ground; break;
				// Trigger boxes, such as coins, trampolines and slides, only send messages;
				// physics never pushes a body out of them.
				case 'c': Box("Coin", at, true, "Coin").AddComponent<Coin>(); break;
				case '^': Box("Spike", at, false, "Spike"); break;
				case '*': Box("Crystal", at, false, "Crystal"); break;
				case '_': Box("Fall", at, false, "Fall"); break;
				case 't':
					Trampolin trampolin = Box("Trampolin", at, true, "Trampolin").AddComponent<Trampolin>();
					trampolin.direction = Trampolin.TrampolinDirection.Up;
					trampolin.force = 100;
					break;
				case '>': case '<':
					GameObject slide = Box("Slide", at, true);
					slide.layer = LayerMask.NameToLayer("Slide");
					SlidingPlatform sliding = slide.AddComponent<SlidingPlatform>();
					sliding.direction = rows[r][x] == '>' ? SlidingPlatform.SlidingDirection.Right : SlidingPlatform.SlidingDirection.Left;
					sliding.force = 30;
					break;
				case '=':
					GameObject platform = Box("MovingPlatform", at, false);
					platform.layer = moving;
					MovingPlatform mover = platform.AddComponent<MovingPlatform>();
					// An = at column 9 gives a range of 9 to 12, with time 2.
					mover.minRange = x;
					mover.maxRange = x + 3;
					mover.time = 2;
					break;
				case 'm':
					// The body and collider are on a child, as HomingMissile and MissileCollider expect.
					GameObject rocket = Box("Rocket", at, false, "Bullet");
					// The parent setter keeps the world position, so Missile stays at the origin
					// and the rocket keeps its cell as its local position. Gravity 0 keeps the
					// rocket from falling.
					rocket.transform.parent = new GameObject("Missile").transform;
					rocket.AddComponent<Rigidbody2D>().gravityScale = 0;
					rocket.AddComponent<MissileCollider>();
					rocket.transform.parent.gameObject.AddComponent<HomingMissile>().force = 3;
					break;
				// The player's pivot goes to the bottom of its cell: P at column 2, row 7 gives
				// (2, -7.5, 0).
				case 'P': Player(at - new Vector3(0, 0.5f, 0), (1 << ground) | (1 << moving)); break;
				}
			}
		}
	}

	// The player's pivot is at its feet.
	static void Player(Vector3 at, int groundLayer){
		GameObject player = new GameObject("Player"){ tag = "Player" };
		player.transform.position = at;
		player.AddComponent<Rigidbody2D>().gravityScale = 2;
		Collider2D box = player.AddComponent<Collider2D>();
		box.size = new Vector2(0.8f, 1);
		// The box spans one unit up from the feet. At (2, -7.5) it covers y from -7.5 to -6.5, and
		// the ground below ends at -7.5, so the overlap is zero and nothing is pushed at spawn.
		box.offset = new Vector2(0, 0.5f);
		player.AddComponent<Animator>();
		ParticleManager particles = player.AddComponent<ParticleManager>();
		particles.runParticle = new GameObject("RunParticle");
		particles.jumpParticle = new GameObject("JumpParticle");
		particles.landParticle = new GameObject("LandParticle");
		particles.climbParticle = new GameObject("ClimbParticle");
		Child("Light", player.transform, new Vector3(0, 0.5f, -1)).AddComponent<Light>();
		PlayerController controller = player.AddComponent<PlayerController>();
		controller.useKeyboard = true;
		controller.groundLayer = groundLayer;
		controller.dieParticle = new GameObject("DieParticle");
		// GroundCheck sits at the feet, which are the player's own origin.
		controller.groundCheck = Child("GroundCheck", player.transform, Vector3.zero).transform;
		controller.jumpForce = 300;
		controller.walkSpeed = 40;
		controller.maxVelX = 5;
	}

	static GameObject Box(string name, Vector3 at, bool trigger, string tag = "Untagged"){
		GameObject box = new GameObject(name){ tag = tag };
		box.transform.position = at;
		// Solid boxes have no Rigidbody2D, so these are what bodies get pushed out of.
		box.AddComponent<Collider2D>().isTrigger = trigger;
		return box;
	}

	static GameObject Child(string name, Transform parent, Vector3 local){
		GameObject child = new GameObject(name);
		child.transform.parent = parent;
		// The local position is set after the parent, so the offset is measured from the parent.
		child.transform.localPosition = local;
		return child;
	}

	public static string Status(){
		GameObject player = GameObject.Find("Player"), coins = GameObject.Find("Coins");
		PlayerController controller = player ? player.GetComponent<PlayerController>() : null;
		// dead is checked before grounded, and a missing player or controller gives "none".
		string state = !controller ? "none" : controller.dead ? "dead" : controller.grounded ? "ground" : "air";
		// Build makes Life and Timer in every scene, but Coins only in levels, so the menu shows
		// "-" for coins.
		return Application.loadedLevelName + " player " + (player ? player.transform.position + " " : "") + state
			+ " lives " + GameObject.Find("Life").GetComponent<TextMesh>().text + " " + GameObject.Find("Timer").GetComponent<TextMesh>().text
			+ " coins " + (coins ? coins.GetComponent<TextMesh>().text : "-");
	}
}
