using UnityEngine;
public class playermove : MonoBehaviour
{
	/// <summary>
	/// The device acceleration read each frame.
	/// </summary>
	private Vector3 acceleration;
	
	/// <summary>
	/// The character controller used.
	/// </summary>
	private CharacterController controller;
	
	/// <summary>
	/// The transform cached;
	/// </summary>
	private Transform mtransform;
	
	/// <summary>
	/// Starts false, so the device tilt moves nothing until the on-screen button is pressed.
	/// </summary>
	private bool canmove;
	
	/// <summary>
	/// Initializes objects and variables
	/// </summary>
	private void Start()
	{
		canmove = false;
		controller = gameObject.GetComponent<CharacterController>();
		
		mtransform = gameObject.transform;
	}
	
	/// <summary>
	/// Updates Player position and rotation
	/// </summary>
	private void Update()
	{
		if (canmove)
		{
			acceleration = Input.acceleration;
			
			// Tilt on x strafes sideways; the factor 5 scales it and deltaTime keeps the speed
			// frame-rate independent.
			controller.Move(Vector3.right * Time.deltaTime * acceleration.x * 5);
			
			// Tilt on y turns the player; this is not scaled by deltaTime, so the turn speed
			// depends on the frame rate.
			mtransform.Rotate(Vector3.up * -acceleration.y);
		}
	}
	
	/// <summary>
	/// Display a button that toggles movement
	/// </summary>
	private void OnGUI()
	{
		
		if (GUI.Button(new Rect(Screen.width - 50, Screen.height - 50, 50, 50), "move"))
		{
			// Each press flips the state, so one button both starts and stops movement.
			canmove = !canmove;
		}
	}
}
