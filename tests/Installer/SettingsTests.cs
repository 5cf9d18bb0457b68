/*
 * Checks what Settings reads from the sample disc: the language-selection switch, the models in
 * file order with their fields kept as text, and which language folder the current UI culture
 * picks.
 */
using System.Globalization;
using System.Threading;
using FP_Printer_Installer;
using Xunit;

public class SettingsTests
{
    [Fact]
    public void ReadsModelsOfTheSampleDiscInTheirOrder()
    {
        if (Disc.InHost(this)) return;
        var settings = new Settings();
        Assert.True(settings.LanguageSelectControl);
        Assert.Equal(2, settings.XmlData.Count);
        // XmlData holds plain objects, so each entry is cast to Xmldata; PnpInst stays the text
        // "true" or "false", and PrinterName keeps its quotes.
        var a = (Xmldata)settings.XmlData[0];
        var b = (Xmldata)settings.XmlData[1];
        Assert.Equal("SP-100", a.Name);
        Assert.Equal("true", a.PnpInst);
        Assert.Equal("false", b.PnpInst);
        Assert.Equal("\"SP-200 Printer\"", b.PrinterName);
        Assert.Equal(new[] { "USB", "Parallel port", "Serial port", "Network" }, b.Port);
        Assert.Equal(new[] { "Printer driver", "OPOS LAN driver", "Printer utility", "Status monitor", "LAN Setting Tool" }, b.Software);
        // Backslashes become '/' and then '/' becomes the platform separator, so
        // LANTool\LANSettingTool.exe from the file matches Path.Combine on any host.
        Assert.EndsWith(System.IO.Path.Combine("LANTool", "LANSettingTool.exe"), b.SoftFilePath[4].Replace('\\', '/').Replace('/', System.IO.Path.DirectorySeparatorChar));
    }

    [Fact]
    public void UiCultureSelectsTheLanguageFolderByPrefix()
    {
        if (Disc.InHost(this)) return;
        Thread.CurrentThread.CurrentUICulture = new CultureInfo("ja-JP");
        // ja-JP gives the bare ja folder while zh-TW keeps its region, so the folder is chosen by
        // culture-name prefix.
        Assert.Equal("ja", new Settings().LanguageFileName);
        Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-TW");
        Assert.Equal("zh-TW", new Settings().LanguageFileName);
        Thread.CurrentThread.CurrentUICulture = new CultureInfo("ko-KR");
        var korean = new Settings();
        // No ko folder on the disc: no texts and no model list.
        Assert.Null(korean.Error);
        Assert.Null(korean.XmlData);
    }
}
