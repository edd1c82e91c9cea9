/*
 * Adds up how far this object moves each frame and publishes the whole-unit total in the static
 * travelleddistance, which also picks TreeLoad.prefabno from five distance bands.
 */
using UnityEngine;

public class Controller : MonoBehaviour 
{
	
	Vector3 previousPosition;
	float cumulatedDistance;
	public static int travelleddistance ;

	void Awake()
	{
		previousPosition = transform.position;
	}
	
	void Update ()
	{
		cumulatedDistance += Vector3.Distance(transform.position, previousPosition);
		travelleddistance = (int) cumulatedDistance;
		previousPosition = transform.position;

		// Example: 20.9 units truncates to 20 and gives band 1, 150 gives 3, and anything above
		// 900 gives 5.
		if( travelleddistance <=20 ){
			TreeLoad.prefabno = 1;
		} else if ( travelleddistance > 20 && travelleddistance <= 85 ) {
			TreeLoad.prefabno = 2;
		} else if ( travelleddistance > 85 && travelleddistance <= 400 )  {
			TreeLoad.prefabno = 3;
		}  else if ( travelleddistance > 400 && travelleddistance <= 900 )  {
			TreeLoad.prefabno = 4;
		}  else {
			TreeLoad.prefabno = 5;
		}

	}
}
