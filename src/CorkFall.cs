/*
 * Switches the cork from animation to physics: the Animator is disabled, then gravity and a
 * rightward push take over.
 */
using UnityEngine;

public class CorkFall : MonoBehaviour
{

	Animator anim;
	Rigidbody2D rb;

	void Start ()
	{
		anim = GetComponent<Animator> ();
		rb = GetComponent<Rigidbody2D> ();
	}
	
	public void CorkFreeFall ()
	{
		anim.enabled = false;
		rb.gravityScale = 15;
		rb.AddForce (Vector3.right * 1000);
	}
}
