/*
 * Sets the ball's rolling and bump sounds from its speed, and mutes the rolling sound when
 * player.setsound is 0 or game_state is 2, 3 or -1.
 */
using UnityEngine;

public class sound_collider : MonoBehaviour
{
    public static float speed = 0;
    private float realspeed;
    private float realspeed_prev;

    private AudioSource audio1;
    private AudioSource audio2;

    public AudioClip sound_ball_bump;
    public AudioClip sound_ball_go;


    // Use this for initialization
    void Start()
    {
        audio1 = GetComponent<AudioSource>();

		GameObject li = GameObject.Find ("labirint");
		audio2 = li.GetComponent<AudioSource>();

    }

    // Update is called once per frame
    void Update()
    {

		GameObject ball = GameObject.Find ("ball");

		if (player.game_state == 1) {
			
			realspeed_prev = realspeed;
			// Speed in m/s times 3.6, with realspeed_prev holding the last frame's value; e.g. 5
			// m/s gives 18, so the rolling volume is 0.9.
			realspeed = ball.GetComponent<Rigidbody>().velocity.magnitude * 3.6f;
		}





		if (player.setsound == 1 && player.game_state != 2 && player.game_state != 3 && player.game_state != -1) {

			audio1.mute = false;
			audio1.volume = realspeed / 20;

			// A bump is a speed under 0.6 that changed by more than 1 since the last frame; its
			// loudness is the previous speed over 10, e.g. 8 gives 0.8.
			if (realspeed < 0.6f && (Mathf.Abs (realspeed_prev - realspeed) > 1)) {
			
				audio2.volume = realspeed_prev / 10;
				audio2.PlayOneShot (sound_ball_bump);


			}



		}


        if (player.setsound == 0 || player.game_state == -1 || player.game_state == 2 || player.game_state ==3)
        {
            audio1.mute = true;

        }

    }



}
