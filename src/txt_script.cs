/*
 * Keeps this object at a fixed x and y, 68 units ahead in z of the Player-tagged object.
 */
using UnityEngine;

public class txt_script : MonoBehaviour {
    public GameObject pos;

    void Awake () 
    {
        
    }

    void Start () 
    {
        pos = GameObject.FindGameObjectWithTag("Player").gameObject;
    }
    
    void Update () 
    {
        transform.position = new Vector3 (0.22f, -7.43f, pos.transform.position.z+68);
    }
}
