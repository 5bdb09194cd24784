/*
 * A lazily created singleton that keeps progress and settings in PlayerPrefs under short keys.
 * These cover the rating flag, selected material, highest completed level, current level and sound
 * state. Missing keys read as 0, so unset values mean not rated, material 0, level 0 and sound
 * off.
 */
using UnityEngine;

public class GameStateManager
{
    private static GameStateManager GSM;

    private const string levelComplete = "complete";
    private const string levelNumber = "levelNumber";
    private const string currentLevelKey = "cLevel";
    private const string soundState = "sound";
    private const string materialIndex = "M";
    private const string isRated = "r";
    

    /// <summary>
    /// Coins per level, where level n uses entry n-1, so levels 1 to 10 are covered.
    /// </summary>
    private  int[] levelReward = {100,100,150,100,200,500,150,200,500,500};

    private GameStateManager()
    {
        
    }

    public static GameStateManager _instance()
    {
        if (GSM == null)
        {
            GSM = new GameStateManager();
            return GSM;
        }
        return GSM;
    }

    public void setRate()
    {
        PlayerPrefs.SetInt(isRated,1);
    }

    public bool getRate()
    {
        if (PlayerPrefs.GetInt(isRated) > 0)
        {
            return true;
        }

        return false;
    }
    
    
    public void setMaterialIndex(int i)
    {
        PlayerPrefs.SetInt(materialIndex,i);
    }

    public int getMaterialIndex()
    {
        return PlayerPrefs.GetInt(materialIndex);
    }

    public void LevelCompleted(int levelNumber)
    {
        // Keeps only the highest level. With 3 stored, completing 2 just logs and completing 5
        // saves 5.
        if (levelNumber >= getCompleteLevel())
        {
            PlayerPrefs.SetInt(levelComplete,levelNumber);
        }
        else
        {
            Debug.Log("level already Saved");
        }
    }

    public int getCompleteLevel()
    {
        return PlayerPrefs.GetInt(levelComplete);
    }

    public void currentLevel(int level)
    {
        PlayerPrefs.SetInt(currentLevelKey,level);
    }

    public int getCurrentLevel()
    {
        return PlayerPrefs.GetInt(currentLevelKey);
    }

    public void setSoundState(int state)
    {
        PlayerPrefs.SetInt(soundState,state);
    }

    public bool getSoundState()
    {
        // Only a stored 1 means on; any other value, including unset, means off.
        if (PlayerPrefs.GetInt(soundState) == 1)
        {
            return true;
        }

        return false;
    }

    public int getReward()
    {
        // The current level must be 1 to 10; for example level 6 reads entry 5 and returns 500.
        return levelReward[getCurrentLevel()-1];
    }
    
    
    
}
