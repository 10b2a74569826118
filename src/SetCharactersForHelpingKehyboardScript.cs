/*
 * Builds a small pop-up keyboard of accented variants for the letter key named by
 * GuessWord.extraTransform, in the language stored under FLAG. OnEnable vibrates, picks the
 * variant array for that language and base letter, has GetLetter rebuild the row of keys, and
 * moves the pop-up to a fixed offset for that key. GetLetter sizes the background sprites, spaces
 * the keys 0.45 apart around the centre and colours each key from the static guessed and
 * not-guessed strings. hexToColor turns a hex string into a Color.
 */
using UnityEngine;

public class SetCharactersForHelpingKehyboardScript : MonoBehaviour {
	public Transform middle, middle1, left, right;   
	public Sprite[] sprites;
	public GameObject LetterPrefab;
	public GameObject ParentObject;
	private float startPositionX;
	Vector3 locations;
	public Transform extraKeyboard;
	
	/// <summary>
	/// One variant list per language and base letter, each holding one to four entries. GetLetter
	/// picks the background sprite by length, so a longer array needs a matching sprite.
	/// </summary>
	string[] frenchA ={ "À", "Â"};
	string[] frenchE ={ "É", "È", "Ê", "Ë"};
	string[] frenchI ={ "Î", "Ï"};
	string[] frenchO ={ "Ô", "Œ"};
	string[] frenchU ={ "Ù", "Û", "Ü"};
	string[] frenchY ={ "Ÿ"};
	string[] frenchC ={ "Ç"};
	
	string[] spanishA ={ "Á"};
	string[] spanishE ={ "É"};
	string[] spanishI ={ "Í"};
	string[] spanishO ={ "Ó"};
	string[] spanishU ={ "Ú"};
	
	string[] hungarianA ={ "Á"};
	string[] hungarianE ={ "É"};
	string[] hungarianI ={ "Í"};
	string[] hungarianO ={ "Ő","Ö","Ó"};
	string[] hungarianU ={ "Ú","Ű","Ü"};
	
	string[] italianA ={ "À"};
	string[] italianE ={ "È","É"};
	string[] italianI ={ "Ì","Í"};
	string[] italianO ={ "Ò","Ó"};
	string[] italianU ={ "Ù","Ú"};
	
	string[] lithuanianA ={ "Ą"};
	string[] lithuanianC ={ "Č"};
	string[] lithuanianE ={ "Ę","Ė"};
	string[] lithuanianI ={ "Į"};
	string[] lithuanianS ={ "Š"};
	string[] lithuanianU ={ "Ų","Ū"};
	string[] lithuanianZ ={ "Ž"};
	
	string[] polishA ={ "Ą"};
	string[] polishC ={ "Ć"};
	string[] polishE ={ "Ę"};
	string[] polishL ={ "Ł"};
	string[] polishN ={ "Ń"};
	string[] polishO ={ "Ó"};
	string[] polishS ={ "Ś"};
	string[] polishZ ={ "Ź", "Ż"};
	
	string[] portugueseA ={ "Á", "Â","Ã","À"};
	string[] portugueseE ={ "É", "Ê"};
	string[] portugueseI ={ "Í"};
	string[] portugueseO ={ "Ó", "Ô","Õ"};
	string[] portugueseU ={ "Ú"};
	string[] portugueseC ={ "Ç"};

	/// <summary>
	/// Static and checked with Contains, so any letter stored here is coloured as guessed or not
	/// guessed in every pop-up.
	/// </summary>
	public static string guessedExtraLetters = string.Empty;
	public static string notGuessedExtraLetters = string.Empty;
	
	void Start () {
		
	}
	
