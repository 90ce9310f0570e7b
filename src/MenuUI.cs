/*
 * Runs a main menu that switches panels, cycles control and difficulty settings stored in
 * PlayerPrefs, and shows a fifteen-row high score table. The "GameDif" value picks which record
 * keys are read or written: the plain keys for 0 and the keys with a "Hard" suffix otherwise.
 * LoadRecord fills recordName and recordScore, which LoadRecordsTable and SaveRecord then index
 * from 0 to 14, so it must run before them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuUI : MonoBehaviour
{
    public List<GameObject> allUI;
    public Text controlInfo;
    public List<string> controlName;
    public List<string> recordName;
    public List<string> difNames;
    public List<int> recordScore;
    public Text difInfo;
    public GameObject autorsWindow;
    public List<Text> recordsName;
    public List<Text> recordsPoints;
    public List<Image> difButtons;
    /// <summary>
    /// Starts outside the 0 to 3 cycle, so the first ChangeControl call sets it to 0.
    /// </summary>
    private int controlType = 4; 
    /// <summary>
    /// Only ChangeDif reads or writes this, and it is not loaded from PlayerPrefs, so it can differ
    /// from the stored "GameDif" value.
    /// </summary>
    private int gameDif = 1;

    void Start()
    {
        LoadRecord();
    }
     
    void Update()
    {

    }

    public void OpenOptions(GameObject openUI)
    {
        CloseAll(); 
        openUI.SetActive(true);
    }

    public void CloseAll()
    {
        for(int x = 0; x < allUI.Count;x++)
        {
            allUI[x].SetActive(false);
        }
    }

    public void ChangeControl()
    {
        // Cycles 0, 1, 2, 3, 0, so controlName needs at least four entries.
        if(controlType < 3)
        {
            controlType++;
        }
        else
        {
            controlType = 0;
        }
        controlInfo.text = "Тип управления: " + controlName[controlType];
        PlayerPrefs.SetInt("ControlType", controlType);
    }

    public void ChangeDif()
    {
        // Toggles between 0 and 1, so from the starting value 1 the first call gives 0.
        if (gameDif < 1)
        {
            gameDif++;
        }
        else
        {
            gameDif = 0;
        }

        difInfo.text = difNames[gameDif];
        PlayerPrefs.SetInt("GameDif", gameDif);
        // Refreshes the in-memory records for the new difficulty but does not update the table
        // texts.
        LoadRecord();
    }
    public void StartBear()
    {
        SceneManager.LoadScene("BearGame");
    }

    public void LoadRecord()
    {
        // Both lists are cleared and refilled with exactly 15 entries, using "-" and 0 for slots
        // that were never saved.
        recordName.Clear();
        recordScore.Clear();

        if(PlayerPrefs.GetInt("GameDif",0) == 0)
        {
            for (int x = 0; x < 15; x++)
            {
                recordName.Add(PlayerPrefs.GetString("recordName"+x, "-"));
                recordScore.Add(PlayerPrefs.GetInt("recordCount"+x, 0));
            }
        }
        else
        {
            for (int x = 0; x < 15; x++)
            {
                recordName.Add(PlayerPrefs.GetString("recordNameHard" + x, "-"));
                recordScore.Add(PlayerPrefs.GetInt("recordCountHard" + x, 0));
            }
        }
        
    }

    public void SaveRecord()
    {
        // Uses the key set that the current "GameDif" selects, and both lists must hold at least
        // 15 entries.
        if (PlayerPrefs.GetInt("GameDif", 0) == 0)
        {
            for (int x = 0; x < 15; x++)
            {
                 PlayerPrefs.SetString("recordName" + x, recordName[x]);
                 PlayerPrefs.SetInt("recordCount" + x, recordScore[x]);
            }
        }
        else
        {
            for (int x = 0; x < 15; x++)
            {
                PlayerPrefs.SetString("recordNameHard" + x, recordName[x]);
                PlayerPrefs.SetInt("recordCountHard" + x, recordScore[x]);
            }
        }
        
    }

    public void ClearRecords()
    {
        // Resets both tables, then switches to difficulty 0 so the table shows the cleared values.
        for (int x = 0; x < 15; x++)
        {
            PlayerPrefs.SetString("recordName" + x, "-");
            PlayerPrefs.SetInt("recordCount" + x, 0);
            PlayerPrefs.SetString("recordNameHard" + x, "-");
            PlayerPrefs.SetInt("recordCountHard" + x, 0);
        }
        ChangeRecordDif(0);
    }

    public void ChangeRecordDif(int newDif)
    {
        PlayerPrefs.SetInt("GameDif", newDif);

        // The button whose index equals newDif turns white and the others gray, so the difButtons
        // order must match the difficulty values.
        for (int x = 0; x < difButtons.Count; x++)
        {
            if (newDif == x)
            {
                difButtons[x].color = Color.white;
            }
            else
            {
                difButtons[x].color = Color.gray;
            }
        }
        LoadRecord();
        LoadRecordsTable();
    }

    public void LoadRecordsTable()
    {
        // recordsName and recordsPoints each need at least 15 entries.
        for (int x = 0; x < 15;x++)
        {
            recordsName[x].text = recordName[x];
            recordsPoints[x].text = recordScore[x].ToString();
        }
    }
    public void OpenAutors()
    {
        autorsWindow.SetActive(true);
    }
    public void CloseAutors()
    {
        autorsWindow.SetActive(false);
    }
    public void QuitGame()
    {
        // Saves the records before the application quits.
        SaveRecord();
        Application.Quit();
    }
}
