/*
 * Loading a sensor language while LangPack/lang.xml is absent is expected to write that file with
 * the English texts and use them. An edited file already present is then read unchanged under
 * de-DE rather than replaced. The file is deleted at both ends so each run starts without it.
 */
using System.IO;
using LanguagePack;
using Xunit;

public class LanguagePackTests
{
    [Fact]
    public void InstanceWritesTheEnglishDefaultsAndLoadsThemBack()
    {
        RFLanguage lang = RFLanguage.Instance;
        string file = Path.Combine("LangPack", "lang.xml");
        File.Delete(file);
        lang.loadSensorLang("en-US");

        Assert.True(File.Exists(file));
        Assert.Equal("Sensor is not detected. Try to search?", lang.sensor_lang.MFTXT);
        Assert.Contains("MFTXT=\"Sensor is not detected. Try to search?\"", File.ReadAllText(file));

        // a translated file in the folder is loaded as it is, not overwritten
        File.WriteAllText(file, File.ReadAllText(file).Replace("Sensor is not detected. Try to search?", "Sensor nicht gefunden. Suchen?"));
        lang.loadSensorLang("de-DE");
        Assert.Equal("Sensor nicht gefunden. Suchen?", lang.sensor_lang.MFTXT);
        Assert.Contains("Sensor nicht gefunden. Suchen?", File.ReadAllText(file));
        File.Delete(file);
    }
}
