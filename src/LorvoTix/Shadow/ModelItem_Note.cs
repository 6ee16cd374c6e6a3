namespace LorvoTix.Shadow
{
	/// <summary>
	/// A help note: up to three icon and text pairs; the texts are localisation keys.
	/// </summary>
	public class ModelItem_Note : ModelItem<ModelItem_Note>
	{
		public string icon1 { get; protected set; }
		public string icon2 { get; protected set; }
		public string icon3 { get; protected set; }
		string _text1, _text2, _text3;

		public ModelItem_Note() { }
		public ModelItem_Note(JSONObject jo) { FromJSON(jo); }

		/// <summary>
		/// {"Name", "Icon1", "Text1", "Icon2", "Text2", "Icon3", "Text3"}; a missing pair stays empty.
		/// </summary>
		public override void FromJSON(ShadowJSON jo)
		{
			base.FromJSON(jo);
			icon1 = Str(jo, "Icon1"); icon2 = Str(jo, "Icon2"); icon3 = Str(jo, "Icon3");
			_text1 = Str(jo, "Text1"); _text2 = Str(jo, "Text2"); _text3 = Str(jo, "Text3");
		}

		static string Str(JSONObject jo, string key) { return jo[key] ? jo[key].str : ""; }
		static string Text(string key) { return key == "" ? "" : Localization.Get(key); }

		public string descText1 { get { return Text(_text1); } }
		public string descText2 { get { return Text(_text2); } }
		public string descText3 { get { return Text(_text3); } }
	}
}
