/*
 * A Player-tagged collider entering this trigger enables the grandparent's Animator with Point1
 * set and Point2 cleared, and leaving the trigger disables it.
 */
using UnityEngine;

public class HurdleScript : MonoBehaviour {

    public void OnTriggerEnter(Collider col) {
            if (col.gameObject.CompareTag("Player")) {
                // The Animator is looked up two parents above this object, so the trigger must
                // stay nested at that depth.
                gameObject.transform.parent.gameObject.transform.parent.GetComponent<Animator>().enabled = true;
                gameObject.transform.parent.gameObject.transform.parent.GetComponent<Animator>().SetBool("Point1", true);
                gameObject.transform.parent.gameObject.transform.parent.GetComponent<Animator>().SetBool("Point2", false);
            }
        }

        public void OnTriggerExit(Collider col) {
            if (col.gameObject.CompareTag("Player")) {
                gameObject.transform.parent.gameObject.transform.parent.GetComponent<Animator>().enabled = false;
            }
        }
}
