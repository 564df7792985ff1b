using UnityEngine;

public class ghost_click : MonoBehaviour {

	/// <summary>
	/// trigger2 writes the floor the ball is on and sets trig to 2 when ghost mode ends there.
	/// </summary>
	public static int floor_num;
	public static int trig;

}
