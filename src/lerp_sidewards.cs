/*
 * Moves an AI vehicle into a neighbouring lane at random intervals of 20 to 30 seconds, using the
 * lane x positions in NewAIGenerator.xpos. Rays 5 units to each side, against layer mask LM, block
 * a change while anything is beside the car. Once a lane is picked, sideways stays true while the
 * car moves toward it, and lerpstop ends the change.
 */
using UnityEngine;
using System.Collections;

public class lerp_sidewards : MonoBehaviour {
    public bool sideways;
    public float time;
    Vector3 newpos;
    int targetLane;
    bool ray_right = false;
    bool ray_left = false;
    bool cal_newpos = false;
    float timelmt;
    float aispeed;
    float tempspeed;
    float xlegn;

    public LayerMask LM;

	void Start ()
    {
        timelmt = Random.Range(20f, 30f);
        // aispeed and xlegn come from whichever AI-tagged object FindGameObjectWithTag returns,
        // which need not be this one.
        aispeed = GameObject.FindGameObjectWithTag("AI").GetComponent<AIMovement>().AIspeed;
        xlegn = GameObject.FindGameObjectWithTag("AI").GetComponent<AIMovement>().xlen;
    }
	

	void Update ()
    {
        time += Time.deltaTime;

        Vector3 left = transform.TransformDirection(Vector3.left);
        Debug.DrawRay(transform.position, left, Color.black);
        RaycastHit lftHit;
        Vector3 right = transform.TransformDirection(Vector3.right);
        Debug.DrawRay(transform.position, right, Color.black);
        if (Physics.Raycast(transform.position, left, out lftHit, 5, LM))
        {

            if (lftHit.collider.gameObject)
            {
                ray_left = true;
                Debug.Log("Raycasting:" + lftHit.collider.gameObject.name);
            }

        }
        else
        {
            ray_left = false;
        }


        RaycastHit rghtHit;
        if (Physics.Raycast(transform.position, right, out rghtHit, 5, LM))
        {
            if (rghtHit.collider.gameObject)
            {
                Debug.Log("Right-raycating");
                ray_right = true;
                Debug.Log("Raycasting-right:" + rghtHit.collider.gameObject.name);
            }
        }
        else
        {
            ray_right = false;
        }


     
        if (time > timelmt && ray_left == false && ray_right == false && !sideways)
        {

            // The lane is matched by exact equality of x. If none matches, targetLane keeps its
            // last value, which is 0 at first.
            if (transform.position.x == NewAIGenerator.xpos[0])
            {
                targetLane = 1;

            }
            else if (transform.position.x == NewAIGenerator.xpos[1])
            {
                // Random.Range(0, 3) yields 0 to 2; rejecting 1 leaves lane 0 or 2, the neighbours
                // of lane 1.
                do
                {
                    targetLane = Random.Range(0, 3);

                } while (targetLane == 1);
            }
            else if (transform.position.x == NewAIGenerator.xpos[2])
            {
                // Random.Range(1, 4) yields 1 to 3; rejecting 2 leaves lane 1 or 3.
                do
                {
                    targetLane = Random.Range(1, 4);

                } while (targetLane == 2);
            }
            else if (transform.position.x == NewAIGenerator.xpos[3])
            {
                targetLane = 2;
            }

            sideways = true;
        }


        if (sideways)
        {

            tempspeed = aispeed;

            // Only x changes; y and z come from localPosition.
            newpos = new Vector3(NewAIGenerator.xpos[targetLane], transform.localPosition.y, transform.localPosition.z);

            if (transform.position != newpos)
            {
                // 15 a second reaches the next lane (4 away) before lerpstop ends the change at 0.3 s.
                transform.position = Vector3.MoveTowards(transform.position, newpos, 15f * Time.deltaTime);
            }

            // A new lerpstop starts on every frame of the change. The earliest one ends the change
            // after 0.3 s, and those still waiting reset time and timelmt again as they finish.
            StartCoroutine(lerpstop());
        }


    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject)
        {
        }

    }

    IEnumerator lerpstop()
    {
        yield return new WaitForSeconds(0.3f);
        sideways = false;
        time = 0;
        timelmt = Random.Range(20f, 30f);
        cal_newpos = false;
    }
}
