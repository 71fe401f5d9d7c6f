/*
 * Holds a transform's local pitch, about its right axis, between min and max degrees of the pitch
 * it had at Start. Pitch beyond either limit is pulled back to the nearer limit after each frame's
 * updates.
 */
using UnityEngine;

public class camerarotatex : MonoBehaviour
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
        
        Quaternion quaternion = Quaternion.AngleAxis(thisTransform.localRotation.eulerAngles.x, Vector3.right);
        minQuaternion = quaternion * Quaternion.AngleAxis(min, Vector3.right);
        maxQuaternion = quaternion * Quaternion.AngleAxis(max, Vector3.right);
        
        // For a pitch between the limits, the two angles below add up to range. So the pitch is
        // inside only while neither angle exceeds range, which holds while range is under 180.
        range = max - min;
    }
	
	void LateUpdate ()
    {
        Quaternion localQuaternion = thisTransform.localRotation;
        Quaternion updateQuaternion = Quaternion.AngleAxis(localQuaternion.eulerAngles.x, Vector3.right);
        float minDiff = Quaternion.Angle(updateQuaternion, minQuaternion);
        float maxDiff = Quaternion.Angle(updateQuaternion, maxQuaternion);
        
        if(minDiff <= range && maxDiff <= range)
            return;
        
        Vector3 localAngle = localQuaternion.eulerAngles;
        // With a start of 0, min -20 and max 40, a pitch of -35 is 15 from min and 75 from max, so
        // it is set to -20. Yaw and roll are kept.
        if(minDiff > maxDiff)
        {
            localAngle.x = maxQuaternion.eulerAngles.x;
        }
        else
        {
            localAngle.x = minQuaternion.eulerAngles.x;
        }
        thisTransform.localEulerAngles = localAngle;
        
    }
}
