using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Reads input every frame to run, jump, crouch and shoot, and keeps the lives count shown by the
/// four icons Live1 to Live4.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public float speed;
    private int vidas;
    private float movement;
    private bool isGrounded;

    private Rigidbody2D rb;
    public Transform feetPos;
    public float checkRadius;
    public LayerMask whatIsGround;
    public float jumpForce;
    public float timeToShoot;
    private float timeSinceLastShoot;

    private int jumps = 2;

    public GameObject Bullet;
    public GameObject BoostedBullet;
    private int BoostCounter = 1;

    private Quaternion characterRotation;

    private double timeSinceChangedColors = 0;
    private double changeColor = .15;
    [SerializeField] private Color color1ToTurnTo = Color.white;
    [SerializeField] private Color color2ToTurnTo = Color.white;

    public float key; // key counter
    public string Scene;

    private Renderer rend;

    private GameObject live1;
	private GameObject live2;
	private GameObject live3;
	private GameObject live4;

    // Start is called before the first frame update
    void Start()
    {
        // The game starts with three lives, which matches the three icons switched on below.
        vidas = 3;

        // GameObject.Find returns only active objects, so Live4 must be active in the scene at
        // load to be found before it is hidden.
        live1 = GameObject.Find("Live1");
		live2 = GameObject.Find("Live2");
		live3 = GameObject.Find("Live3");
		live4 = GameObject.Find("Live4");

		live1.SetActive(true);
		live2.SetActive(true);
		live3.SetActive(true);
		live4.SetActive(false);
        rb = GetComponent<Rigidbody2D>();
        characterRotation = transform.localRotation;
        // Starting the timer at the cooldown lets the first shot fire at once.
        timeSinceLastShoot = timeToShoot;
    }

    // Update is called once per frame
    void Update()
    {
        //Movimentação do Player
        movement = Input.GetAxisRaw("Horizontal");
        // Only the horizontal velocity is replaced here; the vertical part is kept so gravity and
        // jumps carry on.
        rb.velocity = new Vector2(movement * speed, rb.velocity.y);

        // Any lives value above 4 falls to the default case of the switch below, which hides every
        // icon.
        if(Input.GetKeyDown(KeyCode.Return)){ //Cheat, vidas infinitas
            vidas = 1000000;
            live1.SetActive(false);
			live2.SetActive(false);
			live3.SetActive(false);
            live4.SetActive(false);
        }

        timeSinceLastShoot += Time.deltaTime;

        if (Input.GetAxis("Vertical") < 0) //controla o size da caixa de colisão à medida que o jogador se move para baixo e a olhar para o chão fica mais pequena
        {
            // Holding down halves the collider height from 0.66 to 0.33 and keeps the width at
            // 0.5.
            gameObject.GetComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.33f);
        }
        else
        {
            gameObject.GetComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.66f);
        }

        //"encosta o gajo" para a esquerda
        if (Input.GetAxis("Horizontal") < 0){ 
            // With no horizontal input neither branch runs, so the hero keeps its last facing.
            characterRotation.y = 180f;
        }
        //"encosta o gajo" para a direita
        if (Input.GetAxis("Horizontal") > 0){ 
            characterRotation.y = 0f;
        }

        transform.localRotation = characterRotation;

        //Verifica se o player está nos pés do "gajo" para fazer o reset dos saltos, caso seja determinado que que está nos pés, quando não for verificado ele não recupera os saltos
        isGrounded = Physics2D.OverlapCircle(feetPos.position, checkRadius, whatIsGround); 
        // The jump count resets only while the feet circle overlaps a layer in whatIsGround.
        if (isGrounded)
        {
            jumps = 0;
        }

        //Move o jogador ao sitio onde esta em baixo quando o player faz um double jump
        if (jumps < 2)
        {
            if(Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Joystick1Button0))
            {   
                rb.velocity = Vector2.up * jumpForce;
                jumps++;
            }
        }

        //Spawna uma Boosted flower seed
        if (Input.GetKeyDown(KeyCode.Mouse1) || Input.GetKeyDown(KeyCode.Joystick1Button3))
        {
            // A boosted shot needs both the cooldown and at least one boost. It shares the timer
            // with normal seeds, so a normal click in the same frame is then refused.
            if (timeSinceLastShoot >= timeToShoot && BoostCounter > 0)
            {
                BoostCounter--;

                timeSinceLastShoot = 0;

                GameObject SpecialBulletClone = Instantiate(BoostedBullet); //spawna a boosted flower seed
                // The seed spawns one unit ahead along transform.right, which follows the facing.
                SpecialBulletClone.transform.position = transform.position + transform.right;

                if (Input.GetAxis("Vertical") > 0) //se o jogador estiver direcionado para cima, a boosted flower seed vai para cima
                {
                    SpecialBulletClone.GetComponent<SpecialBullet>().direction = transform.up;
                }
                else
                {
                    SpecialBulletClone.GetComponent<SpecialBullet>().direction = transform.right;
                }
            }
        }

        //Spawna a Flower Seed
        if (Input.GetKeyDown(KeyCode.Mouse0) || Input.GetKeyDown(KeyCode.Joystick1Button1))
        {
            //disparo
            if (timeSinceLastShoot >= timeToShoot)
            {
                timeSinceLastShoot = 0;

                GameObject BulletClone = Instantiate(Bullet); //spawna a flower seed
                BulletClone.transform.position = transform.position + transform.right;

                if (Input.GetAxis("Vertical") > 0) //se o jogador estiver direcionado para cima, a flower seed vai para cima
                {
                    BulletClone.GetComponent<SpecialBullet>().direction = transform.up;
                }
                else
                {
                    BulletClone.GetComponent<SpecialBullet>().direction = transform.right;
                }
            }
        }

        //Efeitos de deteção
        timeSinceChangedColors += Time.deltaTime; //começa a contar o tempo do jogador a mudar de cor, como um "contador" que conta desde a última vez que foi detetado por um inimigo

        // ChangeColor resets this timer, so after a hit color1 stays for at least changeColor
        // (0.15 s) before color2 comes back.
        if (timeSinceChangedColors >= changeColor)
        {
            ChangeColor(color2ToTurnTo);  // o "gajo" fica verde quando não está a ser detetado
        }
    }

    private void ChangeColor(Color colorToChange)
    {
        // Renderer.material gives this object its own material instance, so the tint affects only
        // this hero.
        rend = GetComponent<Renderer>();
        rend.material.color = colorToChange;
        timeSinceChangedColors = 0;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        
        if (collision.gameObject.tag == "Key")
        {
            // FindObjectOfType returns null when no such door exists, and the call then throws.
            FindObjectOfType<KeyDoor>().Door();
        }
        if (collision.gameObject.tag == "Key2")
        {
            FindObjectOfType<Door2>().Door();
        }
        if (collision.gameObject.tag == "Key3")
        {
            FindObjectOfType<Door3>().Door();
        }

        if (collision.gameObject.tag == "Boost")
        {
            // BoostCounter starts at 1, so one boosted shot is ready without any pickup.
            BoostCounter++; //Aumenta o numero de Boosts possiveis no jogAdor
        }

        if (collision.gameObject.tag == "DamagePlayer") 
        {
            vidas -= 1;
            ChangeColor(color1ToTurnTo);  // o "gajo" fica vermelho quando leva dano
        }
        if (collision.gameObject.tag == "InstantDeath")
        {
            vidas = 0;
        }

        if (collision.gameObject.tag == "Collectable")
        {
            vidas += 1;
        }

        // This switch runs on every collision, whatever the tag, and redraws the icons from the
        // current count.
        switch(vidas)
        {
            case 0:
                live1.SetActive(false);
                live2.SetActive(false);
                live3.SetActive(false);
                live4.SetActive(false);
                // Reaching zero reloads the scene named in Scene, which restarts the level.
                SceneManager.LoadScene(Scene);
                break;
            case 1:
                live1.SetActive(true);
                live2.SetActive(false);
                live3.SetActive(false);
                live4.SetActive(false);
                break;
            case 2:
                live1.SetActive(true);
                live2.SetActive(true);
                live3.SetActive(false);
                live4.SetActive(false);
                break;
            case 3:
                live1.SetActive(true);
                live2.SetActive(true);
                live3.SetActive(true);
                live4.SetActive(false);
                break;
            case 4:
                live1.SetActive(true);
                live2.SetActive(true);
                live3.SetActive(true);
                live4.SetActive(true);
                break;
            default:
                live1.SetActive(false);
                live2.SetActive(false);
                live3.SetActive(false);
                live4.SetActive(false);
                break;
        }
    }
}
