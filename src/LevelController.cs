/*
 * Gives scene scripts access to the LevelModel singleton through getters and setters. One score
 * call derives both the score and the distance.
 */
using UnityEngine;

public class LevelController : MonoBehaviour {

    private LevelModel _levelModel;
	// Use this for initialization

    void Awake()
    {
        _levelModel = LevelModel.Instance;
    }
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetCoinCount(int value)
    {
       
    }
    public int GetCoinCount()
    {
        return _levelModel.coinCount;
    }
    public void IncrementCoinCount(int value)
    {
        _levelModel.coinCount += value;
    }
    public float GetCurrentScore()
    {
        return _levelModel.CurrentScore;
    }
    public void SetCurrentScore(float score)
    {
        // For example, 200 stores a CurrentScore of 300 and a distance of 200.
        _levelModel.CurrentScore = score * 1.5f;
        _levelModel.CurrentDistanceCovered = score;
    }
    public int GetSmashedCars()
    {
        return _levelModel.SmashedCars;
    }
    public void SetSmashedCars(int value)
    {
        _levelModel.SmashedCars = value;
    }
    public float GetDistanceCovered()
    {
        // Converts the stored distance to thousands. For example, 2500 returns 2.5, which
        // GuiController formats as "2.5 KM".
        return _levelModel.CurrentDistanceCovered/1000;
    }


}
