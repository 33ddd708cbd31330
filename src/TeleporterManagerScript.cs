/*
 * Locates two scene objects named "Teleporter" and "Teleporter 2" once at Start. It computes an
 * arrival point two units along each one's right axis, or against it when that teleporter's flag
 * is set. TeleportTo1/TeleportTo2 move a target to the chosen point and show both teleporters'
 * first-child effects for 0.6 seconds.
 */
using UnityEngine;

public class TeleporterManagerScript : MonoBehaviour
{
    public bool negativeDirection1;
    public bool negativeDirection2;
    GameObject teleporter;
    GameObject teleporter2;
    GameObject teleporterParticle;
    GameObject teleporter2Particle;
    private Vector3 teleporterPosition;
    private Vector3 teleporter2Position;
    // Start is called before the first frame update
    void Start()
    {
        InitializeTeleporters();
    }

    public void TeleportTo1(GameObject target)
    {
        teleporter2Particle.SetActive(true);
        target.transform.position = teleporterPosition;
        teleporterParticle.SetActive(true);
        // Invoked by name; DeactivateParticle turns off both effects regardless of which teleport
        // triggered it.
        Invoke("DeactivateParticle", 0.6f);
    }

    public void TeleportTo2(GameObject target)
    {
        teleporterParticle.SetActive(true);
        target.transform.position = teleporter2Position;
        teleporter2Particle.SetActive(true);
        Invoke("DeactivateParticle", 0.6f);
    }

    private void DeactivateParticle()
    {
        teleporterParticle.SetActive(false);
        teleporter2Particle.SetActive(false);
    }
    private void InitializeTeleporters()
    {
        teleporter = GameObject.Find("Teleporter");
        teleporter2 = GameObject.Find("Teleporter 2");
        if(negativeDirection1 == true)
        {
            // Example: a teleporter at (3,0,0) with right (1,0,0) and the flag set gives an
            // arrival point of (1,0,0).
            teleporterPosition = teleporter.transform.position + (-teleporter.transform.right * 2f);
        }      else
        {
            teleporterPosition = teleporter.transform.position + (teleporter.transform.right * 2f);
        }

        if (negativeDirection2 == true)
        {
            teleporter2Position = teleporter2.transform.position + (-teleporter2.transform.right * 2f);
        }
        else
        {
            teleporter2Position = teleporter2.transform.position + (teleporter2.transform.right * 2f);
        }
        // Relies on the effect object being the first child of each teleporter.
        teleporterParticle = teleporter.transform.GetChild(0).gameObject;
        teleporter2Particle = teleporter2.transform.GetChild(0).gameObject;

    }
}
