using UnityEngine;

public class finish : MonoBehaviour {

	/// <summary>
	/// The ball entering the finish wins the level, only while the game is on.
	/// </summary>
	private void OnTriggerEnter(Collider other)
	{
		if (player.game_state == 1)
		{
			player.game_state = 3;
		}
	}

}
