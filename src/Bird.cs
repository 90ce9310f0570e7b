/*
 * Drives the lead dragon: maps the stored control scheme to vertical force, grows a flock of
 * followers as obstacles are passed, and handles hits. Lives, follower count and physics tuning
 * are static fields shared with GameControl, Dragon and GameUI, so they survive a scene reload
 * until GameUI.Restart resets them. A hit costs a life and flashes its icon through GameUI. At
 * zero lives, control passes to GameControl.BirdDied.
 */
using UnityEngine;

public class Bird : MonoBehaviour {
	public float upForce;					//Upward force of the "flap".
	public bool isDead = false;				//Has the player collided with a wall?
	private Animator anim;					//Reference to the Animator component.
    public Rigidbody2D rb2d;				//Holds a reference to the Rigidbody2D component of the bird.
	public static int live = 3;             //Кол-во жизней
	public static int countDragon = 1; 		//Кол-во драконов       

    public bool let;                        //Переменная для замедления падения после нажатия кнопки
    public Rigidbody2D[] rb;

    public enum ControlType
    {
        MouseClick,
        MouseY,
        MouseX,
        ChoosenKey
    }
    public ControlType controlType;

    public int mouseInversion; //inverted mouse moving or not

    /// <summary>
    /// Follower slots are reached up to index 3, so both arrays need at least four entries.
    /// </summary>
    public GameObject[] Dragon;             //Массив драконов2 (С коллайдерами)
    public GameObject[] Dragon2;            //Массив драконов1 (Те что не нужно вкл)
    public GameObject[] go;                 //Для объекта огня. Анимация уменьшения
    /// <summary>
    /// GameControl.BirdScored counts this up; at 20 it adds a dragon and starts again from zero.
    /// </summary>
    public static int scoreDragon=0;        //Кол-во объектов за которые начисляется +1 дракон 
    /// <summary>
    /// Gravity scale for rb2d; BirdScored adds 1% per pass while it is below 2, so 0.5 becomes
    /// 0.505.
    /// </summary>
    public static float ForceDragon=0.5f;
    /// <summary>
    /// Scales upForce on each flap; once the score is past 60, every pass adds 1/200, so 280
    /// becomes 281.4.
    /// </summary>
    public static float forceUp=280f;
    public AudioClip[] clip;
    private AudioSource audio;
    public float time = 0;
    [SerializeField] private GameUI ui;




