/*
 * Shows spin speed as two images that open symmetrically, updated each physics step from
 * PlayerSpin, and mirrors the meter when the player changes side.
 */
using UnityEngine;

public class SpinMeter : MonoBehaviour 
{
	
	#region Static Property
	
	public static SpinMeter instance;
	
	#endregion
	
	#region Public Variables
	
	public Transform backImage;
	
	public Transform handle;
	
	public Transform image1;
	
	public Transform image2;
	
	public float deltaAngle;
	
	public  float minAngle = 90f;
	
	public  float maxAngle = 180f;
	
	#endregion
	
	#region Private Variables
	
	private float playerMinSpeed = 4f;
	
	private float playerMaxSpeed = 8f;
	
	private float maxDeltaAngle = 25f ;
	
	#endregion
	
	#region Initialization
	
	private void Awake() 
	{
		instance = this;
	}
	
	private void Start() 
	{
	
	}
	
	#endregion
	
	#region Update Methods
	
	private void FixedUpdate() 
	{
		// Speeds at or under 4 give 0, and each unit above that adds 25/4 degrees: speed 6 gives
		// 12.5 and speed 8 gives 25.
		deltaAngle = (Mathf.Max(PlayerSpin.instance.speed,playerMinSpeed) - playerMinSpeed) * maxDeltaAngle / playerMinSpeed; 
		
		// Opposite signs spread the two images apart by twice the angle.
		image1.transform.localEulerAngles = new Vector3 (0f,0f,-deltaAngle);
		image2.transform.localEulerAngles = new Vector3 (0f,0f,deltaAngle);
	}
	
	#endregion
	
	#region Custom Methods
	
	/// <summary>
	/// Turning the meter 180° about y flips its local z axis, so the z offsets swap sign with it
	/// and the layers keep their front-to-back order.
	/// </summary>
	internal void PlayerMovedLeft()
	{
		
		transform.localEulerAngles = new Vector3 (0f,180f,0f);
		backImage.transform.localPosition = new Vector3 (0f,0f,0.2f);
		image1.transform.localPosition = new Vector3 (0f,0f,0.1f);
		image2.transform.localPosition = new Vector3 (0f,0f,0.1f);
		
	}
	
	internal void PlayerMovedRight()
	{
		transform.localEulerAngles = new Vector3 (0f,0f,0f);
		backImage.transform.localPosition = new Vector3 (0f,0f,-0.2f);
		image1.transform.localPosition = new Vector3 (0f,0f,-0.1f);
		image2.transform.localPosition = new Vector3 (0f,0f,-0.1f);
	}
	#endregion
}
