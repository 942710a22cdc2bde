/*
 * Moves a computer car along world +Z at AIspeed and slows it behind other AI cars. Each frame it
 * zeroes the Rigidbody velocity, rerolls speed once per random 20–30 s window, and casts three
 * forward and two diagonal rays from the front of its body mesh. hit_obj then adjusts speeds.
 * hitbool and minspeed_time are static and shared by every instance, so a flag raised by one car
 * can be consumed by another car's Update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AIMovement : MonoBehaviour
{
    public float AIspeed;
    public List<GameObject> wheels;
    public static bool hitbool;
    float frontsensorangle = 30f;
    public float distanceToMove = 10f;
    public static bool sidemov_bool;
    public static bool minspeed_time;
    public static bool hittime_bool;
    /// <summary>
    /// setonce allows one speed roll per time window, so speed() is not rerolled every frame.
    /// </summary>
    bool setonce, once;
    float time;
    float time_lmt;
    float temp_speed;
    /// <summary>
    /// Counts rolls so that only the very first speed uses the narrower range.
    /// </summary>
    int speedRolls;
    MeshRenderer ai_mesh;
    float hittm;
    public float zlen, xlen;
    Vector3 rightangle;
    Vector3 leftangle;
    float dis;
    RaycastHit hit;

    public float timeTakenDuringLerp;

    private float timestartedLerping;

    void Awake()
    {
        hitbool = false;
        timelimit();
        // Requires a child named "body" with a MeshRenderer. Its world bounds place the ray
        // origins.
        ai_mesh = gameObject.transform.FindChild("body").GetComponent<MeshRenderer>();
        minspeed_time = false;
    }

    void OnEnable()
    {
        Aigenerator.activeno++;
    }

    void OnDisable()
    {
        Aigenerator.activeno--;
    }

    // Update is called once per frame
    void Update()
    {
        timestartedLerping = Time.time;
        // Motion comes only from the transform step below, so physics pushes are cancelled every
        // frame.
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        time += Time.deltaTime;
        if (time >= time_lmt)
        {
            setonce = false;
            timelimit();
            time = 0f;
        }
        foreach (GameObject wheel in wheels)
        {
        }
        zlen = ai_mesh.bounds.size.z;
        // Narrowed so the side rays start inside the body. For example, a width of 2.0 gives xlen
        // 1.2, so the origins sit 0.6 either side.
        xlen = ai_mesh.bounds.size.x-0.8f;
        // Half the mesh length ahead on world Z gives the front bumper for a car facing +Z.
        Vector3 origin = new Vector3(transform.position.x, transform.position.y, transform.position.z + zlen / 2);

        Debug.DrawRay(origin, transform.forward, Color.blue);
       
        // The layerMask argument is a bitmask, so 9 selects layers 0 and 3.
        if (Physics.Raycast(origin, transform.forward, out hit, 10f, 9))
        {
            // Expects the hit collider to sit two levels below the car object tagged "AI".
            if (hit.collider.gameObject.transform.parent.parent.tag == "AI")
            {
                hit_obj();         
            }

        }

        origin = new Vector3(transform.position.x + xlen / 2, transform.position.y, transform.position.z + zlen / 2);

        Debug.DrawRay(origin, transform.forward, Color.blue);
        if (Physics.Raycast(origin, transform.forward, out hit, 10f, 9))
        {
            if (hit.collider.gameObject.transform.parent.parent.tag == "AI")
            {
                hit_obj();
                
            }
           
        }

        Debug.DrawRay(origin, (transform.forward + transform.right) / 2, Color.blue);
        // (forward+right)/2 points 45° to the right and reaches 25 units, catching cars in the
        // next lane ahead.
        if (Physics.Raycast(origin, (transform.forward + transform.right) / 2, out hit, 25f, 9))
        {
            if (hit.collider.gameObject.transform.parent.parent.tag == "AI")
            {
                hit_obj();
                
            }
        }


        origin = new Vector3(transform.position.x - xlen / 2, transform.position.y, transform.position.z + zlen / 2);

        Debug.DrawRay(origin, transform.forward, Color.blue);
        if (Physics.Raycast(origin, transform.forward, out hit, 10f, 9))
        {
            if (hit.collider.gameObject.transform.parent.parent.tag == "AI")
            {
                hit_obj();
                
            }
        }

        Debug.DrawRay(origin, (transform.forward - transform.right) / 2, Color.blue);
        if (Physics.Raycast(origin, (transform.forward - transform.right) / 2, out hit, 25f, 9))
        {
            if (hit.collider.gameObject.transform.parent.parent.tag == "AI")
            {
                hit_obj();
                
            }
        }

        if (hitbool)
        {
            // The speed is saved before slowing so that speed_time can restore it 20 s later. For
            // example, 30 drops to 30+(18-30)*0.75 = 21.
            temp_speed = AIspeed;
            if (dis > 10f)
            {
                AIspeed = Mathf.Lerp(AIspeed, 18, 0.75f);

            }
            else
            {
                AIspeed = Mathf.Lerp(AIspeed, 18, 0.75f);

            }
            hitbool = false;
            StartCoroutine(speed_time());
        }
        else if (!setonce && !hitbool)
        {
            speed();
            setonce = true;
        }

        // This equals position + Vector3.forward*AIspeed*deltaTime. At 25 units/s and 50 fps, the
        // car moves 0.5 per frame.
        transform.position = Vector3.Lerp(transform.position, transform.position + Vector3.forward * AIspeed, Time.deltaTime);
      
    }

    void OnCollisionEnter(Collision other)
    {
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        if (other.collider.transform.parent.name == "Bus_Lvl_001")
        {
           
        }
    }

    public void speed()
    {
        if (speedRolls >= 1)
        {
            AIspeed = Random.Range(20f, 40f);
        }
        else
        {
            // Both calls are int overloads: the inner one gives 25–29, and the outer gives an
            // integer from 20 up to one less than that.
            AIspeed = Random.Range(20, Random.Range(25, 30));
            speedRolls++;
        }
    }

        void timelimit()
        {
            time_lmt = Random.Range(20f, 30f);
        }
        IEnumerator speed_time()
        {
            // Each slowdown starts its own timer, so overlapping timers can restore an older saved
            // speed.
            yield return new WaitForSeconds(20);
            AIspeed = temp_speed;
        }
    void hit_obj()
    {
        
        // Distance to the hit car's root, measured pivot to pivot.
        dis = Vector3.Distance(transform.position, hit.transform.root.position);
        // A leader faster than 15 and at most 19 makes this car ease 75% toward 14, e.g. 30
        // becomes 18. Clearing hitbool also cancels a flag another car raised this frame.
        if (hit.collider.gameObject.transform.parent.parent.GetComponent<AIMovement>().AIspeed > 15 && hit.collider.gameObject.transform.parent.parent.GetComponent<AIMovement>().AIspeed <=19)
        {
            AIspeed = Mathf.Lerp(AIspeed, 14, 0.75f);
            hitbool = false;
        }
        else if (hit.collider.gameObject.transform.parent.parent.GetComponent<AIMovement>().AIspeed <= 15f)
        {
            // A leader at 15 or slower is raised to 16 so the queue keeps moving.
            hit.collider.gameObject.transform.parent.parent.GetComponent<AIMovement>().AIspeed = 16;
            AIspeed = Mathf.Lerp(AIspeed, 14, 0.75f);
            hitbool = false;
        }
        else
        {
            // A faster leader defers the slowdown to Update's hitbool branch.
            hitbool = true;
        }
    }
}
