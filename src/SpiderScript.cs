using UnityEngine;

/// <summary>
/// Loses health to seeds, and after each hit shows color1 for damagedTime before going back to
/// color2.
/// </summary>
public class SpiderScript : MonoBehaviour
{
    public int health = 3;

    public float damagedTime = .3f;
    public float timeSinceChangedColors;

    [SerializeField] private Color color1ToTurnTo = Color.white;
    [SerializeField] private Color color2ToTurnTo = Color.white;

    public Transform target;
    public float maxShootingDistance = 10;

    // flags
    private bool bulletHit;
    private bool recovered;

    private Renderer rend;


    // Start is called before the first frame update
    void Start()
    {
        // A true value selects color2, the resting colour, so the spider starts without the hit
        // tint.
        recovered = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (bulletHit)
        {
            // The timer runs only while bulletHit is set. A new hit during the flash does not
            // restart it.
            timeSinceChangedColors += Time.deltaTime; //apenas começa a contar o tempo quando a bullet colide

            // With damagedTime 0.3, the tint lasts until the first frame after 0.3 s.
            if(timeSinceChangedColors > damagedTime) //depois de voltar a ficar vermelho o "inimigo" fica disponivel para voltar a apanhar balas
            {
                timeSinceChangedColors = 0;
                recovered = true;
                bulletHit = false;
            }
            else
            {
                recovered = false;
            }
        }
 
        if (recovered)
        {
            ChangeColor(color2ToTurnTo);  // o inimigo fica verde quando não está a ser detetado
        }
        else
        {
            ChangeColor(color1ToTurnTo);  // o inimigo fica vermelho quando leva dano
        }
    }

    private void ChangeColor(Color colorToChange)
    {
        rend = GetComponent<Renderer>();
        rend.material.color = colorToChange;
        
    }

    void OnCollisionEnter2D(Collision2D collision) //na colisào o inimigo perde uma determinada quantidade de vida e muda de cor 
    {
        if (collision.gameObject.tag == "FlowerSeedBullet")
        {
            bulletHit = true;
            // A seed deals 1 and a boosted seed deals 3, so at the starting health of 3 one
            // boosted seed kills.
            TakeDamage(1);
        }
        if (collision.gameObject.tag == "BoostedBullet")
        {
            bulletHit = true;
            TakeDamage(3);
        }
    }

    public void TakeDamage(int damage)
    {
        health -= damage;
        // Using <= means any overkill also destroys the spider.
        if(health <= 0)
        {
            Die();
        }
    }
    private void Die()
    {
        Destroy(gameObject);
    }
}
