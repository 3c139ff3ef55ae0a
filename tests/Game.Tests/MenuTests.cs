using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The main menu, scene 0.</summary>
    public class MenuTests : GameTest
    {
        [Fact]
        public void MainMenuStartsWithItsLabelsInTheChosenLanguage()
        {
            NotFirstRun();
            CyveviaPrefs.SetString("idioma", "en-US");
            Load("menu");
            Assert.Equal("Sounds", Find<CYVEVIACanvasEntrada_Translate>().opcoesSom.text);
            Assert.DoesNotContain(Log, l => l.StartsWith("Exception"));

            CyveviaPrefs.SetString("idioma", "pt-BR");
            Load("menu");
            Assert.Equal("", Find<CYVEVIACanvasEntrada_Translate>().opcoesSom.text);
        }

        [Fact]
        public void WithNoLanguageStoredTheSystemLanguageChooses()
        {
            NotFirstRun();
            Host.Language = SystemLanguage.Portuguese;
            Load("menu");
            Assert.Equal("pt-BR", CyveviaPrefs.GetString("idioma", ""));
        }
    }
}
