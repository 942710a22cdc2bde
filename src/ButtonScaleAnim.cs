/*
 * Keeps a button gently pulsing: each frame LateUpdate shrinks or grows its x and y scale by
 * 0.001, reversing at 0.95 and 1.05, so each direction takes about 100 frames.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonScaleAnim : MonoBehaviour {


    private bool isScalingUp;
    public Transform thisTransform;

    float rate = 0.1f;
    float midScale = 0.1f;
    float ratio = 0.5f;
    float maxScale = 1.0f;
    float minScale = 0.95f;

    public Text counterText;

    private float timeLeft = 5;
    private float deltaTime;

    Vector3 scale;
    private bool saveNowCancel;
	/// <summary>
	/// Falls back to this object's transform when none was assigned; PingPong scales thisTransform,
	/// while LateUpdate always scales this.transform.
	/// </summary>
	void Start () {
        if (thisTransform == null)
        {
            thisTransform = this.transform;
        }

        isScalingUp = false;
        deltaTime = Time.deltaTime;
        saveNowCancel = false;
	}
	void Update () {

	}

    void LateUpdate()
    {
        if (!isScalingUp)
        {
            this.transform.localScale -= new Vector3(0.001f, 0.001f, 0);
            

            if (this.transform.localScale.x <= minScale)
                isScalingUp = true;
        }
        else
        {
            this.transform.localScale += new Vector3(0.001f, 0.001f, 0);
            if (this.transform.localScale.x >= 1.05f) {
                isScalingUp = false;
            }

        }
    }
    /// <summary>
    /// Sets a uniform scale from Mathf.PingPong(Time.time * 0.1, 0.5), which rises from 0 to 0.5
    /// over 5 seconds and falls back; at Time.time 7 the scale is 0.3.
    /// </summary>
    void PingPong()
    {
        thisTransform.localScale = Mathf.PingPong(Time.time * rate, ratio) * Vector3.one;
    }
}
