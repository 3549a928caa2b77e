/*
 * Spawns dust effects at the player's feet on messages sent by PlayerController. Running and
 * climbing start repeating spawns, and the run and climb flags keep them from being scheduled
 * twice. Jump and land spawn a single effect each. Each effect is mirrored on x when
 * PlayerController.instance faces left.
 */
using UnityEngine;

public class ParticleManager : MonoBehaviour {
	
	public GameObject runParticle;
	public GameObject jumpParticle;
	public GameObject landParticle;
	public GameObject climbParticle;
	
	private bool run;
	private bool land;
	private bool climb;
	
	private Transform _transform;
	
	void Awake(){
		_transform = transform;
	}
	
	void StartRun(){
		if(!run){
			// The first spawn comes after 0.2 s, then one every 0.2 s until StopRun cancels it.
			InvokeRepeating("InstantiateRun", 0.2f, 0.2f);
			run = true;
		}
	}

	void StopRun(){
		if(run){
			CancelInvoke("InstantiateRun");
			run = false;
		}
	}
	
	void InstantiateRun(){
		GameObject obj = Instantiate(runParticle, _transform.position, Quaternion.identity) as GameObject;
		if(!PlayerController.instance.right){
			obj.transform.localScale = new Vector3(-obj.transform.localScale.x, obj.transform.localScale.y, obj.transform.localScale.z);
		}
	}

	void InstantiateJump(int type){
		GameObject obj = Instantiate(jumpParticle, _transform.position, Quaternion.identity) as GameObject;
		if(!PlayerController.instance.right){
			obj.transform.localScale = new Vector3(-obj.transform.localScale.x, obj.transform.localScale.y, obj.transform.localScale.z);
		}
		// Types 1 and 2 tilt the effect 65 degrees one way or the other for wall jumps off the
		// right and left walls. Any other value, such as 3, leaves it upright.
		if(type == 1){
			obj.transform.rotation = Quaternion.Euler(0,0,65);
		}
		else if(type == 2){
			obj.transform.rotation = Quaternion.Euler(0,0,-65);
		}
	}
	void InstantiateLand(){
		GameObject obj = Instantiate(landParticle, _transform.position, Quaternion.identity) as GameObject;
		if(!PlayerController.instance.right){
			obj.transform.localScale = new Vector3(-obj.transform.localScale.x, obj.transform.localScale.y, obj.transform.localScale.z);
		}
		land = true;
	}
	
	void StartClimb(){
		if(!climb){
			// Climb dust repeats every 0.3 s after a 0.2 s delay.
			InvokeRepeating("InstantiateClimb", 0.2f, 0.3f);
			climb = true;
		}
	}
	void StopClimb(){
		if(climb){
			CancelInvoke("InstantiateClimb");
			climb = false;
		}
	}
	void InstantiateClimb(){
		GameObject obj = Instantiate(climbParticle, _transform.position, Quaternion.identity) as GameObject;
		if(!PlayerController.instance.right){
			obj.transform.localScale = new Vector3(-obj.transform.localScale.x, obj.transform.localScale.y, obj.transform.localScale.z);
		}
	}
}
