/*
 * Curves the road scenery by sliding a shared "_QOffset" shader vector on the materials. Start
 * zeroes the offset on both arrays and schedules RandomEnvironment every 20 s. RandomEnvironment
 * picks a left/right and up/down direction. FixedUpdate then steps only environmentAlphaMaterials
 * that way each physics tick until a limit is passed. The environmentMaterials array is only ever
 * reset to zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnvironmentBender : MonoBehaviour {

	public Material[] environmentMaterials;
	public Material[] environmentAlphaMaterials;
	public Renderer[] environmentAlphaRenderers;
	private bool startBendLeft, startBendRight,startUpHill,startDownHill;
	public float maxLeftRight, maxUpDown;

	public Vector2 Offset = Vector2.zero;

	void Start () {

		startBendLeft =false;
		startBendRight = false;
		startUpHill =false;
		startDownHill =false;

		foreach(Material mt in environmentAlphaMaterials){
			mt.SetVector ("_QOffset", new Vector4(0,0,0,0));
		}

		foreach(Material mt in environmentMaterials){
			mt.SetVector ("_QOffset", new Vector4(0,0,0,0));
		}

		// The first pick comes 0.5 s after start. Later picks come every 20 s, replacing the
		// current flags whether or not the last bend reached its limit.
		InvokeRepeating ("RandomEnvironment", 0.5f, 20f);
	}

	void FixedUpdate () {
	
		if (startBendLeft) {
			// Element 0 is read as the offset of every alpha material, so the array must be
			// non-empty and all its materials must move together. In FixedUpdate, Time.deltaTime
			// is the fixed step, so Mathf.Lerp(0, 1, deltaTime) adds one unit per second. A 20 s
			// pick window therefore moves about 20 units, less than the full 0 to -30 swing.
			if(environmentAlphaMaterials[0].GetVector ("_QOffset").x >= -30f)
			{
				foreach(Material mt in environmentAlphaMaterials){
					mt.SetVector ("_QOffset", new Vector2 (mt.GetVector ("_QOffset").x, mt.GetVector ("_QOffset").y) - new Vector2 (Mathf.Lerp (0, 1, Time.deltaTime), 0));
				}
			}
			else{
				startBendLeft = false;
			}
		} else if (startBendRight) {
			if(environmentAlphaMaterials[0].GetVector ("_QOffset").x <= 30f)
			{
				foreach(Material mt in environmentAlphaMaterials){
					mt.SetVector ("_QOffset", new Vector2 (mt.GetVector ("_QOffset").x, mt.GetVector ("_QOffset").y) + new Vector2 (Mathf.Lerp (0, 1, Time.deltaTime), 0));
				}
			}
			else{
				startBendRight = false;
			}
		}

		if (startUpHill) {
			// Unlike the bends, the hill flags are never cleared here. Once y passes 0 (or -10
			// below), the offset just stays until another pick reverses it.
			if(environmentAlphaMaterials[0].GetVector ("_QOffset").y <= 0)
			{
				foreach(Material mt in environmentAlphaMaterials){
					mt.SetVector ("_QOffset", new Vector2 (mt.GetVector ("_QOffset").x, mt.GetVector ("_QOffset").y) + new Vector2 (0, Mathf.Lerp (0, 1, Time.deltaTime)));
				}
			}
		}
		else if (startDownHill) {
			if(environmentAlphaMaterials[0].GetVector ("_QOffset").y >= -10)
			{
				foreach(Material mt in environmentAlphaMaterials){
					mt.SetVector ("_QOffset", new Vector2 (mt.GetVector ("_QOffset").x, mt.GetVector ("_QOffset").y) - new Vector2 (0, Mathf.Lerp (0, 1, Time.deltaTime)));
				}
			}
		}
	
	}

	IEnumerator RandomEnvironment(){
		// The int overload excludes 5, giving cases 0–4. Case 4 only stops motion and leaves the
		// current offset in place.
		int random = Random.Range (0, 5);
		switch (random) {
		case 0:
			startBendLeft = true;
			startBendRight = false;
			startUpHill = true;
			startDownHill = false;
			break;
		case 1:
			startBendLeft = false;
			startBendRight = true;
			startUpHill = false;
			startDownHill = true;
			break;
		case 2:
			startBendLeft = true;
			startBendRight = false;
			startUpHill = false;
			startDownHill = true;
			break;
		case 3:
			startBendLeft = false;
			startBendRight = true;
			startUpHill = true;
			startDownHill = false;
			break;
		case 4:
			startBendLeft = false;
			startBendRight = false;
			startUpHill = false;
			startDownHill = false;
			break;
		default:
			startBendLeft = false;
			startBendRight = false;
			startUpHill = false;
			startDownHill = false;
			break;
		}


		return null;
	}

}
