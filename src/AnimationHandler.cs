/*
 * Plays a timed intro with Invoke: the cork opens at 2 s, the title shows at 3.5 s, particles
 * appear at 5.5 s, and the scene named by sceneName loads at 10 s on its own timer.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AnimationHandler : MonoBehaviour
{

	public string sceneName;
	public GameObject cork;
	public AudioClip corkSound;
	public AudioSource corkAudioSource;
	public GameObject title;
	public AudioClip titleSound;
	public GameObject bottle;
	public GameObject particles;

	Vector3 uprightAngles = new Vector3(0,0,0);

	void Start ()
	{
		Invoke ("OpenCork", 2);
		Invoke ("ChangeScene", 10);
	}

	void OpenCork()
	{
		corkAudioSource.PlayOneShot (corkSound);
		cork.GetComponent<Animator> ().enabled = true;
		bottle.GetComponent<Animation> ().enabled = false;
		// The bottle's Animation is disabled first, so this rotation leaves it upright instead of
		// at its last animated angle.
		bottle.transform.eulerAngles = uprightAngles;
		Invoke ("AnimateTitle", 1.5f);
	}

	void AnimateTitle()
	{
		title.SetActive (true);
		title.GetComponent<Animator> ().enabled = true;
		GetComponent<AudioSource>().PlayOneShot (titleSound);
		Invoke ("EnableTitleParticles", 2);
	}

	void EnableTitleParticles()
	{
		particles.SetActive (true);
	}

	void ChangeScene()
	{
		SceneManager.LoadScene (sceneName);
	}
}
