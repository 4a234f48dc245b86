using UnityEngine;

/// <summary>
/// Moves along direction at bulletSpeed units per second without physics, and is removed after 3 s
/// or on touching Ground.
/// </summary>
public class SpecialBullet : MonoBehaviour
{
    public float bulletSpeed;
    public Vector3 direction;
    // Start is called before the first frame update
    void Start()
    {
        // The string must match the method name Die.
        Invoke("Die", 3f);
    }

    // Update is called once per frame
    void Update()
    {
        transform.position += direction * bulletSpeed * Time.deltaTime; //bala constantemente 
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Ground") //se tocar no chão a funcao die é chamada para 
        {
            Die();
        }
    }
    public void Die(){
        Destroy(gameObject);
    }
}
