using System.Collections.Generic;
using UnityEngine;

public class BarrelSpawner : MonoBehaviour
{
    [SerializeField] private GameObject Barrel;
    [SerializeField] private float SpawnInterval = 3.0f;
    private float Timer = 0.0f;
    private int CloneID = 1;
    [SerializeField] private int AmountOfClones = 10;
    public int BarrelSpawnerNr;
    private Dictionary<int, GameObject> Clones = new Dictionary<int, GameObject>();
    /// <summary>
    /// Spawns a barrel every SpawnInterval seconds and destroys the one spawned AmountOfClones
    /// spawns earlier, so at most that many stay alive.
    /// </summary>
    private void Update()
    {
        if (Timer < SpawnInterval)
        {
            Timer = Timer + Time.deltaTime;
        }
        else
        {
            SpawnBarrel();
            Debug.Log("Barrel Spawned");
            Timer = 0;
            Debug.Log("Timer reset");
        }
    }
    private void SpawnBarrel()
    {
        // Clones are kept by ID, so only this spawner's own barrels are destroyed below.
        string CloneName = "BarrelClone " + BarrelSpawnerNr;
        GameObject NewBarrell = Instantiate(Barrel, transform.position, transform.rotation);
        NewBarrell.name = CloneName + CloneID;
        Clones[CloneID] = NewBarrell;
        CloneID = CloneID + 1;
        // With AmountOfClones 10, after naming clone 11 the ID is 12 and clone 2 is destroyed;
        // early on no clone has that ID.
        int OldCloneID = CloneID - AmountOfClones;
        // This sets the prefab asset, not the new clone, which sets IsMoving true itself in Start.
        Barrel.GetComponent<Barrel>().IsMoving = true;
        Clones.Remove(OldCloneID, out GameObject OldBarrel);
        Destroy(OldBarrel);
    }
}
