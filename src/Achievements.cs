/*
 * Keeps progress counters and a play flag in static fields so any script can read or change them
 * without a reference to this component. OnEnable reloads each counter except characterSelected
 * from PlayerPrefs under a key equal to the field's name, using 0 when the key is absent, and sets
 * stillPlayingSame back to true. SetUpAchievement only writes the given id to the log.
 */
using UnityEngine;

public class Achievements : MonoBehaviour {
    public static bool stillPlayingSame = true;
        
	public static float timesZombiSaved;
	public static float timesSamuraiSaved;
	public static float timesCowboySaved;
    public static float timesDollSaved;
    public static float timesPirateSaved;
    public static float timesDraculaSaved;
    public static float timesTarzanSaved;
    public static float timesSuperheroSaved;
    public static float characterSelected;
    public static float termsSolved100;
    public static float termsSolved200;
    public static float alien10Times;
    public static float hangmanPlusMaestro;
    public static float hangmanPlusVIrtuoso;
    public static float hangmanPlusGeek;
    public static float hangmanPlusNerd;
    public static float tenInARow;
    public static float fiveInARow;
  
    /// <summary>
    /// Values changed in the statics since the last load are overwritten here unless they were
    /// first saved under the same PlayerPrefs key.
    /// </summary>
    void OnEnable()
    {
        timesZombiSaved=PlayerPrefs.GetFloat("timesZombiSaved", 0);
        timesSamuraiSaved=PlayerPrefs.GetFloat("timesSamuraiSaved", 0);
        timesCowboySaved=PlayerPrefs.GetFloat("timesCowboySaved", 0);
        timesDollSaved=PlayerPrefs.GetFloat("timesDollSaved", 0);
        timesPirateSaved = PlayerPrefs.GetFloat("timesPirateSaved", 0);
        timesDraculaSaved = PlayerPrefs.GetFloat("timesDraculaSaved", 0);
        timesTarzanSaved = PlayerPrefs.GetFloat("timesTarzanSaved", 0);
        timesSuperheroSaved = PlayerPrefs.GetFloat("timesSuperheroSaved", 0);
        termsSolved100 = PlayerPrefs.GetFloat("termsSolved100", 0);
        termsSolved200 = PlayerPrefs.GetFloat("termsSolved200", 0);
        alien10Times = PlayerPrefs.GetFloat("alien10Times", 0);
        hangmanPlusMaestro = PlayerPrefs.GetFloat("hangmanPlusMaestro", 0);
        hangmanPlusVIrtuoso = PlayerPrefs.GetFloat("hangmanPlusVIrtuoso", 0);
        hangmanPlusGeek = PlayerPrefs.GetFloat("hangmanPlusGeek", 0);
        hangmanPlusNerd = PlayerPrefs.GetFloat("hangmanPlusNerd", 0);
        tenInARow = PlayerPrefs.GetFloat("tenInARow", 0);
        fiveInARow = PlayerPrefs.GetFloat("fiveInARow", 0);
        stillPlayingSame = true;
    }
    public void SetUpAchievement(string achievementId)
    {
        Debug.Log("Achievement: " + achievementId);
    }
}