	void OnEnable(){
		Handheld.Vibrate();
		// Reset to the origin first. It stays there when the language or the letter has no
		// variants, and then GetLetter is not called, so the previous keys remain.
		extraKeyboard.localPosition = new Vector3(0,0,0);
		// Only indices 1, 2, 7, 8, 9, 10 and 11 have variant lists; they match the French,
		// Spanish, Hungarian, Italian, Lithuanian, Polish and Portuguese positions in
		// ResetScript's language array.
		int indexForCurrentLanguage = PlayerPrefs.GetInt("FLAG", 0);
		
		if(indexForCurrentLanguage==1)
		{						
			// Only the first character of the pressed key's name is tested, so the name must be
			// non-empty and start with the upper-case base letter. The checks are separate ifs,
			// but at most one can match.
			if(GuessWord.extraTransform.name[0]=='A')
				{					
					GetLetter(frenchA);
					// Each x and y pair is a fixed offset chosen per language and letter; the y
					// values fall on a few levels: -2.25, -3 and about -3.67.
					extraKeyboard.localPosition = new Vector3(-1.715f,-2.25f,0);
				}
			
			if(GuessWord.extraTransform.name[0]=='E')
			{
				GetLetter(frenchE);
				extraKeyboard.localPosition = new Vector3(-0.342f,-2.25f,0);
			}
			
			if(GuessWord.extraTransform.name[0]=='I')
			{
				GetLetter(frenchI);
				extraKeyboard.localPosition = new Vector3(1.411f,-2.25f,0);
			}
			
			if(GuessWord.extraTransform.name[0]=='O')
			{
				GetLetter(frenchO);
				extraKeyboard.localPosition = new Vector3(1.825f,-2.25f,0);
			}
			
			if(GuessWord.extraTransform.name[0]=='U')
			{
				GetLetter(frenchU);
				extraKeyboard.localPosition = new Vector3(1.148f,-2.25f,0);
			}
			
			if(GuessWord.extraTransform.name[0]=='Y')
			{
				GetLetter(frenchY);
				extraKeyboard.localPosition = new Vector3(0.224f,-2.25f,0);
			}
			
			if(GuessWord.extraTransform.name[0]=='C')
			{
				GetLetter(frenchC);
				extraKeyboard.localPosition = new Vector3(-0.201f,-3.677f,0);
			}
		}
		
		if(indexForCurrentLanguage==2)
		{						
			if(GuessWord.extraTransform.name[0]=='A')
			{
				GetLetter(spanishA);
				extraKeyboard.localPosition = new Vector3(-2.014f,-3f,0);
			}
			
			if(GuessWord.extraTransform.name[0]=='E')
			{
				GetLetter(spanishE);
				extraKeyboard.localPosition = new Vector3(-1.119f,-2.25f,0);
			}
			
			if(GuessWord.extraTransform.name[0]=='I')
			{
				GetLetter(spanishI);
				extraKeyboard.localPosition = new Vector3(1.594f,-2.25f,0);
			}
			
			if(GuessWord.extraTransform.name[0]=='O')
			{
				GetLetter(spanishO);
				extraKeyboard.localPosition = new Vector3(0.669f,-2.25f,0);
			}
			
			if(GuessWord.extraTransform.name[0]=='U')
			{
				GetLetter(spanishU);
				extraKeyboard.localPosition = new Vector3(1.129f,-2.25f,0);
			}
		}		
		
		if(indexForCurrentLanguage==7)
		{						
			if(GuessWord.extraTransform.name[0]=='A')
			{
				GetLetter(hungarianA);
				extraKeyboard.localPosition = new Vector3(-1.781f,-3f,0);
			}
			
			if(GuessWord.extraTransform.name[0]=='E')
			{
				GetLetter(hungarianE);
				extraKeyboard.localPosition = new Vector3(-1.119f,-2.25f,0);
			}
			
			if(GuessWord.extraTransform.name[0]=='I')
			{
				GetLetter(hungarianI);
				extraKeyboard.localPosition = new Vector3(1.117f,-2.25f,0);
			}
			
			if(GuessWord.extraTransform.name[0]=='O')
			{
				GetLetter(hungarianO);
				extraKeyboard.localPosition = new Vector3(1.129f,-2.25f,0);
			}
			
			if(GuessWord.extraTransform.name[0]=='U')
			{
				GetLetter(hungarianU);
				extraKeyboard.localPosition = new Vector3(1.181f,-2.25f,0);
			}
		}	
		
		if(indexForCurrentLanguage==8)
		{						
			if(GuessWord.extraTransform.name[0]=='A')
			{
				GetLetter(italianA);
				extraKeyboard.localPosition = new Vector3(-1.781f,-3f,0);
			}
			
			if(GuessWord.extraTransform.name[0]=='E')
			{
				GetLetter(italianE);
				extraKeyboard.localPosition = new Vector3(-0.818f,-2.25f,0);
			}
			
			if(GuessWord.extraTransform.name[0]=='I')
			{
				GetLetter(italianI);
				extraKeyboard.localPosition = new Vector3(1.367f,-2.25f,0);
			}
			
			if(GuessWord.extraTransform.name[0]=='O')
			{
				GetLetter(italianO);
				extraKeyboard.localPosition = new Vector3(1.792f,-2.25f,0);
			}
			if(GuessWord.extraTransform.name[0]=='U')
			{
				GetLetter(italianU);
				extraKeyboard.localPosition = new Vector3(0.931f,-2.25f,0);
			}
		}
		
		if(indexForCurrentLanguage==9)
		{						
			if(GuessWord.extraTransform.name[0]=='A')
			{
				GetLetter(lithuanianA);
				extraKeyboard.localPosition = new Vector3(-1.781f,-3f,0);
			}
			
			if(GuessWord.extraTransform.name[0]=='C')
			{
				GetLetter(lithuanianC);
				extraKeyboard.localPosition = new Vector3(-0.448f,-3.694f,0);
			}
			
			if(GuessWord.extraTransform.name[0]=='E')
			{
				GetLetter(lithuanianE);
				extraKeyboard.localPosition = new Vector3(-0.879f,-2.25f,0);
			}
			
			if(GuessWord.extraTransform.name[0]=='I')
			{
				GetLetter(lithuanianI);
				extraKeyboard.localPosition = new Vector3(1.15f,-2.25f,0);
			}
			
			if(GuessWord.extraTransform.name[0]=='S')
			{
				GetLetter(lithuanianS);
				extraKeyboard.localPosition = new Vector3(-1.342f,-3f,0);
			}
			
			if(GuessWord.extraTransform.name[0]=='U')
			{
				GetLetter(lithuanianU);
				extraKeyboard.localPosition = new Vector3(0.931f,-2.25f,0);
			}
			
			if(GuessWord.extraTransform.name[0]=='Z')
			{
				GetLetter(lithuanianZ);
				extraKeyboard.localPosition = new Vector3(-1.342f,-3.694f,0);
			}				
		}
		if(indexForCurrentLanguage==10)
		{						
			if(GuessWord.extraTransform.name[0]=='A')
			{
				GetLetter(polishA);
				extraKeyboard.localPosition = new Vector3(-1.781f,-3f,0);
			}
			
			if(GuessWord.extraTransform.name[0]=='C')
			{
				GetLetter(polishC);
				extraKeyboard.localPosition = new Vector3(-0.448f,-3.694f,0);
			}
			
			if(GuessWord.extraTransform.name[0]=='E')
			{
				GetLetter(polishE);
				extraKeyboard.localPosition = new Vector3(1.1f,-2.25f,0);
			}
			
			if(GuessWord.extraTransform.name[0]=='L')
			{
				GetLetter(polishL);
				extraKeyboard.localPosition = new Vector3(-1.81f,-3f,0);
			}
			
			if(GuessWord.extraTransform.name[0]=='N')
			{
				GetLetter(polishN);
				extraKeyboard.localPosition = new Vector3(0.91f,-3.67f,0);
			}
			
			if(GuessWord.extraTransform.name[0]=='O')
			{
				GetLetter(polishO);
				extraKeyboard.localPosition = new Vector3(0.931f,-2.25f,0);
			}
			
			if(GuessWord.extraTransform.name[0]=='S')
			{
				GetLetter(polishS);
				extraKeyboard.localPosition = new Vector3(-1.342f,-3f,0);
			}
			
			if(GuessWord.extraTransform.name[0]=='Z')
			{
				GetLetter(polishZ);
				extraKeyboard.localPosition = new Vector3(-1.08f,-3.694f,0);
			}				
		}
		
		if(indexForCurrentLanguage==11)
		{						
			if(GuessWord.extraTransform.name[0]=='C')
			{
				GetLetter(portugueseC);
				extraKeyboard.localPosition = new Vector3(-0.44f,-3.66f,0);
			}
			
			if(GuessWord.extraTransform.name[0]=='A')
			{
				GetLetter(portugueseA);
				extraKeyboard.localPosition = new Vector3(-1.09f,-3f,0);
			}		
			
			if(GuessWord.extraTransform.name[0]=='E')
			{
				GetLetter(portugueseE);
				extraKeyboard.localPosition = new Vector3(-0.84f,-2.25f,0);
			}
			
			if(GuessWord.extraTransform.name[0]=='I')
			{
				GetLetter(portugueseI);
				extraKeyboard.localPosition = new Vector3(1.13f,-2.25f,0);
			}
			
			if(GuessWord.extraTransform.name[0]=='O')
			{
				GetLetter(portugueseO);
				extraKeyboard.localPosition = new Vector3(1.12f,-2.25f,0);
			}
			
			if(GuessWord.extraTransform.name[0]=='U')
			{
				GetLetter(portugueseU);
				extraKeyboard.localPosition = new Vector3(0.7f,-2.25f,0);
			}
			
		}
	
		
	}
	
	
	// Update is called once per frame
	void Update () {			
		
	}
	
