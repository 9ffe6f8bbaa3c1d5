/*
 * Spins the player about z each physics step while rotate is set, copying the angle onto the
 * Handle object. With autoSpin outside the tutorial speed stays 6; otherwise it decays 0.2 per
 * half second to 4, while IncreaseSpinSpeed adds 1 up to 8.
 */
using UnityEngine;

public class PlayerSpin : MonoBehaviour 
{
	public static PlayerSpin instance;
	
	public bool rotate;
	
	public float speed = 1f;
	
	public int sign = 1;
	
	float maxSpeed;
	
	Transform myTransform;
	
	Transform handle;	

	bool dismounted;
	
	void Awake()
	{
		instance = this;
	}
	
	
	void Start () 
	{
		if(GameUnEvenBarStats.autoSpin == 1 && Game.isTutorialOn == 0)
		{
			UnEvenBarGUI.instance.spinButton.SetActive(false);
			
			speed = 6;
		}
		else
		{
			InvokeRepeating("DecreaseSpeed", 1f, 0.5f);
		}
		
		maxSpeed = speed;
		
		myTransform = transform;
		
		handle = GameObject.Find("Handle").transform;
	}
	
	
	void DecreaseSpeed()
	{
		if(rotate)
		{
			speed = Mathf.Max(4,speed - 0.2f);
		}
	}
	
	void FixedUpdate () 
	{
		if(!rotate) return;
		
		myTransform.Rotate( new Vector3(0,0,speed));
		
		
		handle.localEulerAngles = new Vector3(handle.localEulerAngles.x, handle.localEulerAngles.y,myTransform.localEulerAngles.z);
		
		if(dismounted)
		{
			// After dismount, spinning stops once the angle wraps past 360 into 0 to 8 degrees.
			if(myTransform.localEulerAngles.z < 8)
			{
				rotate = false;
			}
		}
	}
	
	
	internal void IncreaseSpinSpeed()
	{
		speed = Mathf.Min( 8, speed +1);
		
	}
	
	internal void OnDismounted()
	{
		dismounted = true;
	}
	
}
