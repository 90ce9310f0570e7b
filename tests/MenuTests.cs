// The Menu scene's jobs: panels, settings, records and the way into the game.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void OpenOptionsShowsOnePanelAndTheAuthorsWindowOpensAndCloses()
    {
        // The argument names the panel to open; the main menu and the options panel both hide.
        Run("press MenuUI.OpenOptions Records");
        Assert.True(Find("Records").activeSelf);
        Assert.False(Find("MainMenu").activeSelf || Find("Options").activeSelf);
        Run("press MenuUI.OpenAutors");
        Assert.True(Find("Authors").activeSelf);
        Run("press MenuUI.CloseAutors");
        Assert.False(Find("Authors").activeSelf);
    }

    [Fact]
    public void TheControlTypeCyclesAndTheDifficultyToggles()
    {
        MenuUI menu = Find("Canvas").GetComponent<MenuUI>();
        // The first press gives 0, so ControlType starts at something else. The value then goes 1,
        // 2, 3 and wraps back to 0, and the label follows it.
        foreach (int type in new[] { 0, 1, 2, 3, 0 })
        {
            Run("press MenuUI.ChangeControl");
            Assert.Equal(type, PlayerPrefs.GetInt("ControlType"));
            Assert.Equal("Тип управления: " + menu.controlName[type], TextOf("ControlInfo"));
        }
        // The difficulty likewise becomes 0 on the first press and then toggles between 1 and 0.
        foreach (int dif in new[] { 0, 1, 0 })
        {
            Run("press MenuUI.ChangeDif");
            Assert.Equal(dif, PlayerPrefs.GetInt("GameDif"));
            Assert.Equal(menu.difNames[dif], TextOf("DifInfo"));
        }
    }

    [Fact]
    public void TheRecordTableFollowsTheChosenDifficultyAndClears()
    {
        PlayerPrefs.SetString("recordNameHard0", "Ann");
        PlayerPrefs.SetInt("recordCountHard0", 70);
        // Choosing hard shows its table and greys the Normal button. ClearRecords empties the
        // table to "-" and 0, sets GameDif back to 0 and makes Normal white again.
        Run("press MenuUI.ChangeRecordDif 1");
        Assert.Equal("Ann", TextOf("Name1"));
        Assert.Equal("70", TextOf("Points1"));
        Assert.Equal(Color.gray, Find("Normal").GetComponent<Image>().color);
        Assert.Equal(Color.white, Find("Hard").GetComponent<Image>().color);
        Run("press MenuUI.ClearRecords");
        Assert.Equal("-", TextOf("Name1"));
        Assert.Equal(0, PlayerPrefs.GetInt("recordCountHard0", -1));
        Assert.Equal(0, PlayerPrefs.GetInt("GameDif", -1));
        Assert.Equal(Color.white, Find("Normal").GetComponent<Image>().color);
    }

    [Fact]
    public void QuitGameSavesTheTableOfTheChosenDifficultyAndQuits()
    {
        PlayerPrefs.SetString("recordNameHard0", "Ann");
        // Two presses make GameDif 0 and then 1, so the hard table is saved. Its slot 14 is filled
        // with "-", so the table holds 15 slots.
        Run("press MenuUI.ChangeDif", "press MenuUI.ChangeDif", "press MenuUI.QuitGame");
        Assert.Equal("Ann", PlayerPrefs.GetString("recordNameHard0"));
        Assert.Equal("-", PlayerPrefs.GetString("recordNameHard14"));
        Assert.True(Runtime.quit);
    }

    [Fact]
    public void StartBearLoadsTheGameScene()
    {
        Run("press MenuUI.StartBear");
        // The game scene is build index 1, and a lead bird exists as soon as it loads.
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(Lead);
    }
}
