using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The drive scene's score: a point for each coin taken, back to 0 when the game is lost.
/// </summary>
public class ScoreController {
    private static int score = 0;

    public static void increasePoint() {
        score++;
        Debug.Log("Score: " + score);
    }

    /// <summary>
    /// Starts the round again: the score back to 0 and the active scene loaded anew.
    /// </summary>
    public static void gameLost() {
        Debug.Log("Game lost");
        score = 0;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
