/*
 * Loads language XML files from Resources/Localization and writes their strings into the TextMesh
 * entries listed in texts. Each child of the document's first node is one entry, addressed by
 * xmlIndex, with its text and a scale factor in its first attribute. ChangeLanguage saves the
 * language name, picks font and material per language, scales each text against its first recorded
 * scale, and keeps a shadow copy under texts marked for one. The other public methods reach it by
 * index, by name or from the saved preference, and the GetText methods read single entries from
 * the saved language's file.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;

public class Localization : MonoBehaviour {
	
	public static string[] languagesNames = {"ENGLISH","FRANÇAIS","ESPAÑOL","PУССКИЙ","PORTUGUÊS","DEUTSCH",
		"ITALIANO","العربية","INDONESIA","MELAYU","ภาษาไทย","TÜRK","POLSKI","NEDERLANDS","DANSKE","VIỆT","SRPSKI","HRVATSKI"};
	
	/// <summary>
	/// Used as resource file names under Localization/; their order sets the indices used by
	/// ChangeLanguageByIndex and stored as LNG.
	/// </summary>
	private string[] languages = new string[13]{
		"Engleski",
		"Francuski",
		"Spanski",
		"Ruski",
		"Bugarski",
		"Hrvatski",
		"Nemacki",
		"Madjarski",
		"Italijanski",
		"Litvanski",
		"Poljski",
		"Portugalski",
		"Srpski"
	};
	
	private string pathToLocalizationFile = "Localization/";
	private int counter=0;
	
	/// <summary>
	/// One TextMesh to localise; the hidden fields are filled in by ChangeLanguage.
	/// </summary>
	[System.Serializable]
	public class Texts
	{
		public string description = string.Empty;
		public Transform textTransform;
		public int xmlIndex;
		/// <summary>
		/// Multiplier read from the XML entry's first attribute, applied to basicScale.
		/// </summary>
		[HideInInspector]
		public float textScale = 1f;
		[HideInInspector]
		public Vector3 basicScale = new Vector3(1f,1f,1f);
		[HideInInspector]
		public Vector3 basicPos = new Vector3(0f,0f,0f);
		public bool makeBackgroundShadow;
	}
	
	public List<Texts> texts = new List<Texts>();
	private bool basicPosAndScalesSet = false;


	public Font StandardFont;
	public Font thaiFont;
	public Material StandardFontMat;
	public Material ThaiMat;

	public Font Russian;
	public Material RussianMat;

	void OnEnable()
	{	
		// Only on the first enable: the index saved as LNG is applied and FL set, which also makes
		// LoaderScript.SetLanguageLoader use the saved FLAG from then on. RefreshLanguage runs on
		// every enable, so the first one loads the language twice.
		if(PlayerPrefs.GetInt("FL",0) == 0)
		{
			ChangeLanguageByIndex(int.Parse(PlayerPrefs.GetString("LNG","0")));
			PlayerPrefs.SetInt("FL",1);
		}
		RefreshLanguage();
	}
	
	void Update()
	{	
		if(Input.GetKeyUp(KeyCode.J))
		{
			counter++;
			// Wraps to 0 after the last index, 12.
			if(counter > (languages.Length-1)) 
			{	
				counter = 0;
			}
			ChangeLanguage(languages[counter]);
		}
	}
	
	public void RefreshLanguage()
	{
		ChangeLanguage(PlayerPrefs.GetString("language","Engleski"));
	}
	
	public void ChangeLanguageByIndex(int index)
	{
		PlayerPrefs.SetInt("setovan_indeks_jezik_a",index);
		Debug.Log("Setovan jezik preko ideksa "+index);
		ChangeLanguage(languages[index]);
	}
	
	
	/// <summary>
	/// Runs only while the language_eclipse key is absent, and the key is set before the search, so
	/// later calls do nothing; a name not in languages falls back to index 0.
	/// </summary>
	public void ChangeLanguageECL(string language)
	{
		if(!PlayerPrefs.HasKey("language_eclipse"))
		{
			bool changed = false;
			PlayerPrefs.SetInt("language_eclipse",1);
			for(int i=0; i<languages.Length; i++)
			{
				if(languages[i] == language)
				{
					ChangeLanguageByIndex(i);
					changed = true;
					break;
				}
			}
			if(!changed)
			{
				ChangeLanguageByIndex(0);
			}
		}
	}
	
	/// <summary>
	/// Returns entry 150 of the saved language's file; getTextSpecial2 returns entry 149 because
	/// specIndex - 1 is -1. These methods reload and parse the file on every call.
	/// </summary>
	public string getTextSpecial()
	{
		int specIndex = 0;
		TextAsset XMLDoc; 
		string nameOfLanguage = PlayerPrefs.GetString("language");
		XMLDoc = Resources.Load(pathToLocalizationFile+nameOfLanguage) as TextAsset;
		XmlDocument mainXmlDoc = new XmlDocument();
		mainXmlDoc.XmlResolver = null;
		mainXmlDoc.LoadXml(XMLDoc.ToString()); 
		XmlNode docElem = mainXmlDoc.FirstChild;
		return docElem.ChildNodes[150+(specIndex)].InnerText;
	}
	public string getTextSpecial2()
	{
		int specIndex = 0;
		TextAsset XMLDoc; 
		string nameOfLanguage = PlayerPrefs.GetString("language");
		XMLDoc = Resources.Load(pathToLocalizationFile+nameOfLanguage) as TextAsset;
		XmlDocument mainXmlDoc = new XmlDocument();
		mainXmlDoc.XmlResolver = null;
		mainXmlDoc.LoadXml(XMLDoc.ToString()); 
		XmlNode docElem = mainXmlDoc.FirstChild;
		return docElem.ChildNodes[150+(specIndex-1)].InnerText;
	}
	
	public string GetText2(int index)
	{
		
		TextAsset XMLDoc; 
		string nameOfLanguage = PlayerPrefs.GetString("language");
		XMLDoc = Resources.Load(pathToLocalizationFile+nameOfLanguage) as TextAsset;
		XmlDocument mainXmlDoc = new XmlDocument();
		mainXmlDoc.XmlResolver = null;
		mainXmlDoc.LoadXml(XMLDoc.ToString()); 
		XmlNode docElem = mainXmlDoc.FirstChild;
		return docElem.ChildNodes[index].InnerText;
	}
	
	public void ChangeLanguage(string language)
	{	
		PlayerPrefs.SetString("language",language);
		Debug.Log("Jezik je : "+language);
		TextAsset XMLDoc = Resources.Load(pathToLocalizationFile+language) as TextAsset;
		
		XmlDocument mainXmlDoc = new XmlDocument();
		mainXmlDoc.XmlResolver = null;
		mainXmlDoc.LoadXml(XMLDoc.ToString()); 
		
		XmlNode docElem = mainXmlDoc.FirstChild;
		
		// Sized from the file, so every xmlIndex must be below the entry count of each language
		// file.
		string[] stringValues = new string[docElem.ChildNodes.Count];
		float[] floatValues = new float[docElem.ChildNodes.Count];
		
		
		// Positions are recorded on every call but scales only on the first, so textScale always
		// multiplies the original scale: with basicScale 1 and factors 0.8 then 1.2, the text ends
		// at 1.2, not 0.96.
		for(int i = 0; i<texts.Count; i++)
		{
			texts[i].basicPos = texts[i].textTransform.localPosition;
		}
		if(!basicPosAndScalesSet)
		{	
			for(int i=0; i<texts.Count; i++)
			{	
				texts[i].basicScale = texts[i].textTransform.localScale;	
				
			}
			basicPosAndScalesSet = true;
		}
		
		
		for(int i=0;i<stringValues.Length;i++)
		{
			stringValues[i] = docElem.ChildNodes[i].InnerText;
			// Invariant culture makes "0.8" parse the same on devices whose locale uses a comma as
			// decimal separator.
			floatValues[i] = float.Parse(docElem.ChildNodes[i].Attributes[0].Value.ToString(), CultureInfo.InvariantCulture);
		}
		for(int i = 0; i<texts.Count; i++)
		{ 
			// thaiFont and ThaiMat for "Tajlandski", Russian and RussianMat for "Ruski", "Grcki"
			// and "Bugarski", and the standard pair otherwise.
			if(language == "Tajlandski")
			{
				texts[i].textTransform.GetComponent<TextMesh>().font = thaiFont;
				texts[i].textTransform.GetComponent<TextMesh>().GetComponent<Renderer>().material = ThaiMat;
			}else if(language == "Ruski" || language == "Grcki" || language == "Bugarski")
			{
				texts[i].textTransform.GetComponent<TextMesh>().font = Russian;
				texts[i].textTransform.GetComponent<TextMesh>().GetComponent<Renderer>().material = RussianMat;
			}else{
				texts[i].textTransform.GetComponent<TextMesh>().font = StandardFont;
				texts[i].textTransform.GetComponent<TextMesh>().GetComponent<Renderer>().material = StandardFontMat;
			}
			texts[i].textTransform.GetComponent<TextMesh>().text = stringValues[texts[i].xmlIndex];
			texts[i].textScale = floatValues[texts[i].xmlIndex];
			texts[i].textTransform.localScale = new Vector3(texts[i].basicScale.x * texts[i].textScale,
			                                                texts[i].basicScale.y * texts[i].textScale,
			                                                texts[i].basicScale.z * texts[i].textScale);
			if(texts[i].makeBackgroundShadow)
			{
				GameObject bkgrText;
				// A text with no children gets a new shadow object; otherwise its first child is
				// treated as the shadow and updated, so repeated calls reuse one shadow.
				if(texts[i].textTransform.GetComponent<Transform>().childCount == 0)
				{
					bkgrText = new GameObject();
					bkgrText.name = "MojeCudo_"+i;
					bkgrText.AddComponent<TextMesh>();
					bkgrText.GetComponent<TextMesh>().text = texts[i].textTransform.GetComponent<TextMesh>().text;
					bkgrText.transform.parent = texts[i].textTransform.GetComponent<Transform>();
					bkgrText.transform.localScale = new Vector3(1f,1f,1f);
					if(PlayerPrefs.GetString("language","Engleski") == "Tajlandski")
					{
						// The shadow sits just below the text in local units: 0.005 down for
						// "Tajlandski", 0.02 otherwise.
						bkgrText.transform.localPosition = new Vector3(0f,-0.005f,0f);
					}else{
						bkgrText.transform.localPosition = new Vector3(0f,-0.02f,0f);
					}
				}else{
					bkgrText = texts[i].textTransform.GetComponent<Transform>().GetChild(0).gameObject;
					bkgrText.GetComponent<TextMesh>().text = texts[i].textTransform.GetComponent<TextMesh>().text;
					if(PlayerPrefs.GetString("language","Engleski") == "Tajlandski")
					{
						bkgrText.transform.localPosition = new Vector3(0f,-0.005f,0f);
					}else{
						bkgrText.transform.localPosition = new Vector3(0f,-0.02f,0f);
					}
				}
				bkgrText.GetComponent<TextMesh>().characterSize = texts[i].textTransform.GetComponent<TextMesh>().characterSize;
				bkgrText.GetComponent<TextMesh>().anchor = texts[i].textTransform.GetComponent<TextMesh>().anchor;
				bkgrText.GetComponent<TextMesh>().alignment = texts[i].textTransform.GetComponent<TextMesh>().alignment;
				bkgrText.GetComponent<TextMesh>().fontSize = texts[i].textTransform.GetComponent<TextMesh>().fontSize;
				bkgrText.GetComponent<TextMesh>().fontStyle = texts[i].textTransform.GetComponent<TextMesh>().fontStyle;
				// The shadow takes the same font as its text: Thai, Cyrillic or standard.
				if(PlayerPrefs.GetString("language","Engleski") == "Tajlandski")
				{
					bkgrText.GetComponent<TextMesh>().font = thaiFont;
					bkgrText.GetComponent<TextMesh>().GetComponent<Renderer>().material = ThaiMat;
				}else if(language == "Ruski" || language == "Grcki" || language == "Bugarski")
				{
					bkgrText.GetComponent<TextMesh>().font = Russian;
					bkgrText.GetComponent<TextMesh>().GetComponent<Renderer>().material = RussianMat;
				}else{
					bkgrText.GetComponent<TextMesh>().font = StandardFont;
					bkgrText.GetComponent<TextMesh>().GetComponent<Renderer>().material = StandardFontMat;
				}
				bkgrText.GetComponent<TextMesh>().color = new Color32(183,129,96,170);
				bkgrText.GetComponent<Renderer>().sortingLayerName = texts[i].textTransform.GetComponent<Renderer>().sortingLayerName;
				// One below the text's sorting order, so the shadow draws behind it on the same
				// layer.
				bkgrText.GetComponent<Renderer>().sortingOrder = texts[i].textTransform.GetComponent<Renderer>().sortingOrder-1;
			}
		}
	}
}
