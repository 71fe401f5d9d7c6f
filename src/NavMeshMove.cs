using UnityEngine;
public class NavMeshMove : MonoBehaviour {
	public Transform[] NavMeshTransforms;
	private NavMeshAgent nma;
	// Use this for initialization
	private void Start () {
		// With no waypoints assigned the agent is never used.
		if(NavMeshTransforms==null){
			return;
		}
	nma=gameObject.GetComponent<NavMeshAgent>();
		nma.SetDestination(NavMeshTransforms[0].position);
	
	}
	
	// Update is called once per frame
	private void Update () {
		// Sends Attack every frame while within 10 units; ZombieAttack spaces the hits out using
		// attackTime.
		if(nma.remainingDistance<=10.0f){
			SendMessage("Attack");
		}
	}
	
}
