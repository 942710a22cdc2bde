/*
 * Test hook for the achievement popup. Pressing W asks the shared Achievement_manager to award
 * "Press W". The local EarnedAcheivments spawns VisualAchievment and destroys it after 0.75
 * seconds, but only when the title's EarnedAchievment call returns true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Ach_ingame : MonoBehaviour {

    public GameObject VisualAchievment;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if(Input.GetKeyDown(KeyCode.W))
        {
            Achievement_manager.Instance.EarnedAcheivments("Press W");
        }
	}
    public void EarnedAcheivments(string title)
    {
        // The title must already be a key in the manager's dictionary, or the indexer throws
        // KeyNotFoundException.
        if (Achievement_manager.Instance.Achievments[title].EarnedAchievment())
        {
            GameObject tempobj = Instantiate(VisualAchievment);
            StartCoroutine(HideAchievment(tempobj));
        }
    }
    public IEnumerator HideAchievment(GameObject tempobj)
    {
        yield return new WaitForSeconds(.75f);
        Destroy(tempobj);
    }
}
