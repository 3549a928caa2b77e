/*
 * Drives the player character. Keyboard input or the public Go* calls set hor and jump requests.
 * FixedUpdate probes walls and ground, applies walking force, a held-jump boost and a speed cap,
 * and Update handles facing and particle messages. Jumps cover the ground, either wall and, with
 * the wing power-up, one extra air jump per landing. Collisions and triggers handle death,
 * winning, moving platforms, sliding surfaces, trampolines and coins; death costs a saved life and
 * ends the game through GameManager.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {
	
	
	public bool useKeyboard;
	public LayerMask groundLayer;
	public GameObject dieParticle;
	public float jumpForce;
	public float walkSpeed;
	public float maxVelX;
	private Rigidbody2D _rigidBody;
	private Transform _transform;
	private Animator _animator;
	
	public Transform groundCheck;
	public bool grounded;
	private bool landed;
	/// <summary>
	/// Counts only up to 1, so the first landing after spawn plays no land effect and later ones
	/// do.
	/// </summary>
	public int landedConter;
	public bool touchedRight;
	public bool touchedLeft;
	public bool right;
	public bool dead;

	/// <summary>
	/// Seconds of held-jump boost used since the last reset; the boost stops at 0.15.
	/// </summary>
	public float jumpTime;
	public bool jumpingTrust;
	public float hor;
	
	private Vector3 originalScale;
	private RaycastHit2D hit;
	private Transform light;
	
	private ParticleManager particleManager;
	
	public static PlayerController instance;
	
	// Powerup
	private bool shield;
	public bool wing;
	public bool slow;
	public bool doubleJump;
	
	void Awake(){
		instance = this;
		particleManager = GetComponentInChildren<ParticleManager>();
		light = GetComponentInChildren<Light>().transform;
		_rigidBody = rigidbody2D;
		_transform = transform;
		_animator = GetComponent<Animator>();
		originalScale = _transform.localScale;
	}
	
	// Use this for initialization
	void Start () {
		// The player starts dead so input and physics are ignored until Alive runs one second
		// later.
		dead = true;
		Invoke("Alive", 1f);
	}
	
	public void UseShield(){
		print("shield");
		shield = true;
	}
	public void UseSlowMo(){
		slow = true;
		Time.timeScale = 0.5f;
	}
	public void UseWing(){
		wing = true;
	}
	
	
	void Alive(){
		dead = false;
	}
	
	public void Freeze(){
		dead = true;
		_rigidBody.velocity = Vector2.zero;
		// Cancels every pending run and climb spawn on the particle manager.
		particleManager.CancelInvoke();
		_animator.SetBool("dead", true);
	}
	
	public void GoLeft(){
		if(dead) return;
		hor = -1;
	}
	
	public void GoRight(){
		if(dead) return;
		hor = 1;
	}
	public void GoStay(){
		hor = 0;
	}
	
	public void GoJump(){
		if(dead) return;
		// With wing, an airborne call away from walls goes to Jump, which acts only if the extra
		// jump is still unused.
		if(wing){
			if(!grounded && !touchedLeft && !touchedRight){
				Jump();
			}
		}
		if(grounded || touchedLeft || touchedRight){
			Jump();
			print("jumping");
		}
	}
	
	public void GoJumping(){
		jumpingTrust = true;
	}
	public void ResetJump(){
		jumpingTrust = false;
		jumpTime = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if(dead) return;
		
		if(useKeyboard){
			if(wing){
				if(!grounded && !touchedLeft && !touchedRight){		
					if(Input.GetKeyDown(KeyCode.W)){
						Jump();
					}
				}
			}
			if(Input.GetKeyDown(KeyCode.W)){
				if(grounded || touchedLeft || touchedRight){
					Jump();
					print("jumping");
				}
			}
			if(Input.GetKeyUp(KeyCode.W)){
				jumpTime = 0;
			}
		}
		
		if(touchedLeft || touchedRight){
			// Wall contact caps falling speed at 2.5 for a wall slide, keeps upward speed up to
			// 200, and turns the player away from the wall.
			_rigidBody.velocity = new Vector2(_rigidBody.velocity.x, Mathf.Clamp(_rigidBody.velocity.y, -2.5f,200));	
			if(touchedLeft){
				FaceRight();
			}
			else if(touchedRight){
				FaceLeft();
			}
		}
		else{
			if(_rigidBody.velocity.x > 0f){
				FaceRight();	
			}
			else if(_rigidBody.velocity.x < 0f){
				FaceLeft();
			}
		}
		if(grounded){
			if(Mathf.Abs(_rigidBody.velocity.x) > 0.1f){ 
				particleManager.SendMessage("StartRun");
			}
			else{
				particleManager.SendMessage("StopRun");
			}
		}else{
			particleManager.SendMessage("StopRun");
		}
			
	}
	
	void FaceRight(){
		right = true;
		_transform.localScale = originalScale;
		
	}
	
	void FaceLeft(){
		right = false;
		_transform.localScale = new Vector3(-originalScale.x,originalScale.y, originalScale.z);
	}
	
	void FixedUpdate () {
		if(dead || GameManager.instance.paused) return;
		
		// Two rays of length 0.6, cast from half a unit above the pivot, detect walls on each
		// side; each RaycastHit2D converts to true when it hits.
		hit = Physics2D.Raycast((Vector2)_transform.position+ new Vector2(0,0.5f), Vector2.right, 0.6f,groundLayer);
		touchedRight = hit;
		hit = Physics2D.Raycast((Vector2)_transform.position + new Vector2(0,0.5f), -Vector2.right, 0.6f,groundLayer);
		touchedLeft = hit;
		
		Debug.DrawRay(new Vector3(_transform.position.x, _transform.position.y + 0.5f, _transform.position.z), Vector3.right * 0.4f);
		
		if(touchedRight || touchedLeft){
			if(!grounded){
				// Climb starts only while airborne against a wall; if grounded at a wall, the
				// climb state is left unchanged.
				_animator.SetBool("climb", true);
				particleManager.SendMessage("StartClimb");
			}
		}
		else{
			_animator.SetBool("climb", false);
			particleManager.SendMessage("StopClimb");
		}
		
		if(useKeyboard){
			if(Input.GetKey(KeyCode.W)){
				// Holding jump adds 40 upward force per step while jumpTime is under 0.15. With a
				// 0.02 s step that is 8 steps: at 0, 0.02 … 0.14.
				if(jumpTime < 0.15f){
					jumpTime += Time.deltaTime;
					_rigidBody.AddForce(Vector2.up * 40f);			
				}	
			} 
		}
		else{
			if(jumpingTrust && jumpTime < 0.15f){
				jumpTime += Time.deltaTime;
				_rigidBody.AddForce(Vector2.up * 40f);			
			}
			else{
				jumpingTrust = false;
			}
		}
		
		
		if(useKeyboard){
			hor  = Input.GetAxisRaw("Horizontal");
		}
		
		// While sliding down a wall, input toward that wall is zeroed, so only pushing away still
		// applies.
		if(touchedLeft){
			if(_rigidBody.velocity.y < -0.1f){
				if(hor < 0f){
					hor = 0f;
				}
			}
		}
		if(touchedRight){
			if(_rigidBody.velocity.y < -0.1f){
				if(hor > 0f){
					hor = 0f;
				}
			}
		}
		
		grounded = Physics2D.OverlapCircle(groundCheck.position, 0.1f, groundLayer);
		_animator.SetBool("jump", !grounded);
		
		if(grounded){			
			// landed makes this run once per touchdown: it restores the wing air jump and plays
			// the land effect.
			if(!landed){
				if(wing){
					doubleJump = false;
				}
				if(landedConter > 0){
					particleManager.SendMessage("InstantiateLand");
				}
				else{
					landedConter ++;
				}
				landed = true;
			}
			
			
			
		}
		if(!grounded){
			if(landed){
				landed = false;
			}
		}
		
		// Walking is a force, then x speed is clamped to plus or minus maxVelX, so hor only
		// accelerates up to that cap.
		_rigidBody.AddForce(new Vector2(hor,0f) * walkSpeed);
		_rigidBody.velocity = new Vector2(Mathf.Clamp(_rigidBody.velocity.x, -maxVelX, maxVelX), _rigidBody.velocity.y);
		
		_animator.SetFloat("vel_x", Mathf.Abs(_rigidBody.velocity.x));
	}
	
	
	
	void Jump(){
		SoundManager.instance.PlayingSound("jump", 0.8f);
		
		if(wing){
			// Vertical speed is zeroed first, so the air jump's height does not depend on how fast
			// the player was falling.
			if(!doubleJump && !grounded && !touchedLeft && !touchedRight){
				doubleJump = true;
				_rigidBody.velocity = new Vector2(_rigidBody.velocity.x, 0);
				_rigidBody.AddForce(Vector2.up * jumpForce);
				particleManager.SendMessage("InstantiateJump", 3);
			}
		}
		// Ground takes precedence over walls. Wall jumps also zero vertical speed, then push away
		// from the wall with 1.3 times jumpForce sideways and 1.5 times upward.
		if(grounded){
			_rigidBody.AddForce(Vector2.up * jumpForce);
			particleManager.SendMessage("InstantiateJump", 3);
		}
		else if(touchedRight){
			_rigidBody.velocity = new Vector2(_rigidBody.velocity.x, 0);
			_rigidBody.AddForce(-Vector2.right * jumpForce * 1.3f + Vector2.up *jumpForce * 1.5f);
			particleManager.SendMessage("InstantiateJump", 1);
		}else if(touchedLeft){
			_rigidBody.velocity = new Vector2(_rigidBody.velocity.x, 0);
			_rigidBody.AddForce(Vector2.right * jumpForce *1.3f + Vector2.up * jumpForce * 1.5f);
			particleManager.SendMessage("InstantiateJump", 2);
		}
	}
	
	void Dead(){
		SoundManager.instance.PlayingSound("die", 0.5f);
		SoundManager.instance.PlayingSound("splash", 0.8f);
		// At full lives LifeManager holds the timer at 0, so losing a life from full restarts a
		// whole recovery period.
		if(Global.currentLife == Global.maxLife){
			Global.currentLifeTimer = Global.timeToRecoverLife;
		}
		
		
		Global.currentLife--;
		
		PlayerPrefs.SetInt("Life", Global.currentLife);
		
		print ("cur life"+Global.currentLife);
		
		// The light is detached first, so it stays in the scene when the player object is
		// destroyed.
		light.parent = null;
		_animator.SetBool("dead", true);
		dead = true;
		_rigidBody.gravityScale = 0f;
		_rigidBody.velocity = Vector2.zero;
		Instantiate(dieParticle, _transform.position + new Vector3(0,0,-1.5f), Quaternion.identity);
		Destroy(gameObject);
		GameManager.instance.GameOver();
	}
	
	
	
	void OnCollisionEnter2D(Collision2D col){
		
		// Touching a Moving-layer object parents the player to it so they ride along; either exit
		// callback unparents them.
		if(col.gameObject.layer == LayerMask.NameToLayer("Moving") ){
			_transform.parent = col.transform;
		}
		
		if(col.gameObject.tag == "Spike" || col.gameObject.tag == "Bullet"){
			if(!dead){
				print("colaas "+shield);
				if(!shield){
					Dead();
				}
			}
		}
		
		if(col.gameObject.tag == "Fall"){
			if(!dead){
				Dead();
			}
		}
		
		if(col.gameObject.tag == "Crystal"){
			GameManager.instance.Win();
		}
	}
	
	/// <summary>
	/// Sliding surfaces and trampolines push on every stay callback, in the direction each one
	/// reports.
	/// </summary>
	void OnTriggerStay2D(Collider2D col){
		if(col.gameObject.layer == LayerMask.NameToLayer("Slide")){
			float force = col.GetComponent<SlidingPlatform>().GetForce();
			switch(col.GetComponent<SlidingPlatform>().GetSD()){
			case SlidingPlatform.SlidingDirection.Left:
				_rigidBody.AddForce(-Vector2.right * force);
				break;
			case SlidingPlatform.SlidingDirection.Right:
				_rigidBody.AddForce(Vector2.right * force);
				break;
			case SlidingPlatform.SlidingDirection.Up:
				_rigidBody.AddForce(Vector2.up * force);
				break;
			case SlidingPlatform.SlidingDirection.Down:
				_rigidBody.AddForce(-Vector2.up * force);
				break;
			}
		}
		if(col.gameObject.tag == "Trampolin"){
			SoundManager.instance.PlayingSound("jump", 0.8f);
			float force = col.GetComponent<Trampolin>().GetForce();
			switch(col.GetComponent<Trampolin>().GetTD()){
			case Trampolin.TrampolinDirection.Left:
				_rigidBody.AddForce(-Vector2.right * force);
				break;
			case Trampolin.TrampolinDirection.Right:
				_rigidBody.AddForce(Vector2.right * force);
				break;
			case Trampolin.TrampolinDirection.Up:
				_rigidBody.AddForce(Vector2.up * force);
				break;
			case Trampolin.TrampolinDirection.Down:
				_rigidBody.AddForce(-Vector2.up * force);
				break;
			}
		}
	}
	
	void OnTriggerExit2D(Collider2D col){
		if(col.gameObject.layer == LayerMask.NameToLayer("Moving") ){
			_transform.parent = null;
		}
	}
	void OnCollisionExit2D(Collision2D col){
		if(col.gameObject.layer == LayerMask.NameToLayer("Moving") ){
			_transform.parent = null;
		}
	}
	
	void OnTriggerEnter2D(Collider2D col){
		if(col.gameObject.tag == "Coin"){
			SoundManager.instance.PlayingSound("koin", 0.6f);
			col.GetComponent<Coin>().DestroySelf();
			CoinText.instance.UpdateCoin();
		}
	}
}
