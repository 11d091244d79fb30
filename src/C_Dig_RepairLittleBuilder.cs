/*
 * While the camera is in Crane state, a mouse release raycasts against one layer mask for the
 * builder or pipe collider. The animator's current state then decides the result: start a repair,
 * or send WaterOut to every component on this GameObject.
 */
using UnityEngine;

public class C_Dig_RepairLittleBuilder : MonoBehaviour
{
    public Animator repairMan;

    private Ray ray;
    private RaycastHit hit;
    public LayerMask layer_repairMan;

    public ParticleEmitter waterEmitter;

    void Update()
    {
        if (CameraOverView.cameraState == CameraState.Crane && Input.GetKeyUp(KeyCode.Mouse0))
        {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out hit, Mathf.Infinity, layer_repairMan.value))
            {
                // Other hits on the layer are ignored.
                if (hit.collider.name == "C01c_LittleBuilder_6YCollider" || hit.collider.name == "C05a_pipe")
                {
                    if (repairMan.GetCurrentAnimatorStateInfo(0).IsName("Surprised"))
                    {
                        Repair();
                        // Repair stays true for 0.3 seconds before TurnOffRepairKey clears it.
                        Invoke("TurnOffRepairKey", 0.3f);
                    }
                    else if (repairMan.GetCurrentAnimatorStateInfo(0).IsName("Idle") && waterEmitter.emit)
                    {
                        // Idle with water emitting: the walk animation is forced before Repair is
                        // set.
                        repairMan.Play("WalkToRepair");
                        Repair();
                        Invoke("TurnOffRepairKey", 0.3f);
                    }
                    else if (repairMan.GetCurrentAnimatorStateInfo(0).IsName("Idle") && !waterEmitter.emit)
                    {
                        // Idle with no water: the click starts the water sound instead of a
                        // repair.
                        this.gameObject.SendMessage("WaterOut");
                    }
                }
            }
        }
    }

    void Repair()
    {
        repairMan.SetBool("Repair", true);
        C_Dig_Pipe.hitTimes = 1;
    }

    void TurnOffRepairKey()
    {
        repairMan.SetBool("Repair", false);
    }
}
