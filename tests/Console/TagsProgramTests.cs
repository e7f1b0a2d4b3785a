using System.Reflection;
using System.Xml;
using Xunit;

namespace Tests.Console;

// Runs the console program's own Main on files written in a temporary folder.
public class TagsProgramTests
{
    static void RunMain(params string[] args)
    {
        var main = Assembly.Load("TORTAVIO").GetType("TORTAVIO.Program")
            .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
        string cwd = Environment.CurrentDirectory;
        try { main.Invoke(null, new object[] { args }); }
        finally { Environment.CurrentDirectory = cwd; }
    }

    static string WriteConfig(string dir, string inputXml)
    {
        File.WriteAllText(Path.Combine(dir, "in.xml"), inputXml);
        string cfg = Path.Combine(dir, "run.tagxcfg");
        File.WriteAllText(cfg, "<config>" +
            "<cfg key='input xml path' value='" + Path.Combine(dir, "in.xml") + "'/>" +
            "<cfg key='output xml path' value='" + Path.Combine(dir, "out.xml") + "'/></config>");
        return cfg;
    }

    [Fact]
    public void WholeRunSavesTheOutputXml()
    {
        string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        RunMain(WriteConfig(dir, "<root><item name='a'/></root>"));

        var output = new XmlDocument();
        output.Load(Path.Combine(dir, "out.xml"));
        Assert.Equal("a", output.SelectSingleNode("/root/item/@name").Value);
    }
}
