/*
 * Reacts to 2D collisions by setting this cell's Animator flags isSick and isHappy. A Player
 * contact cures and cheers the cell, and an Enemy contact sickens it. Contact with another Cell
 * can pass health or sickness across through that cell's own Animator.
 */
using UnityEngine;

public class Cells : MonoBehaviour
{
    public Animator cellAnimator;

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Clearing isSick first means the next check always passes, so any Player contact
            // leaves the cell happy and not sick.
            if (cellAnimator.GetBool("isSick"))
            {
                cellAnimator.SetBool("isSick", false);
            }
            if (!cellAnimator.GetBool("isSick"))
            {
                cellAnimator.SetBool("isHappy", true);
            }
        }
        if (other.gameObject.tag == "Enemy")
        {
            cellAnimator.SetBool("isSick", true);
            cellAnimator.SetBool("isHappy", false);
        }
        if (other.gameObject.tag == "Cell")
        {
            if (cellAnimator.GetBool("isHappy") && other.gameObject.GetComponent<Animator>().GetBool("isSick"))
            {
                cellAnimator.SetBool("isHappy", false);
                other.gameObject.GetComponent<Animator>().SetBool("isSick", false);
            }
            if (cellAnimator.GetBool("isSick") && other.gameObject.GetComponent<Animator>().GetBool("isHappy"))
            {
                cellAnimator.SetBool("isSick", false);
                other.gameObject.GetComponent<Animator>().SetBool("isHappy", false);
            }
            if (!cellAnimator.GetBool("isHappy") && other.gameObject.GetComponent<Animator>().GetBool("isSick"))
            {
                cellAnimator.SetBool("isSick", true);
            }
        }        
    }
}
