/*
 * Defines an empty Nailshooter component whose Start and Update do nothing.
 */
using UnityEngine;

public class Nailshooter : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
