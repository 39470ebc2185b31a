/*
 * Each frame, sets the cached Animator's isUp bool to true and logs it, skipping frames where no
 * Animator was found.
 */
using UnityEngine;

public class AnimatorTest : MonoBehaviour {

    Animator animator;

	void Start () {
        animator = this.GetComponent<Animator>();
	}
	

	void Update () {
	    if (animator)
        {
            Debug.Log("设置向上");
            animator.SetBool("isUp", true);
        }
	}
}
