/*
 * Turns text into display-ready Arabic by handing each line to ArabicFixerTool.FixLine, after
 * setting that tool's two static flags for tashkeel and Hindu numbers. Multi-line input is split,
 * fixed line by line and rejoined. The overload with rtl set to false fixes only runs of words
 * whose middle character is not lowercase and copies the other words through unchanged.
 */
using System;

namespace ArabicSupport
{
	public class ArabicFixer
	{
		public ArabicFixer () { }

		public static string Fix(string str){
			return ArabicFixer.Fix(str, false, true);
		}
		
		public static string Fix(string str, bool rtl){
			if(rtl){
				return ArabicFixer.Fix(str);
			}else{
				string[] words = str.Split(' ');
				string lines = string.Empty; string buffer = string.Empty;
				foreach (string word in words){
					// A word counts as left-to-right when its middle character, lowered, is a
					// lowercase letter. For "hello", index 2 is 'l', so the pending buffer is
					// fixed and "hello" is appended as-is. Arabic letters have no case, so IsLower
					// is false and those words go into the buffer.
					if(word.Length > 0 && char.IsLower(word.ToLower() [word.Length / 2])){						
						lines += ArabicFixer.Fix(buffer) + word + " "; buffer = string.Empty;
					}else{
						buffer += word + " ";
					}
				}
				
				if(buffer != string.Empty){
					lines += ArabicFixer.Fix(buffer);
				}
				return lines;
			}
		}
		
		public static string Fix(string str, bool showTashkeel, bool useHinduNumbers){
			// These flags are static on ArabicFixerTool, so they must be set before the FixLine
			// calls below and stay set for later callers.
			ArabicFixerTool.showTashkeel = showTashkeel;
			ArabicFixerTool.useHinduNumbers = useHinduNumbers;
			
			// Every "\r\n" or bare "\n" is converted first so the split below catches every line
			// break; each line is fixed on its own and rejoined with Environment.NewLine.
			if(str.Contains("\n")){
				str = str.Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
			}
			
			//handle multilines
			if(str.Contains(Environment.NewLine)){
				string[] strArray = str.Split(new string[]{Environment.NewLine}, StringSplitOptions.None);
				if(strArray.Length == 0){
					return ArabicFixerTool.FixLine(str);
				}else if(strArray.Length == 1){
					return ArabicFixerTool.FixLine(str);
				}else{
					string strFixedLine = ArabicFixerTool.FixLine(strArray[0]);
					int i=1;
					if(strArray.Length > 1){
						for(;i<strArray.Length;i++){
							strFixedLine += Environment.NewLine + ArabicFixerTool.FixLine(strArray[i]);
						}
					}
					
					return strFixedLine;
				}
			}else{
				return ArabicFixerTool.FixLine(str);
			}
		}
	}

}
