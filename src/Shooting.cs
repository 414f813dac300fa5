using UnityEngine;

public class Shooting : MonoBehaviour 
{
	public GameObject Bullet;
	public GameObject PlayerPosition;
	public Transform bulletSpwanPoint;
	public float timeToFire = 1f;
	public float speed = 5f;
	public float fired = 2f;
	public bool isFiring;

	// Use this for initialization
	void OnEnable () 
	{
		 // The target is looked up by tag once per enable, so a car tagged later is not picked up
		 // until re-enable.
		 PlayerPosition = GameObject.FindGameObjectWithTag ("playercar");
	}

	/// <summary>
	/// Counts timeToFire down in fixed steps. At zero or below it fires and rearms to fired, so
	/// shots come every 2 s by default and the first after about 1 s.
	/// </summary>
	void FixedUpdate () 
	{
			if (isFiring) 
			{
				if (timeToFire <= 0) 
				{
					print ("Fire called");
					timeToFire = fired;
					AiEnemyFire ();
				} else 
				{
					print ("Reducing Time");
					timeToFire -= Time.fixedDeltaTime;
				}
			}


			
	}
	 void Fire()
	{
			GameObject bullet = Instantiate (Bullet, bulletSpwanPoint.transform.position, Bullet.transform.rotation);
				bullet.GetComponent<Rigidbody> ().AddForce (Vector3.forward*60 , ForceMode.Impulse);
				print ("Fired");
	}

	void AiEnemyFire()
	{
			GameObject bullet = Instantiate (Bullet, bulletSpwanPoint.transform.position, Bullet.transform.rotation);
			// The offset is not normalized, so the impulse grows with distance: 10 units away with
			// speed 5 gives magnitude 50.
			Vector3 direction = PlayerPosition.transform.position - bulletSpwanPoint.transform.position;
				bullet.GetComponent<Rigidbody> ().AddForce (direction * speed , ForceMode.Impulse);
				print ("Fired");
	}


}
