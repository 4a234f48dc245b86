using UnityEngine;

/// <summary>
/// Fires at the MoonFlower-tagged object while it is within area of zone.
/// </summary>
public class SpiderShoot : MonoBehaviour
{
    public Transform zone; // zona de deteção
    public Transform target;
    public GameObject bullet;
    public float area = 5; //tamanho da área, entra no zone que é a zona de deteção
    public float fireRate = 3000;
    public float shootingPower = 5;
    public float maxShootingDistance = 10;
    public float shootingTime = 3;// tempo de ataque

    public float timeSinceLastShot;

    // Start is called before the first frame update
    void Start()
    {
        // FindWithTag returns null when nothing carries the tag, and .transform then throws.
        target = GameObject.FindWithTag("MoonFlower").transform; // target irá ser a moonflower
    }

    // Update is called once per frame
    void Update()
    {
        // The distance is measured from zone, not from the spider, and a distance exactly equal to
        // area does not fire.
        if ((target.position - zone.position).magnitude < area) //se a diferença da posiçao do target e o zone for igual ou menor ao area o zone aplica os tiro na moonflower
        {
            SpiderFire(); // função responsável pelo comportamento aplicado ao aranha (neste caso os disparos)
        }
    }
    public void SpiderFire()
    {
        // The timer advances only while the target is in range, and it keeps its value when the
        // target leaves.
        timeSinceLastShot += Time.deltaTime;

        // criação dos tiros, direçao e velocidade
        if (timeSinceLastShot > shootingTime)
        {
            timeSinceLastShot = 0;
            // The z coordinate is dropped to 0.
            Vector3 spawnPos = new Vector3(transform.position.x, transform.position.y); //objeto da aranha que contém a bullet, a verde, é destruido quando apanha uma bullet da flor ou quando toca em espinhos
            GameObject bulletClone = Instantiate(bullet, spawnPos, Quaternion.identity);

            //direção
            Vector3 direction = Vector3.Normalize(target.position - bulletClone.transform.position);

            //velocidade
            bulletClone.GetComponent<Rigidbody2D>().velocity = direction * shootingPower;
        }
    }
}
