/*
 * Turns touches into presses on the landing button. Each frame, every touch is raycast from this
 * camera, and only a hit on an object named "Landing Button" is passed on: a touch that begins
 * calls OnMouseDown(touch), and one that ends or is cancelled calls OnMouseUp(touch).
 */
using UnityEngine;

public class GUICameraScript : MonoBehaviour
{
	Camera myCamera;
	// Use this for initialization
	void Start ()
	{
		myCamera=camera;
	}
	
	// Update is called once per frame
	void Update ()
	{
		RaycastHit hit;
		foreach (Touch touch in Input.touches)
		{
			Ray ray=myCamera.ScreenPointToRay(touch.position);
			if (touch.phase == TouchPhase.Began)
			{
				if(Physics.Raycast(ray, out hit))
				{
					// The match is on the exact object name, so renaming the button in the scene
					// stops touches from reaching it.
					if(hit.transform.gameObject.name=="Landing Button")
					{
						// This calls the Touch overload directly, so the parameterless mouse
						// handlers on LandButtonScript do not run on this path.
						hit.transform.gameObject.GetComponent<LandButtonScript>().OnMouseDown(touch);
					}
				}
			}
			
			if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				if(Physics.Raycast(ray, out hit))
				{
					if(hit.transform.gameObject.name=="Landing Button")
					{
						hit.transform.gameObject.GetComponent<LandButtonScript>().OnMouseUp(touch);
					}
				}
			}
		}
	}
}