    void Start () 
	{    
        mouseInversion = PlayerPrefs.GetInt("MouseInversion", 1);
        rb2d = GetComponent<Rigidbody2D>();
        ChangeControl();

        audio = gameObject.GetComponent<AudioSource>();
    }
    void Update()
	{

	    // In the click and key modes gravity is rewritten every frame, so it follows ForceDragon as
	    // that value rises; the mouse-axis modes keep the zero that ChangeControl set.
	    if (controlType == ControlType.MouseClick || controlType == ControlType.ChoosenKey) {
	    	rb2d.gravityScale = ForceDragon;                //Гравитация
	    }
		// No input is read once the dragon is dead or while the pointer is over UI that carries
		// ClickBT.
		if (!isDead && !ClickBT.on) {  
		 	if (controlType == ControlType.MouseClick || controlType == ControlType.ChoosenKey)
		 	{
                if (Input.GetMouseButtonDown(0) || Input.anyKeyDown) {
                    rb2d.velocity = Vector2.zero; //Manages the falling down speed before adding the flap force.
                    rb2d.AddForce(new Vector2(0, upForce * forceUp));
                    let = true;
                    // Any flap also lifts a pause set by GameUI.Pause.
                    Time.timeScale = 1;
                }


                if (let == true)
                {
                    // For 0.4 seconds after a flap the go bodies fall at gravity scale 3, then
                    // they are held at 0 until the next flap.
                    for (int i = 0; i < go.Length; i++)
                    {
                        go[i].GetComponent<Rigidbody2D>().gravityScale = 3;
                    }
                    time += Time.deltaTime;                     //Замедление
                    if (time > 0.4f)
                    {
                        for (int i = 0; i < go.Length; i++)
                        {
                            go[i].GetComponent<Rigidbody2D>().gravityScale = 0;
                        }
                        let = false;
                        time = 0;
                    }
                }                
            }
            else if (controlType == ControlType.MouseY)
            {
                // The axis delta is multiplied by 15 and by the MouseInversion pref (default 1),
                // so a negative stored value reverses the direction.
                rb2d.AddForce(new Vector2(0, Input.GetAxis("Mouse Y") * 15 * PlayerPrefs.GetInt("MouseInversion", 1)));
            }
            else
            {
                rb2d.AddForce(new Vector2(0, Input.GetAxis("Mouse X") * 15 * PlayerPrefs.GetInt("MouseInversion", 1)));

            }



            //Добавление драконов в зависимости от кол-ва объектов пройденных и сброс счетчика
            if (scoreDragon >= 20 && countDragon<5)             
			{
				// There are at most five dragons; going from 1 to 2 plays the growth animation on
				// Dragon2[0].
				Plus();
				countDragon++;
                scoreDragon = 0;
                if (countDragon > 1)                            //Вкл анимацию роста
                {
                    Dragon2[countDragon - 2].GetComponent<Animation>().Play();
                }
            }

            //Вкл нужное кол-во драконов
            for (int i = 0; i < countDragon-1; i++)             
            {
                // Trace for countDragon 3: Dragon[0] and Dragon[1] are enabled here, only
                // Dragon2[3] is disabled below, and Dragon2[1] is enabled last.
                Dragon[i].SetActive(true);
            }

            //Выкл драконов которые не нужны
            for (int i = 3; i > countDragon-1; i--)             
            {
                Dragon2[i].SetActive(false);
            }
            
            //Включение анимации ХОДЬБЫ
            if (countDragon > 1)                            
            {
                Dragon2[countDragon - 2].SetActive(true);
            }

        }
	}
	//Триггер столкновения с препятствием
	void OnTriggerEnter2D(Collider2D other)
	{
		// Once the dragon is dead, nothing it touches in the three seconds before it is destroyed
		// counts again.
		if (isDead) {
			return;
		}
		if (other.tag == "Dead") {
			live--;                                                 //Уменьшение кол-ва жизней
			Dead();                                                 //Звук смерти
			// Disabling the obstacle's collider stops it from taking a second life while the
			// dragon is still inside it.
			other.enabled = false;                                  //Отключения триггера столновения с колонной чтоб оно не искрило
		}
		if (other.tag == "Scenery") {
			live = 0;                                               //Моментальная смерть после столкновения с землей
			Dead();                                                 //Звук смерти                                         
		}

		// Obstacle hits and ground contact both reach this check, so they end the run the same
		// way.
		if (live <= 0) {
      
			for (int i = 0; i < Dragon.Length; i++) {
				Dragon [i].GetComponent<PolygonCollider2D> ().isTrigger=false;              //Отключения триггера столновения с колонной чтоб оно не искрило                     
			}
			Destroy (gameObject, 3);                                                        //Смерть спустя 3 секунды после столкновения
			rb2d.velocity = Vector2.zero;                                                   //Остановить анимацию движения дракона
			// Stops Update from reading input, and further hits from counting, during the three
			// seconds before the object is destroyed.
			isDead = true;
			GameControl.instance.BirdDied ();                                               //Вызов смерти
		}
	}
	public void Plus()                                                                      //Звук подбора объекта
	{
		// GameUI enables or disables this AudioSource every frame from the Sound pref.
		if (gameObject.GetComponent<AudioSource>().enabled )
		{
			audio.clip = clip[0];
			audio.Play();
		}
	}
	public void Dead()                                                                      //Звук смерти или удара
	{
		// GameUI.live indexes Lives by the current count, so a drop from 3 to 2 flashes Lives[2],
		// the icon just lost.
		if (live != 0)
		{
			ui.live ();
		}
		if (gameObject.GetComponent<AudioSource>().enabled)                                                	//включен ли звук
		{
			audio.clip = clip[1];
			audio.Play();
		}
	}

    public void ChangeControl()
    {
        // Pref values 0 to 3 follow enum order; any other value leaves controlType unchanged.
        switch (PlayerPrefs.GetInt("ControlType", 0))
        {
            case 0:
                controlType = ControlType.MouseClick;
                break;
            case 1:
                controlType = ControlType.MouseY;
                break;
            case 2:
                controlType = ControlType.MouseX;
                break;
            case 3:
                controlType = ControlType.ChoosenKey;
                break;
        }

        if (controlType == ControlType.MouseX || controlType == ControlType.MouseY)
        {
            rb2d.gravityScale = 0;
        } else
        {
            rb2d.gravityScale = 0.5f;
        }
    }
}
