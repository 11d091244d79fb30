using UnityEngine;

/// <summary>
/// Holds hydraulic up and down clips and a shovel point; no behaviour uses them yet.
/// </summary>
public class Hydraulics : MonoBehaviour
{

    public AudioSource HydraulicsAudio;
    public AudioClip hydraulicsUp;
    public AudioClip hydraulicsDown;

    public Transform shovelPoint;

    private float HydraulicTimecount = 0;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
      
    }

    void LateUpdate()
    {
 
    }

}
