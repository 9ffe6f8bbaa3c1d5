/*
 * Fixes this camera's aspect ratio to 1.5 and keeps the first instance so other code can show or
 * hide the serialized button object.
 */
using UnityEngine;

public class SelterexButtonCamera : MonoBehaviour {

	void Start () {
		this.gameObject.camera.aspect = 1.5f;
	}

	#region Selterex
	public static SelterexButtonCamera instance;

	[SerializeField] GameObject _selterexButton;

	void Awake()
	{
		if(instance == null)
		{
			instance = this;
		}
	}

	void OnDestroy()
	{
		// Clears the shared reference so that a later instance can register in its Awake.
		instance = null;
	}

	public void HideButton()
	{
		_selterexButton.SetActive(false);
	}

	public void ShowButton()
	{
		_selterexButton.SetActive(true);
	}
	#endregion
}
