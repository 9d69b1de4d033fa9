/*
 * Spawns a copy of the Box prefab at this object's position each time SpawnBox is called, naming
 * copies with a counter that starts at zero.
 */
using UnityEngine;

public class BoxSpawner : MonoBehaviour
{
    int CloneID = 0;
    [SerializeField] GameObject Box;

    public void SpawnBox()
    {
        string CloneName = "BoxClone ";
        GameObject NewBox = Instantiate(Box, transform.position, transform.rotation);
        NewBox.name = CloneName + CloneID;
        CloneID = CloneID + 1;
    }
}
