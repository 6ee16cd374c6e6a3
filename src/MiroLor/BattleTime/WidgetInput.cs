namespace MiroLor.BattleTime
{
	/// <summary>
	/// A text input of the edition's forms.
	/// </summary>
	public class WidgetInput : UIInput
	{
	}
}
