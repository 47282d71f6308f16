/*
 * Leaves its 2D trigger handler empty, so touching it does nothing.
 */
using UnityEngine;

public class titleExit : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D collision){

		
	}
}
