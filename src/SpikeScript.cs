using UnityEngine;

/// <summary>
/// On contact with MoonFlower, turns its collider off and shows color1 for damagedTime, then turns
/// the collider back on with color2.
/// </summary>
public class SpikeScript : MonoBehaviour
{

    public float damagedTime = .3f;
    public float timeSinceChangedColors;

    [SerializeField] private Color color1ToTurnTo = Color.white;
    [SerializeField] private Color color2ToTurnTo = Color.white;

    // flags
    private bool playerHit;
    private bool recovered;

    private Renderer rend;


    // Start is called before the first frame update
    void Start()
    {
        // A true value is the armed state: the collider is on and the colour is color2.
        recovered = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (playerHit)
        {
            timeSinceChangedColors += Time.deltaTime; //apenas começa a contar o tempo quando a bullet colide

            // Example: with damagedTime 0.3, the spike is off for just over 0.3 s after contact.
            if (timeSinceChangedColors > damagedTime) //depois de voltar a ficar vermelho o "inimigo" fica disponivel para voltar a apanhar balas
            {
                timeSinceChangedColors = 0;
                recovered = true;
                playerHit = false;
            }
            else
            {
                recovered = false;
            }
        }

        if (recovered)
        {
            ChangeColor(color2ToTurnTo);  // o inimigo fica verde quando não está a ser detetado
            gameObject.GetComponent<BoxCollider2D>().enabled = true;
        }
        else
        {
            ChangeColor(color1ToTurnTo);  // o inimigo fica vermelho quando leva dano
            // With the collider off, no further contact can register, so the hero passes through
            // until it is re-enabled.
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
        }
    }

    private void ChangeColor(Color colorToChange)
    {
        rend = GetComponent<Renderer>();
        rend.material.color = colorToChange;

    }

    void OnCollisionEnter2D(Collision2D collision) //// playerHit passa a true para nao ir de vermelho a verde imediatamente(e amarelo) 
    {
        if (collision.gameObject.tag == "MoonFlower")
        {
            playerHit = true;
        }
    }
}
