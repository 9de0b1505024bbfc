using UnityEngine;

// this is required In Every Script For getting Values from Here
public class ObjectCount : MonoBehaviour
{
    /// <summary>
    /// LevelManager resets this to 10 before each level.
    /// </summary>
    public int _arrowCount;  // for storing the Arrow Count
    public int _manCount;  // for counting the man who reaches the cliff before time ends
    public int _levelCount; // for counting how many game level
    public int _ScoreCount; // for storing timer and arrow background value
    public bool _gameStartCondition; // for starting game
    public bool _gamePauseCondition; // for pausing the game
    public int _initialScore; // for count starting and counting score after man be at platform
    public int _scoreTimer; // for calculating timer
    public bool _manLifeloss; // when man fall from the platform
    public int _totalLevelScore;  // for total levels
    public int _levelScore; // store each level scores according too their respective time and countdown

    /// <summary>
    /// Only the arrow and score counts are set here. The other fields keep the default of 0 or
    /// false until something assigns them.
    /// </summary>
    void Start()
    {
        // initilsing the valu that is used in whole game
        _arrowCount = 10;
        _ScoreCount = 0;
    }
}
