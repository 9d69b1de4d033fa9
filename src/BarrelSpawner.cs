using UnityEngine;

public class BarrelSpawner : MonoBehaviour
{
    [SerializeField] private GameObject Barrel;
    [SerializeField] private float SpawnInterval = 3.0f;
    private float Timer = 0.0f;
    private int CloneID = 1;
    [SerializeField] private int AmountOfClones = 10;
    public int BarrelSpawnerNr;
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
        // The spawner number keeps clone names unique across spawners, so the Find below only
        // reaches this spawner's barrels.
        string CloneName = "BarrelClone " + BarrelSpawnerNr;
        GameObject NewBarrell = Instantiate(Barrel, transform.position, transform.rotation);
        NewBarrell.name = CloneName + CloneID;
        CloneID = CloneID + 1;
        // With AmountOfClones 10, after naming clone 11 the ID is 12 and clone 2 is destroyed;
        // early on the name matches nothing.
        int CloneID2 = CloneID - AmountOfClones;
        // This sets the prefab asset, not the new clone, which sets IsMoving true itself in Start.
        Barrel.GetComponent<Barrel>().IsMoving = true;
        Destroy(GameObject.Find(CloneName + CloneID2));
    }
}
