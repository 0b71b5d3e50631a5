/*
 * Singleton that keeps the player's level progress under the PlayerPrefs key "key_Level" and
 * switches the UI panels and the active level Home to match the GameState. Awake loads the
 * progress. Start then shows the intro when progress is 0 and starts the game otherwise.
 * FinishedIntro and GameFinished each raise progress by one and save it. RloadLevel and NextLevel
 * both reload scene 0, so Awake reads the saved progress again and brings up the next level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    private static GameManager instance = null;
    public static GameManager Instance => instance;
    /// <summary>
    /// PlayerMovement reads this every frame and only acts while it is Level1, Level2 or Level3.
    /// </summary>
    public GameState gameState { get; private set; }

    /// <summary>
    /// 0 means the intro has not been finished yet; values 1 to 3 select the Home at index progress
    /// minus one.
    /// </summary>
    private int currentLevelProgress;
    
    //For Controlling Visibility
    public Home[] levelHolders;
    public GameObject introPanel;
    public GameObject gamePanel;
    public GameObject gameOverPanel;
    public GameObject gameFinishedPanel;
    
    //Starting Instance In Awake Function
    private void Awake()
    {
        // A later duplicate destroys its own GameObject, so the first instance stays the one
        // reachable through Instance.
        if(instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this;

        currentLevelProgress = PlayerPrefs.GetInt("key_Level", 0);
        
        //Restart From Level 1 Once Game Finished Level 3
        if(currentLevelProgress > levelHolders.Length)
        {
            // With three level holders, the value 4 saved after Level 3 is finished resets to 0,
            // so the next run shows the intro again.
            currentLevelProgress = 0;
        }
    }
    //Called For Starting Intro / Game
    private void Start()
    {
        if(currentLevelProgress ==0)
        {
            StartIntro();
            
        }
        else
        {
            StartGame();
        }
    }
    //Functions
    //For Starting Intro
    private void StartIntro()
    {
        gameState = GameState.Intro;
        
        gameOverPanel.SetActive(false);
        gamePanel.SetActive(false);
        introPanel.SetActive(true);
        gameFinishedPanel.SetActive(false);
    }
    
    public void FinishedIntro()
    {
        // This only acts from the Intro state, so extra calls cannot raise progress more than
        // once.
        if(gameState != GameState.Intro)
        {
            return;
        }
            currentLevelProgress++;
            PlayerPrefs.SetInt("key_Level", currentLevelProgress);
            
            StartGame();
    }
    
    public void StartGame()
    {
        gameOverPanel.SetActive(false);
        gamePanel.SetActive(true);
        introPanel.SetActive(false);
        gameFinishedPanel.SetActive(false);

        // Start Game With Respective GameState
        if(currentLevelProgress ==1)
        {
            gameState = GameState.Level1;
        }
        else if(currentLevelProgress ==2)
        {
            gameState = GameState.Level2;
        }
        else if(currentLevelProgress ==3)
        {
            gameState = GameState.Level3;
        }
        
        
        // Progress 2 picks levelHolders[1], and the loop below enables only that holder and hides
        // the rest.
        currentHome = levelHolders[currentLevelProgress - 1];
        
        //  Activating Respective Home
        for(int i = 0; i < levelHolders.Length; i++)
        {
            levelHolders[i].gameObject.SetActive(i == currentLevelProgress - 1);
        }

    }
   
    public void GameOver()
    {
        // Once the game is over, repeated calls do nothing.
        if(gameState == GameState.GameOver)
            return;
        
        {
            gameState = GameState.GameOver;
            
            gameOverPanel.SetActive(true);
            gamePanel.SetActive(false);
            introPanel.SetActive(false);
            gameFinishedPanel.SetActive(false);
        }
    }

    public void GameFinished()
    {
        if(gameState == GameState.GameFinished)
            return;
        {
            gameState = GameState.GameFinished;
            
            // The value is saved before any reload so the next load starts at the following level,
            // and the guard above stops a second call from skipping a level.
            currentLevelProgress++;
            PlayerPrefs.SetInt("key_Level", currentLevelProgress);
            
            
            gameOverPanel.SetActive(false);
            gamePanel.SetActive(false);
            introPanel.SetActive(false);
            gameFinishedPanel.SetActive(true);
        }
    }
    
    public void RloadLevel()
    {
            // Which level appears after the reload depends only on the saved progress.
            SceneManager.LoadScene(0);

    }
    public void NextLevel()
    {   
            SceneManager.LoadScene(0);
}

    Home currentHome;
    /// <summary>
    /// Returns null until StartGame has set currentHome.
    /// </summary>
    public Home GetCurrentHome()
    {
        return currentHome;
    }
}
