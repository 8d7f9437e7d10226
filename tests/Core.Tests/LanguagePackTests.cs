using System.IO;
using LanguagePack;
using Xunit;

public class LanguagePackTests
{
    [Fact]
    public void InstanceWritesTheEnglishDefaultsAndLoadsThemBack()
    {
        RFLanguage lang = RFLanguage.Instance;

        Assert.True(File.Exists(Path.Combine("LangPack", "lang.xml")));
        Assert.Equal("Sensor is not detected. Try to search?", lang.sensor_lang.MFTXT);
        Assert.Contains("MFTXT=\"Sensor is not detected. Try to search?\"", File.ReadAllText(Path.Combine("LangPack", "lang.xml")));
    }
}
