/*
 * On click, sends "MoreGames" to the object tagged GlobalObject, which is looked up once in Start.
 */
using UnityEngine;

public class EasyButtonMoreGames : MonoBehaviour
{

	private GameObject target;
	private string methodName;
	private string param;
	
	void Start ()
	{
		// If no object carries the tag, target stays null and clicks do nothing.
		target = GameObject.FindWithTag("GlobalObject");
		methodName = "MoreGames";
	}
	void OnMouseUpAsButton ()
	{
		if (target != null && !string.IsNullOrEmpty(methodName)) {
			target.SendMessage(methodName, SendMessageOptions.DontRequireReceiver);
		}
	}
}
