using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the run's score and stars in statics, so they survive scene reloads until ResetData.
/// </summary>
public class ScoreManager : MonoBehaviour
{
    public static ScoreManager instance;

    [SerializeField]
    private Text UIGamePlayScore;
    [SerializeField]
    private Text UIGamePlayStar;

    public static int score;
    public static int star;

    //Invoke Score increment event
    public static event Action OnScoreIncreased = delegate { };

    //Invoke star increment event
    public static event Action OnStarIncreased = delegate { };

    void Awake()
    {
        instance = (instance == null) ? this : instance;

        ResetData();
    }

    void Start()
    {
        ShowGamePlayScores();
    }

    /*
     * This will called whenever player will collect score(%) from game
     * updates text, raises the score increment event
     * @values is your score value 
    */
    public void UpdateScore(int value = 1)
    {
        // Nothing is counted outside gameplay or during the tutorial.
        if (GlobalData.isInGamePlay == false || GlobalData.isInTutorial == true)
            return;

        score += value;
        // The score is shown as metres, e.g. 42 shows "42m".
        this.UIGamePlayScore.text = score.ToString() + "m";
    
        OnScoreIncreased();
    }

    /*
     * This will called whenever player will collect star from game
     * updates text, gives virtual currency, raises the star increment event
    */
    public void UpdateStar()//star value will be +1
    {
        if (GlobalData.isInGamePlay == false || GlobalData.isInTutorial == true)
            return;

        star++;//increase star

        // Each star also adds one "vc" coin to the store balance.
        this.GiveVirtualCurrency();

        this.UIGamePlayStar.text = star.ToString();

        OnStarIncreased();
    }

    /*
     * simply updates score in GamePlay scene
    */
    public void ShowGamePlayScores()
    {
        this.UIGamePlayScore.text = score.ToString() + "m";
        this.UIGamePlayStar.text = star.ToString();
    }

    public static void ResetData()
    {
        score = 0;
        star = 0;
    }

    private void GiveVirtualCurrency()
    {
        IStore.Give("vc", 1);
    }
}
