using UnityEngine;

/// <summary>
/// Walks a lane zombie toward its line object at footStep units a second, playing walkName. Within
/// attackdis it stops and sends Attack; ZombieAttack spaces the hits out. It stands while move or
/// isActive is false.
/// </summary>
public class ZombieMovement : MonoBehaviour {
	public GameObject line;
	public float footStep=3.5f;
	public string walkName="walk";
	public bool move=true;
	public bool isActive=true;
	public float attackdis=3f;
	public Zombiestye myType;
	private CharacterController controller;
	
	void Start () {
		controller=gameObject.GetComponent<CharacterController>();
		gameObject.GetComponentInChildren<Animation>().CrossFade(walkName);
	}
	
	void Update () {
		if(!move||!isActive||!line){
			return;
		}
		Vector3 dir=line.transform.position-transform.position;
		dir.y=0;
		if(dir.magnitude<=attackdis){
			SendMessage("Attack");
			return;
		}
		transform.rotation=Quaternion.LookRotation(dir);
		controller.Move(dir.normalized*footStep*Time.deltaTime);
	}
}
