/*
 * Reports through outOfGround whether this trigger has left a Ground-tagged collider: false while
 * one overlaps, true after it exits.
 */
using UnityEngine;

public class collisionCheck : MonoBehaviour
{
    public bool outOfGround;

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Ground"))
        {
            outOfGround = false;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Ground"))
        {
            outOfGround = true;
        }
    }
}
