/*
 * Steers a missile toward the object tagged Player. Each physics step pushes it forward along its
 * own right axis while turning that axis toward the player. Any collision, on itself or forwarded
 * from a child, destroys it 0.1 s later.
 */
using UnityEngine;

public class HomingMissile : MonoBehaviour {
	
	public float force;
	public Transform image;
	
	private Rigidbody2D _rigidBody;
	private Transform player;
	private Transform _transform;
	private Animator _animator;
	
	
	void Awake(){
		_rigidBody = GetComponentInChildren<Rigidbody2D>();
		// Force and rotation go to the transform that owns the Rigidbody2D, which may be a child,
		// rather than to this root object.
		_transform = _rigidBody.transform;
		_animator = GetComponent<Animator>();
	}
	void Start () {
		SoundManager.instance.PlayingSound("roket", 0.3f);
		player = GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	void FixedUpdate () {
		if(player){
			_rigidBody.AddRelativeForce(Vector3.right * force);
		
			Vector3 dir = player.position - _transform.position;
			// The world angle of the direction to the player, so the right axis turns to face
			// them; for example, a player straight above gives 90 degrees.
			float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
			
			_transform.rotation = Quaternion.Lerp(_transform.rotation, Quaternion.AngleAxis(angle, Vector3.forward), Time.deltaTime * 25f);
			
	 	}
	}
	
	
	void OnCollisionEnter2D(Collision2D col){
		Destroy(gameObject, 0.1f);
	}
	
	// MissileCollider forwards the hit of the child that holds the body and collider.
	void ChildCollision(){
		Destroy(gameObject, 0.1f);
	}

}
