using UnityEngine;

/// <summary>
/// Player level: one for every 1000 points of experience kept in PlayerPrefs.
/// </summary>
public class Level : MonoBehaviour {
    public int level;

    void Awake () {
        level = PlayerPrefs.GetInt("Experience") / 1000;
    }

    /// <summary>
    /// Adds a run's score to the experience; true when the level rose.
    /// </summary>
    public bool AddExperience(int score)
    {
        int _level = level;
        PlayerPrefs.SetInt("Experience", PlayerPrefs.GetInt("Experience") + score);
        level = PlayerPrefs.GetInt("Experience") / 1000;
        return level > _level;
    }
}
