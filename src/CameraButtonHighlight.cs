/*
 * Pulses the object's x and y scale between about 0.95 and 1.05, moving 0.005 per physics step,
 * until the saved speed_bus_camera_tut value is 1. A full swing is 20 steps down and 20 up, about
 * 0.8 s at the default 0.02 s step.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class CameraButtonHighlight : MonoBehaviour
{
    private bool isScalingUp;
    public Transform thisTransform;

    float maxScale = 1.0f;
    float minScale = 0.95f;

    void Start()
    {

    }

    void FixedUpdate()
    {
        if (ObscuredPrefs.GetInt("speed_bus_camera_tut") != 1)
        {
            if (!isScalingUp)
            {
                this.transform.localScale -= new Vector3(0.005f, 0.005f, 0);

                if (this.transform.localScale.x <= minScale)
                    isScalingUp = true;
            }
            else
            {
                this.transform.localScale += new Vector3(0.005f, 0.005f, 0);
                if (this.transform.localScale.x >= 1.05f)
                {
                    isScalingUp = false;
                }

            }
        }

    }
}
