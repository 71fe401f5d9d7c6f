/*
 * Keeps a transform's local yaw within min..max degrees of the yaw it had at Start. Whenever
 * anything turns it past either limit, it snaps back to the nearer one.
 */
using UnityEngine;

public class camerarotate : MonoBehaviour
{
    public float min;
    public float max;
    
    private Transform thisTransform;
    
    private Quaternion minQuaternion;
    private Quaternion maxQuaternion;
    
    private float range;
    
    void Start()
    {
        thisTransform = transform;
        
        Quaternion quaternion = Quaternion.AngleAxis(thisTransform.localRotation.eulerAngles.y, Vector3.up);
        minQuaternion = quaternion * Quaternion.AngleAxis(min, Vector3.up);
        maxQuaternion = quaternion * Quaternion.AngleAxis(max, Vector3.up);
        
        // range is the width of the allowed arc. When range is 180 or more the inside test always
        // passes, because Quaternion.Angle never exceeds 180.
        range = max - min;
    }
	
	/// <summary>
	/// Runs after every Update of the frame, so it corrects yaw set there.
	/// </summary>
	void LateUpdate ()
    {
        Quaternion localQuaternion = thisTransform.localRotation;
        Quaternion updateQuaternion = Quaternion.AngleAxis(localQuaternion.eulerAngles.y, Vector3.up);
        float minDiff = Quaternion.Angle(updateQuaternion, minQuaternion);
        float maxDiff = Quaternion.Angle(updateQuaternion, maxQuaternion);
        
        if(minDiff <= range && maxDiff <= range)
            return;
        
        Vector3 localAngle = localQuaternion.eulerAngles;
        // Outside the arc, the nearer limit wins. With a start of 0, min -30 and max 30, a yaw of
        // 40 gives minDiff 70 and maxDiff 10, so it snaps to 30. Pitch and roll are left
        // unchanged.
        if(minDiff > maxDiff)
        {
            localAngle.y = maxQuaternion.eulerAngles.y;
        }
        else
        {
            localAngle.y = minQuaternion.eulerAngles.y;
        }
        thisTransform.localEulerAngles = localAngle;

    }

    void  OnGUI () {
    }
}
