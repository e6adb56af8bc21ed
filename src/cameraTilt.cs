using UnityEngine;

//Put this script on the object whose velocity you want to track
public class cameraTilt : MonoBehaviour
{
	// parameters
	public Transform target;
	public float jumpLandMove = 3f;

    Vector3 originalLocalPos;

    // spring variables
    private float springPos = 0;
    private float springVelocity = 0;
    private float springElastic = 1.1f;
    private float springDampen = 0.8f;
    private float springVelocityThreshold = 0.05f;
    private float springPositionThreshold = 0.05f;
    
    private Vector3 prevPosition;
    private Vector3 prevVelocity = Vector3.zero;
    
    void Start(){
        originalLocalPos = target.localPosition;
        prevPosition = transform.position;
    }
    
	/// <summary>
	/// In FixedUpdate, Time.deltaTime is the fixed step. Acceleration is the raw velocity change
	/// per step and is not divided by time, so its scale depends on the step length.
	/// </summary>
	void FixedUpdate()
	{		
	    // calculate velocity
       Vector3 velocity = (transform.position - prevPosition)/Time.deltaTime;
       
       // calculate acceleration
       Vector3 acceleration = velocity - prevVelocity;
       
       // update values
       prevPosition = transform.position;
       prevVelocity = velocity;
       
       // calculate basic spring physics
       springVelocity -= acceleration.y;
       // The spring pulls back toward zero and then loses 20% of its velocity each step.
       springVelocity -= springPos * springElastic;
       springVelocity *= springDampen;
       springPos += springVelocity * Time.deltaTime;
       // The clamp to ±0.3 means that with jumpLandMove 3, the target moves at most 0.9 units up
       // or down.
       springPos = Mathf.Clamp(springPos, -.3f, .3f);
       
       // snap if barely any velocity or tilt left
       if(Mathf.Abs(springVelocity)<springVelocityThreshold && Mathf.Abs(springPos)<springPositionThreshold)
       {
            springVelocity = 0;
            springPos = 0;
        }
        
        // update transform
        float yTilt = springPos * jumpLandMove;
        
        target.localPosition = originalLocalPos + new Vector3(0,yTilt,0);
	}
} 
