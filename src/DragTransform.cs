/*
 * Lets the player drag the object with the mouse while it stays at its starting depth from the
 * main camera.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/DragTransform")]
public class DragTransform : MonoBehaviour {
		
		protected IEnumerator OnMouseDown() {
				Vector3 screenSpace = Camera.main.WorldToScreenPoint(transform.position);
				// The offset keeps the grab point under the cursor so the object does not jump;
				// the loop moves the object once per frame while the left button is held.
				Vector3 offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z));
				while (Input.GetMouseButton(0)) {
						Vector3 curScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z);
						Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenSpace) + offset;
						transform.position = curPosition;
						
						yield return 1;
				}
		}
}
