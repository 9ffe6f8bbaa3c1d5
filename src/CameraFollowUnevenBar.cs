using UnityEngine;

/// <summary>
/// Camera that smoothly follows the player within fixed x and y limits.
/// </summary>
public class CameraFollowUnevenBar : MonoBehaviour 
{
	// All cached variables
	private Camera myCamera ;
	private Transform myTransform ;
	
	// Target TransformTo be followed by the camera
	public Transform targetTransform;
	
	// Camera Follow Speed. Smaller the values, faster the speed is.
	public float followSpeed ;
	
	// Set Min and Max X and Y axis for the para
	// Set appropriate values so that the camera does not go beyound what is needed 
	public float minX ;
	public float maxX ;
	public float minY ;
	public float maxY ;
	
	// Private Variable to storeTarget Pos
	private Vector3 targetPos;
	private float xPos;
	private float yPos;
	
	
	private float playerOffSet;
	
	void Start () 
	{
		// Delayed 0.2 s, after the Player object has been created; LateUpdate does nothing until
		// then.
		Invoke("_Start",0.2f);
	}
	
	void _Start () 
	{
		// Cache all lads
		myCamera = camera ;
		myTransform = transform ;
		
		// Cache target too :)
		targetTransform = GameObject.Find("Player").transform ;
	}
	
	
	void Update1()
	{
	}
	
	
	
	void LateUpdate () 
	{
		// If target is not set then do not follow
		if ((!myTransform) || (!targetTransform))
		{
			return ;
		}
		
		xPos = targetTransform.position.x - playerOffSet;
		
		{
			yPos = targetTransform.position.y;
		}
		
		// Clamp the x and y position within defined values
		xPos = Mathf.Clamp(targetTransform.position.x , minX , maxX) ;
		yPos = Mathf.Clamp(yPos , minY , maxY) ;
		
		// Make target position Vector3 Object
		targetPos = new Vector3(xPos, yPos, myTransform.position.z);
		
		// Now move camera towards its new position
		myTransform.position = Vector3.Lerp(myTransform.position , targetPos , followSpeed * Time.deltaTime) ;
	}
}
