using UnityEngine;

public class HurdleCollision : MonoBehaviour 
{

	public float force;
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	public void OnCollisionEnter(Collision col)
	{
		if(col.gameObject.CompareTag("Player"))
		{
			// Each hit adds a one-off push of force along world X, with the sign of force giving
			// the direction.
			col.gameObject.GetComponent<Rigidbody>().AddForce(force,0,0,ForceMode.Impulse);
		}
	}
}
