/*
 * When its Animator state is entered, finds the "new_time" object and sets its Animator float
 * "delete" to 0.
 */
using UnityEngine;
using UnityEngine.UI;
public class new_time_reset : StateMachineBehaviour {

GameObject new_time;
Animator new_time_play;


	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		
	{
	new_time = GameObject.Find("new_time");
	new_time_play = new_time.GetComponent<Animator>();
	new_time_play.SetFloat("delete", 0);

		}
}
