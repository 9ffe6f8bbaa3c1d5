/*
 * Relays a mouse click to a configurable target by message name, with an optional string argument.
 */
using UnityEngine;

public class EasyButton : MonoBehaviour {

	public GameObject target;
	public string methodName;
	public string param;
	
	void OnMouseUpAsButton () {
		// Does nothing unless both target and method name are set; DontRequireReceiver keeps a
		// missing handler from raising an error.
		if (target != null && !string.IsNullOrEmpty(methodName)) {
			if (string.IsNullOrEmpty(param)) {
				target.SendMessage(methodName, SendMessageOptions.DontRequireReceiver);
			} else {
				target.SendMessage(methodName, param, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
