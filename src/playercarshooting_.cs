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

        // Needs a Rigidbody on the Bullet prefab, or AddForce throws.
        GameObject _bullet = Instantiate(Bullet, bulletSpwanPoint.transform.position, Bullet.transform.rotation);

        Vector3 _velocity = bulletSpwanPoint.transform.position - _bullet.transform.position;

        _bullet.GetComponent<Rigidbody>().AddForce(Vector3.forward * 60f, ForceMode.Impulse);

        print("Fired");
    }

    void AiEnemyFire()
    {

        GameObject _anotherbullet = Instantiate(Bullet, bulletSpwanPoint.transform.position, Bullet.transform.rotation);

       

        // Not normalized, so the impulse grows with distance: a player 10 units away with speed 5
        // gives an impulse of 50.
        Vector3 _velocity = PlayerPosition.transform.position - bulletSpwanPoint.transform.position;

        _anotherbullet.GetComponent<Rigidbody>().AddForce(_velocity * speed, ForceMode.Impulse);

        print("Fired");
    }
}
