/*
 * Tracks whether a barrel is still falling: IsMoving starts true and turns false on its first
 * contact with ground or another barrel, and only a moving barrel kills the player.
 */
using UnityEngine;

public class Barrel : MonoBehaviour
{
    public bool IsMoving = true;
    private void Start()
    {
        IsMoving = true;
        Debug.Log("Ismoving = true");

    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("ground") || collision.gameObject.CompareTag("Barrel"))
        {
            IsMoving = false;
            Debug.Log("Ismoving = false, collision with ground");
        }
    }
}
