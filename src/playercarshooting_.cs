/*
 * Spawns copies of the Bullet prefab at bulletSpwanPoint and launches them with physics impulses;
 * the public fireplayer entry aims each shot at PlayerPosition.
 */
using UnityEngine;

public class playercarshooting_ : MonoBehaviour
{
    public GameObject Bullet;

    public GameObject PlayerPosition;

    public Transform bulletSpwanPoint;
    public float timeToFire = 1f;
    public float speed = 5f;
    public bool isFiring;

    public float fired = 2f;



    void OnEnable()
    {
    }


    public void fireplayer()
    {
        AiEnemyFire();
    }
    void FixedUpdate()
    {
    }
    void Fire()
    {

        GameObject bullet = Instantiate(Bullet, bulletSpwanPoint.transform.position, Bullet.transform.rotation);

        // Pushes along world +Z with a fixed impulse, ignoring speed.
        bullet.GetComponent<Rigidbody>().AddForce(Vector3.forward * 60f, ForceMode.Impulse);

        print("Fired");
    }

    void AiEnemyFire()
    {

        GameObject bullet = Instantiate(Bullet, bulletSpwanPoint.transform.position, Bullet.transform.rotation);

       

        // The direction is not normalized, so the impulse grows with distance: a target 10 units
        // away with speed 5 gets an impulse of 50.
        Vector3 direction = PlayerPosition.transform.position - bulletSpwanPoint.transform.position;

        bullet.GetComponent<Rigidbody>().AddForce(direction * speed, ForceMode.Impulse);

        print("Fired");
    }
}
