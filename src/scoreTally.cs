using UnityEngine;
using UnityEngine.UI;

public class scoreTally : MonoBehaviour
{
    public Text highScore;
    public Text finalScore;
    // Start is called before the first frame update
    void Start()
    {
        // Saving the high score
        int theHighScore = PlayerPrefs.GetInt("highScore", 0);
        // The saved best changes only when the new score is strictly higher, and a missing key
        // reads as 0.
        if(theHighScore < ScoreManager.score)
        {
            theHighScore = ScoreManager.score;
            PlayerPrefs.SetInt("highScore", theHighScore);
        }
        // This will print the high score:
        highScore.text = "High Score: " + theHighScore;
        finalScore.text = "Your final score is: " + ScoreManager.score;
    }
}
