/*
 * Fires a Nail clone every SpawnInterval seconds from this object's position, naming it with
 * NailSpawnerNr and a counter. Each clone's speed and direction are set right after Instantiate,
 * before the clone's own Start runs.
 */
using UnityEngine;

public class NailShooter : MonoBehaviour
{
    [SerializeField] private GameObject Nail;
    int CloneID = 1;
    [SerializeField] private float SpawnInterval = 3.0f;
    private float Timer = 0.0f;
    public bool ShootingLeft;
    public int NailSpawnerNr;
    [SerializeField] private float SpeedOfNail = 3f;
    
    void Start()
    {
        if (ShootingLeft)
        {
            Nail.GetComponent<Nail>().ShootLeft = true;
        }
        else
        {
            Nail.GetComponent<Nail>().ShootLeft = false;
        }
    }
    void Update()
    {
        if (Timer < SpawnInterval)
        {
            // A nail spawns on the first frame after Timer reaches SpawnInterval, and the reset to
            // 0 drops any overshoot, so the gap is slightly longer than the interval.
            Timer = Timer + Time.deltaTime;
        }
        else
        {
            SpawnNail();
            Debug.Log("Nail Spawned");
            Timer = 0;
        }
    }
    private void SpawnNail()
    {
        string CloneName = "NailClone " + NailSpawnerNr;
        GameObject NewNail = Instantiate(Nail, transform.position, transform.rotation);
        NewNail.name = CloneName + CloneID;
        // These fields must be set before the clone's Start runs, because Start reads ShootLeft to
        // choose the rotation.
        NewNail.GetComponent<Nail>().speed = SpeedOfNail;
        if (ShootingLeft)
        {
            NewNail.GetComponent<Nail>().ShootLeft = true;

        }
        else
        {
            NewNail.GetComponent<Nail>().ShootLeft = false;
        }
        CloneID = CloneID + 1;
    }
}
