/*
 * Switches gravity off on the root Rigidbody of a Player-tagged collider inside this trigger, and
 * back on when it leaves.
 */
using UnityEngine;

public class GravityZone : MonoBehaviour 
{
	

	public void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.CompareTag("Player"))
		{
			col.gameObject.transform.root.GetComponent<Rigidbody>().useGravity=false;
		}
	}

	public void OnTriggerExit(Collider col)
	{
		if(col.gameObject.CompareTag("Player"))
		{
			col.gameObject.transform.root.GetComponent<Rigidbody>().useGravity=true;
		}
	}
}
