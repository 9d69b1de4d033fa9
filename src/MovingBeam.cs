/*
 * Moves the object back and forth along x between StartPosition.x minus and plus
 * DistanceBetweenStartAndEndPoint at Speed units per second, reversing at either bound.
 */
using UnityEngine;

public class MovingBeam : MonoBehaviour
{
    [SerializeField] private float DistanceBetweenStartAndEndPoint;
    [SerializeField] private float Speed;
    [SerializeField] private bool MoveLeft;

    private Vector3 StartPosition;

    /// <summary>
    /// The bounds are measured from this position, captured once before any movement.
    /// </summary>
    private void Awake()
    {
        StartPosition = transform.position;
    }
    void Start()
    {

    }

    void Update()
    {
        // Direction changes only at a bound, so the inspector value of MoveLeft sets the first
        // direction.
        if (transform.position.x >= StartPosition.x + DistanceBetweenStartAndEndPoint)
        {
            MoveLeft = true;
        }
        if (transform.position.x <= StartPosition.x - DistanceBetweenStartAndEndPoint)
        {
            MoveLeft = false;
        }
        if (!MoveLeft)
        {
            transform.Translate(Vector2.right * Time.deltaTime * Speed);
        }
        else if (MoveLeft)
        {
            transform.Translate(Vector2.left * Time.deltaTime * Speed);
        }
        Debug.Log(MoveLeft);
    }
}
