/*
 * Keeps the running score and the game-over flag for the scene through one static instance. On
 * each scored pass it raises the difficulty by nudging the shared tuning values in ColumnPool and
 * Bird. Bird, Column and Dragon call into it; GameUI receives the game-over call and reads the
 * score for the record table.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameControl : MonoBehaviour {

	public static GameControl instance = null;

	public Text scoreText;									//UI текст
	public GameObject gameOvertext;							//UI текст
	public float scrollSpeed = -1.5f;
    public GameUI ui;

    public int score = 0;									//Счет
    public static int _score = 0;							//Счет который переходит между сценами

    public bool gameOver = false;							//Была ли проиграна игра
    public static bool AdverYes = false;					//Был ли использован дополнительный ресурс
    public static int plusLive = 0;							//Переменный для увеличения жизней
    
    private GameObject bird;								//Птица


    void Awake ()
	{
		// The instance stays on the first GameControl to wake, and any later copy destroys itself.
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
		}
	}


	void Start()
	{
		bird = GameObject.FindGameObjectWithTag("Player");  //Поиск птицы по тегу
        // _score is static, so unless GameUI.Restart zeroes it, a reloaded scene would continue
        // from the previous score.
        score = _score;                                     //Передача счета в локальную переменную
    }
	void Update () {
        scoreText.text = score.ToString();
        // While the game is frozen at timeScale 0, holding the left button resumes play only after
        // AdverYes has been set.
        if (Time.timeScale == 0 && AdverYes && Input.GetMouseButton(0))
        {
            Time.timeScale = 1;
        }
            

    }
	public void BirdScored ()								//Добавление счета
	{
		if (gameOver == true) {
			return;
		}
		// Each pass is worth 1 plus the difficulty pref, for example 2 on difficulty 1.
		score += 1+PlayerPrefs. GetInt ("GameDif", 0);		
		// Each pass trims spawn by 1/200 (1/220 from score 150) while it stays above 0.7, so 3
		// becomes 2.985. Speed grows by 1/200, then by 1/300 from score 100, so 1.5 becomes
		// 1.5075.
		if (ColumnPool.spawn > 0.7f)						//Частота заспавнов колонн
        {
            if (score < 150)
            {
                ColumnPool.spawn = ColumnPool.spawn - ColumnPool.spawn / 200;
            }
            else
            {
                ColumnPool.spawn = ColumnPool.spawn - ColumnPool.spawn / 220;
            }
		}
		if (score < 100)									//Скорость объектов
        {
			ColumnPool.speed = ColumnPool.speed + ColumnPool.speed / 200;  
		}
		else
		{
			ColumnPool.speed = ColumnPool.speed + ColumnPool.speed / 300;  
		}
        if (score > 60) {
            Bird.forceUp+= Bird.forceUp/200;
        }
        if (Bird.ForceDragon < 2)                           //Гравитация

        {
            Bird.ForceDragon += Bird.ForceDragon / 100;
        }
        _score = score;                                     //сохранения счета 
        Bird.scoreDragon++;                                 //Счетчик подобранных объектов которые начисляют жизни
        plusLive++;                                         //Счетчик для увелечения жихней
        // Every 50 passes restore one life, up to 3, with the pickup sound; at 3 lives the counter
        // still resets.
        if (plusLive >= 50)
        {
            plusLive = 0;
            if (Bird.live < 3)
            {
                Bird.live += 1;
                bird.GetComponent<Bird>().Plus();
            }

        }
    }
    public void NoAdvert()                                  
    {
        ui.LoadNewRecordUI();                               //Вызов окна рекорда
        // Scrolling objects stop and further passes score nothing once this flag is set.
        gameOver = true;                                    //Конец игры
    }
    public void BirdDied ()
	{
        ui.LoadNewRecordUI();                               //Вызов окна рекорда
        gameOver = true;                                    //Конец игры
    }

	public void ReloadColumnZone()
	{
		GetComponent<ColumnPool>().ReloadColumnsZone ();
	}
}
