/*
 * Holds player.z at -0.45 while its animator state runs, tilting the board in manual mode; exit
 * clears it.
 */
using UnityEngine;

public class up_click : StateMachineBehaviour {
	
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		player.z = -0.45f;

	}


	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		player.z = 0f;
	}


}
