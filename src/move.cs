using UnityEngine;
public class move : MonoBehaviour {
	public Transform NavMeshTransforms;
	private NavMeshAgent nma;
	// Use this for initialization
	private void Start () {
	nma=gameObject.GetComponent<NavMeshAgent>();
		// The destination is set once in Start, so later moves of the target transform are not
		// followed.
		nma.SetDestination(NavMeshTransforms.position);
	
	}
	
	// Update is called once per frame
	private void Update () {
	
	}
	
}
