using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Watches for game pads and logs pad input; the presses are only logged.
/// </summary>
public class PadInput : MonoBehaviour
{		
	public enum MENU_TYPE
	{
		MENU_MAIN	= 0
	}	
	public MENU_TYPE Menu;

	private bool connected;

	//check the presence of the pad controller
	void Awake() {
		// Starts in Awake so the check begins before Start; it polls once per second for as long
		// as the object lives.
		StartCoroutine(CheckForControllers());
	}

	void Start () {
		string[] joystickNames = Input.GetJoystickNames();
		for (int x = 0; x < joystickNames.Length; x++) {
			Debug.Log (joystickNames[x]);
		}
	}

	IEnumerator CheckForControllers() {
		while (true) {
			// An unplugged pad leaves an empty name in the list, so only non-empty names count.
			var controllers = System.Array.FindAll(Input.GetJoystickNames(), joystick => !string.IsNullOrEmpty(joystick));
			// Logs only on a change: any name in the joystick list counts as connected, and an
			// empty list as disconnected.
			if (!connected && controllers.Length > 0) {
				connected = true;
				Debug.Log("!!!!!!!! Connected");
			} else if (connected && controllers.Length == 0) {
				connected = false;
				Debug.Log("!!!!!!!! Disconnected");
			}
			yield return new WaitForSeconds(1);
		}
	}

	//get key from pad, on keyboard types
	void Update(){

		//	===LEFT==
		if( Input.GetButtonDown( "PAD_Left" ) ) {
			Debug.Log("PAD_Left");
		}
		//	===RIGHT==
		if( Input.GetButtonDown( "PAD_Right" ) ) {
			Debug.Log("PAD_Right");
		}

		//	===UP==
		if( Input.GetButtonDown( "PAD_Up" ) ) {
			Debug.Log("PAD_Up");
		}
		//	===DOWN==
		if( Input.GetButtonDown( "PAD_Down" ) ) {
			Debug.Log("PAD_Down");
		}

		//	===BUTTONS==
		if( Input.GetButtonDown( "A" ) ) {
			Debug.Log("A");
		}
		//	===B==
		if( Input.GetButtonDown( "B" ) ) {
		}	
		//	===X==
		if( Input.GetButtonDown( "X" ) ) {
			Debug.Log("X");

		}
		//	===Y==
		if( Input.GetButtonDown( "Y" ) ) {
			Debug.Log("Y");
		}					

			//	===HORIZONTAL==
			var axis 		= Input.GetAxis("Horizontal");
			if (axis != 0) {
			}

			//	===VERTICAL==
			var vertical 	= Input.GetAxis("Vertical");
			if (vertical != 0) {
			}

			if( Input.anyKeyDown ){
			}	
	}
}
