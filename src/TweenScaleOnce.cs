using UnityEngine;

public class TweenScaleOnce : MonoBehaviour
{
	public float speed;
	public bool isTween;

	public float MIN_SCALE = 0.85F;

    // Use this for initialization
    void Start ()
	{
		
	}

	public void ChangeStatus(bool status)
	{
		isTween = status;
	}

	// Update is called once per frame
	void Update ()
	{
		if (isTween) {
			// PingPong returns 0 to 1, so scale swings from MIN_SCALE to MIN_SCALE + 1 (0.85 to
			// 1.85), one cycle every 2 / speed seconds.
			float scale = MIN_SCALE + Mathf.PingPong(Time.time * speed, 1.0F);
			transform.localScale = new Vector3(scale, scale, scale);
		}
	}
}
