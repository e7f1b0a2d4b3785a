/*
 * Runs the tag program's Main through reflection against an input XML and a config written in a
 * fresh temporary folder, then reads the saved output and the shared log. The config holds
 * absolute paths and the working directory is restored after each run, because Main changes it.
 */
using System.Reflection;
using System.Xml;
using Xunit;

namespace Tests.TagsConsole;

// Runs the console program's own Main on files written in a temporary folder.
public class TagsProgramTests
{
    static void RunMain(params string[] args)
    {
        var main = Assembly.Load("TORTAVIO.Tags").GetType("TORTAVIO.Program")
            .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
        string cwd = Environment.CurrentDirectory;
        // Restored in finally so that a run which throws still leaves later tests in the directory
        // they started from.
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

    /// <summary>
    /// Each test gets its own Guid-named folder, which keeps each run's in.xml and out.xml apart.
    /// </summary>
    static string NewDir() =>
        Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

    // Main writes log.txt beside the executable (it moves there before loading the input).
    static string[] Log() => File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log.txt"));

    [Fact]
    public void WholeRunReplacesTagsAndExpandsForeach()
    {
        string dir = NewDir();
        // Knight is both human and melee, so '^' leaves only Knight. Melee or ranged gives Knight,
        // Archer and Orc, and removing human leaves Orc. The foreach crosses n=1:2 with k=a:b,
        // with n outermost.
        RunMain(WriteConfig(dir, "<game>" +
            "<unit attachTo='Knight'><tag name='melee'/><tag name='human'/></unit>" +
            "<unit attachTo='Archer'><tag name='ranged'/><tag name='human'/></unit>" +
            "<unit attachTo='Orc'><tag name='melee'/></unit>" +
            "<bonus target='@human^melee@'>@(meleeˇranged)~human@</bonus>" +
            "<level foreach='n=1:2;k=a:b' id='L$n$$k$'>@ranged@ $k$</level></game>"));

        var output = new XmlDocument();
        output.Load(Path.Combine(dir, "out.xml"));
        Assert.Empty(output.SelectNodes("//tag"));
        Assert.Equal("Knight", output.SelectSingleNode("/game/bonus/@target").Value);
        Assert.Equal("Orc", output.SelectSingleNode("/game/bonus").InnerText);
        var levels = output.SelectNodes("/game/level").Cast<XmlNode>().ToList();
        Assert.Equal(new[] { "L1a", "L1b", "L2a", "L2b" }, levels.Select(l => l.Attributes["id"].Value));
        // The fourth level has k=b, and its @ranged@ becomes Archer, the only ranged unit.
        Assert.Equal("Archer b", levels[3].InnerText);
        Assert.All(levels, l => Assert.Null(l.Attributes["foreach"]));
        Assert.Equal("Game xml saved.", Log().Last());
    }

    [Fact]
    public void UnclosedTagIsRejectedAndLogged()
    {
        string dir = NewDir();
        // '@melee' has no closing '@'.
        RunMain(WriteConfig(dir, "<game><unit attachTo='Orc'><tag name='melee'/></unit><bonus>@melee</bonus></game>"));

        // The failed substitution ends the run before anything is saved.
        Assert.False(File.Exists(Path.Combine(dir, "out.xml")));
        Assert.Contains("ERROR: invalid tag at >@melee<. Use @tag@.", Log());
        Assert.Equal("Exception occured while substituting tags.", Log().Last());
    }
}
