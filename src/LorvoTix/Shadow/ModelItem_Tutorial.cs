namespace LorvoTix.Shadow
{
	/// <summary>
	/// A tutorial hint, looked up by name; completed (1) once shown.
	/// </summary>
	public class ModelItem_Tutorial : ModelItem<ModelItem_Tutorial>
	{
		public enum Prefs
		{
			Completed
		}

		public ShadowPrefs.FieldInt sidCompleted;
		public string animationName { get { return name; } }

		public ModelItem_Tutorial() { }
		public ModelItem_Tutorial(JSONObject jo) { FromJSON(jo); }

		/// <summary>
		/// {"Name"}: the name is also its animation and the localisation key of its text.
		/// </summary>
		public override void FromJSON(ShadowJSON jo)
		{
			base.FromJSON(jo);
			sidCompleted = new ShadowPrefs.FieldInt(this, name + "." + Prefs.Completed, 0, ShadowPrefs.Field.ChangeType.Max);
		}

		public string stringText { get { return Localization.Get(name); } }
	}
}
