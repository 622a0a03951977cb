/*
 * Runs the built Detector.exe under mono from start to finish against JSON machine descriptions
 * and checks the reports it writes. Machine builds one baseline description, each test edits its
 * own copy through Props, Classes and First, and Detect serializes it to machine.json, which
 * WMI_DATA points the System.Management searcher at. Start gives every run a fresh folder for
 * HOME, TMPDIR and MONO_REGISTRY_PATH, so runs share no reports or registry state. Detect then
 * finds the HTML: and JSON: lines on standard output, loads both reports into a Run, and the Run
 * helpers look up sections and rows by name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Web.Script.Serialization;
using Xunit;

/// <summary>
/// Each test runs the built Detector.exe under mono as a user does, on a machine description that
/// the WMI stand-in answers from, with its own folder for HOME, TMPDIR and Mono's registry.
/// </summary>
public class DetectorTests
{
    /// <summary>
    /// The scope the single-argument searcher constructor falls back to, and the key of the class
    /// table in every machine description here.
    /// </summary>
    private const string Cimv2 = @"root\cimv2";
    /// <summary>
    /// The default arguments keep a run from opening the page or waiting for Enter, which would
    /// block ReadToEnd in Detect.
    /// </summary>
    private static readonly string[] Unattended = { "--no-open", "--no-wait" };

    /// <summary>
    /// The outcome of one run; the paths, Html and Json stay null when the program printed no HTML:
    /// or JSON: line.
    /// </summary>
    private sealed class Run
    {
        public string Home, Output, HtmlPath, JsonPath, Html;
        public int ExitCode;
        /// <summary>
        /// JavaScriptSerializer gives JSON arrays back as object[] and objects as
        /// Dictionary&lt;string, object&gt;, which is why the helpers below cast.
        /// </summary>
        public Dictionary<string, object> Json;

        public List<string> SectionNames()
        {
            // Names come back in report order, so tests can compare positions.
            return ((object[])Json["sections"]).Cast<Dictionary<string, object>>().Select(s => (string)s["Name"]).ToList();
        }

        public List<Dictionary<string, string>> Rows(string section)
        {
            // Single throws when the section is absent or repeated, so a missing section fails the
            // test here rather than at an assertion.
            var found = ((object[])Json["sections"]).Cast<Dictionary<string, object>>().Single(s => (string)s["Name"] == section);
            // Every row value is cast to string, so a report item holding a number or null would
            // throw.
            return ((object[])found["Items"]).Cast<Dictionary<string, object>>().Select(row => row.ToDictionary(p => p.Key, p => (string)p.Value)).ToList();
        }

        public Dictionary<string, string> Statuses(string section)
        {
            // ToDictionary throws on a repeated Check name, so each check must appear once per
            // section.
            return Rows(section).ToDictionary(row => row["Check"], row => row["Status"]);
        }

        public string Details(string section, string check)
        {
            return Rows(section).Single(row => row["Check"] == check)["Details"];
        }
    }

    // One small laptop that meets every Windows 11 rule; each test changes what its case needs.
    private static Dictionary<string, object> Machine()
    {
        // TotalPhysicalMemory is 16 × 1024³ bytes, so it reads "16.0 GB"; the Ethernet adapter has
        // NetEnabled false and the tests expect only Wi-Fi to be listed. Namespaces other than
        // cimv2 are built with Props because their class names and instance arrays alternate just
        // like property pairs.
        return new Dictionary<string, object>
        {
            { Cimv2, new Dictionary<string, object>
                {
                    { "Win32_ComputerSystem", new[] { Props("Manufacturer", "Contoso & Sons <Ltd>", "TotalPhysicalMemory", 17179869184) } },
                    { "Win32_OperatingSystem", new[] { Props("Caption", "Microsoft Windows 11 Pro") } },
                    { "Win32_Processor", new[] { Props("MaxClockSpeed", 3800) } },
                    { "Win32_VideoController", new[] { Props("Name", "NVIDIA GeForce RTX 4060 Laptop GPU") } },
                    { "Win32_PhysicalMemory", new[] { Props("Speed", 5600), Props("Speed", 5600) } },
                    { "Win32_BaseBoard", new[] { Props("Manufacturer", "Contoso", "Product", "B14") } },
                    { "Win32_DiskDrive", new[] { Props("Size", 512110190592) } },
                    { "Win32_NetworkAdapter", new[] { Props("Name", "Wi-Fi", "Speed", 1000000000, "NetEnabled", true), Props("Name", "Ethernet", "Speed", 2500000000, "NetEnabled", false) } },
                    { "Win32_Battery", new[] { Props("BatteryStatus", 1) } },
                    { "Win32_BIOS", new[] { Props("ReleaseDate", "20240612000000.000000+000") } },
                    { "Win32_LogicalDisk", new[] { Props("DeviceID", "C:", "DriveType", 3, "Size", 512110190592, "FreeSpace", 200000000000) } }
                } },
            { @"root\CIMV2\Security\MicrosoftTpm", Props("Win32_Tpm", new[] { Props("SpecVersion", "2.0, 0, 1.59", "IsEnabled_InitialValue", true) }) },
            { @"root\Microsoft\Windows\Storage", Props("MSFT_PhysicalDisk", new[] { Props("FriendlyName", "NVMe", "HealthStatus", 0) }) },
            { @"root\WMI", Props("BatteryStaticData", new[] { Props("DesignedCapacity", 50000) }, "BatteryFullChargedCapacity", new[] { Props("FullChargedCapacity", 45000) }) }
        };
    }

    private static Dictionary<string, object> Props(params object[] pairs)
    {
        var props = new Dictionary<string, object>();
        // Pairs are read two at a time: an odd count throws IndexOutOfRangeException, and a
        // repeated name keeps the last value.
        for (int index = 0; index < pairs.Length; index += 2)
            props[(string)pairs[index]] = pairs[index + 1];
        return props;
    }

    private static Dictionary<string, object> Classes(Dictionary<string, object> machine, string scope)
    {
        // Returns the live table, so changes made through it reach the description Detect
        // serializes.
        return (Dictionary<string, object>)machine[scope];
    }

    private static Dictionary<string, object> First(Dictionary<string, object> machine, string className, string scope = Cimv2)
    {
        // The cast relies on the typed arrays that new[] { Props(...) } makes; a class replaced
        // with new object[0] can no longer be read through First.
        return ((Dictionary<string, object>[])Classes(machine, scope)[className])[0];
    }

    private static Process Start(Dictionary<string, object> machine, string[] args, int? secureBoot, out string home)
    {
        // A new Guid-named folder per run keeps runs apart; it is left behind after the test.
        home = Path.Combine(Path.GetTempPath(), "detector-" + Guid.NewGuid().ToString("N"));
        // TMPDIR points at this folder, and the fallback test expects reports under it.
        Directory.CreateDirectory(Path.Combine(home, "tmp"));
        // With null no Secure Boot key is written, and the test for missing data expects
        // "Unavailable".
        if (secureBoot != null)
        {
            // Mono's file-based registry keeps each key as a folder and its values in values.xml.
            string state = Path.Combine(home, "registry", "LocalMachine", "system", "currentcontrolset", "control", "secureboot", "state");
            // Each registry key path segment becomes one folder under MONO_REGISTRY_PATH.
            Directory.CreateDirectory(state);
            File.WriteAllText(Path.Combine(state, "values.xml"), "<values><value name=\"UEFISecureBootEnabled\" type=\"int\">" + secureBoot + "</value></values>");
        }
        File.WriteAllText(Path.Combine(home, "machine.json"), new JavaScriptSerializer().Serialize(machine));
        string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Detector.exe");
        // Each argument is wrapped in double quotes so a path with spaces stays one argument.
        var start = new ProcessStartInfo("mono", string.Join(" ", new[] { exe }.Concat(args).Select(a => "\"" + a + "\"")))
        {
            // Standard input is redirected so a test can close it or send Enter.
            UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
        };
        start.EnvironmentVariables["HOME"] = home;
        start.EnvironmentVariables["TMPDIR"] = Path.Combine(home, "tmp");
        start.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(home, "registry");
        start.EnvironmentVariables["WMI_DATA"] = Path.Combine(home, "machine.json");
        // The caller owns the process and must dispose of it.
        return Process.Start(start);
    }

    /// <summary>
    /// secureBoot defaults to 1, a value the first tests expect to pass as Secure Boot.
    /// </summary>
    private static Run Detect(Dictionary<string, object> machine, string[] args = null, int? secureBoot = 1)
    {
        var run = new Run();
        using (Process process = Start(machine, args ?? Unattended, secureBoot, out run.Home))
        {
            // With input closed, a read from standard input sees its end instead of waiting for a
            // line.
            process.StandardInput.Close();
            run.Output = process.StandardOutput.ReadToEnd();
            // Standard error is read and thrown away; only standard output is checked.
            process.StandardError.ReadToEnd();
            // ExitCode can be read only after the process has exited.
            process.WaitForExit();
            run.ExitCode = process.ExitCode;
        }
        // Lines are split on \n and any \r is trimmed, so both line-ending styles parse.
        foreach (string line in run.Output.Split('\n').Select(l => l.TrimEnd('\r')))
        {
            // Six is the length of "HTML: ", so the rest is the path.
            if (line.StartsWith("HTML: ")) run.HtmlPath = line.Substring(6);
            if (line.StartsWith("JSON: ")) run.JsonPath = line.Substring(6);
        }
        // A run that failed before saving leaves both Html and Json null.
        if (run.HtmlPath != null) run.Html = File.ReadAllText(run.HtmlPath);
        if (run.JsonPath != null) run.Json = (Dictionary<string, object>)new JavaScriptSerializer().DeserializeObject(File.ReadAllText(run.JsonPath));
        return run;
    }

    [Fact]
    public void HardwareInventoryListsEverySectionWithTheMachinesValues()
    {
        Run run = Detect(Machine());

        // Only the first ten sections are compared; the JSON test expects twelve in all.
        Assert.Equal(new[] { "Computer", "Windows", "Processor", "Graphics", "Memory modules", "Motherboard", "Storage", "Network adapters", "Battery", "BIOS / UEFI" }, run.SectionNames().Take(10));
        // 17179869184 / 1073741824 = 16, shown with one decimal.
        Assert.Equal("16.0 GB", run.Rows("Computer")[0]["Total memory"]);
        Assert.Equal("3800 MHz", run.Rows("Processor")[0]["Maximum clock"]);
        Assert.Equal("https://calravo.example/gpu/nvidia-geforce-rtx-4060-laptop-gpu", run.Rows("Graphics")[0]["CalraVo profile"]);
        Assert.Equal(new[] { "5600 MT/s", "5600 MT/s" }, run.Rows("Memory modules").Select(row => row["Rated speed"]));
        // 512110190592 / 1073741824 ≈ 476.94, shown as "476.9 GB".
        Assert.Equal("476.9 GB", run.Rows("Storage")[0]["Capacity"]);
        // Single passes only because the disabled Ethernet adapter is left out.
        var adapter = Assert.Single(run.Rows("Network adapters"));
        Assert.Equal("Wi-Fi", adapter["Name"]);
        // 1000000000 bits per second divided by 1000000 gives 1000 Mbps.
        Assert.Equal("1000 Mbps", adapter["Reported speed"]);
        // BatteryStatus 1 is expected as "Discharging".
        Assert.Equal("Discharging", run.Rows("Battery")[0]["Status"]);
        Assert.Equal("2024-06-12", run.Rows("BIOS / UEFI")[0]["Release date"]);
    }

    [Fact]
    public void Windows11ChecksPassOnAMachineThatMeetsEachRule()
    {
        Run run = Detect(Machine());

        // Even on a machine that meets each rule, the processor model is expected as "Review" and
        // graphics as "Detected".
        Assert.Equal(new Dictionary<string, string>
        {
            { "Memory", "Pass" }, { "64-bit architecture", "Pass" }, { "System storage", "Pass" }, { "TPM 2.0", "Pass" },
            { "Secure Boot", "Pass" }, { "Processor model", "Review" }, { "Graphics", "Detected" }
        }, run.Statuses("Windows 11 compatibility"));
    }

    [Fact]
    public void HealthSignalsJudgeEachFixedDriveEachDiskTheWindowsVersionAndTheBattery()
    {
        var machine = Machine();
        // E: has DriveType 2 and almost no free space, yet no row is expected for it: only the
        // type 3 drives C: and D: are judged.
        Classes(machine, Cimv2)["Win32_LogicalDisk"] = new[]
        {
            Props("DeviceID", "C:", "DriveType", 3, "Size", 512110190592, "FreeSpace", 200000000000),
            Props("DeviceID", "D:", "DriveType", 3, "Size", 512110190592, "FreeSpace", 40000000000),
            Props("DeviceID", "E:", "DriveType", 2, "Size", 32000000000, "FreeSpace", 1000)
        };
        // HealthStatus 0, 1 and 2 are expected as Healthy, Warning and Unhealthy; D has no
        // HealthStatus and is expected as Unknown.
        Classes(machine, @"root\Microsoft\Windows\Storage")["MSFT_PhysicalDisk"] = new[]
        {
            Props("FriendlyName", "A", "HealthStatus", 0), Props("FriendlyName", "B", "HealthStatus", 1),
            Props("FriendlyName", "C", "HealthStatus", 2), Props("FriendlyName", "D")
        };
        // A Windows 10 caption is expected to make "Windows support" need attention.
        First(machine, "Win32_OperatingSystem")["Caption"] = "Microsoft Windows 10 Pro";

        Run run = Detect(machine);

        Assert.Equal(new Dictionary<string, string>
        {
            { "Free space on C:", "Good" }, { "Free space on D:", "Attention" },
            { "Drive health: A", "Healthy" }, { "Drive health: B", "Warning" }, { "Drive health: C", "Unhealthy" }, { "Drive health: D", "Unknown" },
            { "Windows support", "Attention" }, { "Battery capacity", "Good" }
        }, run.Statuses("PC health signals"));
        // 40000000000 / 512110190592 ≈ 7.8%, which rounds to 8%.
        Assert.Contains("(8% free)", run.Details("PC health signals", "Free space on D:"));
        // 45000 full charge against 50000 designed is 90%.
        Assert.Contains("approximately 90% of design", run.Details("PC health signals", "Battery capacity"));
    }

    [Fact]
    public void HtmlReportEscapesTextLinksUrlsAndShowsEmptySectionsAndPrivacy()
    {
        var machine = Machine();
        // An empty instance array makes the Battery section render as not available.
        Classes(machine, Cimv2)["Win32_Battery"] = new object[0];

        Run run = Detect(machine);

        // The manufacturer's &, < and > must reach the HTML as entities.
        Assert.Contains("<tr><th>Manufacturer</th><td>Contoso &amp; Sons &lt;Ltd&gt;</td></tr>", run.Html);
        Assert.Contains("<a href=\"https://calravo.example/gpu/nvidia-geforce-rtx-4060-laptop-gpu\">https://calravo.example/gpu/nvidia-geforce-rtx-4060-laptop-gpu</a>", run.Html);
        Assert.Contains("<section><h2>Battery</h2><p>Not available on this computer.</p></section>", run.Html);
        Assert.Contains("<section class=\"privacy\"><h2>Privacy</h2>", run.Html);
    }

    [Fact]
    public void JsonReportHoldsGeneratedVersionSectionsAndPrivacy()
    {
        Run run = Detect(Machine());

        // The timestamp carries a signed UTC offset such as +00:00.
        Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d [+-]\d\d:\d\d$", (string)run.Json["generated"]);
        Assert.Equal("1.1-beta", run.Json["detectorVersion"]);
        // Two sections more than the ten inventory sections the first test checks.
        Assert.Equal(12, run.SectionNames().Count);
        Assert.StartsWith("Serial numbers, IP addresses", (string)run.Json["privacy"]);
    }

    [Fact]
    public void OutputDirPutsBothReportsThereAndWithoutAValueTheHomeFolderIsUsed()
    {
        string folder = Path.Combine(Path.GetTempPath(), "detector-out-" + Guid.NewGuid().ToString("N"));

        // The option is written in mixed case to show that the program still recognizes it.
        Run run = Detect(Machine(), new[] { "--Output-Dir", folder, "--no-open", "--no-wait" });

        Assert.Equal(folder, Path.GetDirectoryName(run.HtmlPath));
        Assert.Equal(folder, Path.GetDirectoryName(run.JsonPath));
        Assert.Matches(@"CalraVo-PC-Report-\d{4}-\d\d-\d\d-\d{6}\.html$", run.HtmlPath);

        // The option comes last with no value, so the default folder under HOME is expected.
        run = Detect(Machine(), new[] { "--no-open", "--no-wait", "--output-dir" });

        Assert.Equal(Path.Combine(run.Home, "CalraVo Reports"), Path.GetDirectoryName(run.HtmlPath));
        Assert.NotNull(run.Json);
    }

    [Fact]
    public void AFolderDeniedToEvenRootFallsBackToTheTempFolderAndAnyOtherFailureEndsTheProgram()
    {
        // Writing under /sys fails even for root, so the program is expected to fall back to
        // TMPDIR.
        Run run = Detect(Machine(), new[] { "--output-dir", "/sys/detector-reports", "--no-open", "--no-wait" });

        Assert.Contains("Documents was not writable, so the report will be saved temporarily.", run.Output);
        Assert.Equal(Path.Combine(run.Home, "tmp", "CalraVo Reports"), Path.GetDirectoryName(run.JsonPath));
        Assert.NotNull(run.Html);

        // GetTempFileName creates a file, so a folder cannot be made beneath it; that failure is
        // expected to end the run with no fallback message.
        string file = Path.GetTempFileName();
        run = Detect(Machine(), new[] { "--output-dir", Path.Combine(file, "reports"), "--no-open", "--no-wait" });

        Assert.NotEqual(0, run.ExitCode);
        Assert.DoesNotContain("not writable", run.Output);
        // The run printed no HTML: line because no report was saved.
        Assert.Null(run.HtmlPath);
    }

    [Fact]
    public void OpeningThePageThatCannotOpenIsIgnored()
    {
        // Without --no-open the program tries to open the page; that attempt failing must not
        // change the exit code or the final message.
        Run run = Detect(Machine(), new[] { "--no-wait" });

        Assert.Equal(0, run.ExitCode);
        Assert.NotNull(run.Html);
        Assert.EndsWith("No report data was uploaded.", run.Output.TrimEnd());
    }

    [Fact]
    public void WithoutNoWaitTheProgramWaitsForEnter()
    {
        string home;
        using (Process process = Start(Machine(), new[] { "--no-open" }, 1, out home))
        {
            string line;
            // A null line means output ended before the prompt, and Assert.NotNull then fails the
            // test.
            while ((line = process.StandardOutput.ReadLine()) != "Press Enter to close.")
                Assert.NotNull(line);
            // Still running after 500 ms shows the program is blocked on input.
            Assert.False(process.WaitForExit(500));
            process.StandardInput.WriteLine();
            // After Enter the program gets up to 30 seconds to exit.
            Assert.True(process.WaitForExit(30000));
            Assert.Equal(0, process.ExitCode);
        }
    }

    [Fact]
    public void ChecksBelowTheirThresholdsNeedAttention()
    {
        var machine = Machine();
        // 3221225472 is 3 × 1024³, 3 GB, which the test expects below the memory rule.
        First(machine, "Win32_ComputerSystem")["TotalPhysicalMemory"] = 3221225472;
        // 60000000000 bytes is about 55.9 GB, which the test expects too small for system storage.
        First(machine, "Win32_LogicalDisk")["Size"] = 60000000000;
        First(machine, "Win32_Tpm", @"root\CIMV2\Security\MicrosoftTpm")["SpecVersion"] = "1.2";
        // 30000 against 50000 designed is 60%, which the test expects to need attention.
        Classes(machine, @"root\WMI")["BatteryFullChargedCapacity"] = new[] { Props("FullChargedCapacity", 30000) };

        Run run = Detect(machine, secureBoot: 0);

        var windows11 = run.Statuses("Windows 11 compatibility");
        foreach (string check in new[] { "Memory", "System storage", "TPM 2.0", "Secure Boot" })
            Assert.Equal("Attention", windows11[check]);
        Assert.Equal("Attention", run.Statuses("PC health signals")["Battery capacity"]);

        // A fresh machine, so the disabled TPM is the only difference in this second run.
        machine = Machine();
        First(machine, "Win32_Tpm", @"root\CIMV2\Security\MicrosoftTpm")["IsEnabled_InitialValue"] = false;

        run = Detect(machine);

        Assert.Equal("Attention", run.Statuses("Windows 11 compatibility")["TPM 2.0"]);
        // The details quote the SpecVersion text as given, followed by "not enabled".
        Assert.Equal("Specification 2.0, 0, 1.59; not enabled.", run.Details("Windows 11 compatibility", "TPM 2.0"));
    }

    [Fact]
    public void MissingClassesAndNamespacesLeaveChecksUnavailable()
    {
        var machine = Machine();
        Classes(machine, Cimv2).Remove("Win32_ComputerSystem");
        Classes(machine, Cimv2).Remove("Win32_LogicalDisk");
        // An empty array differs from a removed class: the class exists, but no adapter is
        // reported.
        Classes(machine, Cimv2)["Win32_VideoController"] = new object[0];
        machine.Remove(@"root\CIMV2\Security\MicrosoftTpm");
        machine.Remove(@"root\Microsoft\Windows\Storage");
        machine.Remove(@"root\WMI");

        // No Secure Boot key is written, so that check has nothing to read.
        Run run = Detect(machine, secureBoot: null);

        Assert.Equal(new Dictionary<string, string>
        {
            { "Memory", "Attention" }, { "64-bit architecture", "Pass" }, { "System storage", "Unavailable" }, { "TPM 2.0", "Unavailable" },
            { "Secure Boot", "Unavailable" }, { "Processor model", "Review" }, { "Graphics", "Unavailable" }
        }, run.Statuses("Windows 11 compatibility"));
        // Without Win32_ComputerSystem memory counts as 0.0 GB and is judged "Attention" rather
        // than "Unavailable".
        Assert.StartsWith("0.0 GB installed", run.Details("Windows 11 compatibility", "Memory"));
        Assert.Equal(new Dictionary<string, string>
        {
            { "Storage space", "Unavailable" }, { "Physical drive health", "Unavailable" }, { "Windows support", "Review" }, { "Battery capacity", "Unavailable" }
        }, run.Statuses("PC health signals"));
        Assert.Equal("Battery capacity information was not available.", run.Details("PC health signals", "Battery capacity"));

        machine = Machine();
        // With no C: drive, the "System storage" check is expected to be left out altogether.
        First(machine, "Win32_LogicalDisk")["DeviceID"] = "D:";
        // Full charge is present but design capacity is not, so no percentage can be worked out.
        Classes(machine, @"root\WMI")["BatteryStaticData"] = new object[0];

        run = Detect(machine);

        Assert.DoesNotContain("System storage", run.Statuses("Windows 11 compatibility").Keys);
        Assert.StartsWith("No comparable design and full-charge capacity", run.Details("PC health signals", "Battery capacity"));
    }

    [Fact]
    public void FormattingShowsTerabytesRawBatteryCodesAndNotAvailableForBadValues()
    {
        var machine = Machine();
        // 2000398934016 / 1024⁴ ≈ 1.819, shown as "1.82 TB".
        First(machine, "Win32_DiskDrive")["Size"] = 2000398934016;
        // A name with no known profile is expected to give the generic hardware page.
        First(machine, "Win32_VideoController")["Name"] = "Contoso Graphics";
        // A non-numeric AdapterRAM is expected to be shown as "Not available".
        First(machine, "Win32_VideoController")["AdapterRAM"] = "unknown";
        // A manufacturer of only spaces and a missing Product are both expected as "Not
        // available".
        First(machine, "Win32_BaseBoard")["Manufacturer"] = "   ";
        First(machine, "Win32_BaseBoard").Remove("Product");
        // Status code 6 is expected to appear as its raw number.
        First(machine, "Win32_Battery")["BatteryStatus"] = 6;
        // A date that is not in DMTF form is expected as "Not available".
        First(machine, "Win32_BIOS")["ReleaseDate"] = "2024-06-12";

        Run run = Detect(machine);

        Assert.Equal("1.82 TB", run.Rows("Storage")[0]["Capacity"]);
        Assert.Equal("https://calravo.example/hardware", run.Rows("Graphics")[0]["CalraVo profile"]);
        Assert.Equal("Not available", run.Rows("Graphics")[0]["Reported video memory"]);
        Assert.Equal(new Dictionary<string, string> { { "Manufacturer", "Not available" }, { "Model", "Not available" } }, run.Rows("Motherboard")[0]);
        Assert.Equal("Status code 6", run.Rows("Battery")[0]["Status"]);
        Assert.Equal("Not available", run.Rows("BIOS / UEFI")[0]["Release date"]);
    }
}
