/*
 * Limits a transform's local roll, about its forward axis, to min..max degrees of the roll it had
 * at Start. LateUpdate snaps any roll beyond a limit back to whichever limit is closer.
 */
using UnityEngine;

public class camerarotatez : MonoBehaviour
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
        
        Quaternion quaternion = Quaternion.AngleAxis(thisTransform.localRotation.eulerAngles.z, Vector3.forward);
        minQuaternion = quaternion * Quaternion.AngleAxis(min, Vector3.forward);
        maxQuaternion = quaternion * Quaternion.AngleAxis(max, Vector3.forward);
        
        // The arc's width, which the two angle checks in LateUpdate compare against. Since
        // Quaternion.Angle gives 0..180, a range of 180 or more never triggers a snap.
        range = max - min;
    }
	
	void LateUpdate ()
    {
        Quaternion localQuaternion = thisTransform.localRotation;
        Quaternion updateQuaternion = Quaternion.AngleAxis(localQuaternion.eulerAngles.z, Vector3.forward);
        float minDiff = Quaternion.Angle(updateQuaternion, minQuaternion);
        float maxDiff = Quaternion.Angle(updateQuaternion, maxQuaternion);
        
        if(minDiff <= range && maxDiff <= range)
            return;
        
        Vector3 localAngle = localQuaternion.eulerAngles;
        // With a start of 10, min -15 and max 15, a roll of 35 is 40 from min and 10 from max, so
        // it becomes 25, the max limit. Yaw and pitch stay as they were.
        if(minDiff > maxDiff)
        {
            localAngle.z = maxQuaternion.eulerAngles.z;
        }
        else
        {
            localAngle.z = minQuaternion.eulerAngles.z;
        }
        thisTransform.localEulerAngles = localAngle;
        
    }
}
