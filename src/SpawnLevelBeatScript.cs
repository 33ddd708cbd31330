/*
 * Once start is set true, spawns up to savedPlatforms copies of Vessel, one every 0.2–0.6 seconds.
 * Each copy appears 50 units below the position this object had in Awake and is handed
 * levelScript.
 */
using UnityEngine;

public class SpawnLevelBeatScript : MonoBehaviour
{
    public GameObject Vessel;
    GameObject vesselCreated;
    public int savedPlatforms;

    public bool start;
    float timer;

    public LevelBeatenScript levelScript;
    ParticleSystem particleObject;

    Vector3 portalPosition;

	void Awake ()
    {
        start = false;

        particleObject = transform.GetChild(0).GetComponent<ParticleSystem>();

        portalPosition = new Vector3(transform.position.x, transform.position.y - 50, transform.position.z);
	}
	
	// Update is called once per frame
	void Update ()
    {
		if(start == true)
        {
            // timer starts at zero, so the first vessel appears on the first frame after start is
            // set.
            timer -= Time.deltaTime;

            if(savedPlatforms > 0 && timer <= 0)
            {
                particleObject.Play();
                vesselCreated = Instantiate(Vessel, portalPosition, Vessel.transform.rotation, this.transform.parent);
                savedPlatforms--;

                // Random.Range for floats includes both ends.
                timer = Random.Range(0.2f, 0.6f);

                if(vesselCreated.GetComponent<VesselEndMovementScript>().levelScript != levelScript)
                {
                    vesselCreated.GetComponent<VesselEndMovementScript>().levelScript = levelScript;
                }
            }
        }
	}
}
