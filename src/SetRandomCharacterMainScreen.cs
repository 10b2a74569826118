/*
 * Picks a random look for the main screen each time the object is enabled. Every variant under
 * each group transform is hidden, then one child index is shown per group. One random index (0 to
 * 3) is shared by the cable and omceGameplay groups, a second (0 to 7) by all character and
 * body-part groups, and a third (0 to 3) by both background groups. The character index is kept in
 * a static field so Settings can read it, and it also picks which clip PlaySounds starts when
 * music is on.
 */
using UnityEngine;

public class SetRandomCharacterMainScreen : MonoBehaviour {

	public Transform cables; 
	public Transform cable1;
	public Transform characters;
	public Transform characters1;
	public Transform characters2;
	public Transform backgrounds;
	public Transform backgroundInGame; 
    public Transform omceGameplay;
    public Transform bodyPart2;
    public Transform bodyPart3;
    public Transform bodyPart4;
    public Transform bodyPart5;
    public Transform bodyPart6;
    public Transform bodyPart7;
    public Transform bodyPart8;
    /// <summary>
    /// Last chosen character index, 0 to 7, also copied to Achievements.characterSelected; Settings
    /// reads it to restart the matching clip when music is switched back on.
    /// </summary>
    public static int karakteri;
    /// <summary>
    /// Last chosen cable index, 0 to 3.
    /// </summary>
    public static int id;
    public PlaySounds pS;

	void OnEnable () {

        SetRandomBckgrndAndChrctr();
	}



    public void SetRandomBckgrndAndChrctr()
    {
        // Each of these groups needs at least four children (eight in the loop below), or GetChild
        // fails. Hiding every child first leaves exactly one child visible per group after the
        // picks below.
        for (int i = 0; i < 4; i++)
        {
            cables.GetChild(i).gameObject.SetActive(false);
            cable1.GetChild(i).gameObject.SetActive(false);
            omceGameplay.GetChild(i).gameObject.SetActive(false);
            backgrounds.GetChild(i).gameObject.SetActive(false);
            backgroundInGame.GetChild(i).gameObject.SetActive(false);
           
        }


        for (int i = 0; i < 8; i++)
        {

            characters.GetChild(i).gameObject.SetActive(false);
            characters1.GetChild(i).gameObject.SetActive(false);
            characters2.GetChild(i).gameObject.SetActive(false);
            bodyPart2.GetChild(i).gameObject.SetActive(false);
            bodyPart3.GetChild(i).gameObject.SetActive(false);
            bodyPart4.GetChild(i).gameObject.SetActive(false);
            bodyPart5.GetChild(i).gameObject.SetActive(false);
            bodyPart6.GetChild(i).gameObject.SetActive(false);
            bodyPart7.GetChild(i).gameObject.SetActive(false);
            bodyPart8.GetChild(i).gameObject.SetActive(false);
        }

      


        // The integer overload of Random.Range excludes its upper bound, so this gives 0 to 3.
        int value1 = Random.Range(0, 4);
        id = value1;
        cables.GetChild(value1).gameObject.SetActive(true);
        cable1.GetChild(value1).gameObject.SetActive(true);
        omceGameplay.GetChild(value1).gameObject.SetActive(true);
     
        int value3 = Random.Range(0, 8);
        karakteri = value3;
        Achievements.characterSelected = karakteri;
        // Music is stored as the string "True" or "False"; a missing key counts as on.
        if(PlayerPrefs.GetString("music","True") == "True")
       
        {
           
          // Each of the eight characters maps to one clip: 1 or 2 play clip 0, 0 or 5 play clip
          // 23, 4 or 7 play clip 25, and 3 or 6 play clip 24. Settings repeats this table when
          // music is re-enabled, so both copies must change together.
          if(karakteri == 1 || karakteri == 2)
        {
            pS.PustiZvuk(0);
        }
        if(karakteri == 0 || karakteri == 5)
        {
            pS.PustiZvuk(23);
        }
        if(karakteri == 4 || karakteri == 7)
        {
            pS.PustiZvuk(25);
        }
        if(karakteri == 3 || karakteri == 6)
        {
            pS.PustiZvuk(24);
        }
        
        }
       
        characters.GetChild(value3).gameObject.SetActive(true);
        characters1.GetChild(value3).gameObject.SetActive(true);
        characters2.GetChild(value3).gameObject.SetActive(true);
        bodyPart2.GetChild(value3).gameObject.SetActive(true);
        bodyPart3.GetChild(value3).gameObject.SetActive(true);
        bodyPart4.GetChild(value3).gameObject.SetActive(true);
        bodyPart5.GetChild(value3).gameObject.SetActive(true);
        bodyPart6.GetChild(value3).gameObject.SetActive(true);
        bodyPart7.GetChild(value3).gameObject.SetActive(true);
        bodyPart8.GetChild(value3).gameObject.SetActive(true);

        // Drawn independently of the cable index, so the cable and background variants need not
        // match.
        int value4 = Random.Range(0, 4);
        backgrounds.GetChild(value4).gameObject.SetActive(true);
        backgroundInGame.GetChild(value4).gameObject.SetActive(true);

    }
    
}
