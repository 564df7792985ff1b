/*
 * When something enters its trigger during play, marks this floor as reached once per instance: it
 * updates the floor counter text, shows the real ball and hides the ghost, hides the previous
 * floor, and recolours this floor's glass. On exit it enables the mesh collider of this floor's
 * "_up" object.
 */
using UnityEngine;
using UnityEngine.UI;

public class trigger2 : MonoBehaviour {

	public Material glass_dark;
	public Material glass_medium;
	public Material glass_free;
	public int floor_num;
	public int floor_count;

	int ghost_trig;

	private void OnTriggerEnter(Collider other)
	{

		if (player.game_state==1 && ghost_trig == 0)
		{
			ghost_trig = 1;
			ghost_click.floor_num = floor_num;

			GameObject floornum1 = GameObject.Find ("floor_num");
			floornum1.GetComponent<Text> ().text = "Floor (" + floor_num + "/" + floor_count + ")";

			GameObject ball = GameObject.Find ("ball");
			ball.GetComponent<MeshRenderer>().enabled = true;

			GameObject ball_gh = GameObject.Find ("ball_ghost");
		
			ball_gh.GetComponentInChildren<MeshRenderer>().enabled = false;
			ghost_click.trig = 2;


			// Find returns null when the previous floor does not exist or is inactive, and the
			// catch absorbs the resulting exception.
			GameObject f_d1 = GameObject.Find ("floor"+(floor_num-1));
			try {
				f_d1.SetActive (false);
			}
			catch { }
			// Example: floor 3 sets popravka to 0.6.
			cam_garage.popravka = 0.3f * (floor_num - 1);

			GameObject f_d = GameObject.Find ("f" + floor_num + "_down");
			f_d.GetComponent<Renderer>().material =glass_dark;

			// Tries the names f{n}_1 to f{n}_1000; absent names throw on null and are skipped.
			for(int i=1; i<=1000; i++)
			{
				try
				{
					string fname_up="f"+floor_num+"_"+i;
					GameObject f_up = GameObject.Find (fname_up);
					f_up.GetComponent<Renderer>().material =glass_medium;

				}

				catch  {

			
				}

			}
		
		}




	}



	private void OnTriggerExit(Collider other)
	{
		if (ghost_trig == 1)
		{
			try
			{
				GameObject f_up1 = GameObject.Find ("f" + floor_num + "_up");
				MeshCollider mc = f_up1.GetComponent<MeshCollider>();
				mc.enabled = true;

			}
			
			catch {
				
			}
			ghost_trig = 2;

		}

	}



}
