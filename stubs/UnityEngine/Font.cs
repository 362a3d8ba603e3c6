// Stand-in for Unity's fonts: every font draws the printable ASCII characters from one 5x7 dot table, kept in the font
// texture (material.mainTexture) in four rows, one a style (bold doubles each dot to its right, italic leans the top
// rows right); a glyph is drawn at a whole number of pixels a dot, about a seventh of the size asked for.
using System;

namespace UnityEngine
{
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public struct CharacterInfo
    {
        public int advance, glyphWidth, glyphHeight, minX, minY;
        public Vector2 uvBottomLeft, uvBottomRight, uvTopLeft, uvTopRight;
    }

    public class Font : Object
    {
        // Five columns a character from ' ' to '~', each a byte whose lowest bit is the top dot.
        const string Dots =
            "0000000000" + "00005F0000" + "0007000700" + "147F147F14" + "242A7F2A12" + "2313086462" + "3649552250" + "0005030000" +
            "001C224100" + "0041221C00" + "082A1C2A08" + "08083E0808" + "0050300000" + "0808080808" + "0060600000" + "2010080402" +
            "3E5149453E" + "00427F4000" + "4261514946" + "2141454B31" + "1814127F10" + "2745454539" + "3C4A494930" + "0171090503" +
            "3649494936" + "064949291E" + "0036360000" + "0056360000" + "0008142241" + "1414141414" + "4122140800" + "0201510906" +
            "324979413E" + "7E1111117E" + "7F49494936" + "3E41414122" + "7F4141221C" + "7F49494941" + "7F09090101" + "3E41415132" +
            "7F0808087F" + "00417F4100" + "2040413F01" + "7F08142241" + "7F40404040" + "7F0204027F" + "7F0408107F" + "3E4141413E" +
            "7F09090906" + "3E4151215E" + "7F09192946" + "4649494931" + "01017F0101" + "3F4040403F" + "1F2040201F" + "7F2018207F" +
            "6314081463" + "0304780403" + "6151494543" + "00007F4141" + "0204081020" + "41417F0000" + "0402010204" + "4040404040" +
            "0001020400" + "2054545478" + "7F48444438" + "3844444420" + "384444487F" + "3854545418" + "087E090102" + "081454543C" +
            "7F08040478" + "00447D4000" + "2040443D00" + "007F102844" + "00417F4000" + "7C04180478" + "7C08040478" + "3844444438" +
            "7C14141408" + "081414187C" + "7C08040408" + "4854545420" + "043F444020" + "3C4040207C" + "1C2040201C" + "3C4030403C" +
            "4428102844" + "0C5050503C" + "4464544C44" + "0008364100" + "00007F0000" + "0041360800" + "0804081008";
        const int Cell = 8, First = 32, Count = 95;
        static Texture2D dotsTexture;
        Material fontMaterial;

        public Material material
        {
            get
            {
                if (dotsTexture == null)
                {
                    dotsTexture = new Texture2D(Cell * Count, Cell * 4);
                    for (int style = 0; style < 4; style++)
                        for (int c = 0; c < Count; c++)
                            for (int col = 0; col < 5; col++)
                            {
                                int bits = Convert.ToInt32(Dots.Substring((c * 5 + col) * 2, 2), 16);
                                for (int row = 0; row < 7; row++)
                                {
                                    if ((bits >> row & 1) == 0) continue;
                                    int x = c * Cell + col + ((style & 2) != 0 ? (6 - row) / 3 : 0), y = style * Cell + 6 - row;
                                    dotsTexture.SetPixel(x, y, Color.white);
                                    if ((style & 1) != 0) dotsTexture.SetPixel(x + 1, y, Color.white);
                                }
                            }
                }
                if (fontMaterial == null) fontMaterial = new Material((Shader)null) { name = name, mainTexture = dotsTexture };
                return fontMaterial;
            }
        }

        /// <summary>Every printable character is always in the font texture.</summary>
        public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }

        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
        {
            int c = ch - First, dot = Math.Max(1, size / 7);
            info = new CharacterInfo { advance = Cell * dot };
            if (c < 0 || c >= Count) return false;
            float w = Cell * Count, h = Cell * 4, left = c * Cell / w, bottom = (int)style * Cell / h, right = left + Cell / w, top = bottom + 7 / h;
            info.glyphWidth = Cell * dot;
            info.glyphHeight = 7 * dot;
            info.uvBottomLeft = new Vector2(left, bottom);
            info.uvBottomRight = new Vector2(right, bottom);
            info.uvTopLeft = new Vector2(left, top);
            info.uvTopRight = new Vector2(right, top);
            return true;
        }
    }
}
