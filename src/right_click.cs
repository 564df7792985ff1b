/*
 * Holds player.x at 0.45 while its animator state runs, tilting the board in manual mode; exit
 * clears it.
 */
using UnityEngine;

public class right_click : StateMachineBehaviour {
	
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		player.x = 0.45f;

	}


	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		player.x = 0f;
	}


}
