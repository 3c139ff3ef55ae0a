// Stand-in for the Leguar DotMatrix asset: the large font, 9 dots high. Own design: the glyphs of
// the 7-dot font with their second and sixth rows doubled.
namespace Leguar.DotMatrix
{
    public class CharacterDef_9 : CharacterDef
    {
        public CharacterDef_9()
        {
            string[] glyphs = new string[CharacterDef_7.Glyphs.Length];
            for (int i = 0; i < glyphs.Length; i += 2)
            {
                glyphs[i] = CharacterDef_7.Glyphs[i];
                string[] rows = CharacterDef_7.Glyphs[i + 1].Split('|');
                glyphs[i + 1] = string.Join("|", new string[] {
                    rows[0], rows[1], rows[1], rows[2], rows[3], rows[4], rows[5], rows[5], rows[6] });
            }
            define(glyphs);
        }
    }
}
