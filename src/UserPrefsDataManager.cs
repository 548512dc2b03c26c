/*
 * Keeps the music, sound effects and language preferences in an XML file under the persistent data
 * path. Awake applies defaults, loads the file over them, and writes the defaults out when loading
 * fails. Loading reads each child of every Preferences element; "1" means enabled and any other
 * text disabled.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Text;

public class UserPrefsDataManager : MonoBehaviour {
	public static UserPrefsDataManager TheInstance;
	
	public bool isMusicEnabled {get; set;}
	public bool isSFXEnabled {get; set;}
	public string language {get; set;}

	void Awake () {
		TheInstance = this;
		SetDefaults();
		//try to load, if fails, save with defaults
		if(!LoadFromFile()){
			SaveToFile();
		}
	}

	private void SetDefaults(){
		isMusicEnabled = true;
		isSFXEnabled = true;
		language = "English";
	}

	private static Dictionary<string, int> db;
	
	string FileName {
		get { return Path.Combine(Application.persistentDataPath, "userPrefs.xml"); }
	}
	
	public bool LoadFromFile() {
		bool success = false;
		if(File.Exists(FileName)) {
			var xOuter = new XmlDocument();
			// With no resolver, the document loads without fetching external resources.
			xOuter.XmlResolver = null;
			try {
				xOuter.Load(FileName);
			} catch (XmlException) {
				// A malformed file leaves whatever values were set before the failure.
				return false;
			}
			foreach(XmlNode prefsNode in xOuter.GetElementsByTagName("Preferences")) {
				foreach(XmlNode n in prefsNode.ChildNodes) {
					switch (n.Name){
						case "music":
							isMusicEnabled = (n.InnerText == "1");
							break;
						case "sfx":
							isSFXEnabled = (n.InnerText == "1");
							break;
						case "language":
							language = n.InnerText;
							break;
						default:
							// Unknown tags are logged and skipped, so the rest of the file still
							// loads.
							Debug.Log(string.Format("Unknown tag: {0}", n.Name));
							break;
					}
				}
			}
			// Success means the file exists and reads as XML; a malformed file returns false, so
			// Awake saves the defaults over it.
			success = true;
		}
		return success;
	}
	
	public void SaveToFile() {
		Debug.Log(string.Format("Saving XML file {0}", FileName));
		// XmlTextWriter overwrites any existing file at this path with indented UTF-8.
		XmlTextWriter xmlWriter = new XmlTextWriter(FileName,Encoding.UTF8);
		xmlWriter.Formatting = Formatting.Indented;
		xmlWriter.WriteStartDocument();
		xmlWriter.WriteStartElement("Preferences");
		xmlWriter.WriteElementString("music", isMusicEnabled?"1":"0");
		xmlWriter.WriteElementString("sfx", isSFXEnabled?"1":"0");
		xmlWriter.WriteElementString("language", language.ToString());
		xmlWriter.WriteEndElement();
		xmlWriter.WriteEndDocument();
		xmlWriter.Flush();
		xmlWriter.Close();
	}
}
