/*
 * Shows up to four players' balances as coloured segments laid side by side with relative anchors.
 * Each segment starts where the previous one ends, and player 4's runs to 1. Set the balances in
 * order 1 to 4, because each setter reads the previous sprite's right anchor; a value of 0 or less
 * hides its segment.
 */
using UnityEngine;
namespace LorvoTix.BattleTime.Gameplay{
	public class Widget_BattleState : MonoBehaviour{
		public UISprite	spritePlayer1;
		public UISprite	spritePlayer2;
		public UISprite	spritePlayer3;
		public UISprite	spritePlayer4;

		public Color32 player1Color		{	set{if(spritePlayer1) spritePlayer1.color = value;}}
		public float player1Balance		{	set{if(spritePlayer1){spritePlayer1.enabled = value>0;spritePlayer1.leftAnchor.relative = 0;spritePlayer1.rightAnchor.relative = spritePlayer1.leftAnchor.relative+value;}}}
		public Color32 player2Color		{	set{if(spritePlayer2) spritePlayer2.color = value;}}
		public float player2Balance		{	set{if(spritePlayer1 && spritePlayer2){spritePlayer2.enabled = value>0;spritePlayer2.leftAnchor.relative = spritePlayer1.rightAnchor.relative;spritePlayer2.rightAnchor.relative = spritePlayer2.leftAnchor.relative+value;}}}
		public Color32 player3Color		{	set{if(spritePlayer3) spritePlayer3.color = value;}}
		public float player3Balance		{	set{if(spritePlayer2 && spritePlayer3){spritePlayer3.enabled = value>0;spritePlayer3.leftAnchor.relative = spritePlayer2.rightAnchor.relative;spritePlayer3.rightAnchor.relative = spritePlayer3.leftAnchor.relative+value;}}}
		public Color32 player4Color		{	set{if(spritePlayer4) spritePlayer4.color = value;}}
		/// <summary>
		/// With balances 0.4, 0.3 and 0.2, the segments span 0 to 0.4, 0.4 to 0.7 and 0.7 to 0.9,
		/// and player 4 fills 0.9 to 1 whatever its value.
		/// </summary>
		public float player4Balance		{	set{if(spritePlayer3 && spritePlayer4){spritePlayer4.enabled = value>0;spritePlayer4.leftAnchor.relative = spritePlayer3.rightAnchor.relative;spritePlayer4.rightAnchor.relative = 1;}}}
	}
}
