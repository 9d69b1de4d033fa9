/*
 * Moves a projectile along its local left at speed units per second and destroys it on any
 * collision; when ShootLeft is false, Start turns it 180 degrees so it travels right.
 */
using UnityEngine;

public class Nail : MonoBehaviour
{
    public float speed = 10;
    public bool ShootLeft;

    void Start()
    {
        if (!ShootLeft)
        {
            transform.Rotate(0f, 0f, 180f);
        }
    }

    void Update()
    {
        transform.Translate(Vector2.left * Time.deltaTime * speed);
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        Destroy(gameObject);
        Debug.Log("Nail collision, destroy nail");
    }
}
