/// <summary>
/// Lazily created singleton that holds one set of level counters. Because the instance is static,
/// it lasts across scene loads.
/// </summary>
public class LevelModel
{ 
    public int coinCount;
    public float CurrentScore;
    public int SmashedCars;
    public float CurrentDistanceCovered;

    private LevelModel(){}

    private static LevelModel _instance;

    public static LevelModel Instance 
    {
        get 
        {
            if (_instance == null)
            {
                _instance = new LevelModel();
            }

            return _instance;

        }
    }
}
