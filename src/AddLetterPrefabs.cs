/*
 * Picks a random term for the saved language and difficulty from an XML resource and builds one
 * letter slot per character of its phrase, wrapped into up to three centred rows. SetLetters
 * drives the sequence: it clears old slots, calls loadXML to choose the term and fill the static
 * phrase, hint, fun-fact and link fields, calls CalculateAndSeparate to split the phrase into
 * redovi, calls addLetterHolders for each non-empty row, and finally counts the slots to be
 * filled. Chosen term IDs are removed from a list saved in PlayerPrefsX per difficulty, so a term
 * is not picked again until that list runs out and is reseeded.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml;
using System.Globalization;

public class AddLetterPrefabs : MonoBehaviour
{
    /// <summary>
    /// Row texts produced by CalculateAndSeparate and read by SetLetters; index 0 is the top row.
    /// </summary>
    private string[] redovi = new string[] { "", "", "" };
    public static string contentToLoadFromXml = "";
    public static string urlToLoadFromXml = "";
    public Text funFactText;
    public GameObject lettersParentObject;
    public TextMesh hintText;
    private string easyMediumHard;
    /// <summary>
    /// Static count of the blank slots for the current phrase, set at the end of SetLetters.
    /// </summary>
    public static int numberOfCorrectLetters;

    public GameObject wordLetterPrefab;
    private Vector3 locations;
    private float startPositionX;
    private float cameraBounds_x;
    /// <summary>
    /// Counts the blank slots created by addLetterHolders in one SetLetters pass; it is reset to 0
    /// before each rebuild.
    /// </summary>
    private int noOfClones;
    /// <summary>
    /// Running index over all characters of the phrase across rows, also stepped once between rows,
    /// and used to name each slot.
    /// </summary>
    private int cloneCounterTemp;
    private TextAsset asset;
    private int redID;
    public static XmlNode xmlHolder;
    private int randomNumber;
    private int izi;
    private int med;
    private int hard;
    private string[] characterArray;
    private int[] easyTermIDs;
    private int[] mediumTermIDs;
    private int[] hardTermIDs;

    void OnEnable()
    {
        redovi[0] = "";
        redovi[1] = "";
        redovi[2] = "";
        SetLetters();
    }


    /// <summary>
    /// Horizontal spacing is 0.43 per field, centred on x = 0 at height row. Odd count 5: start =
    /// -(4)/2*0.43 = -0.86, giving -0.86, -0.43, 0, 0.43, 0.86. Even count 4: start = -(2*0.43 -
    /// 0.215) = -0.645, giving -0.645, -0.215, 0.215, 0.645.
    /// </summary>
    void addLetterHolders(string word, float row)
    {
        
        float pocetak = NumberOfFields(word);
        float pomocni = 0;
        if (pocetak % 2 == 0)
        {
            pomocni = -(pocetak / 2 * 0.43f - 0.215f);
        }
        else
        {
            pomocni = -(pocetak - 1) / 2 * 0.43f;
        }
        Vector3 tempLocation;
        for (int i = 0; i < word.Length; i++)
        {

            tempLocation = new Vector3(pomocni + i * 0.43f, row, 1);
            
                // The name and blank letter are set on the prefab itself, so the clone made below
                // copies them; punctuation clones then replace the letter.
                wordLetterPrefab.name = cloneCounterTemp.ToString();
                wordLetterPrefab.GetComponent<ShowLetterForCustomKeyboard>().letter = " ";
           


            // A space makes no object but still uses one 0.43 step, leaving a gap between words.
            if (word[i] != ' ')
            {

                // Ordinary characters become blank slots and are the only ones counted in
                // noOfClones.
                if (word[i] != '\'' && word[i] != '’' && word[i] != '-' && word[i] != '&' && word[i] != ',' 
                    && word[i] != '?' && word[i] != '"' && word[i] != ':' && word[i] != '!')
                {
                    noOfClones++;
                    GameObject tempClone = Instantiate(wordLetterPrefab, tempLocation, Quaternion.identity) as GameObject;
                    tempClone.transform.parent = lettersParentObject.transform;
                }
                else if (word[i] == '-')
                {
                    GameObject tempClone = Instantiate(wordLetterPrefab, tempLocation, Quaternion.identity) as GameObject;
                    tempClone.transform.GetComponent<ShowLetterForCustomKeyboard>().letter = "-";
                    // Punctuation is shown as given, so child 1 of the clone is turned off.
                    tempClone.transform.GetChild(1).gameObject.SetActive(false);
                    tempClone.transform.parent = lettersParentObject.transform;
                }
                else if (word[i] == '&')
                {
                    GameObject tempClone = Instantiate(wordLetterPrefab, tempLocation, Quaternion.identity) as GameObject;
                    tempClone.transform.GetComponent<ShowLetterForCustomKeyboard>().letter = "&";
                    tempClone.transform.GetChild(1).gameObject.SetActive(false);
                    tempClone.transform.parent = lettersParentObject.transform;
                }
                else if (word[i] == '?')
                {
                    GameObject tempClone = Instantiate(wordLetterPrefab, tempLocation, Quaternion.identity) as GameObject;
                    tempClone.transform.GetComponent<ShowLetterForCustomKeyboard>().letter = "?";
                    tempClone.transform.GetChild(1).gameObject.SetActive(false);
                    tempClone.transform.parent = lettersParentObject.transform;
                }
                else if (word[i] == '"')
                {
                    GameObject tempClone = Instantiate(wordLetterPrefab, tempLocation, Quaternion.identity) as GameObject;
                    tempClone.transform.GetComponent<ShowLetterForCustomKeyboard>().letter = "\"";
                    tempClone.transform.GetChild(1).gameObject.SetActive(false);
                    tempClone.transform.parent = lettersParentObject.transform;
                }
                else if (word[i] == '!')
                {
                    GameObject tempClone = Instantiate(wordLetterPrefab, tempLocation, Quaternion.identity) as GameObject;
                    tempClone.transform.GetComponent<ShowLetterForCustomKeyboard>().letter = "!";
                    tempClone.transform.GetChild(1).gameObject.SetActive(false);
                    tempClone.transform.parent = lettersParentObject.transform;
                }

                else if (word[i] == ':')
                    {
                    GameObject tempClone = Instantiate(wordLetterPrefab, tempLocation, Quaternion.identity) as GameObject;
                    tempClone.transform.GetComponent<ShowLetterForCustomKeyboard>().letter = ":";
                    tempClone.transform.GetChild(1).gameObject.SetActive(false);
                    tempClone.transform.parent = lettersParentObject.transform;
                }
                else if (word[i] == '’')
                {
                    Debug.Log("YOLO");
                    // Apostrophes take no field of their own in NumberOfFields, so this one is
                    // placed half a step left, between its neighbours, and pomocni is pulled back
                    // 0.43 so the following letters close up.
                    tempLocation = new Vector3(pomocni + i * 0.43f - 0.215f, row, 1);
                    pomocni = pomocni - 0.43f;
                    GameObject tempClone = Instantiate(wordLetterPrefab, tempLocation, Quaternion.identity) as GameObject;
                    tempClone.transform.GetComponent<ShowLetterForCustomKeyboard>().letter = "'";
                    tempClone.transform.GetChild(1).gameObject.SetActive(false);
                    tempClone.transform.parent = lettersParentObject.transform;
                }
                else if (word[i] == '\'')
                {
                    Debug.Log("WOLO");
                    tempLocation = new Vector3(pomocni + i * 0.43f - 0.215f, row, 1);
                    pomocni = pomocni - 0.43f;
                    GameObject tempClone = Instantiate(wordLetterPrefab, tempLocation, Quaternion.identity) as GameObject;
                    tempClone.transform.GetComponent<ShowLetterForCustomKeyboard>().letter = "'";
                    tempClone.transform.GetChild(1).gameObject.SetActive(false);
                    tempClone.transform.parent = lettersParentObject.transform;
                }
                else if (word[i] == ',')
                {
                    // Same pull-back as for apostrophes, but the comma sits only 0.115 left of its
                    // step.
                    tempLocation = new Vector3(pomocni + i * 0.43f - 0.115f, row, 1);
                    pomocni = pomocni - 0.43f;
                    GameObject tempClone = Instantiate(wordLetterPrefab, tempLocation, Quaternion.identity) as GameObject;
                    tempClone.transform.GetComponent<ShowLetterForCustomKeyboard>().letter = ",";
                    tempClone.transform.GetChild(1).gameObject.SetActive(false);
                    tempClone.transform.parent = lettersParentObject.transform;
                }

            }
            // Stepped for every character, spaces included, so names follow positions in the whole
            // phrase.
            cloneCounterTemp++;
        }
    }

    //There are some pecularities to properly calculating the bounds for an orthographic camera, primarily when the aspect ratio is greater than 1 (the screen is wider than it is taller).The width of the camera view is determined by the aspect ratio, therefore calculating the bounds with a certain orthographicSize for the camera bounds is not as simple as making a bounds object using the camera.orthographicSize as the extents.
    public Bounds OrthographicBounds(Camera camera)
    {
        // Example: orthographicSize 5 on a 1920x1080 screen gives height 10, width 10 * 1.777… ≈
        // 17.78 and extents.x ≈ 8.89.
        float screenAspect = (float)Screen.width / (float)Screen.height;
        float cameraHeight = camera.orthographicSize * 2;
        Bounds bounds = new Bounds(
          camera.transform.position,
          new Vector3(cameraHeight * screenAspect, cameraHeight, 0));
        return bounds;
    }



    void loadXML()
    {
        // FLAG selects the language database; any value outside 0 to 12 falls back to English.
        // izi, med and hard are the number of term IDs seeded into the easy, medium and hard pools
        // for that language.
        int fraza = PlayerPrefs.GetInt("FLAG", 0);
        if (fraza == 0)
        {       //flag 0 - englweza, 1-france, 2-spania
                //if engleska
            asset = Resources.Load("Database/english/english_" + easyMediumHard) as TextAsset;
            izi = 399;
            med = 200;
            hard = 100;
        }
        else if (fraza == 1)
        { //if FRANCE
            asset = Resources.Load("Database/french/french_" + easyMediumHard) as TextAsset;
            izi = 401;
            med = 199;
            hard = 100;
        }
        else if (fraza == 2)
        {
            asset = Resources.Load("Database/spanish/spanish_" + easyMediumHard) as TextAsset;
            izi = 414;
            med = 193;
            hard = 93;
        }
        else if (fraza == 3)
        {
            asset = Resources.Load("Database/russian/russian_" + easyMediumHard) as TextAsset;
            izi = 400;
            med = 200;
            hard = 100;
        }
        else if (fraza == 4)
        {
            asset = Resources.Load("Database/bulgarian/bulgarian_" + easyMediumHard) as TextAsset;
            izi = 400;
            med = 200;
            hard = 100;
        }
        else if (fraza == 5)
        {
            asset = Resources.Load("Database/croatian/croatian_" + easyMediumHard) as TextAsset;
            izi = 402;
            med = 199;
            hard = 102;
        }
        else if (fraza == 6)
        {
            asset = Resources.Load("Database/german/german_" + easyMediumHard) as TextAsset;
            izi = 400;
            med = 200;
            hard = 100;
        }
        else if (fraza == 7)
        {
            asset = Resources.Load("Database/hungarian/hungarian_" + easyMediumHard) as TextAsset;
            izi = 284;
            med = 144;
            hard = 72;
        }
        else if (fraza == 8)
        {
            asset = Resources.Load("Database/italian/italian_" + easyMediumHard) as TextAsset;
            izi = 398;
            med = 200;
            hard = 100;
        }
        else if (fraza == 9)
        {
            asset = Resources.Load("Database/lithuanian/lithuanian_" + easyMediumHard) as TextAsset;
            izi = 277;
            med = 122;
            hard = 102;
        }
        else if (fraza == 10)
        {
            asset = Resources.Load("Database/polish/polish_" + easyMediumHard) as TextAsset;
            izi = 398;
            med = 200;
            hard = 101;
        }
        else if (fraza == 11)
        {
            asset = Resources.Load("Database/portuguese/portuguese_" + easyMediumHard) as TextAsset;
            Debug.Log("PORTUGLASKI");
            izi = 400;
            med = 200;
            hard = 100;
        }
        else if (fraza == 12)
        {
            asset = Resources.Load("Database/serbian/serbian_" + easyMediumHard) as TextAsset;
            izi = 400;
            med = 200;
            hard = 100;
        }
        else
        {
            asset = Resources.Load("Database/english/english_" + easyMediumHard) as TextAsset;
            izi = 399;
            med = 200;
            hard = 100;
        }

        // A missing language asset also falls back to the English file of the same difficulty.
        if (asset == null)
        {
            asset = Resources.Load("Database/english/english_" + easyMediumHard) as TextAsset;
        }

        //loading txt
        XmlDocument docC = new XmlDocument();
        docC.LoadXml(asset.text);
        // The root's child nodes are the terms; each term's children are read below by position.
        xmlHolder = docC.FirstChild;

        //loading easy
        if (easyMediumHard == "easy")
        {
            //if get array == 0 restart it and set defaults
            if (PlayerPrefsX.GetIntArray(easyMediumHard + "Array",0,0).Length == 0)
            {
                // When the saved pool for this difficulty is empty, it is reseeded with IDs 0 to
                // izi-1; the IDs are then read back from PlayerPrefsX rather than from the array
                // argument.
                SetDefautls(easyMediumHard + "Array", izi, easyTermIDs);
                Debug.Log("Defaults: " + PlayerPrefsX.GetIntArray(easyMediumHard + "Array").Length);
            }
            easyTermIDs = PlayerPrefsX.GetIntArray(easyMediumHard + "Array");
            int tempArrayLenght = easyTermIDs.Length;
            // One ID is chosen at random and removed from the saved pool, so each ID is used once
            // per cycle. Pool {4, 9, 12} with index 1 picks term 9 and saves {4, 12}.
            int randomWord = Random.Range(0, tempArrayLenght);

            randomNumber = easyTermIDs[randomWord];
            MakeShortArray(easyMediumHard + "Array", easyTermIDs, randomWord);

            //set masiv
        }

        //loading medium
        if (easyMediumHard == "medium")
        {
            if (PlayerPrefsX.GetIntArray(easyMediumHard + "Array",0,0).Length == 0)
            {
                SetDefautls(easyMediumHard + "Array", med, mediumTermIDs);
            }
            mediumTermIDs = PlayerPrefsX.GetIntArray(easyMediumHard + "Array");
            int tempArrayLenght = mediumTermIDs.Length;
            int randomWord = Random.Range(0, tempArrayLenght);
            randomNumber = mediumTermIDs[randomWord];
            MakeShortArray(easyMediumHard + "Array", mediumTermIDs, randomWord);
            //set masiv
        }

        //loading hard
        if (easyMediumHard == "hard")
        {
            if (PlayerPrefsX.GetIntArray(easyMediumHard + "Array",0,0).Length == 0)
            {
                SetDefautls(easyMediumHard + "Array", hard, hardTermIDs);
            }
            hardTermIDs = PlayerPrefsX.GetIntArray(easyMediumHard + "Array");
            int tempArrayLenght = hardTermIDs.Length;
            int randomWord = Random.Range(0, tempArrayLenght);
            randomNumber = hardTermIDs[randomWord];
            MakeShortArray(easyMediumHard + "Array", hardTermIDs, randomWord);
            //set masiv
        }

        // If the difficulty is none of the three strings, randomNumber keeps its previous value.
        string Tempo = easyMediumHard;
        Debug.Log("<color=red>" + Tempo +"</color>");
        // Child 0 of the term is the phrase, 1 the hint, 2 the fun fact and 3 the link.
        contentToLoadFromXml = xmlHolder.ChildNodes[randomNumber].ChildNodes[0].InnerText.ToString(CultureInfo.InvariantCulture);
        Debug.Log(contentToLoadFromXml);
        funFactText.text = xmlHolder.ChildNodes[randomNumber].ChildNodes[2].InnerText.ToString(CultureInfo.InvariantCulture);
        hintText.text = xmlHolder.ChildNodes[randomNumber].ChildNodes[1].InnerText.ToString(CultureInfo.InvariantCulture);
        urlToLoadFromXml = xmlHolder.ChildNodes[randomNumber].ChildNodes[3].InnerText.ToString(CultureInfo.InvariantCulture);
    }

    void SetDefautls(string key, int lenght, int[] array)
    {
        // The seeded array reaches the caller only through the PlayerPrefsX key.
        array = new int[lenght];
        for (int i = 0; i < lenght; i++)
        {
            array[i] = i;
        }
        PlayerPrefsX.SetIntArray(key, array);
    }

    void MakeShortArray(string key, int[] array, int id)
    {
        // The saved array is one shorter than the input; the caller ensures the input has at least
        // one entry by reseeding empty pools first.
        int[] tempArray = new int[array.Length - 1];
        int j = 0;
        for (int i = 0; i < array.Length; i++)
        {
            if (i != id)
            {
                tempArray[j] = array[i];
                j++;
            }
        }
        PlayerPrefsX.SetIntArray(key, tempArray);
    }

    /// <summary>
    /// Counts characters left after splitting on whitespace and the same punctuation that
    /// addLetterHolders shows as given, so the result equals the number of blank slots built for
    /// the phrase.
    /// </summary>
    int NumberOfCorretLetters()
    {
        int temp = 0;
        string[] words = contentToLoadFromXml.Split(new string[] { "\r\n", "\n", " ", "’", "-", "'", ",", "!", ":", "\"", "?", "&" }, System.StringSplitOptions.None);
        for (int i = 0; i < words.Length; i++)
        {
            for (int j = 0; j < words[i].Length; j++)
            {
                temp++;
            }
        }
        return temp;
    }

    public void SetLetters()
    {
        // Every child slot from the previous term is destroyed before a new term is laid out.
        if (lettersParentObject.transform.childCount > 0)
        {
            foreach(Transform child in lettersParentObject.transform)
            {
                Destroy(child.gameObject);
            }
        }

        // Difficulty comes from PlayerPrefs key EMH, defaulting to "easy"; it also names the
        // resource file and the saved pool key.
        easyMediumHard = PlayerPrefs.GetString("EMH", "easy");
        loadXML();

        noOfClones = 0;
        cloneCounterTemp = 0;
        redovi = new string[] { "", "", "" };
        CalculateAndSeparate(contentToLoadFromXml);
        // Rows are placed downward at y = -1, -1.5 and -2; the later rows are built only when
        // wrapping filled them.
        addLetterHolders(redovi[0], -1f);
        if (redovi[1].Length > 0)
        {
            // Stepped once before each extra row so slot names stay unique across the gap between
            // rows.
            cloneCounterTemp++;
            addLetterHolders(redovi[1], -1.5f);
        }
        if (redovi[2].Length > 0)
        {
            cloneCounterTemp++;
            addLetterHolders(redovi[2], -2f);
        }
        numberOfCorrectLetters = NumberOfCorretLetters();
    }





    /// <summary>
    /// Fills redovi by greedy word wrap. A word moves to the next row when adding its width would
    /// pass the screen width, unless its row is still empty, and every word adds 0.4 for the gap
    /// after it.
    /// </summary>
    public void CalculateAndSeparate(string x)
    {
        //treba da se razdvoji recenica
        string pomocnaRec = x;
        string[] pomocni = pomocnaRec.Split(new string[] { "\r\n", "\n", " " }, System.StringSplitOptions.None);
        redID = 0;
        // The full visible width of the main camera is the limit for one row.
        float width = 2 * OrthographicBounds(Camera.main).extents.x;
        float trenutnaDuzina = 0;
        for (int i = 0; i < pomocni.Length; i++)
        {
            if (trenutnaDuzina > 0 && trenutnaDuzina + LenghtOfWord1(pomocni[i]) > width)
            {
                // Example with a 5-letter word: its width is 5*0.38 + 4*0.1 = 2.3, and the new row
                // starts at 2.7 after the 0.4 gap.
                trenutnaDuzina = LenghtOfWord1(pomocni[i]) + 0.4f;
                // redovi has three entries, and a phrase holds at most three words.
                redID++;
                redovi[redID] = redovi[redID] + pomocni[i] + " ";
            }
            else
            {
                trenutnaDuzina = trenutnaDuzina + LenghtOfWord1(pomocni[i]) + 0.4f;
                redovi[redID] = redovi[redID] + pomocni[i] + " ";
            }
        }

        // Each word was added with a trailing space; the last one is removed from each filled row.
        if (redovi[0] != string.Empty)
            redovi[0] = redovi[0].Remove(redovi[0].Length - 1);
        if (redovi[1] != string.Empty)
            redovi[1] = redovi[1].Remove(redovi[1].Length - 1);
        if (redovi[2] != string.Empty)
            redovi[2] = redovi[2].Remove(redovi[2].Length - 1);
    }

    /// <summary>
    /// Width of a word in world units: 0.38 per character plus 0.1 between characters, so 3 letters
    /// give 1.34.
    /// </summary>
    private float LenghtOfWord1(string word)
    {
        float x = 0.38f;
        float xSpace = 0.1f;
        return (word.Length * x + (word.Length - 1) * xSpace);
    }

    /// <summary>
    /// Counts the fields a row needs: every character, spaces and other punctuation included,
    /// except newlines, apostrophes and commas, which addLetterHolders fits between fields.
    /// </summary>
    private float NumberOfFields(string arg)
    {
        float temp = 0;
        string[] words = arg.Split(new string[] { "\r\n", "\n", "’", "'", "," }, System.StringSplitOptions.None);
        for (int i = 0; i < words.Length; i++)
        {
            for (int j = 0; j < words[i].Length; j++)
            {
                temp++;
            }

        }
        return temp;
    }

}
