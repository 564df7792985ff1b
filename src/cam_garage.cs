using UnityEngine;

public class cam_garage : MonoBehaviour {

	/// <summary>
	/// The camera's height offset for the floor the ball is on, written by trigger2.
	/// </summary>
	public static float popravka;

}
