/*
 * Runs the in-game interface: sound toggle, pause, help window, life icons and the local top-ten
 * table. Records live in PlayerPrefs as ten name and score slots per difficulty; LoadRecord copies
 * them into recordName and recordScore, and SaveRecord writes them back. At game over GameControl
 * calls LoadNewRecordUI, which either opens name entry or jumps straight to the table;
 * SavePlayerRecord then inserts the entry and redraws. Restart reloads the scene and resets the
 * static state that Bird, GameControl and ColumnPool keep across loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameUI : MonoBehaviour
{
    public Bird player;
    public GameObject recordUI;                         //Рекорд таблица
    public GameObject newRecordUI;                      //Ввод нового рекорда

    public List<string> recordName;                     //Сохранение имени с ревордом для записи в плеер префс
    public List<int> recordScore;                       //Сохранение счета с ревордом для записи в плеер префс
    public GameControl game;                            

    public InputField inputName;                            
    private int recordPlace;                            //Номер рекорда из таблицы в который вписывается новый
    public string currPlayerName;                
    public Text recordTable;                            //UI для рекордов

    public List<Text> recordsName;                      //UI для имен рекордов
    public List<Text> recordsPoints;                    //UI для счета рекордов
    public List<Image> difButtons;                      //кнопки сложностей

    public Text EndScore;                               //UI для окна конца
    public AudioSource gameMusic;                       //проигрыватель музыки
    /// <summary>
    /// Set once a score has been offered for entry; only Start clears it, and Start runs again
    /// after Restart reloads the scene.
    /// </summary>
    public bool sessionRecord;                          //Был ли уже вставлен счет за данную сессию

    public Button bt;                                   //Кнопка "Продолжить с потерей жизни"

    private float time;                                 //Время для включения и выключения мерцания с потерей жизни
    /// <summary>
    /// True for two seconds after a life is lost, which holds the icon refresh in Update so the
    /// flash animation can play.
    /// </summary>
    public bool minuslive = false;

    public GameObject helpTextObj;                      //Текст с подсказкой

    public GameObject pause;                            //Кнопка паузы
    private GameObject pl;                              //Ссылка на птицу
    public GameObject on;
    public GameObject off;
    public GameObject cam;
    public GameObject pauseMenu;

    public GameObject[] Lives;                          //Объекты UI жизни

    public GameObject  Info;                            //Окно помощи

    void Awake()
    {
      
    }
    // Start is called before the first frame update
    void Start()
    {
        // Forces the key-or-click control scheme on every scene start; Bird reads this pref in
        // ChangeControl.
        PlayerPrefs.SetInt("ControlType", 3);
        sessionRecord = false;                           //Обнуление переменной
        LoadRecord();                                   //Загрузка рекорда

        helpTextObj.SetActive(true);                     //Включение подсказки
        // WaitForSeconds uses scaled time, so a pause during the first three seconds delays hiding
        // the hint.
        StartCoroutine(CloseHelpText());                //То сколько будет показываться подсказка

        minuslive = false;
    }

    // Update is called once per frame
    void Update()
    {
        pl = GameObject.FindGameObjectWithTag("Player");
        
        // Sound pref 1 means muted here. This is reapplied every frame, and the player is looked
        // up anew each time because it may already be destroyed.
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            if (pl != null)                      
            {
                pl.GetComponent<AudioSource>().enabled = false;
            }
          
            cam.GetComponent<AudioSource>().enabled = false;
            on.SetActive(false);
            off.SetActive(true);
        }
        else
        {
            if (pl != null)                    
            {
                pl.GetComponent<AudioSource>().enabled = true;
            }
            cam.GetComponent<AudioSource>().enabled = true;
            on.SetActive(true);
            off.SetActive(false);
        }
        
        // A click or key outside ClickBT-marked UI closes help and the pause menu; Bird's own
        // handler sets timeScale back to 1 on the same input.
        if ((Input.GetMouseButtonDown (0) || Input.anyKeyDown)){
			if(!ClickBT.on)
			{
				Info.SetActive(false);			//Выключение окна помощи
				pauseMenu.SetActive(false);
				pause.SetActive(true);
			}
        }




        //Все что ниже это мерцание жизни и показ их
        //-----------------------------------------------------
        if (minuslive == true)
        {
            time += Time.deltaTime;
            if (time >= 2)
            {
                minuslive = false;
                time = 0;
            }
        }
        // Once no flash is running, the icons up to Bird.live are shown in full white and their
        // animations stopped, resetting whatever the flash left behind.
        if (Bird.live == 3  && minuslive == false)
        {
            
            Lives[0].SetActive(true);
            Lives[1].SetActive(true);
            Lives[2].SetActive(true);

            Lives[0].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);       //Возврат цвета жизни в нормальное состояние
            Lives[1].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);       //Возврат цвета жизни в нормальное состояние
            Lives[2].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);       //Возврат цвета жизни в нормальное состояние

            Lives [0].GetComponent<Animation> ().Stop ();
			Lives [1].GetComponent<Animation> ().Stop ();
			Lives [2].GetComponent<Animation> ().Stop ();

        }
        if (Bird.live == 2 && minuslive == false)
        {
            Lives [0].SetActive (true);
            Lives [1].SetActive (true);
            Lives [2].SetActive (false);
            Lives[0].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            Lives[1].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            Lives [0].GetComponent<Animation> ().Stop ();
            Lives [1].GetComponent<Animation> ().Stop ();
        }
        if (Bird.live == 1 && minuslive == false)
        {
            Lives [0].SetActive (true);
            Lives [1].SetActive (false);
            Lives [2].SetActive (false);
            Lives[0].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            Lives [0].GetComponent<Animation> ().Stop ();
        }
        // A life count above 3 matches no branch and leaves the icons as they were.
        if (Bird.live == 0 && minuslive == false)
        {
            Lives [0].SetActive (false);
            Lives [1].SetActive (false);
            Lives [2].SetActive (false);
        }
        //-----------------------------------------------------


    } 

    public void Sound()                     //Нажатие кнопки выключения и включения звука
    {
        // Flips the pref and the two buttons together; Update would also correct the buttons on
        // the next frame.
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            PlayerPrefs.SetInt("Sound",0);
        }
        else
        {
            PlayerPrefs.SetInt("Sound", 1);
        }
        on.SetActive(!on.activeSelf);
        off.SetActive(!off.activeSelf);

    }

    public void Pause()                     //Пауза в игре
    {
        // Freezes physics and scaled timers, but input still arrives: the next flap, or a held
        // click when AdverYes is set, resumes play.
        Time.timeScale = 0;
        pause.SetActive(false);
        pauseMenu.SetActive(true);
    }

	public void live()  //Мерцание кол-ва жизни
	{
		// Runs after Bird.live has been decremented, so the index is the icon just lost; Bird only
		// calls this while live is not zero.
		Lives [Bird.live].GetComponent<Animation> ().Play ();
		minuslive = true;
	}

    public void Exit()                      //Выход из программы
    {
        Application.Quit();
    }

    public void LoadRecord()                //Загрузка рекорда из плеер префс
    {
        recordName.Clear();
        recordScore.Clear();

        // Difficulty 0 uses the recordName and recordCount keys, and any other value uses the Hard
        // keys. Missing slots read as "-" and 0, so a fresh table holds ten zero scores.
        if (PlayerPrefs.GetInt("GameDif", 0) == 0)
        {
            for (int i = 0; i < 10; i++)
            {
                recordName.Add(PlayerPrefs.GetString("recordName" + i, "-"));
            	recordScore.Add(PlayerPrefs.GetInt("recordCount" + i, 0));
            }
        }
        else
        {
            for (int i = 0; i < 10; i++)
            {
                recordName.Add(PlayerPrefs.GetString("recordNameHard" + i, "-"));
                recordScore.Add(PlayerPrefs.GetInt("recordCountHard" + i, 0));
            }
        }
    }
    
    public void SaveRecord()                    //Сохранение рекорда в плеер префс
    {
        if (PlayerPrefs.GetInt("GameDif", 0) == 0)          //В зависимости от сложности
        {
            // Writes only the first ten entries, so after an insert the eleventh, the score pushed
            // off the bottom, is dropped from storage.
            for (int i = 0; i < 10; i++)
            {
                PlayerPrefs.SetString("recordName" + i, recordName[i]);
            	PlayerPrefs.SetInt("recordCount" + i, recordScore[i]);
            }
        }
        else
        {
            for (int i = 0; i < 10; i++)
            {
                PlayerPrefs.SetString("recordNameHard" + i, recordName[i]);
                PlayerPrefs.SetInt("recordCountHard" + i, recordScore[i]);
            }
        }
    }

    public void LoadNewRecordUI()
    {
        // Guarded so that a second game-over call in the same session, such as from both Bird and
        // Dragon, does not reopen name entry.
        if (sessionRecord == false)
        {
            bool hasRecord = false;

            // Picks the first slot whose score is strictly lower. With a table of 50, 40, 30 and a
            // score of 45, recordPlace is 1. A tie goes below the existing entry, and a score of 0
            // never qualifies.
            for (int i = 0; i < 10; i++)
            {
                //Проверка все ли рекорды заполнены или счет таблицы больше чем нижнего
                if (game.score > recordScore[i])                    //если имеются рекорды то проверяет на возможность добавления счета в таблицу
                {
                    hasRecord = true;
                    recordPlace = i;                                //выбор места куда вставлять новый рекорд
                    break;
                }
            }

            if (hasRecord == true)                                  //Если есть рекорды то включает окно для записи буквы нового рекорда
            {
                newRecordUI.SetActive(true);
                EndScore.text = game.score.ToString();
                sessionRecord = true;                               //Обнуления true только в старте и ресете
            }
            else
            {
                // Without a qualifying score, the table for the current difficulty is shown at
                // once; the pref is rewritten with its own value.
                ChangeRecordDif(PlayerPrefs.GetInt("GameDif", 0));  //Если рекордов не имеется то он берет рекорды и включает сложность по которой играл
            }
        }
    }
    public void SavePlayerRecord()                                  //Кнопка сохранения рекорда
    {
        currPlayerName = inputName.text;                            //Чтение того что написанно в UI кнопке для ввода
        // Inserting shifts later entries down and leaves eleven items in memory until the next
        // LoadRecord; an empty name field is stored as it is.
        recordName.Insert(recordPlace, currPlayerName);             //Вставка и забивка счета в конкретное место и сдвиг
        recordScore.Insert(recordPlace, game.score);                

        SaveRecord();                                               //Сохранение рекорда
        newRecordUI.SetActive(false);                               //Выключение UI
        
        LoadRecordTable();                                          //Загрузка таблицы
    }

    public void ChangeRecordDif(int newDif)                         //Кнопка для измения сложности 
    {
        newRecordUI.SetActive(false);
        // Changing difficulty here also changes the points per pass in GameControl.BirdScored for
        // the next game.
        PlayerPrefs.SetInt("GameDif", newDif);                      //Замна в плеер префс
        
        LoadRecord();                                               //Загрузка рекорда из плеер префс
        LoadRecordTable();                                          //Загрузка таблицы
    }

    public void LoadRecordTable()                                       //Загрузка таблицы в UI
    {
        recordUI.SetActive(true);
        for (int i = 0; i < 10; i++)
        {
            // Needs ten Text entries in each list; items beyond the tenth are never displayed.
            recordsName[i].text = recordName[i];
            recordsPoints[i].text = recordScore[i].ToString();
        }    
    }

    public void Restart()                                               // Перезапуск сцены
    {
        // The scene load completes after this frame, so the static resets below still land before
        // the new scene's Start methods run. A scene load does not reset statics, so each one must
        // be restored here to its starting value.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex); 
        GameControl.AdverYes = false;
        Bird.live = 3;
        Bird.scoreDragon = 0;
        Bird.countDragon = 1;
        ColumnPool.speed = 1.5f;                                        //Перезапись скорости колонн
        ColumnPool.spawn = 3f;
        GameControl._score = 0;
        GameControl.plusLive = 0;
        Bird.ForceDragon = 0.5f;
        Bird.forceUp = 280f;

    }

    public IEnumerator CloseHelpText()                                    //Выкл подсказки
    {
        yield return new WaitForSeconds(3);
        helpTextObj.SetActive(false);
    }

    public void BtInfo()                    //Вкл помощи
    {
        Info.SetActive(true);
    }
}
