/*
 * Renders lines of text into a grid of colour values for a dot-matrix display, indexed by row and
 * then column. The main getContent picks a glyph set by font, measures every line to size the grid
 * and fills it with the background colour. It then stamps each character through addCharToContent
 * at its aligned position. Glyph rows are strings in which '#' marks a lit dot; bold thickens
 * strokes by copying lit dots one column to the right.
 */
using UnityEngine;

namespace Leguar.DotMatrix {
	public class TextToContent {

		/// <summary>
		/// Single-line overload that draws text colour 1 on background 0, left aligned; a string
		/// that contains newlines still yields several lines.
		/// </summary>
		public static int[,] getContent ( string textLine , TextCommand.Fonts font , bool fixedWidth , bool bold , int charSpacing ) {
			return getContent( splitStringToStringArray( textLine ) , font , fixedWidth , bold , 1 , 0 , charSpacing , 1 , TextCommand.TextAlignments.Left );
		}

		public static int[,] getContent (
			string[] textLines ,
			TextCommand.Fonts font ,
			bool fixedWidth ,
			bool bold ,
			int textColor ,
			int backColor ,
			int charSpacing ,
			int lineSpacing ,
			TextCommand.TextAlignments multiLineTextAlignment ) {

			CharacterDef characterDef;
			// Any font other than Large or Small falls back to CharacterDef_7.
			if ( font == TextCommand.Fonts.Large ) {
				characterDef = new CharacterDef_9();
			} else if ( font == TextCommand.Fonts.Small ) {
				characterDef = new CharacterDef_5();
			} else {
				characterDef = new CharacterDef_7();
			}

			int lines = textLines.Length;
			int charHeight = characterDef.getFontHeight();

			// Spacing goes only between lines: two lines of height 7 with spacing 1 give 15 rows.
			int fullHeight = charHeight * lines + lineSpacing * ( lines - 1 );

			int[] lineWidth = new int[ lines ];
			int fullWidth = 0;
			for ( int i = 0 ; i < lines ; i++ ) {
				int lineLength = textLines[ i ].Length;

				// Spacing goes only between characters, and Max keeps an empty line from going
				// negative. Two glyphs 5 wide with spacing 1 give 11.
				lineWidth[ i ] = Mathf.Max( charSpacing * ( lineLength - 1 ) , 0 );
				for ( int j = 0 ; j < textLines[ i ].Length ; j++ ) {
					lineWidth[ i ] += characterDef.getCharWidth( textLines[ i ][ j ] , fixedWidth , bold );
					if ( lineWidth[ i ] > fullWidth ) {
						fullWidth = lineWidth[ i ];
					}
				}
			}

			int[,] content = new int[ fullHeight , fullWidth ];
			for ( int h = 0 ; h < fullHeight ; h++ ) {
				for ( int w = 0 ; w < fullWidth ; w++ ) {
					content[ h , w ] = backColor;
				}
			}

			for ( int i = 0 ; i < lines ; i++ ) {
				int lineLeft = 0;
				if ( multiLineTextAlignment == TextCommand.TextAlignments.Right ) {
					lineLeft = fullWidth - lineWidth[ i ];
				} else if ( multiLineTextAlignment == TextCommand.TextAlignments.Center ) {
					// Integer division puts an odd leftover dot on the right: with width 11 and a
					// line of 8, the line starts at column 1.
					lineLeft = ( fullWidth - lineWidth[ i ] ) / 2;
				}

				int characterLeft = 0;
				for ( int j = 0 ; j < textLines[ i ].Length ; j++ ) {
					addCharToContent( textLines[ i ][ j ] , characterDef , fixedWidth , bold , content , lineLeft + characterLeft , ( charHeight + lineSpacing ) * i , textColor , backColor );
					characterLeft += characterDef.getCharWidth( textLines[ i ][ j ] , fixedWidth , bold ) + charSpacing;
				}
			}

			return content;
		}

		internal static string[] splitStringToStringArray ( string text ) {
			// Splitting on '\n' and '\r' separately turns a "\r\n" break into an extra empty line,
			// which still adds height.
			return text.Split ( new char[] { '\n' , '\r' } , System.StringSplitOptions.None );
		}

		private static void addCharToContent ( char chr , CharacterDef characterDef , bool fixedWidth , bool bold , int[,] content , int left , int top , int textColor , int backColor ) {
			int charWidth = characterDef.getCharWidth( chr , fixedWidth , bold );
			int charHeight = characterDef.getFontHeight();

			int widthToActuallyUse;
			int charWidthToAddAt;
			// A fixed cell centres the glyph's natural width: with cell 5 and glyph 3, the glyph
			// starts at column 1.
			if ( fixedWidth ) {
				widthToActuallyUse = characterDef.getCharWidth( chr , false , bold );
				charWidthToAddAt = ( charWidth - widthToActuallyUse ) / 2;
			} else {
				widthToActuallyUse = charWidth;
				charWidthToAddAt = 0;
			}

			// Find character data
			object[] charData = characterDef.getSourceAndIndex ( chr );

			if ( charData == null ) {

				// Unsupported chr, fill whole character area with text color
				for ( int ch = 0 ; ch < charHeight ; ch++ ) {
					for ( int cw = 0 ; cw < charWidth ; cw++ ) {
						content[ top + ch , left + cw ] = textColor;
					}
				}

			} else {

				// Print character
				string[,] charsArray = (string[,])charData[ 0 ];
				int charIndex = (int)charData[ 1 ];

				for ( int ch = 0 ; ch < charHeight ; ch++ ) {
					int cw = 0;
					// With bold, the last column is left for the bold pass; a glyph row shorter
					// than the cell leaves the remaining dots as background.
					while ( cw < charWidth - ( bold ? 1 : 0 ) ) {
						content[ top + ch , left + cw ] = cw >= charWidthToAddAt && cw < charWidthToAddAt + widthToActuallyUse && cw - charWidthToAddAt < charsArray[ ch , charIndex ].Length && charsArray[ ch , charIndex ][ cw - charWidthToAddAt ] == '#' ? textColor : backColor;
						cw++;
					}
				}

				// Create bold
				if ( bold ) {
					// Decides which columns copy their left neighbour: never column 0, always the
					// last two, and a middle column unless two or more rows show lit, gap, lit
					// around it, where filling would close a gap.
					bool[] doDuplicate = new bool[ charWidth ];
					doDuplicate[0] = false;
					doDuplicate[charWidth-1] = true;

					if ( charWidth > 2 ) {
						doDuplicate[charWidth-2] = true;

						for ( int cw = 1 ; cw < charWidth-2 ; cw++ ) {
							doDuplicate[ cw ] = true;
							bool hit = false;
							for ( int ch = 0 ; ch < charHeight ; ch++ ) {
								if ( content[ top + ch , left + cw - 1 ] == textColor &&
									 content[ top + ch , left + cw ] == backColor &&
									 content[ top + ch , left + cw + 1 ] == textColor ) {
									if ( hit ) {
										doDuplicate[ cw ] = false;
										break;
									}
									hit = true;
								}
							}
						}
					}

					// Works right to left, so each column copies its neighbour's dots before that
					// neighbour is itself thickened; strokes widen by one column only.
					for ( int cw = charWidth-1 ; cw >= 0  ; cw-- ) {
						if ( doDuplicate[ cw ] ) {
							for ( int ch = 0 ; ch < charHeight ; ch++ ) {
								if ( content[ top + ch , left + cw - 1 ] == textColor ) {
									content[ top + ch , left + cw ] = textColor;
								}
							}
						}
					}
				}

			}
		}
	}
}
