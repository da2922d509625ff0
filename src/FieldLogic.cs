/*
 * On Start, if the View singleton reports the 3D TV view type, widens the court along x only:
 * field and net scale up, the four side markers move to x = ±5.36, and the referees spread apart;
 * other view types leave the scene untouched.
 */
using UnityEngine;

public class FieldLogic : MonoBehaviour {
	public Transform Field;
	public Transform Right;
	public Transform RightMiddle;
	public Transform Left;
	public Transform LeftMiddle;
	public Transform Net;
	public Transform RefereeLeft;
	public Transform RefereeRight;

	float scaleX   = 1.843611f;
	float posX     = 5.36f;
	float scaleNet = 1.782832f;

	void Start ()
	{
			if (MonoBehaviourSingleton<View>.Instance.ViewType == View.VIEW_TYPE.VIEW_3D_TV) 
			{
				Field.localScale = new Vector3 (scaleX, Field.localScale.y, Field.localScale.z);
							
				Right.position 			= new Vector3 (posX, Right.position.y, Right.position.z);
				RightMiddle.position  	= new Vector3 (posX, RightMiddle.position.y, RightMiddle.position.z);

				Left.position			= new Vector3 (-posX, Left.position.y, Left.position.z);
				LeftMiddle.position		= new Vector3 (-posX, LeftMiddle.position.y, LeftMiddle.position.z);
				
				Net.localScale			= new Vector3 (scaleNet, Net.localScale.y, Net.localScale.z);

				// These two shifts are relative, unlike the absolute x values set above, so each
				// referee moves 3 units outward from wherever it was placed.
				RefereeLeft.position   -= new Vector3(3f, 0.0f, 0.0f);
				RefereeRight.position  += new Vector3(3f, 0.0f, 0.0f);
			}
		}

}