	/// <summary>
	/// Destroy takes effect at the end of the frame, so the old keys are still children while the
	/// new ones are added.
	/// </summary>
	void GetLetter(string[] letters)
	{
		
		//Destroy Old Letters
		if(ParentObject.transform.childCount>0){
			foreach(Transform letter in ParentObject.transform){
				Destroy(letter.gameObject);
			}			
		}
		
		float numerOfLetters = letters.Length;		
		
		// The sprite index is the letter count minus one, so sprites[0] serves one variant and
		// sprites[3] serves four; letters must not be empty.
		middle.GetComponent<SpriteRenderer>().sprite = sprites[letters.Length-1];
		middle1.GetComponent<SpriteRenderer>().sprite = sprites[letters.Length-1];
		
		// The end caps move out by 0.2375 per key, just past the half-row width of 0.225 per key.
		left.localPosition = new Vector3(-0.2375f*numerOfLetters,0,0);
		right.localPosition = new Vector3(0.2375f*numerOfLetters,0,0);
		
		// Centres the row on x = 0. Four keys start at -(2 × 0.45 - 0.225) = -0.675 and sit at
		// -0.675, -0.225, 0.225 and 0.675; three keys start at -0.45 and sit at -0.45, 0 and 0.45.
		if(numerOfLetters%2==0)		
			startPositionX = -((numerOfLetters/2)*0.45f-0.225f);
		
		else
		startPositionX = -((numerOfLetters-1)/2)*0.45f;		
		

		for (int i=0;i<numerOfLetters;i++) {
			// The referenced prefab itself is edited before each Instantiate, so every clone
			// copies the name, colour and letter set just before it, and those edits stay on the
			// prefab until the next call.
			LetterPrefab.name=letters[i];
		
			// Guessed wins when a letter is in both strings; any other key gets the default brown.
			if(guessedExtraLetters.Contains(letters[i])){
				LetterPrefab.transform.GetChild(0).GetComponent<TextMesh>().color = hexToColor("#249634");
			}
			else if(notGuessedExtraLetters.Contains(letters[i]))
			{
				LetterPrefab.transform.GetChild(0).GetComponent<TextMesh>().color = Color.red;
			}
			else
			{
				Color brown1 = new Color(0.47f,0.31f,0.2f);
				LetterPrefab.transform.GetChild(0).GetComponent<TextMesh>().color = brown1;
			}
			LetterPrefab.GetComponent<ShowLetterForCustomKeyboard>().letter=letters[i];
			locations = new Vector3(startPositionX+(i*0.45f), 0, 0);		
			
			// Setting parent keeps the world position, so these x offsets are world coordinates
			// rather than offsets from ParentObject.
			GameObject TempLetterOcc = Instantiate(LetterPrefab, locations, Quaternion.identity) as GameObject;
			TempLetterOcc.transform.parent=ParentObject.transform;
		}
	}
	
	/// <summary>
	/// Expects six hex digits once every "0x" and "#" is removed, plus an optional alpha pair;
	/// "#FF8000" gives r 255, g 128, b 0 and a 255. With fewer than six digits Substring throws,
	/// and a non-hex digit makes byte.Parse throw.
	/// </summary>
	public static Color hexToColor(string hex)
	{
		hex = hex.Replace ("0x", "");//in case the string is formatted 0xFFFFFF
		hex = hex.Replace ("#", "");//in case the string is formatted #FFFFFF
		byte a = 255;//assume fully visible unless specified in hex
		byte r = byte.Parse(hex.Substring(0,2), System.Globalization.NumberStyles.HexNumber);
		byte g = byte.Parse(hex.Substring(2,2), System.Globalization.NumberStyles.HexNumber);
		byte b = byte.Parse(hex.Substring(4,2), System.Globalization.NumberStyles.HexNumber);
	  
		//Only use alpha if the string has enough characters
		if(hex.Length == 8){
			a = byte.Parse(hex.Substring(6,2), System.Globalization.NumberStyles.HexNumber);
		}
		return new Color32(r,g,b,a);
	}
}
