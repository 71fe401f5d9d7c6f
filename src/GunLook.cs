/*
 * Drives the weapon holder: it shows one of the gun objects, turns toward the on-screen crosshair
 * every frame, and cycles to the next unlocked gun when asked. The current gun is kept 1-based in
 * thisgun, while gun and gunlock are indexed from zero. Each switch hands over to the newly shown
 * gun through a changegun message.
 */
using UnityEngine;

public class GunLook : MonoBehaviour
{
	[HideInInspector]
	float rotationX ;
	[HideInInspector]
	float rotationY ;
	
	
	
	public  UISprite reloadrotate;
	public UITexture smallcross;
	public UITexture spraycross;
	public GameObject firecross;
	public GameObject[] gun = new GameObject[3];
	
	int[] gunlock = new int[3];
	
	public  int   thisgun = 1;
	public int  gunNums=3;
	public  float minimumX = -50F;
    public  float maximumX = 50F;
    public  float minimumY = -50F;
    public  float maximumY = 50F;
	
	// Use this for initialization
	void  Start () {
		// The stored choice is overwritten with 1 just before it is read, so the game always
		// starts on gun[0].
		PlayerPrefs.SetInt("gun",1);
		thisgun= PlayerPrefs.GetInt("gun",1);
		
		for(int i=0;i<gunNums;i++)
			{
			if(i==thisgun-1)
		       {
			      gun[i].SetActiveRecursively(true);
			     gun[i].SendMessage("changegun");
			   }
			else
			{
				gun[i].SetActiveRecursively(false);	
			}
			
		}
		
	}
	
	void  Update () {
		// Turns the crosshair offset into aim angles at a tenth of a degree per unit: a crosshair
		// at (200, -100) gives pitch 10 and yaw 20, before the clamp.
		rotationX=-firecross.transform.localPosition.y*0.1f;
		rotationY=firecross.transform.localPosition.x*0.1f;
		
		rotationX = ClampAngle (rotationX, minimumX, maximumX);
		rotationY = ClampAngle (rotationY, minimumY, maximumY);

		transform.localEulerAngles= new Vector3 (rotationX,rotationY,0);	
	}
	
	/// <summary>
	/// Wraps the angle by 360 once if it lies outside -360..360, then clamps it to min..max.
	/// </summary>
	private static float ClampAngle( float angle , float min , float max  ) {

		if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp(angle, min, max);
	}

	
	void  OnGUI () {
	}
	
	/// <summary>
	/// Unlike thisgun, gunid is zero-based.
	/// </summary>
	void  showgun ( int  gunid  ){
			for(int i=0;i<gunNums;i++)
			{
			if(i==gunid)
		       {
			      gun[i].SetActiveRecursively(true);
			   
			   }
			else
			{
				gun[i].SetActiveRecursively(false);	
			}
			
		}
	}
	
	void  changegun () {
	
		
		
		// A stored value of 1 marks a gun as unlocked.
		gunlock[0]= PlayerPrefs.GetInt("lock1",0);
		gunlock[1]= PlayerPrefs.GetInt("lock2",0);
		gunlock[2]= PlayerPrefs.GetInt("lock3",0);
		
		// Searches forward from the slot after the current one, then wraps round from slot 0 up to
		// and including the current slot. With thisgun 2 and locks 1,0,1, this loop picks slot 2
		// and thisgun becomes 3.
		for(int i=thisgun;i<gunNums;i++)
		{
		 if(gunlock[i]==1)
		   {
			// Before the outgoing gun is hidden, its ammo icons are removed and its reload flag is
			// cleared. The small crosshair then replaces the reload spinner.
			gun[thisgun-1].SendMessage("deletebullet");
			 gun[thisgun-1].SendMessage("deletedanke");
			gun[thisgun-1].GetComponent<gunfire>().isloading=false;
			gun[thisgun-1].SetActiveRecursively(false);
			gun[i].SetActiveRecursively(true);
			smallcross.gameObject.SetActiveRecursively(true);
			reloadrotate.gameObject.SetActiveRecursively(false);
			
			gun[i].SendMessage("changegun");
			thisgun=i+1;
			
				return;
			}
		 
		}
		
		for(int i=0;i<thisgun;i++)
		{
		 if(gunlock[i]==1)
		   {
			gun[thisgun-1].SendMessage("deletebullet");
			 gun[thisgun-1].SendMessage("deletedanke");
			gun[thisgun-1].GetComponent<gunfire>().isloading=false;
			gun[thisgun-1].SetActiveRecursively(false);
			gun[i].SetActiveRecursively(true);
			smallcross.gameObject.SetActiveRecursively(true);
			reloadrotate.gameObject.SetActiveRecursively(false);
			
			gun[i].SendMessage("changegun");
			thisgun=i+1;
			
				return;
			}
		 
		}
	}
   
	
}
