/*
 * Concrete localization service over the Localization store. The constructor maps the device's
 * system language to one of fourteen supported names, falling back to English, and sets the shared
 * right2left flag. SetLang switches language and reloads the active scene, and the two Get
 * overloads look up text for the current or an indexed language. GetFlagIconName maps a supported
 * name to a flag icon name.
 */
using UnityEngine;


namespace LorvoTix.Shadow {
	public class ServiceLocalization_Local : IServiceLocalization_Local
	{
		//---------------------------------------
		public ServiceLocalization_Local() : base()
		{
			string locale = "English";
			// Reset first so only the Arabic case turns it back on; any other language leaves text
			// left to right.
			IServiceLocalization_Local.right2left = false;
			locale = Application.systemLanguage.ToString();
			// Application.systemLanguage is a SystemLanguage enum, so ToString gives capitalized
			// names such as Ukrainian; the lowercase labels are matched too. Several names
			// collapse into one: Ukrainian and Russian both give Russian, and ChineseTraditional,
			// ChineseSimplified and Chinese all give Chinese.
			switch (locale)
			{
				//---------------------
				case "turkish":
				case "Turkish":
				Localization.language = "Turkish";
				break;
				//---------------------
				case "arabic":
				case "Arabic":
				Localization.language = "Arabic";
				IServiceLocalization_Local.right2left = true;
				break;
				//---------------------
				case "tchinese":
				case "ChineseTraditional":
				case "schinese":
				case "ChineseSimplified":
				case "Chinese":
				Localization.language = "Chinese";
				break;
				//---------------------
				case "dutch":
				case "Dutch":
				Localization.language = "Dutch";
				break;
				//---------------------
				case "english":
				case "English":
				Localization.language = "English";
				break;
				//---------------------
				case "french":
				case "French":
				Localization.language = "French";
				break;
				//---------------------
				case "german":
				case "German":
				Localization.language = "German";
				break;
				//---------------------
				case "italian":
				case "Italian":
				Localization.language = "Italian";
				break;
				//---------------------
				case "japanese":
				case "Japanese":
				Localization.language = "Japanese";
				break;
				//---------------------
				case "koreana":
				case "Korean":
				Localization.language = "Korean";
				break;
				//---------------------
				case "ukrainian":
				case "Ukrainian":
				case "russian":
				case "Russian":
				Localization.language = "Russian";
				break;
				//---------------------
				case "polish":
				case "Polish":
				Localization.language = "Polish";
				break;
				//---------------------
				case "brazilian":
				case "portuguese":
				case "Portuguese":
				Localization.language = "Portuguese";
				break;
				//---------------------
				case "spanish":
				case "Spanish":
				Localization.language = "Spanish";
				break;
				//---------------------
				default:
				Localization.language = "English";
				break;
				//---------------------
			}
			// Logs the store's language count, the raw system name and the chosen language.
			ShadowDebug.Log("ServiceLocalization_Local: knownLanguages = " + Localization.knownLanguages.Length);
			ShadowDebug.Log("ServiceLocalization_Local: systemLanguage = " + locale);
			ShadowDebug.Log("ServiceLocalization_Local: language = " + Localization.language);
		}
		//---------------------------------------
		public override string SetLang(string lang)
		{
			// lang is assigned as given; the active scene is then reloaded by name so its objects
			// are rebuilt, and the same string is returned.
			Localization.language = lang;
			UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			return lang;
		}
		//---------------------------------------
		public override string Get(string key)
		{
			// Delegates to Localization.Get for the current language, passing true as its second
			// argument.
			return Localization.Get(key, true);
		}
		//---------------------------------------
		public override string Get(int langIndex, string key)
		{
			// Any miss returns the placeholder "undefine" after a warning. Example: if
			// dictionary[key] holds 3 entries, index 2 returns the third, while 3 or -1 logs lang
			// not found and falls through.
			if (!Localization.dictionary.ContainsKey(key)) {
				ShadowDebug.LogWarning("ServiceLocalization_Local: key not found: " + key);
			} else {
				if (langIndex >= 0 && langIndex < Localization.dictionary[key].Length) {
					return Localization.dictionary[key][langIndex];
				} else {
					ShadowDebug.LogWarning("ServiceLocalization_Local: lang not found: " + langIndex);
				}
			}
			return "undefine";
		}
		//---------------------------------------
		public override string GetFlagIconName(string lang)
		{
			// Expects the same names the constructor assigns; any other value, like English,
			// returns Flag-United-Kingdom.
			switch(lang) {
			case "Turkish": return "Flag-Turkey";
			case "Arabic": return "Flag-Arabic";
			case "Chinese": return "Flag-China";
			case "Dutch": return "Flag-Netherlands";
			case "English": return "Flag-United-Kingdom";
			case "French": return "Flag-France";
			case "German": return "Flag-Germany";
			case "Italian": return "Flag-Italy";
			case "Japanese": return "Flag-Japan";
			case "Korean": return "Flag-South-Korea";
			case "Russian": return "Flag-Russia";
			case "Polish": return "Flag-Poland";
			case "Portuguese": return "Flag-Portugal";
			case "Spanish": return "Flag-Spain";
			}
			return "Flag-United-Kingdom";
		}
	}
}
